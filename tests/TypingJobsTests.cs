/*
 * Tests the typing jobs of frmMain: sending the command box text, sending keys typed into the
 * outgoing box, and showing status replies in the status box. Received returns the whole capture
 * file, so each later assertion also proves that nothing extra was sent.
 */
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LOGOToolKit.Tests
{
    public class TypingJobsTests
    {
        [Fact]
        public void HyperTermSendsTheCommandText()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                Printer.Control<TextBox>(form, "txtCommand").Text = "AB";
                Printer.Control<Button>(form, "btnHyperTerm").PerformClick();
                Assert.Equal(new byte[] { 0x41, 0x42 }, printer.Received(2));

                // An empty command sends nothing, so the capture still holds only A and B.
                Printer.Control<TextBox>(form, "txtCommand").Text = "";
                Printer.Control<Button>(form, "btnHyperTerm").PerformClick();
                Assert.Equal(new byte[] { 0x41, 0x42 }, printer.Received(2));
            }
        }

        [Fact]
        public void TypingSendsPrintableKeysAndEnter()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                RichTextBox rtbOutgoing = Printer.Control<RichTextBox>(form, "rtbOutgoing");
                // OnKeyPress is protected on Control, so it is called by reflection to raise
                // KeyPress as typing would.
                MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);

                onKeyPress.Invoke(rtbOutgoing, new object[] { new KeyPressEventArgs('A') });
                Assert.Equal(new byte[] { 0x41 }, printer.Received(1));

                rtbOutgoing.Text = "A";
                // Enter adds only 0x0D 0x0A, not the text already in the box, and then clears the
                // box.
                onKeyPress.Invoke(rtbOutgoing, new object[] { new KeyPressEventArgs('\r') });
                Assert.Equal(new byte[] { 0x41, 0x0D, 0x0A }, printer.Received(3));
                Assert.Equal("", rtbOutgoing.Text);

                // A control character is marked handled and is not sent.
                KeyPressEventArgs ctrlA = new KeyPressEventArgs('\x01');
                onKeyPress.Invoke(rtbOutgoing, new object[] { ctrlA });
                Assert.True(ctrlA.Handled);
                Assert.Equal(new byte[] { 0x41, 0x0D, 0x0A }, printer.Received(3));
            }
        }

        [Fact]
        public void DataReceivedShowsTheStatusBytes()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                SerialPort port = Printer.Control<SerialPort>(form, "ComPort");
                TextBox txtStatus = Printer.Control<TextBox>(form, "txtStatus");
                // The status text is the port name, then Open:, then one value per reply byte,
                // each followed by a space.
                string expected = printer.Port + " Open: 12 12 12 12 ";

                Printer.Call(form, "OpenService", true);
                // Four three-byte status requests are sent. After the four reply bytes arrive, the
                // handler is called directly with null event args.
                form.BinaryOut(new byte[] { 0x10, 0x04, 0x01, 0x10, 0x04, 0x02, 0x10, 0x04, 0x03, 0x10, 0x04, 0x04 });
                Printer.Wait(() => port.BytesToRead >= 4);
                Printer.Call(form, "port_DataReceived", port, null);
                // Wait calls Application.DoEvents between checks, so the form can process pending
                // messages before the text is compared.
                Printer.Wait(() => txtStatus.Text == expected);
                string status = txtStatus.Text;
                form.Close();
                Assert.Equal(expected, status);
            }
        }
    }
}
