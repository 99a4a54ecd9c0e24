/*
 * Builds raw ESC/POS command bytes for a receipt printer. Each method returns a new array and
 * sends nothing, so callers join the results and write them to the printer in the order they want.
 * Most methods are a fixed command with one parameter byte at the end. The barcode and QR code
 * builders place the caller's data after a header, and for QR code before a closing print block.
 */
using System;

namespace LOGOToolKit
{
    class EscPOS
    {
        public EscPOS()
        {

        }

        ~EscPOS()
        {
        }

        public byte[] Initialize()
        {
            // ESC @ resets the printer's settings, so send it before any formatting commands, not
            // after them.
            return (new byte[] { 27, 64 });
        }

        public byte[] PageMode(Boolean Param)
        {
            // false selects standard mode (ESC S) and true selects page mode (ESC L).
            if (!Param)
                return (new byte[] { 27, 83 });
            else
                return (new byte[] { 27, 76 });
        }

        public byte[] Align(byte Param)// 0:left, 1: center, 2:right
        {
            // Param is not checked and goes out as the third byte as it is.
            return (new byte[] { 27, 97, Param });
        }

        public byte[] CutPartial()
        {
            return (new byte[] { 27, 109 });
        }
        public byte[] CutFull()
        {
            return (new byte[] { 27, 105 });
        }

        public byte[] EmphasizedMode(Boolean Param)
        {
            // The flag becomes the third byte, 1 for true and 0 for false.
            return (new byte[] { 27, 71, (byte)(Param ? 1 : 0) });
        }

        public byte[] LineSpacing(byte Param)
        {
            return (new byte[] { 27, 51, Param });
        }

        public byte[] FeedLine(byte Param)
        {
            return (new byte[] { 27, 100, Param });
        }

        public byte[] FeedDot(byte Param)
        {
            return (new byte[] { 27, 74, Param });
        }

        public byte[] FeedDotBack(byte Param)
        {
            return (new byte[] { 27, 75, Param });
        }

        public byte[] CrLf()
        {
            return new byte[] { 13, 10 };
        }

        public byte[] FontSize(byte Width, byte Height)
        {
            // Width goes in the high nibble and Height in the low one, so Width 1 and Height 1
            // give 0x11; a Height above 15 would spill into the width bits.
            return (new byte[] { 29, 33, (byte)(Width << 4 | Height) });
        }

        public byte[] PrintNV(byte Param)
        {
            // FS p takes the stored image number in Param and a final mode byte of 0.
            return (new byte[] { 0x1C, 0x70, Param, 0x00 });
        }

        public byte[] StatusRealTime()
        {
            // Four DLE EOT requests, for status types 1 to 4, are packed into one array, so the
            // printer answers with four status bytes.
            return (new byte[] { 0x10, 0x04, 0x01, 0x10, 0x04, 0x02, 0x10, 0x04, 0x03, 0x10, 0x04, 0x04 });
        }

        /// <summary>
        /// 列印一維條碼
        /// </summary>
        /// <param name="p_bufData">條碼內容</param>
        /// <param name="p_intHeight">條碼高度</param>
        public byte[] eReceiptBarCode(byte[] p_bufData, int p_intHeight)
        {
            // The casts keep only the low 8 bits, so a height of 256 becomes 0 and the length byte
            // matches only data of up to 255 bytes.
            byte[] bHeader = new byte[]
            {
                0x1D, 0x48, 0x30,           //設定條碼HRI字元位置，0:不列印,1:上方,2:下方,3:上下
                0x1D, 0x66, 0x00,           //設定條碼 HRI 列印文字 0: 標準大小 1:壓縮
                0x1D, 0x77, 0x01,           //設定條碼線外 2~6
                0x1D, 0x68, (byte)p_intHeight,  //設定條碼高度 1~255
                0x1D, 0x6B, 0x45,           //0x1D, 0x6B(必要符號), 0x45(代號), (後面接長度)
                (byte)p_bufData.Length
            };

            // No terminator follows the data, because the length byte already tells the printer
            // where it ends.
            byte[] bufCmds = new byte[bHeader.Length + p_bufData.Length];
            bHeader.CopyTo(bufCmds, 0);
            p_bufData.CopyTo(bufCmds, bHeader.Length);

            return bufCmds;
        }

        /// <summary>
        /// 列印QRCODE
        /// </summary>
        /// <param name="p_bufData">QRCODE內容</param>
        public byte[] eReceiptQRCode(byte[] p_bufData)
        {
            // The store length is the data length plus 3 for the 0x31 0x50 0x30 bytes after it,
            // sent low byte first: 300 data bytes give 303, sent as 0x2F, 0x01.
            byte[] bHeader = new byte[]
            {
                0x1D, 0x28, 0x6B, 0x03, 0x00,                 //設定QRCODE 位元寬度
                0x31, 0x76, 0x06,                             //設定位元寬度是 6格
                0x1D, 0x28, 0x6B, 0x04, 0x00,                 //設定 QRCODE 型號
                0x31, 0x41, 0x32, 0x00,                       //型號代號 2
                0x1D, 0x28, 0x6B, 0x03, 0x00,                 //設定QRCODE 內文校正等級
                0x31, 0x43, 0x03,                             //等級 0~3
                0x1D, 0x28, 0x6B, 0x03, 0x00,                 //檢查QRCODE儲存量
                0x31, 0x45, 0x30,                             //檢查內部容量
                0x1D, 0x28, 0x6B, (byte)((p_bufData.Length + 3) & 0xFF), (byte)((p_bufData.Length + 3) >> 8),   //根據QRCODE字元總長度
                0x31, 0x50, 0x30                              //設定QRCODE 內容
            };
            byte[] bPrint = new byte[]
            {
                0x1D, 0x28, 0x6B, 0x03, 0x00,                 //設定QRCODE 包裝格式
                0x31, 0x51, 0x30
            };

            // The settings and store header come before the data, and the print block only after
            // it; 100 data bytes give 41 + 100 + 8 = 149 bytes.
            byte[] bufCmds = new byte[bHeader.Length + p_bufData.Length + bPrint.Length];
            bHeader.CopyTo(bufCmds, 0);
            p_bufData.CopyTo(bufCmds, bHeader.Length);
            bPrint.CopyTo(bufCmds, bHeader.Length + p_bufData.Length);

            return bufCmds;
        }
    }
}
