/*
 * Wraps one image, held either as encoded bytes or as a GDI+ Image, and decodes the bytes into a
 * Bitmap only when a crop, a save or a full size read needs pixels. CutImage builds child helpers
 * that own 24bpp copies of a region, caches them per rectangle and records the parent and offset,
 * so disposing a helper disposes its whole tree of crops. GetSize first tries to read width and
 * height straight from the header bytes through the nested ImageSizeCalculate decoders, and
 * decodes the full bitmap only if that fails. The Save and GetBuffer overloads encode the current
 * image to a stream or a byte array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace selreTia
{
    /// <summary>
    /// 图片裁剪处理类
    /// </summary>
    class ImageHelper : IDisposable
    {
        ImageHelper _parent;//父对象
        /// <summary>
        /// Top-left corner of this crop in the parent's pixel coordinates; it stays (0,0) for a
        /// helper built by a constructor.
        /// </summary>
        Point _position;
        /// <summary>
        /// Encoded image bytes: a private copy from the byte constructor, or the JPEG produced by
        /// the first GetBuffer() call. It is null otherwise and after Dispose.
        /// </summary>
        byte[] _buffer;
        /// <summary>
        /// Decoded image, either created lazily by InstanceImage from _buffer or passed to the
        /// constructor; this helper disposes it.
        /// </summary>
        Image _img;
        /// <summary>
        /// Crops already made from this image, keyed by rectangle value; Dispose sets it to null.
        /// </summary>
        Dictionary<Rectangle, ImageHelper> _dic;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="buffer"></param>
        public ImageHelper(byte[] buffer)
        {
            // Copies the array so later writes to the caller's buffer do not change this image;
            // decoding waits until InstanceImage runs.
            _buffer = new byte[buffer.Length];
            buffer.CopyTo(_buffer, 0);
            _img = null;
            _dic = new Dictionary<Rectangle, ImageHelper>();
            _parent = null;
            _position = new Point(0, 0);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="img"></param>
        public ImageHelper(Image img)
        {
            // Keeps the given image without copying it, and Dispose on this helper disposes it, so
            // the image's lifetime passes to this helper.
            _img = img;
            _buffer = null;
            _dic = new Dictionary<Rectangle, ImageHelper>();
            _parent = null;
            _position = new Point(0, 0);
        }
        
        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public ImageHelper CutImage(Rectangle rect)
        {
            // Rectangle is a value type with field-wise equality, so a second request with the
            // same X, Y, Width and Height returns the same cached child, including any crops
            // already made from it.
            if (_dic.ContainsKey(rect))//已经裁剪过的区域，直接返回对应的对象
                return _dic[rect];
            InstanceImage();
            // The child has exactly the requested size; a width or height of zero makes the Bitmap
            // constructor throw.
            Bitmap bmpNew = new Bitmap(rect.Width, rect.Height, PixelFormat.Format24bppRgb);
            ImageHelper imgNew = new ImageHelper(bmpNew);
            imgNew._parent = this;
            imgNew._position = new Point(rect.X, rect.Y);
            // The child is cached before drawing and is owned by this helper, which disposes it
            // together with itself.
            _dic[rect] = imgNew;
            //目前不支持透明度通道，切图区域超出原图区域，用白色填充
            using (Graphics grap = Graphics.FromImage(bmpNew))
            {
                grap.Clear(Color.White);
                Rectangle rectNew = new Rectangle(0, 0, rect.Width, rect.Height);
                // Copies the source rectangle pixel for pixel to the child's origin, and any part
                // outside the source stays white. Example: cutting (10,20,100,50) from an 80x60
                // image fills columns 0-69 and rows 0-39 of the child and leaves the rest white.
                grap.DrawImage(_img, rectNew, rect, GraphicsUnit.Pixel);
            }

            return imgNew;
        }


        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public ImageHelper CutImage(int x, int y, int width, int height)
        {
            return CutImage(new Rectangle(x, y, width, height));
        }
        /// <summary>
        /// 获取图片的大小。
        /// 如果使用bmp引用类型。
        /// 此处会一直占用文件流，不让其它程序和类使用该文件。
        /// 所以需释放。
        /// </summary>
        /// <returns></returns>
        public Size GetSize()
        {
            // With no decoded image, the size is read from the header bytes. Any exception there,
            // including an unrecognised format, falls through to a full decode.
            if (_img == null)
            {
                try
                {
                    return ImageSizeCalculate.GetDimensions(_buffer);
                }
                catch
                {
                }
            }
            InstanceImage();
            return new Size(_img.Width, _img.Height);
        }

        /// <summary>
        /// 关闭，外面调用这个不用调用Dispose，会自动调用Dispose
        /// </summary>
        public void Close()
        {
            this.Dispose();
        }
        /// <summary>
        /// Disposes cached crops first, recursively through their own caches, then drops the buffer
        /// and disposes the image.
        /// </summary>
        public void Dispose()
        {
            if (_dic == null)
                return;
            foreach (var item in _dic)
            {
                item.Value.Dispose();
            }
            if (_buffer != null)
                _buffer = null;
            if (_img != null)
                _img.Dispose();
            // After Dispose the cache is null, so any later CutImage call throws a
            // NullReferenceException; a later Dispose call does nothing.
            _dic = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 保存图片到流
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="format"></param>
        public void Save(Stream stream, ImageFormat format)
        {
            InstanceImage();
            // Tests bit 16 of the GDI+ image flags. When it is set, the image is redrawn at full
            // size into a new 24bpp child through CutImage, and that copy is saved instead. The
            // copy is cached under the full-size rectangle, so later saves reuse it.
            bool isCutImage = ((_img.Flags >> 16) % 2 == 1);
            if (isCutImage)//裁剪过图片的，保存位图与实际范围不一致，需要重新
            {
                Size size = GetSize();
                ImageHelper imgCut = CutImage(0, 0, size.Width, size.Height);
                imgCut.Save(stream, format);
            }
            else
                _img.Save(stream, format);
        }

        /// <summary>
        /// 保存图片到流，支持动态gif
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="codeInfo"></param>
        /// <param name="parameter"></param>
        public void Save(Stream stream, ImageCodecInfo codeInfo, EncoderParameters parameter)
        {
            InstanceImage();
            // Uses the same flag test as the other Save, but an image with a time frame dimension
            // is always saved directly, because redrawing it through CutImage would keep only the
            // current frame.
            bool isCutImage = ((_img.Flags >> 16) % 2 == 1) && !_img.FrameDimensionsList.Contains(FrameDimension.Time.Guid);
            if (isCutImage)//裁剪过图片的，保存位图与实际范围不一致，需要重新
            {
                Size size = GetSize();
                ImageHelper imgCut = CutImage(0, 0, size.Width, size.Height);
                imgCut.Save(stream, codeInfo, parameter);
            }
            else
                _img.Save(stream, codeInfo, parameter);
        }

        /// <summary>
        /// 保存图片到字节数组
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public Byte[] GetBuffer(ImageFormat format)
        {
            // Encodes through Save into a fresh memory stream, so nothing is cached and each call
            // encodes again.
            using (MemoryStream tMemoryStream = new MemoryStream())
            {
                Save(tMemoryStream, format);
                return tMemoryStream.ToArray();
            }
        }

        /// <summary>
        /// 保存图片到字节数组，支持动态gif
        /// </summary>
        /// <param name="codeInfo"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public Byte[] GetBuffer(ImageCodecInfo codeInfo, EncoderParameters parameter)
        {
            using (MemoryStream tMemoryStream = new MemoryStream())
            {
                Save(tMemoryStream, codeInfo, parameter);
                return tMemoryStream.ToArray();
            }
        }

        /// <summary>
        /// 保存到buffer
        /// </summary>
        /// <returns></returns>
        public Byte[] GetBuffer()
        {
            // For a helper built from an Image, the first call encodes it as JPEG and keeps those
            // bytes, and later calls return those same bytes. Each call returns a copy, so callers
            // cannot alter the cached buffer.
            if (_buffer == null)
            {
                using (MemoryStream tMemoryStream = new MemoryStream())
                {
                    Save(tMemoryStream, ImageFormat.Jpeg);
                    _buffer = tMemoryStream.ToArray();
                }
            }
            var result = new byte[_buffer.Length];
            _buffer.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// 实例化对象
        /// </summary>
        /// <returns></returns>
        void InstanceImage()
        {
            // Builds a Bitmap from a MemoryStream that stays open for the bitmap's lifetime.
            if (_img == null)
            {
                MemoryStream ms = new System.IO.MemoryStream(_buffer);
                _img = new Bitmap(ms);
            }
        }
        /// <summary>
        /// 获取图片相关
        /// </summary>
        static class ImageSizeCalculate
        {
            #region 方式二：根据图片头文件中解析出宽高，效率极高
            /// <summary>
            /// 错误信息
            /// </summary>
            private const string errorMessage = "Could not recognize image format.";
            /// <summary>
            /// 定义各种图片格式的宽高获取方式
            /// </summary>
            private static Dictionary<byte[], Func<BinaryReader, Size>> imageFormatDecoders = new Dictionary<byte[], Func<BinaryReader, Size>>()
            {
             { new byte[]{ 0x42, 0x4D }, DecodeBitmap},
             { new byte[]{ 0x47, 0x49, 0x46, 0x38, 0x37, 0x61 }, DecodeGif },
             { new byte[]{ 0x47, 0x49, 0x46, 0x38, 0x39, 0x61 }, DecodeGif },
             { new byte[]{ 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, DecodePng },
             { new byte[]{ 0xff, 0xd8 }, DecodeJfif },
            };
            /// <summary>
            /// 根据图片二进制流重新组合，并返回宽高信息，此种处理方式效率最高
            /// </summary>
            /// <param name="imageContent">图片的二进制流</param>
            /// <returns>包含图片宽高信息的Size</returns>
            public static Size GetDimensions(byte[] imageContent)
            {
                //取出普通图片格式中最长的文件头，在项目中为Png格式
                int maxMagicBytesLength = imageFormatDecoders.Keys.OrderByDescending(x => x.Length).First().Length;

                byte[] magicBytes = new byte[maxMagicBytesLength];
                // Each signature key is compared with the first bytes of the content, and the
                // first key that matches picks the decoder. Content shorter than a key never
                // matches it, because Take then yields fewer bytes.
                foreach (var kvPair in imageFormatDecoders)
                {
                    //对字节数组进行比较，确定相同后，使用此方式处理
                    if (kvPair.Key.SequenceEqual(imageContent.Take(kvPair.Key.Length)))
                    {
                        using (MemoryStream stream = new MemoryStream(imageContent))
                        using (BinaryReader binaryReader = new BinaryReader(stream))
                        {
                            // The new reader starts at offset 0, so each decoder counts from the
                            // start of the file. BMP width and height are little-endian Int32
                            // after an 18-byte skip. PNG ones are big-endian Int32 after a 16-byte
                            // skip and are reversed before BitConverter, so 00 00 01 F4 gives 500.
                            return kvPair.Value(binaryReader);
                        }
                    }
                }
                // No signature matched; GetSize catches this and decodes the whole image instead.
                throw new ArgumentException(errorMessage, "binaryReader");
            }
            /// <summary>
            /// 解析Bitmap类型图片格式的宽高信息
            /// </summary>
            /// <param name="binaryReader">包含宽高信息的BinaryReader</param>
            /// <returns>包含宽高信息的Size</returns>
            private static Size DecodeBitmap(BinaryReader binaryReader)
            {
                //根据Bmp格式，跳过18字节
                binaryReader.ReadBytes(16 + 2);
                //接下来4个字节为宽度
                int width = binaryReader.ReadInt32();
                //接下来4个字节为高度
                int height = binaryReader.ReadInt32();
                //返回包含宽高的Size对象
                return new Size(width, height);
            }
            /// <summary>
            /// 解析Gif类型图片格式的宽高信息
            /// </summary>
            /// <param name="binaryReader">包含宽高信息的BinaryReader</param>
            /// <returns>包含宽高信息的Size</returns>
            private static Size DecodeGif(BinaryReader binaryReader)
            {
                int width, height;
                // Seeks to read the little-endian 16-bit width at offset 6 and the height at
                // offset 8, then restores the reader's position. Example: bytes 40 01 at offset 6
                // give a width of 320.
                var currentPos = binaryReader.BaseStream.Position;//已经读取字节数
                //获取Gif的宽度
                binaryReader.BaseStream.Position = 6;//根据GIF格式标准，把指针指到从第7个字符开始获取
                width = binaryReader.ReadInt16();
                //获取Gif的高度
                binaryReader.BaseStream.Position = 8;//根据GIF格式标准，把指针指到从第9个字节开始获取
                height = binaryReader.ReadInt16();
                binaryReader.BaseStream.Position = currentPos;//设置恢复到原始计数位置
                //返回包含宽高的Size对象
                return new Size(width, height);
            }
            /// <summary>
            /// 解析Png类型图片格式的宽高信息
            /// </summary>
            /// <param name="binaryReader">包含宽高信息的BinaryReader</param>
            /// <returns>包含宽高信息的Size</returns>
            private static Size DecodePng(BinaryReader binaryReader)
            {
                //根据png格式，跳过16字节
                binaryReader.ReadBytes(8 + 4 + 4);
                //接下来4个字节为宽度
                int width = BitConverter.ToInt32(binaryReader.ReadBytes(4).Reverse().ToArray(), 0);
                //接下来4个字节为高度
                int height = BitConverter.ToInt32(binaryReader.ReadBytes(4).Reverse().ToArray(), 0);
                //返回包含宽高的Size对象
                return new Size(width, height);
            }
            /// <summary>
            /// 解析Jpg类型图片格式的宽高信息
            /// </summary>
            /// <param name="binaryReader">包含宽高信息的BinaryReader</param>
            /// <returns>包含宽高信息的Size</returns>
            private static Size DecodeJfif(BinaryReader binaryReader)
            {
                //根据Jpg格式，跳过前2字节
                binaryReader.ReadBytes(2);
                //跨过segment标记为0xFF的字节
                while (binaryReader.ReadByte() == 0xff)
                {
                    //一个字节表示该段类型
                    var segType = binaryReader.ReadByte();
                    //两个字节表明该段有多大，后面跟着的字节数需要调过此段
                    byte[] bytes9 = binaryReader.ReadBytes(2);
                    // Segment lengths are big-endian and count their own two bytes, which is why
                    // segLen - 2 bytes are skipped below. Bytes 00 10 give 16, so 14 more bytes
                    // are skipped.
                    short segLen = BitConverter.ToInt16(bytes9.Reverse().ToArray(), 0);
                    //识别为帧头段（start  of frame segment），其中FF C4并不是帧头段
                    if (segType == 0xc0)
                    {
                        //跳过精度字节
                        binaryReader.ReadByte();
                        //获取图片的高度信息
                        byte[] bytes8 = binaryReader.ReadBytes(2);

                        // Only segment type 0xC0 is read as the frame header, and in it height
                        // comes before width, each big-endian. Any other segment is skipped whole.
                        int height = BitConverter.ToInt16(bytes8.Reverse().ToArray(), 0);
                        //获取图片的宽度信息
                        byte[] bytes7 = binaryReader.ReadBytes(2);
                        int width = BitConverter.ToInt16(bytes7.Reverse().ToArray(), 0);

                        //返回包含宽高的Size对象
                        return new Size(width, height);
                    }
                    //跳过此段
                    binaryReader.ReadBytes(segLen - 2);
                }
                // Reached when the byte where a marker is expected is not 0xFF; running past the
                // end throws EndOfStreamException from ReadByte instead. GetSize catches either
                // and falls back to a full decode.
                throw new ArgumentException(errorMessage);
            }
            #endregion
        }
    }
}
