/*
 * Turns a packed device-independent bitmap held in Win32 global memory into a .bmp file, and
 * defines the answer-sheet layout model whose settings round-trip through JSON strings.
 * DIBToBMPWithFile locks the handle and reads the bitmap info header from it to work out the image
 * and palette sizes. It then builds a file header at the front of a byte buffer, copies the whole
 * DIB after it, and writes the buffer to disk before unlocking and freeing the handle. Answerpaper
 * keeps its five selected regions in a fixed-position list that the per-region properties read and
 * write by index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using MyOA.URIResource;


namespace selreTia
{
    #region BMP操作

    public class BMPUtils
    {

        /// <summary>
        /// GlobalLock returns a pointer to the memory behind a movable global handle, and that
        /// pointer stays valid only until GlobalUnlock. GlobalFree releases the handle itself.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern IntPtr GlobalLock(IntPtr handle);

        //GlobalUnlock
        [DllImport("kernel32.dll")]
        internal static extern bool GlobalUnlock(IntPtr handle);

        //GlobalFree
        [DllImport("kernel32.dll")]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        /// <summary>
        /// Writes a packed DIB held in a global memory handle as a .bmp file. This method takes
        /// ownership of the handle. A failure, such as an unwritable path, is thrown on to the
        /// caller once the handle is freed.
        /// </summary>
        public static void DIBToBMPWithFile(IntPtr hBitmap, string bmpFileName)
        {
            try
            {
                IntPtr lpDIB = GlobalLock(hBitmap);
                BITMAPFILEHEADER bmpFileHeader = new BITMAPFILEHEADER();
                Type type = typeof(BITMAPINFOHEADER);
                // PtrToStructure copies the header into a new managed object, so the corrections
                // below change only this copy and serve only the size math. The DIB bytes copied
                // later keep their original values.
                BITMAPINFOHEADER bmpInfoHeader = (BITMAPINFOHEADER)Marshal.PtrToStructure(lpDIB, type);
                // biSizeImage may be zero for uncompressed bitmaps, so it is rebuilt from the row
                // stride: bits per row are rounded up to a multiple of 32, then shifted right by 3
                // to give bytes. For 101 pixels at 24 bits, 2424 + 31 = 2455, which masks to 2432
                // bits, or 304 bytes per row.
                if (bmpInfoHeader.biSizeImage == 0)
                {
                    bmpInfoHeader.biSizeImage = (((bmpInfoHeader.biWidth * bmpInfoHeader.biBitCount) + 31) & ~31) >> 3;
                    // Height is negative for top-down bitmaps, hence the absolute value; 304 bytes
                    // over 50 rows gives 15200.
                    bmpInfoHeader.biSizeImage = bmpInfoHeader.biSizeImage * Math.Abs(bmpInfoHeader.biHeight);
                }

                // Below 16 bits per pixel, a zero color count means a full palette of 2 to the bit
                // count entries, such as 256 for 8 bits.
                if (bmpInfoHeader.biClrUsed == 0 && bmpInfoHeader.biBitCount < 16)
                {
                    bmpInfoHeader.biClrUsed = 1 << bmpInfoHeader.biBitCount;
                }

                int fileHeaderSize = Marshal.SizeOf(typeof(BITMAPFILEHEADER));
                // Length of the packed DIB to copy: info header, then 4 bytes per palette entry,
                // then pixels. An 8-bit image with a 40-byte header, 256 colors and 5200 pixel
                // bytes gives 40 + 1024 + 5200 = 6264.
                int bmpFileHeaderSize = bmpInfoHeader.biSize + (bmpInfoHeader.biClrUsed * 4) + bmpInfoHeader.biSizeImage;
                bmpFileHeader.Type = new char[] { 'B', 'M' };
                bmpFileHeader.Size = fileHeaderSize + bmpFileHeaderSize;
                // OffBits skips both headers and the palette to reach the first pixel byte.
                bmpFileHeader.OffBits = fileHeaderSize + bmpInfoHeader.biSize + (bmpInfoHeader.biClrUsed * 4);

                // The MemoryStream wraps this fixed buffer without growing it, so the header bytes
                // land directly in data, and disposing the writer leaves the array intact.
                byte[] data = new byte[bmpFileHeader.Size];
                using (var stm = new MemoryStream(data))
                {
                    using (var writer = new BinaryWriter(stm))
                    {
                        // BinaryWriter writes little-endian, the byte order of the BMP header
                        // fields. These writes fill exactly 14 bytes.
                        writer.Write((byte)0x42); // B
                        writer.Write((byte)0x4D); //M
                        writer.Write((Int32)bmpFileHeader.Size);
                        writer.Write((Int16)bmpFileHeader.reserved1);
                        writer.Write((Int16)bmpFileHeader.reserved2);
                        writer.Write((Int32)bmpFileHeader.OffBits);
                    }
                }

                // The DIB bytes start at the marshaled header size, so that size and the 14 bytes
                // written above must agree.
                Marshal.Copy(lpDIB, data, fileHeaderSize, bmpFileHeaderSize);
                File.WriteAllBytes(bmpFileName, data);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // These calls run whether the copy succeeded or threw, so the handle is gone once
                // the method returns in either case.
                GlobalUnlock(hBitmap);
                GlobalFree(hBitmap);
            }
        }

        /// <summary>
        /// Managed copy of the 40-byte Win32 info header. Pack = 2 keeps the two 16-bit fields
        /// tight between the 32-bit ones, so the field offsets match the DIB.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        private class BITMAPINFOHEADER
        {
            public Int32 biSize;
            public Int32 biWidth;
            public Int32 biHeight;
            public Int16 biPlanes;
            public Int16 biBitCount;
            public Int32 biCompression;
            public Int32 biSizeImage;
            public Int32 biXPelsPerMeter;
            public Int32 biYPelsPerMeter;
            public Int32 biClrUsed;
            public Int32 biClrImportant;
        }

        /// <summary>
        /// Pack = 1 stops padding after the 2-byte signature, so Size follows it directly. The
        /// fields here feed the size and offset math, while the file bytes are written one by one
        /// by the BinaryWriter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private class BITMAPFILEHEADER
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public char[] Type;    //文件头类型，默认为“BM”,转换时需要写入
            public Int32 Size;  //转换后文件大小， 需要写入
            public Int16 reserved1;  //保留
            public Int16 reserved2;  //保留
            public Int32 OffBits; //转换前的文件头大小，需要写入
        }

    }
    #endregion

    #region Utils

    /// <summary>
    /// Layout of one answer sheet: page geometry, recognition modes, locator boxes and selected
    /// regions. Each String property converts its setting to JSON through JsonMapper and back,
    /// which is how the object is stored and reloaded.
    /// </summary>
    public class Answerpaper
    {
        public string Km { get; set; }
        public int Index { get; set; }
        public int Left { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Dpi { get; set; }
        public int Side { get; set; }
        public string FileName { get; set; }
        public string StudentCodeMode { get; set; }
        public string PageRecogCode { get; set; }
        public string PageRecogMode { get; set; }
        public StudentCodeSetting StudentCodeSetting;
        public List<FillingRegionSetting> AbsentFillingSettings;
        public List<Rectangle> FronLocators;
        public List<Rectangle> BackLocators;
        /// <summary>
        /// Fixed slots: 0 front character region, 1 back character region, 2 page region, 3 student
        /// code region, 4 absent region. The constructor fills all five with Rectangle.Empty, and
        /// the region properties index their slot directly, so the list must keep at least five
        /// entries.
        /// </summary>
        public List<Rectangle> SelectedRegions;
        public string StudentCodeSettingString
        {
            get => JsonMapper.ConvertToJsonData(StudentCodeSetting).ToJson();
            set => StudentCodeSetting = JsonMapper.ParseFromJsonData<StudentCodeSetting>(value);
        }

        public string AbsentSettingString
        {
            get => JsonMapper.ConvertToJsonData(AbsentFillingSettings).ToJson();
            // An empty parsed list gets a default Normal and a default LevelRecognize entry. A
            // lone Normal or LevelRecognize entry gets its partner, with Normal kept at index 0. A
            // lone entry of another type, or two or more entries, are kept as parsed.
            set
            {
                AbsentFillingSettings = JsonMapper.ParseFromJsonData<List<FillingRegionSetting>>(value);
                if (AbsentFillingSettings.Count == 0)
                {
                    var absentSettings = new FillingRegionSetting { Type = (int)FillingType.Normal, FillCount = 0 };
                    AbsentFillingSettings.Add(absentSettings);
                    absentSettings = new FillingRegionSetting { Type = (int)FillingType.LevelRecognize, FillCount = 0 };
                    AbsentFillingSettings.Add(absentSettings);
                }
                else if (AbsentFillingSettings.Count == 1)
                {
                    if (AbsentFillingSettings[0].Type == (int)FillingType.Normal)
                    {
                        var absentSettings = new FillingRegionSetting { Type = (int)FillingType.LevelRecognize, FillCount = 0 };
                        AbsentFillingSettings.Add(absentSettings);
                    }
                    else if (AbsentFillingSettings[0].Type == (int)FillingType.LevelRecognize)
                    {
                        var absentSettings = new FillingRegionSetting { Type = (int)FillingType.Normal, FillCount = 0 };
                        AbsentFillingSettings.Insert(0, absentSettings);
                    }
                }
            }
        }

        public string FronLocatorString
        {
            get => JsonMapper.ConvertToJsonData(FronLocators).ToJson();
            set => FronLocators = JsonMapper.ParseFromJsonData<List<Rectangle>>(value);
        }

        public string BackLocatorString
        {
            get => JsonMapper.ConvertToJsonData(BackLocators).ToJson();
            set => BackLocators = JsonMapper.ParseFromJsonData<List<Rectangle>>(value);
        }

        public string FronCharacterRegionString
        {
            get => JsonMapper.ConvertToJsonData(SelectedRegions[0]).ToJson();
            set
            {
                var rect = JsonMapper.ParseFromJsonData<Rectangle>(value);
                SelectedRegions[0] = rect;
            }
        }
        public Rectangle FronCharacterRegion => SelectedRegions[0];

        public string BackCharacterRegionString
        {
            get => JsonMapper.ConvertToJsonData(SelectedRegions[1]).ToJson();
            set
            {
                var rect = JsonMapper.ParseFromJsonData<Rectangle>(value);
                SelectedRegions[1] = rect;
            }
        }
        public Rectangle BackCharacterRegion => SelectedRegions[1];

        public string PageRegionString
        {
            get => JsonMapper.ConvertToJsonData(SelectedRegions[2]).ToJson();
            set
            {
                var rect = JsonMapper.ParseFromJsonData<Rectangle>(value);
                SelectedRegions[2] = rect;
            }
        }
        public Rectangle PageRegion => SelectedRegions[2];

        public string StudentCodeRegionString
        {
            get => JsonMapper.ConvertToJsonData(SelectedRegions[3]).ToJson();
            set
            {
                var rect = JsonMapper.ParseFromJsonData<Rectangle>(value);
                SelectedRegions[3] = rect;
            }
        }
        public Rectangle StudentCodeRegion => SelectedRegions[3];


        public string AbsentRegionString
        {
            get => JsonMapper.ConvertToJsonData(SelectedRegions[4]).ToJson();
            set
            {
                var rect = JsonMapper.ParseFromJsonData<Rectangle>(value);
                SelectedRegions[4] = rect;
                // An empty absent region falls back to the bounds of the first absent setting with
                // FillCount above zero. When loading, AbsentSettingString must therefore be set
                // first; otherwise the search runs over the constructor defaults, which both have
                // FillCount 0 and give no fallback.
                if (rect.Equals(Rectangle.Empty))
                {
                    var settings = AbsentFillingSettings.FindAll(a => a.FillCount > 0);
                    if (settings.Count > 0)
                    {
                        var x = settings[0].X;
                        var y = settings[0].Y;
                        var width = settings[0].Width;
                        var height = settings[0].Height;
                        SelectedRegions[4] = new Rectangle(x, y, width, height);
                    }
                }
            }
        }
        public Rectangle AbsentRegion => SelectedRegions[4];

        public Answerpaper()
        {
            Km = string.Empty;
            Index = 0;
            Side = 0;
            Left = 0;
            Width = 0;
            Height = 0;
            Dpi = 0;
            StudentCodeMode = string.Empty;
            PageRecogCode = string.Empty;
            PageRecogMode = "印刷数字";
            StudentCodeSetting = new StudentCodeSetting();
            AbsentFillingSettings = new List<FillingRegionSetting>();
            var fillingSetting = new FillingRegionSetting { Type = (int)FillingType.Normal, FillCount = 0 };
            AbsentFillingSettings.Add(fillingSetting);
            fillingSetting = new FillingRegionSetting { Type = (int)FillingType.LevelRecognize, FillCount = 0 };
            AbsentFillingSettings.Add(fillingSetting);
            FileName = string.Empty;
            FronLocators = new List<Rectangle>();
            BackLocators = new List<Rectangle>();
            SelectedRegions = new List<Rectangle> { Rectangle.Empty, Rectangle.Empty, Rectangle.Empty, Rectangle.Empty, Rectangle.Empty };
        }
    }
    #endregion
}
