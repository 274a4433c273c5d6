using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace Syvivia.Tests
{
    /// <summary>Issue 5: TWAIN (against stubs/twain), BMPUtils and OMRUtils as 006's Form1 and worker threads join them.</summary>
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

        /// <summary>A window that lets Twain see its messages and records what Twain sends it, as Form1 does.</summary>
        private class ScanForm : Form, IMessageFilter
        {
            public readonly telteTra.Twain Twain = new telteTra.Twain();
            public readonly List<int> Messages = new List<int>();
            public ScanForm()
            {
                var timer = new Timer { Interval = 50, Enabled = true };
                timer.Tick += (s, e) => { if (Messages.Contains(0x700D)) Close(); };
            }
            public bool PreFilterMessage(ref Message m) => Twain.ProcessMessage(ref m);
            protected override void DefWndProc(ref Message m)
            {
                if (m.Msg >= 0x700C && m.Msg <= 0x7017) Messages.Add(m.Msg); else base.DefWndProc(ref m);
            }
        }

        [Fact]
        public void ScanningThreeSheetSidesGivesBmpsAndAMergedJpeg()
        {
            var root = NewDir();
            var feeder = Directory.CreateDirectory(Path.Combine(root, "feeder")).FullName;
            var twainFolder = Directory.CreateDirectory(Path.Combine(root, "twain")).FullName;
            var examFolder = Directory.CreateDirectory(Path.Combine(root, "exam")).FullName;
            MakeBmp(Path.Combine(feeder, "1.bmp"), 300, 400, 200, Color.Red);
            MakeBmp(Path.Combine(feeder, "2.bmp"), 300, 400, 200, Color.Blue);
            MakeBmp(Path.Combine(feeder, "3.bmp"), 300, 400, 200, Color.Green);
            Environment.SetEnvironmentVariable("SYVIVIA_SCANNER_FOLDER", feeder);

            var form = new ScanForm();
            form.Shown += (s, e) =>
            {
                Application.AddMessageFilter(form);
                Assert.True(form.Twain.Initialize(form.Handle, twainFolder, "sn_k", "0101", 200, 2, 0, true));
                Assert.True(form.Twain.Acquire());
            };
            form.ShowDialog();  // a modal loop ends when the form closes; Mono's Application.Run at times misses its WM_QUIT
            Application.RemoveMessageFilter(form);

            Assert.Equal(new[] { 0x700C, 0x700D, 0x700E, 0x700E }, form.Messages.OrderBy(m => m));
            Assert.Equal(new[] { "sn_k_0101_0001_A.bmp", "sn_k_0101_0001_B.bmp", "sn_k_0101_0002_A.bmp" },
                form.Twain.bitmapQueue.Select(d => Path.GetFileName(d.fileName)));
            foreach (var data in form.Twain.bitmapQueue)
                telteTra.BMPUtils.DIBToBMPWithFile(IntPtr.Zero, data.hBitmap, data.fileName, 200);
            Assert.Equal(File.ReadAllBytes(Path.Combine(feeder, "2.bmp")), File.ReadAllBytes(Path.Combine(twainFolder, "sn_k_0101_0001_B.bmp")));

            Assert.Equal(0, OMRUtils.mergeImageFromFiles(Path.Combine(twainFolder, "sn_k_0101_0001_A.bmp"), Path.Combine(twainFolder, "sn_k_0101_0001_B.bmp"),
                examFolder, "sn_k_0101_0001", 80, 1, 1, 0, 63, 1, 200, new double[2], new int[24], root, ""));
            using (var jpeg = Image.FromFile(Path.Combine(examFolder, "sn_k_0101_0001.jpg")))
            {
                Assert.Equal(new Size(600, 400), jpeg.Size);
                Assert.Equal(200, (int)Math.Round(jpeg.HorizontalResolution));
                var merged = (Bitmap)jpeg;
                Assert.True(merged.GetPixel(150, 200).R > 200 && merged.GetPixel(450, 200).B > 200);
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

        [Fact]
        public void UnreadableBmpGivesAnErrorFileThatASuccessfulRetryRemoves()
        {
            var dir = NewDir();
            File.WriteAllBytes(Path.Combine(dir, "x.bmp"), new byte[] { 0x42, 0x4D, 1, 2, 3 });
            Assert.Equal(1, OMRUtils.saveImageFromFile(Path.Combine(dir, "x.bmp"), dir, "x", 80, 1, 1, 0, 63, 1, 200, new double[2], new int[24], dir));
            Assert.False(File.Exists(Path.Combine(dir, "x.jpg")));
            Assert.True(File.ReadAllText(Path.Combine(dir, "x.err")).Length > 0);

            MakeBmp(Path.Combine(dir, "x.bmp"), 30, 40, 200, Color.Red);
            Assert.Equal(0, OMRUtils.saveImageFromFile(Path.Combine(dir, "x.bmp"), dir, "x", 80, 1, 1, 0, 63, 1, 200, new double[2], new int[24], dir));
            Assert.False(File.Exists(Path.Combine(dir, "x.err")));
        }

        [Fact]
        public void CutMergeScaleAndSurround()
        {
            var dir = NewDir();
            MakeBmp(Path.Combine(dir, "s.bmp"), 200, 100, 200, Color.Black);
            var content = OMRUtils.ImageToBuffer(OMRUtils.BufferToImage(File.ReadAllBytes(Path.Combine(dir, "s.bmp"))));
            Func<byte[], Size> size = b => OMRUtils.BufferToImage(b).Size;

            Assert.Equal(new Size(50, 30), size(OMRUtils.cutImage(content, new RectangleF(10, 10, 50, 30))));
            Assert.Equal(new Size(20, 100), size(OMRUtils.cutImage(OMRUtils.BufferToImage(content), new Rectangle(180, 0, 50, 200))));
            int w, h;
            OMRUtils.mergeImage(new List<byte[]> { OMRUtils.cutImage(content, new RectangleF(0, 0, 50, 30)), OMRUtils.cutImage(content, new RectangleF(0, 0, 40, 20)) }, 1, out w, out h);
            Assert.Equal(new Size(50, 50), new Size(w, h));
            Assert.Equal(new Size(90, 30), size(OMRUtils.cutAndMergeImage(content, new List<Rectangle> { new Rectangle(0, 0, 50, 30), new Rectangle(0, 0, 40, 20) }, -1, 0)));
            Assert.Equal(new Size(100, 50), size(OMRUtils.ScaleImage(content, 0.5f)));
            var box = OMRUtils.parseSurroundRegion(content);
            Assert.InRange(box.X, 49, 51);
            Assert.InRange(box.Width, 99, 101);
            Assert.InRange(box.Height, 49, 51);
        }
    }
}
