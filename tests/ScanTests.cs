using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace Syvivia.Tests
{
    /// <summary>TWAIN (against stubs/twain), BMPUtils and OMRUtils as 006's Form1 and worker threads join them.</summary>
    public class ScanTests
    {
        private static string NewDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "scan-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        private static void MakeBmp(string path, int width, int height, int dpi, Color color)
        {
            using (var bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                bmp.SetResolution(dpi, dpi);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(new SolidBrush(color), width / 4, height / 4, width / 2, height / 2);
                }
                bmp.Save(path, ImageFormat.Bmp);
            }
        }

        [Fact]
        public void DibOfAnotherDpiIsRescaledToTheSetting()
        {
            var dir = NewDir();
            MakeBmp(Path.Combine(dir, "in.bmp"), 100, 50, 100, Color.Black);
            var bytes = File.ReadAllBytes(Path.Combine(dir, "in.bmp"));
            BitConverter.GetBytes(3937).CopyTo(bytes, 38); // 100 DPI; libgdiplus writes 96
            var dib = telteTra.Twain.GlobalAlloc(0x42, bytes.Length - 14);
            Marshal.Copy(bytes, 14, telteTra.Twain.GlobalLock(dib), bytes.Length - 14);
            telteTra.BMPUtils.DIBToBMPWithFile(IntPtr.Zero, dib, Path.Combine(dir, "out.bmp"), 200);
            using (var image = Image.FromFile(Path.Combine(dir, "out.bmp")))
                Assert.Equal(new Size(200, 100), image.Size);

            // 004's copy (ScanTemplateImageForm's scans) tells its caller that the file could not be written
            dib = telteTra.Twain.GlobalAlloc(0x42, bytes.Length - 14);
            Marshal.Copy(bytes, 14, telteTra.Twain.GlobalLock(dib), bytes.Length - 14);
            Assert.Throws<DirectoryNotFoundException>(() => selreTia.BMPUtils.DIBToBMPWithFile(dib, Path.Combine(dir, "gone", "out.bmp")));
        }

        [Fact]
        public void SingleSideIsTurnedByDirectionGreyedAndBackedUp()
        {
            var dir = NewDir();
            var backup = Directory.CreateDirectory(Path.Combine(dir, "backup")).FullName;
            MakeBmp(Path.Combine(dir, "a.bmp"), 300, 400, 150, Color.Red);
            var percents = new int[24];
            Assert.Equal(0, OMRUtils.saveImageFromFile(Path.Combine(dir, "a.bmp"), dir, "a", 80, 1, 0, 0, 63, 2, 200, new double[2], percents, dir, backup));
            using (var jpeg = (Bitmap)Image.FromFile(Path.Combine(dir, "a.jpg")))
            {
                Assert.Equal(new Size(400, 300), jpeg.Size);
                Assert.Equal(200, (int)Math.Round(jpeg.VerticalResolution));
                var c = jpeg.GetPixel(200, 150);
                Assert.True(Math.Abs(c.R - c.B) < 8 && c.R < 150);
            }
            Assert.True(File.Exists(Path.Combine(backup, "a.jpg")));
            Assert.Equal(new[] { 400, 300 }, percents.Take(2));
        }
    }
}
