/*
 * Builds a BMP file on disk from a packed DIB held in a global memory handle. The info header read
 * from that memory gives the palette and pixel sizes, and a 14-byte file header is written in
 * front of a copy of the memory. The image is rescaled through GDI+ when its stored resolution
 * differs from the requested DPI. Each step is logged with the caller's handle and the short file
 * name, exceptions are logged rather than thrown, and the handle is unlocked and freed in a
 * finally block, so the caller must not use it afterwards.
 */
using log4net;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace telteTra
{
    public class BMPUtils
    {
        // for DIBToBMP
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern bool GlobalUnlock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        private static readonly ILog logger = LogManager.GetLogger(typeof(BMPUtils));

        /// <summary>
        /// settingDPI is the target resolution; thisHandle appears only in log lines.
        /// </summary>
        public static void DIBToBMPWithFile(IntPtr thisHandle, IntPtr hBitmap, string bmpFileName, int settingDPI)
        {
            string shortfilename = getSimpleFilename(bmpFileName);
            try
            {
                // The header, the palette and the pixel rows are read from this pointer as one
                // contiguous block, in that order.
                IntPtr hdib = GlobalLock(hBitmap);
                logger.Info(string.Format("\t创建图像@This:{0}@{1}@1@LOCK@Bitmap:{2},Ptr:{3}", thisHandle.ToString("x8"), shortfilename, hBitmap.ToString("x8"), hdib.ToString("x8")));

                // B、构建Bmp File Header
                BITMAPFILEHEADER bfh = new BITMAPFILEHEADER();
                // 从Bitmap Handle 中复制 Bitmap_Info_Header数据	
                Type structType = typeof(BITMAPINFOHEADER); // 获得指定类型的Class对象   
                BITMAPINFOHEADER bih = (BITMAPINFOHEADER)Marshal.PtrToStructure(hdib, structType);
                if (bih.biSizeImage == 0)
                {
                    // Each row is padded to a 4-byte boundary: for width 1654 at 1 bpp, (1654 +
                    // 31) & ~31 = 1664 bits, >> 3 = 208 bytes per row, times the absolute height,
                    // since a negative height marks top-down rows.
                    bih.biSizeImage = (((bih.biWidth * bih.biBitCount + 31) & ~31) >> 3) * Math.Abs(bih.biHeight);
                }
                if (bih.biClrUsed == 0 && bih.biBitCount < 16)
                {
                    // An implied full palette: 1 bpp gives 2 entries and 8 bpp gives 256, each 4
                    // bytes; 16 bpp and above keep 0 and have no palette.
                    bih.biClrUsed = 1 << bih.biBitCount;
                }
                // Uses 3780 pixels per metre as 96 dpi and reads only the horizontal value: 11811
                // px/m gives 11811 * 96 / 3780 = 299.96, rounded to 300; a missing value of 0
                // gives 0.
                int DPISW = (int)Math.Round(bih.biXPelsPerMeter * 1.0d * 96 / 3780, 0);
                logger.Info(string.Format("\t创建图像@This:{0}@{1}@2@BMIH@W:{2},H:{3},BPP:{4},DPI:{5},Imglen:{6},Clrused:{7}", thisHandle.ToString("x8"), shortfilename, bih.biWidth, bih.biHeight, bih.biBitCount, DPISW, bih.biSizeImage, bih.biClrUsed));

                // With Pack = 1 and the two chars marshalled as single bytes this is 14, the same
                // count the writer below emits.
                int bfhLen = Marshal.SizeOf(typeof(BITMAPFILEHEADER));
                int bmpLen = bih.biSize + bih.biClrUsed * 4 + bih.biSizeImage;
                // 构建 Bitmap File Header
                bfh.Type = new char[2] { 'B', 'M' };
                bfh.Size = bfhLen + bmpLen;
                // For a 1 bpp image with a 40-byte header, OffBits = 14 + 40 + 2 * 4 = 62.
                bfh.OffBits = bfhLen + bih.biSize + bih.biClrUsed * 4;
                logger.Info(string.Format("\t创建图像@This:{0}@{1}@3@BMFH@Filelen:{2},Off:{3}", thisHandle.ToString("x8"), shortfilename, bfh.Size, bfh.OffBits));
                // 创建BMP字节数组，并将内存复制进去
                Byte[] bmpByteArr = new Byte[bfh.Size];
                // 使用Stream 写入bfh元素		
                using (MemoryStream ms = new MemoryStream(bmpByteArr))
                {
                    using (BinaryWriter writer = new BinaryWriter(ms))
                    {
                        // Writes exactly 2 + 4 + 2 + 2 + 4 = 14 bytes, so the DIB copied at offset
                        // bfhLen follows the header with no gap.
                        writer.Write((Byte)'B');
                        writer.Write((Byte)'M');
                        writer.Write(bfh.Size);
                        writer.Write(bfh.reserved1);
                        writer.Write(bfh.reserved2);
                        writer.Write(bfh.OffBits);
                    }
                }
                logger.Info(string.Format("\t创建图像@This:{0}@{1}@4@MSBW@Len:{2}", thisHandle.ToString("x8"), shortfilename, bfhLen));

                // 复制BitmapFileHeader & MemBitmap 到ByteArray
                Marshal.Copy(hdib, bmpByteArr, bfhLen, bmpLen);
                logger.Info(string.Format("\t创建图像@This:{0}@{1}@5@COPY@Start:{2},Len:{3}", thisHandle.ToString("x8"), shortfilename, bfhLen, bmpLen));

                // A resolution of 0 or less is only logged, and a resolution equal to settingDPI
                // needs no change; both keep the unscaled bytes.
                if (DPISW <= 0)
                {
                    logger.Info(string.Format("\t创建图像@This:{0}@{1}@图像分辨率值无效{2}-{3}", thisHandle.ToString("x8"), shortfilename, settingDPI, DPISW));
                }
                else if (settingDPI != DPISW)
                {
                    // A non-zero resolution below 100 is also written unscaled and is not logged.
                    if (DPISW >= 100)
                    {
                        logger.Info(string.Format("\t创建图像@This:{0}@{1}@图像分辨率已更改{2}-{3}", thisHandle.ToString("x8"), shortfilename, settingDPI, DPISW));
                        Image image = OMRUtils.BufferToImage(bmpByteArr);
                        // 说明：在电纵向的分辨率与横向的分辨率一样。
                        double rate = (settingDPI * 1.0) / DPISW;
                        // Both sides use one ratio: settingDPI 200 and DPISW 300 give rate 0.667,
                        // so a width of 2480 becomes 1653.
                        int destWidth = (int)Math.Round(rate * image.Width, 0);
                        int destHeight = (int)Math.Round(rate * image.Height, 0);
                        // dest bmp
                        Bitmap destbmp = new Bitmap(destWidth, destHeight);
                        Graphics destg = Graphics.FromImage(destbmp);
                        destg.DrawImage(image, new Rectangle(0, 0, destWidth, destHeight), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                        using (MemoryStream ms = new MemoryStream())
                        {
                            destbmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                            // The GDI+ encoder builds its own headers, so the bytes written now no
                            // longer match bfh.Size or the copied DIB.
                            bmpByteArr = ms.ToArray();
                        }
                        destg.Dispose();
                        destbmp.Dispose();
                        image.Dispose();
                    }
                }

                // 将ByteArray 写入文件
                File.WriteAllBytes(bmpFileName, bmpByteArr);
                logger.Info(string.Format("\t创建图像@This:{0}@{1}@6@FILE@Len:{2}", thisHandle.ToString("x8"), shortfilename, bmpByteArr.Length));

                // Checked after the file is already written; a failure is only logged and the file
                // stays.
                bool validate = Utils.IsValidateBmpImage(bmpByteArr);
                if (!validate)
                {
                    logger.Error("创建图像@BMP图像格式错误@" + shortfilename);
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the caller gets no sign that the file is
                // missing or partial.
                logger.Error(string.Format("生成图像@DIBToBMPWithFile@{0}@{1}", shortfilename, ex));
            }
            finally
            {
                // Runs whether or not the conversion succeeded, releasing the memory the caller
                // passed in.
                GlobalUnlock(hBitmap);
                GlobalFree(hBitmap);
            }
        }

        /// <summary>
        /// With no backslash LastIndexOf returns -1, so the whole string is returned.
        /// </summary>
        private static string getSimpleFilename(string fullfilename)
        {
            int first = fullfilename.LastIndexOf('\\');
            string simplefilename = fullfilename.Substring(first + 1);
            return simplefilename;
        }

        // Define BITMAPFILEHEADER Struct
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        class BITMAPFILEHEADER
        {
            /// <summary>
            /// Unused when writing, since 'B' and 'M' are written as raw bytes; it only fixes the
            /// marshalled size at 2.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public char[] Type;
            public Int32 Size;
            public Int16 reserved1;
            public Int16 reserved2;
            public Int32 OffBits;
        }

        // Define BITMAPINFOHEADER Class
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        class BITMAPINFOHEADER
        {
            /// <summary>
            /// Read straight from the DIB pointer; the ten fields total 40 bytes, matching biSize
            /// for this header form.
            /// </summary>
            public int biSize;
            public int biWidth;
            public int biHeight;
            public Int16 biPlanes;
            public Int16 biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
        }
    }
}
