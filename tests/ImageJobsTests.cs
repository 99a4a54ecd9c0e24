using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LOGOToolKit.Tests
{
    /// <summary>
    /// data/logo384x16.bmp (bottom-up, palette black, white) and data/logo32x200.bmp (top-down,
    /// palette white, black) both have a dark dot where (x + 2y) % 5 == 0, y counted from the top.
    /// </summary>
    public class ImageJobsTests
    {
        private static readonly string s_strData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        private static readonly string[] s_strLogos = { Path.Combine(s_strData, "logo384x16.bmp"), Path.Combine(s_strData, "logo32x200.bmp") };

        /// <summary>
        /// Calls the list box's private DragDrop handler by reflection with a file-drop payload,
        /// answers every box with OK and returns the captions shown.
        /// </summary>
        private static System.Collections.Generic.List<string> Drop(frmMain p_form, params string[] p_strFiles)
        {
            return Printer.Answer(DialogResult.OK, () => Printer.Call(p_form, "lstImage_DragDrop", Printer.Control<ListBox>(p_form, "lstImage"),
                new DragEventArgs(new DataObject(DataFormats.FileDrop, p_strFiles), 0, 0, 0, DragDropEffects.All, DragDropEffects.All)));
        }

        /// <summary>
        /// A set bit in the expected data means a dark dot, so this pattern stands for the pixels
        /// of both sample logos.
        /// </summary>
        private static bool IsDot(int x, int y)
        {
            return (x + 2 * y) % 5 == 0;
        }

        /// <summary>
        /// Packs p_intCount rows with the leftmost pixel in the high bit; p_intTop shifts the
        /// pattern so a later block can start partway down the image.
        /// </summary>
        private static byte[] Rows(int p_intWidth, int p_intTop, int p_intCount)
        {
            // Rounds the width up to whole 32-pixel groups, in bytes: 384 gives 415 / 32 = 12,
            // times 4 = 48, and 32 gives 4.
            int intStride = (p_intWidth + 31) / 32 * 4;
            byte[] bytData = new byte[intStride * p_intCount];
            for (int y = 0; y < p_intCount; y++)
                for (int x = 0; x < p_intWidth; x++)
                    if (IsDot(x, p_intTop + y)) bytData[y * intStride + x / 8] |= (byte)(0x80 >> x % 8);
            return bytData;
        }

        private static byte[] Columns(int p_intWidth, int p_intHeight)
        {
            // Each column takes height/8 bytes with the top pixel in the high bit, so 384x16 gives
            // 768 bytes and 32x200 gives 800.
            byte[] bytData = new byte[p_intWidth * p_intHeight / 8];
            for (int x = 0; x < p_intWidth; x++)
                for (int y = 0; y < p_intHeight; y++)
                    if (IsDot(x, y)) bytData[x * p_intHeight / 8 + y / 8] |= (byte)(0x80 >> y % 8);
            return bytData;
        }

        private static byte[] Concat(params byte[][] p_bytParts)
        {
            return p_bytParts.SelectMany(part => part).ToArray();
        }

        [Fact]
        public void DropListsOneBitBitmapsAndClickRemoves()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                ListBox lstImage = Printer.Control<ListBox>(form, "lstImage");
                ListBox lstFile = Printer.Control<ListBox>(form, "lstFile");

                // Of a 1-bit logo, the test assembly and a colour bitmap, only the logo is
                // accepted; the other two each raise a Bad file format box.
                Assert.Equal(new[] { "Bad file format", "Bad file format" },
                    Drop(form, s_strLogos[0], typeof(ImageJobsTests).Assembly.Location, Path.Combine(s_strData, "colour1x1.bmp")));
                Assert.Equal(new[] { s_strLogos[0] }, lstFile.Items.Cast<string>());
                Assert.Equal(new[] { "logo384x16.bmp", "Click to add bitmap image into list." }, lstImage.Items.Cast<string>());

                // Releasing the left button 5 pixels inside the first item's rectangle removes it
                // from both lists.
                var rect = lstImage.GetItemRectangle(0);
                Printer.Answer(DialogResult.OK, () => Printer.Call(form, "lstImage_MouseUp", lstImage, new MouseEventArgs(MouseButtons.Left, 1, rect.X + 5, rect.Y + 5, 0)));
                Assert.Empty(lstFile.Items);
                Assert.Equal(new[] { "Click to add bitmap image into list." }, lstImage.Items.Cast<string>());
            }
        }

        [Fact]
        public void UploadAsLogoSendsEachImageInColumns()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                Drop(form, s_strLogos);
                Assert.Equal(new[] { "Confirm Upload", "Confirm Upload" },
                    Printer.Answer(DialogResult.OK, Printer.Control<Button>(form, "btnNVUpload").PerformClick));

                // The first 0x02 matches the two images, and the sizes are low byte first: 0x30 is
                // 384/8 and the next 0x02 is 16/8, then 0x04 and 0x19 are 32/8 and 200/8.
                byte[] expected = Concat(new byte[] { 0x1C, 0x71, 0x02, 0x30, 0x00, 0x02, 0x00 }, Columns(384, 16),
                    new byte[] { 0x04, 0x00, 0x19, 0x00 }, Columns(32, 200), new byte[] { 0x1D, 0x07, 0x02, 0x01, 0x01 });
                Assert.Equal(expected, printer.Received(expected.Length));
                // NVWriter.bin in the working directory holds everything sent except the last five
                // bytes.
                Assert.Equal(expected.Take(expected.Length - 5), File.ReadAllBytes("NVWriter.bin"));
            }
        }

        [Fact]
        public void PrintAsRasterSendsRowsInBlocksOf160()
        {
            using (Printer printer = new Printer())
            using (frmMain form = printer.Open())
            {
                Drop(form, s_strLogos);
                Assert.Equal(new[] { "Confirm Print", "Confirm Print" },
                    Printer.Answer(DialogResult.OK, Printer.Control<Button>(form, "btnRasterPrint").PerformClick));

                // 0x1B 0x40 comes once, and each image sits between 0x1B 0x02 and 0x1B 0x03. The
                // headers give 48 bytes by 16 rows, then 4 bytes by 0xA0 = 160 rows and 4 by 0x28
                // = 40 rows, so the 200-row image is split and its second block restarts the
                // pattern at row 160.
                byte[] expected = Concat(new byte[] { 0x1B, 0x40, 0x1B, 0x02, 0x1D, 0x76, 0x30, 0x00, 0x30, 0x00, 0x10, 0x00 }, Rows(384, 0, 16),
                    new byte[] { 0x1B, 0x03, 0x1B, 0x02, 0x1D, 0x76, 0x30, 0x00, 0x04, 0x00, 0xA0, 0x00 }, Rows(32, 0, 160),
                    new byte[] { 0x1D, 0x76, 0x30, 0x00, 0x04, 0x00, 0x28, 0x00 }, Rows(32, 160, 40), new byte[] { 0x1B, 0x03 });
                Assert.Equal(expected, printer.Received(expected.Length));
            }
        }
    }
}
