using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace LOGOToolKit.Tests
{
    public class PortJobsTests
    {
        [Fact]
        public void StartListsPortsAndDefaults()
        {
            using (Printer printer = new Printer())
            using (frmMain form = new frmMain())
            {
                form.Show();
                Assert.Equal(SerialPort.GetPortNames(), Printer.Control<ComboBox>(form, "cboPorts").Items.Cast<string>());
                Assert.Contains(printer.Port, SerialPort.GetPortNames());
                // The defaults are 115200 baud, 8 data bits, one stop bit, no parity and RTS
                // handshaking.
                Assert.Equal(new[] { "115200", "8", "One", "None", "RequestToSend" },
                    new[] { "cboBaudRate", "cboDataBits", "cboStopBits", "cboParity", "cboHandShaking" }.Select(name => Printer.Control<ComboBox>(form, name).Text));
                Assert.Equal(new object[] { "Click to add bitmap image into list." }, Printer.Control<ListBox>(form, "lstImage").Items.Cast<object>());
            }
        }

        [Fact]
        public void PortOpensWithTheBoxesAndClosesOnPortChangeAndOnClose()
        {
            using (Printer printer = new Printer())
            using (Printer other = new Printer())
            {
                frmMain form = new frmMain();
                form.Show();
                ComboBox cboPorts = Printer.Control<ComboBox>(form, "cboPorts");
                SerialPort port = Printer.Control<SerialPort>(form, "ComPort");
                cboPorts.SelectedIndex = cboPorts.Items.IndexOf(printer.Port);
                Printer.Control<ComboBox>(form, "cboBaudRate").Text = "9600";
                Printer.Control<ComboBox>(form, "cboParity").Text = "Even";

                // OpenService returns true once the port is open, and the port takes its settings
                // from the boxes at that moment, here 9600 and Even.
                Assert.True((bool)Printer.Call(form, "OpenService", true));
                Assert.Equal(new object[] { printer.Port, 9600, 8, StopBits.One, Parity.Even, Handshake.RequestToSend },
                    new object[] { port.PortName, port.BaudRate, port.DataBits, port.StopBits, port.Parity, port.Handshake });
                // Selecting a different port closes the open one.
                cboPorts.SelectedIndex = cboPorts.Items.IndexOf(other.Port);
                Assert.False(port.IsOpen);

                // The port is reopened, then closed again by closing the form.
                Printer.Call(form, "OpenService", true);
                form.Close();
                Assert.False(port.IsOpen);
            }
        }

        [Fact]
        public void PortThatCannotBeOpenedIsNamedInABox()
        {
            using (frmMain form = new frmMain())
            {
                form.Show();
                ComboBox cboPorts = Printer.Control<ComboBox>(form, "cboPorts");
                // The caption is Cannot open followed by the port text, so an empty name leaves
                // only a trailing space.
                cboPorts.Text = "";
                Assert.Equal(new[] { "Cannot open " },
                    Printer.Answer(DialogResult.OK, () => Printer.Control<Button>(form, "btnNVErase").PerformClick()));

                cboPorts.Text = "/dev/ttyUSB-missing";
                // A command is set before clicking; the box still names only the port, and the
                // port stays closed.
                Printer.Control<TextBox>(form, "txtCommand").Text = "A";
                Assert.Equal(new[] { "Cannot open /dev/ttyUSB-missing" },
                    Printer.Answer(DialogResult.OK, () => Printer.Control<Button>(form, "btnHyperTerm").PerformClick()));
                Assert.False(Printer.Control<SerialPort>(form, "ComPort").IsOpen);
            }
        }

        [Fact]
        public void EraseLogoSendsFsQ0()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                Printer.Control<Button>(form, "btnNVErase").PerformClick();
                // The erase stream begins with the same 0x1C 0x71 that starts the upload stream,
                // followed by 0x00.
                Assert.Equal(new byte[] { 0x1C, 0x71, 0x00 }, printer.Received(3));
            }
        }

        [Fact]
        public void PrintPreloadedLogoSendsFsPForEveryNumber()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                Printer.Control<Button>(form, "btnNVPrint").PerformClick();
                // 255 four-byte groups with n from 1 to 255 in the third byte, 1020 bytes in all.
                byte[] expected = Enumerable.Range(1, 255).SelectMany(n => new byte[] { 0x1C, 0x70, (byte)n, 0x00 }).ToArray();
                Assert.Equal(expected, printer.Received(expected.Length));
            }
        }

        [Fact]
        public void EReceiptSampleSendsReceiptAndLogsIt()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                Printer.Control<Button>(form, "btnHello").PerformClick();
                // The receipt stream is also logged to NVWriter.bin, and the log must match what
                // was sent byte for byte.
                byte[] logged = File.ReadAllBytes("NVWriter.bin");
                byte[] sent = printer.Received(logged.Length);
                string hex = BitConverter.ToString(sent);

                Assert.Equal(logged, sent);
                // BitConverter writes two hex digits per byte joined by dashes; the stream opens
                // with four 10-04-n groups, n from 1 to 4.
                Assert.StartsWith("10-04-01-10-04-02-10-04-03-10-04-04-1B-40-1B-53-1B-61-01-", hex);
                Assert.Contains(BitConverter.ToString(Encoding.GetEncoding("Big5").GetBytes("電子發票證明聯")), hex);
                // 0x13 is 19, the length of the ASCII characters that follow.
                Assert.Contains("1D-6B-45-13-" + BitConverter.ToString(Encoding.ASCII.GetBytes("10201AB112233449999")), hex);
                // Three parts after the split means the sequence 31-50-30 occurs exactly twice.
                Assert.Equal(3, hex.Split(new[] { "-31-50-30-" }, StringSplitOptions.None).Length);
                Assert.EndsWith("-1B-4A-78-1B-6D", hex);
            }
        }
    }
}
