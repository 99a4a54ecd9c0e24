/*
 * Drives a receipt printer over a serial port using ESC/POS byte sequences. It can upload
 * monochrome bitmaps to the printer's stored-image memory, print those stored images, print
 * bitmaps as raster strips, or print a sample receipt. Bitmaps are converted by native functions
 * in WPOCmd.dll. Every send goes through BinaryOut or BinaryOutNoLog, which flatten mixed
 * arguments into bytes and open the port for that one call if it is closed. OpenService is the
 * only place the port is opened and closed, and it also creates and closes the NVWriter.bin copy
 * that BinaryOut writes to. Two list boxes are kept in step: lstFile holds full paths, while
 * lstImage shows the matching file names followed by one trailing placeholder entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;

namespace LOGOToolKit
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Stays false until the constructor finishes enumerating ports, so
        /// cboPorts_SelectedIndexChanged ignores the selection made during that enumeration.
        /// </summary>
        private bool flgGood2Go;
        /// <summary>
        /// A relative path, so the file is created in the process's current directory; it is
        /// truncated on every successful open of the port.
        /// </summary>
        private const string fileName = @".\NVWriter.bin";
        /// <summary>
        /// Created by OpenService when it opens the port and closed when it closes the port;
        /// BinaryOut writes every byte it sends here as well.
        /// </summary>
        private BinaryWriter objBinaryWriter;

        /// <summary>
        /// With no CharSet given, the string path is marshaled as an ANSI string, and the default
        /// platform calling convention applies. The result is used as the byte size of the
        /// converted image buffer, and 0 makes the callers skip the file.
        /// </summary>
        [DllImport(@".\WPOCmd.dll")]
        private static extern uint getImageSize(ref uint p_lngHeight, ref uint p_lngWidth, string p_pstrSourceFile);
        [DllImport(@".\WPOCmd.dll")]
        private static extern uint getNVBitImage(IntPtr p_pbufBMP, uint p_lngHeight, uint p_lngWidth, string p_pstrSourceFile);
        [DllImport(@".\WPOCmd.dll")]
        private static extern uint getRasterBitImage(IntPtr p_pbufBMP, uint p_lngHeight, uint p_lngWidth, string p_pstrSourceFile);
        [DllImport(@".\WPOCmd.dll")]
        private static extern uint getRasterBitImageSize(ref uint p_lngHeight, ref uint p_lngWidth, string p_pstrSourceFile);

        /// <summary>
        /// The one port used by every send; its settings are applied from the combo boxes each time
        /// OpenService opens it.
        /// </summary>
        private SerialPort ComPort = new SerialPort();

        public frmMain()
        {
            InitializeComponent();
            ComPort.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);
            ComPort.PinChanged += new SerialPinChangedEventHandler(port_PinChanged);
            // Assigned only after m_enumSerialPorts returns, because selecting the first port
            // inside it raises cboPorts_SelectedIndexChanged, which must not act yet.
            flgGood2Go = m_enumSerialPorts();
        }

        /// <summary>
        /// Runs on a thread-pool thread raised by SerialPort, so it must not touch controls
        /// directly.
        /// </summary>
        private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string InputData = ComPort.PortName + (ComPort.IsOpen ? " Open: " : " Close: ");

            // ReadExisting decodes through the port's Encoding, so each char here is the decoded
            // character, not necessarily the raw byte value.
            String strTemp = ComPort.ReadExisting();

            for (int i = 0; i < strTemp.Length; i++)
            {
                byte chTemp = (byte)strTemp[i];
                // Each character becomes two hex digits and a space; for example, received bytes
                // 0x12 and 0x00 on an open COM1 give "COM1 Open: 12 00 ".
                InputData += chTemp.ToString("X2") + " ";
            }

            if (InputData != String.Empty)
            {
                // BeginInvoke queues SetText on the UI thread without blocking the serial thread.
                this.BeginInvoke(new SetTextCallback(SetText), new object[] { InputData });
            }
        }

        private void SetText(string text)
        {
            txtStatus.Text = text;
        }

        internal delegate void SerialDataReceivedEventHandlerDelegate(object sender, SerialDataReceivedEventArgs e);
        internal delegate void SerialPinChangedEventHandlerDelegate(object sender, SerialPinChangedEventArgs e);
        private delegate void SetTextCallback(string text);


        /// <summary>
        /// Also raised off the UI thread; it reads the current CD, CTS or DSR level at event time
        /// and reports it through SetText.
        /// </summary>
        internal void port_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            string InputData = ComPort.PortName + (ComPort.IsOpen ? " Open: " : " Close: ");

            switch (e.EventType)
            {
                case SerialPinChange.Break:
                    InputData += "Break is Set";
                    break;
                case SerialPinChange.CDChanged:
                    InputData += "CD " + (ComPort.CDHolding ? "On" : "Off");
                    break;
                case SerialPinChange.CtsChanged:
                    InputData += "CTS " + (ComPort.CtsHolding ? "On" : "Off");
                    break;
                case SerialPinChange.DsrChanged:
                    InputData += "DSR " + (ComPort.DsrHolding ? "On" : "Off");
                    break;
                case SerialPinChange.Ring:
                    InputData += "Ring Detected";
                    break;
                default:
                    break;
            }

            if (InputData != String.Empty)
            {
                this.BeginInvoke(new SetTextCallback(SetText), new object[] { InputData });
            }
        }

        /// <summary>
        /// Enter sends CR LF and clears the box. Any character outside space to '~' is suppressed.
        /// </summary>
        private void rtbOutgoing_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as carriage return; only CR LF is sent for it, and the box is cleared
            // because the typed characters were already sent one by one.
            if (e.KeyChar == '\x0d')
            {
                BinaryOutNoLog("\r\n");
                rtbOutgoing.Text = "";
            }
            else if (e.KeyChar < ' ' || e.KeyChar > '~')
            {
                //Chars outside of ASCII Range will not be sent
                e.Handled = true;
            }
            else
            {
                // Each printable key is sent as it is typed, without buffering; the character
                // still appears in the box because Handled is left false.
                BinaryOutNoLog(e.KeyChar.ToString());
            }
        }

        private void btnHello_Click(object sender, System.EventArgs e)
        {
            string strQRCodeLeft = "AB112233441020523999900000145000001540987654312345678ydXZt4LAN1UHN/j1juVcRA==:**********:3:3:1:乾電池:1:105:口罩:1:210:牛奶:1:25";
            string strQRCodeRight = "**:WPT810熱感式印表機:1:???:二維條碼若已記載完整明細資訊後，營業人可在此自行增加其他資訊";
            EscPOS espUtil = new EscPOS();
            bool flgPortWasClosed = !(ComPort.IsOpen);

            // Returns true at once if the port is already open; otherwise it opens the port, and
            // on failure the receipt is not sent.
            if (OpenService(true) == false)
            {
                return;
            }

            BinaryOut(espUtil.StatusRealTime());
            // The builder methods only return command bytes; nothing reaches the printer until
            // those bytes are passed to BinaryOut.
            BinaryOut(espUtil.Initialize());
            // Page mode would hold the receipt until a form feed, which the sample never sends.
            BinaryOut(espUtil.PageMode(false));
            BinaryOut(espUtil.Align(1));
            BinaryOut(espUtil.PrintNV(1));
            BinaryOut(espUtil.LineSpacing(56));

            // The text is encoded to Big5 byte arrays because BinaryOut's string case keeps only
            // the low byte of each char, which would mangle these characters; byte arrays are
            // copied unchanged.
            BinaryOut(espUtil.FontSize(1, 1), espUtil.EmphasizedMode(false), Encoding.GetEncoding("Big5").GetBytes("電子發票證明聯"), espUtil.CrLf());
            BinaryOut(espUtil.FontSize(1, 1), espUtil.EmphasizedMode(true), Encoding.GetEncoding("Big5").GetBytes("102年05-06月"), espUtil.CrLf());
            BinaryOut(espUtil.FontSize(1, 1), espUtil.EmphasizedMode(true), Encoding.GetEncoding("Big5").GetBytes("AB-11223344"), espUtil.CrLf());
            BinaryOut(espUtil.Align(0), espUtil.LineSpacing(0)); //Align to left margin
            BinaryOut(espUtil.FontSize(0, 0), espUtil.EmphasizedMode(false), Encoding.GetEncoding("Big5").GetBytes("2013/10/29  15:09:21"), espUtil.CrLf());
            BinaryOut(espUtil.FontSize(0, 0), espUtil.EmphasizedMode(false), Encoding.GetEncoding("Big5").GetBytes("隨機碼：9999     總計 340"), espUtil.CrLf());
            BinaryOut(espUtil.FontSize(0, 0), espUtil.EmphasizedMode(false), Encoding.GetEncoding("Big5").GetBytes("賣方12345678     買方87654321"), espUtil.CrLf());
            BinaryOut(espUtil.Align(1)); 
            // Raw ESC/POS GS W, which sets the print area width from the little-endian pair 135 +
            // 1×256 = 391 dots; each value is under 256, so each becomes one byte.
            BinaryOut(0x1d, 0x57, 135, 1);
            BinaryOut(espUtil.FeedDot(16));
            BinaryOut(espUtil.eReceiptBarCode(Encoding.GetEncoding("Big5").GetBytes("10201AB112233449999"), 64));
            BinaryOut(espUtil.FeedDot(16));
            // Left-aligned here and right-aligned below, so the paper must be moved back between
            // them for the two codes to print side by side. The QR payloads are UTF-8, unlike the
            // Big5 text lines.
            BinaryOut(espUtil.Align(0), espUtil.eReceiptQRCode(Encoding.UTF8.GetBytes(strQRCodeLeft)));
            BinaryOut(espUtil.FeedDotBack(129)); //大QR尺寸高度遷就的值
            BinaryOut(espUtil.Align(2), espUtil.eReceiptQRCode(Encoding.UTF8.GetBytes(strQRCodeRight)));
            BinaryOut(espUtil.FeedDot(120), espUtil.CutPartial());

            // Closes the port only if this handler opened it; the BinaryOut calls above saw it
            // open and so left it open.
            if (flgPortWasClosed)
            {
                OpenService(false);
            }
        }

        /// <summary>
        /// Sends the command text one character per Write, and empty text sends nothing.
        /// </summary>
        private void btnHyperTerm_Click(object sender, EventArgs e)
        {
            string strData = txtCommand.Text;

            for (int i = 0; i < strData.Length; i++)
            {
                // Unlike BinaryOut's string case, this encodes through the port's Encoding, so
                // characters outside that encoding are converted by it rather than truncated.
                BinaryOutNoLog(ComPort.Encoding.GetBytes(strData.Substring(i, 1)));
            }
        }

        /// <summary>
        /// Fills every settings combo box and picks defaults; OpenService later reads the boxes'
        /// Text, not their selected index.
        /// </summary>
        private bool m_enumSerialPorts()
        {
            string[] getPorts = null;

            //Obtain all available serial ports on the computer
            getPorts = SerialPort.GetPortNames();

            //Populate combobox with all available ports
            foreach (string port in getPorts)
            {
                cboPorts.Items.Add(port);
            }

            //Set default selection as the first port.
            if (getPorts.Length > 0)
            {
                // Raises cboPorts_SelectedIndexChanged while flgGood2Go is still false, so that
                // handler returns without closing anything.
                cboPorts.SelectedIndex = 0;
            }

            //Add common baud rates as defined by Microsoft.  No way to query for all supported baud rates.
            cboBaudRate.Items.Add("9600");
            // These are plain strings that OpenService converts with Convert.ToInt32, so any entry
            // must be a decimal number.
            cboBaudRate.Items.Add("19200");
            cboBaudRate.Items.Add("38400");
            cboBaudRate.Items.Add("115200");

            //Set default selection as the first baud rate.
            cboBaudRate.SelectedIndex = 0;

            //存取的單位是位元.一個 byte 有 8 個位元。
            //=7 或是 =8 (實際上一般都設定為 8.你可以不理他)
            cboDataBits.Items.Add(7);
            cboDataBits.Items.Add(8);
            cboDataBits.SelectedIndex = 0;

            // Every stop-bits, parity and handshake entry is an exact enum member name, so
            // Enum.Parse in OpenService accepts it.
            cboStopBits.Items.Add("One");
            cboStopBits.Items.Add("OnePointFive");
            cboStopBits.Items.Add("Two");
            cboStopBits.SelectedIndex = 0;

            cboParity.Items.Add("None");
            cboParity.Items.Add("Even");
            cboParity.Items.Add("Mark");
            cboParity.Items.Add("Odd");
            cboParity.Items.Add("Space");
            cboParity.SelectedIndex = 0;

            cboHandShaking.Items.Add("None");
            cboHandShaking.Items.Add("XOnXOff");
            cboHandShaking.Items.Add("RequestToSend");
            cboHandShaking.Items.Add("RequestToSendXOnXOff");
            cboHandShaking.SelectedIndex = 0;

            if (getPorts.Length > 0)
            {
                // Setting Text overrides the SelectedIndex chosen above, so these final values are
                // what the first open uses unless the user edits them.
                cboPorts.Text = getPorts[0];
            }
            cboBaudRate.Text = "115200";
            cboDataBits.Text = "8";
            cboStopBits.Text = "One";
            cboParity.Text = "None";
            cboHandShaking.Text = "RequestToSend";

            //Return true if any ports were found on the machine
            return cboPorts.Items.Count > 0;
        }

        /// <summary>
        /// Flattens each argument into bytes, sends them in one Write, and also copies them to the
        /// NVWriter.bin log. A short is reduced to its low byte. An int or uint is sent
        /// little-endian with as many bytes as its value needs and at least one, so 391 gives 0x87
        /// 0x01 and 0 gives 0x00. A string gives one byte per char, keeping the low 8 bits. A byte
        /// array is copied unchanged. Other types, such as a lone byte or a long, add nothing, and
        /// a null argument throws.
        /// </summary>
        public void BinaryOut(params object[] p_varData)
        {
            List<byte> objBytes = new List<byte>();
            int intTemp;

            bool flgPortWasClosed = !(ComPort.IsOpen);

            // Opens the port just for this call if it was closed; if opening fails, nothing is
            // sent or logged.
            if (flgPortWasClosed && OpenService(true) == false)
            {
                return;
            }

            foreach (object objTemp in p_varData)
            {
                switch (objTemp.GetType().FullName)
                {
                    case "System.Int16":
                        intTemp = (Int16)objTemp;
                        objBytes.Add((byte)intTemp);
                        break;
                    case "System.Int32":
                        intTemp = Convert.ToInt32(objTemp);
                        do
                        {
                            objBytes.Add((byte)intTemp);
                            intTemp >>= 8;
                        } while (intTemp > 0);
                        break;
                    case "System.UInt32":
                        // A uint above Int32.MaxValue makes Convert.ToInt32 throw
                        // OverflowException, so callers split large values into byte-sized parts
                        // first.
                        intTemp = Convert.ToInt32(objTemp);
                        do
                        {
                            objBytes.Add((byte)intTemp);
                            intTemp >>= 8;
                        } while (intTemp > 0);
                        break;
                    case "System.String":
                        char[] chars = objTemp.ToString().ToCharArray();
                        for (int i = 0; i < chars.Length; i++)
                        {
                            objBytes.Add((byte)chars[i]);
                        }
                        break;
                        case "System.Byte[]":
                                byte[] bytes = (byte[])objTemp;
                                for (int i = 0; i < bytes.Length; i++)
                                {
                                    objBytes.Add(bytes[i]);
                                }
                                break;
                    }
            }

            // The log is written before the port, so bytes are logged even if the port Write then
            // throws.
            objBinaryWriter.Write(objBytes.ToArray(), 0, objBytes.Count);
            ComPort.Write(objBytes.ToArray(), 0, objBytes.Count);

            if (flgPortWasClosed)
            {
                OpenService(false);
            }
        }

        /// <summary>
        /// Uses the same argument-to-byte rules as BinaryOut, but writes only to the port, so these
        /// bytes never appear in NVWriter.bin.
        /// </summary>
        public void BinaryOutNoLog(params object[] p_varData)
          {
              List<byte> objBytes = new List<byte>();
              int intTemp;

              bool flgPortWasClosed = !(ComPort.IsOpen);

              if (flgPortWasClosed && OpenService(true) == false)
              {
                  return;
              }

              foreach (object objTemp in p_varData)
              {
                  switch (objTemp.GetType().FullName)
                  {
                      case "System.Int16":
                          intTemp = (Int16)objTemp;
                          objBytes.Add((byte)intTemp);
                          break;
                      case "System.Int32":
                          intTemp = Convert.ToInt32(objTemp);
                          do
                          {
                              objBytes.Add((byte)intTemp);
                              intTemp >>= 8;
                          } while (intTemp > 0);
                          break;
                      case "System.UInt32":
                          intTemp = Convert.ToInt32(objTemp);
                          do
                          {
                              objBytes.Add((byte)intTemp);
                              intTemp >>= 8;
                          } while (intTemp > 0);
                          break;
                      case "System.String":
                          char[] chars = objTemp.ToString().ToCharArray();
                          for (int i = 0; i < chars.Length; i++)
                          {
                              objBytes.Add((byte)chars[i]);
                          }
                          break;
                      case "System.Byte[]":
                          byte[] bytes = (byte[])objTemp;
                          for (int i = 0; i < bytes.Length; i++)
                          {
                              objBytes.Add(bytes[i]);
                          }
                          break;
                  }
              }

              ComPort.Write(objBytes.ToArray(), 0, objBytes.Count);

              if (flgPortWasClosed)
              {
                  OpenService(false);
              }
          }

        /// <summary>
        /// Opens the port from the combo box settings, or closes it. A port that is missing or in
        /// use, or a box that holds text that is not a valid member name or number, is shown in a
        /// message box. Opening returns whether the port is open; closing always returns true.
        /// </summary>
        private bool OpenService(bool p_flgOpen)
        {
            if (p_flgOpen)
            {
                if (!ComPort.IsOpen)
                {

                    try
                    {
                        //Set the port's settings
                        ComPort.PortName = cboPorts.Text;
                        // Any parse failure here or in the lines below, or a failure of Open, is
                        // caught below, and the port stays closed.
                        ComPort.BaudRate = Convert.ToInt32(cboBaudRate.Text);
                        ComPort.DataBits = Convert.ToInt16(cboDataBits.Text);
                        ComPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), cboStopBits.Text);
                        ComPort.Handshake = (Handshake)System.Enum.Parse(typeof(Handshake), cboHandShaking.Text);
                        ComPort.Parity = (Parity)Enum.Parse(typeof(Parity), cboParity.Text);

                        ComPort.Open();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Cannot open " + cboPorts.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Created only after a successful Open, so each open session starts a fresh
                    // log file.
                    objBinaryWriter = new BinaryWriter(File.Open(fileName, FileMode.Create));
                }

                //Update the UI and whether the settings can be changed
                UIEnable(!ComPort.IsOpen);
                txtStatus.Text = ComPort.PortName + (ComPort.IsOpen ? " Open: " : " Close: ");

                return ComPort.IsOpen;
            }
            else
            {
                if (ComPort.IsOpen)
                {
                    ComPort.Close();
                    // The writer is closed only together with the port, keeping the pair's
                    // lifetimes matched.
                    objBinaryWriter.Close();
                }
                //Update the UI and whether the settings can be changed
                txtStatus.Text = ComPort.PortName + (ComPort.IsOpen ? " Open: " : " Close: ");
                UIEnable(true);

                return true;
            }
        }

        /// <summary>
        /// Closing is enough, since the next OpenService(true) reads cboPorts.Text again and opens
        /// the newly chosen port.
        /// </summary>
        private void cboPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            //if port number changed, close it and reopen it.
            if (!flgGood2Go)
            {
                return;
            }
            OpenService(false);
        }

        /// <summary>
        /// Closes the port and flushes the log file if a session is still open when the form
        /// closes.
        /// </summary>
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OpenService(false);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // This placeholder is always the last item in lstImage, at index lstFile.Items.Count,
            // and clicking it adds a file.
            lstImage.Items.Add("Click to add bitmap image into list.");
        }

        private void lstImage_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lstImage_MouseUp(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 for a click below the items, which the index + 1 > 0 test
            // rejects.
            int index = lstImage.IndexFromPoint(e.Location);
            if (index + 1 > 0 && index < lstFile.Items.Count)
            {
                if (MessageBox.Show("Remove this image?", "Confirm Removal", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    // Both lists are removed at the same index so that lstImage[i] keeps naming
                    // lstFile[i].
                    lstFile.Items.RemoveAt(index);
                    lstImage.Items.RemoveAt(index);
                }
            }
            else if (index == lstFile.Items.Count)
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                //設定對話窗的標題
                fileDialog.Title = "Select file";
                //設定預設目錄
                fileDialog.InitialDirectory = @".\";
                //只讀取.bmp檔
                fileDialog.Filter = "Bitmap files (*.bmp)|*.bmp";
                //當按下讀取檔案的讀取鈕(ok)
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The placeholder is copied to a new last slot, the path is appended, and the
                    // old placeholder slot gets the file name. For example, with 2 files the
                    // placeholder moves from index 2 to 3, and index 2 becomes the new name.
                    lstImage.Items.Add(lstImage.Items[index]);
                    lstFile.Items.Add(fileDialog.FileName);
                    lstImage.Items[index] = Path.GetFileName(lstFile.Items[index].ToString());
                }
            }
        }

        private void btnNVUpload_Click(object sender, EventArgs e)
        {
            DoSendImageToPrinter();
        }

        private void btnNVPrint_Click(object sender, EventArgs e)
        {
            bool flgPortWasClosed = !(ComPort.IsOpen);

            if (OpenService(true) == false)
            {
                return;
            }

            // Requests each stored image number from 1 to 255 in turn with mode 0; every value is
            // under 256, so each call sends exactly four bytes, none of them logged.
            for (int i = 1; i <= 255; i++)
            {
                BinaryOutNoLog(0x1c, 0x70, i, 0);
            }
            if (flgPortWasClosed)
            {
                OpenService(false);
            }
        }

        private void btnNVErase_Click(object sender, EventArgs e)
        {
            bool flgPortWasClosed = !(ComPort.IsOpen);

            if (OpenService(true) == false)
            {
                return;
            }

            // ESC/POS FS q with a count of 0 defines no stored images, which leaves the stored set
            // empty.
            BinaryOutNoLog(0x1c, 0x71, 0);
            if (flgPortWasClosed)
            {
                OpenService(false);
            }
        }

        private void btnRasterPrint_Click(object sender, EventArgs e)
        {
            bool flgPortWasClosed = !(ComPort.IsOpen);

            if (OpenService(true) == false)
            {
                return;
            }

            IntPtr imageBMP = IntPtr.Zero;
            byte[] chrData = new byte[0];
            uint uifRes = 0;

            uint uilTotalY = 0;
            uint uilTotalX = 0;
            uint uilOffsetY = 0;
            uint uilDataY = 0;
            uint uilDataX = 0;

            // ESC @ resets the printer before any image; it goes through BinaryOut, so it is
            // logged.
            BinaryOut(0x1B, 0x40);
            foreach (string strfilename in lstFile.Items)
            {
                // FindString matches by prefix and returns the first hit, so a path listed twice
                // reports its first position.
                MessageBox.Show("Image " + (lstFile.FindString(strfilename) + 1).ToString() + ": " + Path.GetFileName(strfilename), "Confirm Print", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                //Get Image details
                uifRes = getImageSize(ref uilTotalY, ref uilTotalX, strfilename);
                if (uifRes > 0)
                {
                    //Set BMP data size and point to memory
                    imageBMP = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)uifRes);
                    if (imageBMP != IntPtr.Zero)
                    {
                        uilOffsetY = 0;
                        uilDataY = 0;
                        // Row length in bytes, padded to a multiple of 4; for example, a 200-dot
                        // width gives ceil(6.25) = 7, and 7 × 4 = 28 bytes per row.
                        uilDataX = (uint)Math.Ceiling(uilTotalX / 32.0) * 4;

                        //Get raster bit image
                        uifRes = getRasterBitImage(imageBMP, uilTotalY, uilTotalX, strfilename);

                        BinaryOut(0x1b, 0x02);
                        // Sends the image in strips of at most 160 rows; a 400-row image goes as
                        // 160, 160 and 80 rows.
                        while (uilTotalY > uilOffsetY)
                        {
                            //取高度
                            uilDataY = Math.Min(uilTotalY - uilOffsetY, 160u);
                            //放資料的陣列
                            chrData = new byte[uilDataX * uilDataY];

                            //copy到陣列
                            System.Runtime.InteropServices.Marshal.Copy(new IntPtr(imageBMP.ToInt64() + uilDataX * uilOffsetY), chrData, 0, chrData.Length);
                            uilOffsetY += uilDataY;
                            //print bit image
                            BinaryOut(0x1D, 0x76, 0x30, 0, uilDataX % 0x100, uilDataX / 0x100, uilDataY % 0x100, uilDataY / 0x100, chrData);
                        }
                        BinaryOut(0x1B, 0x03);
                        // Freed per file once all strips are sent; a file whose size query returns
                        // 0 never allocates.
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(imageBMP);
                        imageBMP = IntPtr.Zero;
                    }
                }
            }

            if (flgPortWasClosed)
            {
                OpenService(false);
            }
        }

        private void btnBitimagePrint_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Converts each listed file to a stored-image record and sends them all as one FS q
        /// definition: a count byte, then for each image its width and height in 8-dot units
        /// followed by its data.
        /// </summary>
        private void DoSendImageToPrinter()
        {
            bool flgPortWasClosed = !(ComPort.IsOpen);

            if (OpenService(true) == false)
            {
                return;
            }

            IntPtr imageBMP = IntPtr.Zero;
            byte[] chrData = new byte[0];
            uint uifRes;

            uint uilTotalY = 0;
            uint uilTotalX = 0;

            foreach (string strfilename in lstFile.Items)
            {
                MessageBox.Show("Image " + (lstFile.FindString(strfilename) + 1).ToString() + ": " + Path.GetFileName(strfilename), "Confirm Upload", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // chrData stays shorter than 4 until the first image converts, so the count header
                // is sent once before the first image data. If early files fail, it is sent again
                // before the next file.
                if (chrData.Length < 4) BinaryOut(0x1C, 0x71, lstFile.Items.Count); //Erase first

                //Get Image details
                uifRes = getImageSize(ref uilTotalY, ref uilTotalX, strfilename);
                if (uifRes > 0)
                {
                    //Set BMP data size and point to memory
                    chrData = new byte[uifRes];
                    imageBMP = System.Runtime.InteropServices.Marshal.AllocHGlobal(chrData.Length);
                    if (imageBMP != IntPtr.Zero)
                    {
                        //Get NV Bitimage
                        uifRes = getNVBitImage(imageBMP, uilTotalY, uilTotalX, strfilename);
                        //Copy to byte array
                        System.Runtime.InteropServices.Marshal.Copy(imageBMP, chrData, 0, chrData.Length);
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(imageBMP);
                        imageBMP = IntPtr.Zero;

                        // FS q takes both dimensions in units of 8 dots; for example, 384 × 160
                        // dots become x = 48 and y = 20.
                        uilTotalY = uilTotalY / 8;
                        uilTotalX = uilTotalX / 8;

                        //Send NV Bitimage
                        BinaryOut(uilTotalX % 0x100, uilTotalX / 0x100, uilTotalY % 0x100, uilTotalY / 0x100, chrData);
                    }
                }
            }

            // Sent once after the loop without logging, even when no image was converted.
            BinaryOutNoLog(0x1D, 0x07, 0x02, 0x01, 0x01);

            if (flgPortWasClosed)
            {
                OpenService(false);
            }
        }

        /// <summary>
        /// Only the three stored-image buttons are toggled; the raster and bitimage buttons keep
        /// their own state.
        /// </summary>
        private void UIEnable(bool p_boolUIEnable)
        {
            btnNVUpload.Enabled = p_boolUIEnable;
            btnNVErase.Enabled = p_boolUIEnable;
            btnNVPrint.Enabled = p_boolUIEnable;
        }

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

        }

        private void cboBaudRate_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lstImage_DragEnter(object sender, DragEventArgs e)
        {
            // Without this, Effect stays None and the list refuses the drop; any drag carrying
            // file paths is accepted here and checked on drop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
        }

        private void lstImage_DragDrop(object sender, DragEventArgs e)
        {
            foreach (string strfilename in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                using (FileStream fsSource = new FileStream(strfilename, FileMode.Open, FileAccess.Read))
                {
                    byte[] bytHeader = new byte[32];

                    //Determine file type
                    fsSource.Read(bytHeader, 0, bytHeader.Length);
                    // 0x42 0x4D is the BMP file signature; a file shorter than 32 bytes leaves
                    // zeros in the header and fails here.
                    if (bytHeader[0] != 0x42 || bytHeader[1] != 0x4D)
                    {
                        MessageBox.Show(Path.GetFileName(strfilename) + " contains no Bitmap image.", "Bad file format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The continue leaves the using block, so the stream is disposed before
                        // the next file is checked.
                        continue;
                    }

                    // Offset 28 is the low byte of the bitmap header's bits-per-pixel field, so
                    // only 1-bit images pass.
                    if (bytHeader[28] != 0x01)
                    {
                        MessageBox.Show(Path.GetFileName(strfilename) + " is not monochrome.", "Bad file format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                }

                //取得目前有多少項目
                int intFileInc = lstFile.Items.Count;
                //Copy+New
                lstImage.Items.Add(lstImage.Items[intFileInc]);
                // The same placeholder shuffle as in lstImage_MouseUp keeps lstImage one item
                // longer than lstFile, with matching indexes.
                lstFile.Items.Add(strfilename);
                //Copy
                lstImage.Items[intFileInc] = Path.GetFileName(lstFile.Items[intFileInc].ToString());
            }
        }
    }
}
