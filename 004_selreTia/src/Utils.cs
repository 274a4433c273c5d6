/*
 * Static helpers for file names, rectangle geometry, text measurement, message boxes, disk space
 * and HTTP calls. The rectangle helpers never modify their input and return new values or new
 * lists. They can be chained: scale by a ratio such as the one from CalculateRatio, offset, then
 * round to integers with TransferRegion or TransferRegions. Both SendRequest overloads return a
 * string in every case, either the raw response body or a JSON object with status -1 built from a
 * caught exception.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using MyOA.URIResource;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace selreTia
{
    public class Utils
    {
        /// <summary>
        /// 文件名处理
        /// </summary>
        /// <param name="name">文件名称</param>
        public static string HandleName(string name)
        {
            string newName = string.Empty;
            // Each character that Windows forbids in file names becomes an underscore, so "a:b?c"
            // becomes "a_b_c" and the length never changes. The name must not be null.
            char[] forbiddens = @"\/:*?""<>|".ToCharArray();
            foreach (char c in name.ToCharArray())
            {
                int index = Array.IndexOf(forbiddens, c);
                if (index < 0) newName += c;
                else newName += "_";
            }
            return newName;
        }

        /// <summary>
        /// 矩形区域缩放
        /// </summary>
        /// <param name="region">目标矩形区域</param>
        /// <param name="ratio">缩放比例</param>
        public static RectangleF ScalingRegion(RectangleF region, float ratio)
        {
            // Every component, position included, is multiplied, so (10, 20, 100, 50) at ratio 0.5
            // becomes (5, 10, 50, 25).
            return new RectangleF()
            {
                X = region.X * ratio,
                Y = region.Y * ratio,
                Width = region.Width * ratio,
                Height = region.Height * ratio
            };
        }

        /// <summary>
        /// 矩形区域转换
        /// </summary>
        /// <param name="region">浮点坐标矩形区域</param>
        public static Rectangle TransferRegion(RectangleF region)
        {
            // Each component is rounded on its own by ftoi, so the right edge is not always the
            // rounding of X + Width. For example, X 2.5 with Width 2.5 gives X 2 and Width 2, a
            // right edge of 4, although 5.0 rounds to 5.
            return new Rectangle() { X = ftoi(region.X), Y = ftoi(region.Y), Width = ftoi(region.Width), Height = ftoi(region.Height) };
        }

        /// <summary>
        /// 矩形区域坐标偏移
        /// </summary>
        /// <param name="region">浮点坐标矩形区域</param>
        /// <param name="x">X轴方向偏移量</param>
        /// <param name="y">Y轴方向偏移量</param>
        /// <returns></returns>
        public static RectangleF OffsetRegion(RectangleF region, float x, float y)
        {
            // A zero width resets X to 0 and a zero height resets Y to 0 instead of shifting them,
            // so an empty region stays at the origin on that axis.
            return new RectangleF()
            {
                X = region.Width == 0 ? 0 : region.X + x,
                Y = region.Height == 0 ? 0 : region.Y + y,
                Width = region.Width,
                Height = region.Height
            };
        }

        /// <summary>
        /// 矩形区域缩放
        /// </summary>
        /// <param name="regions">目标矩形区域</param>
        /// <param name="ratio">缩放比例</param>
        public static List<RectangleF> ScalingRegions(List<RectangleF> regions, float ratio)
        {
            // ConvertAll builds a new list and leaves the input unchanged; each rectangle is
            // scaled exactly like ScalingRegion does it.
            return regions.ConvertAll((rc) =>
            {
                return new RectangleF()
                {
                    X = rc.X * ratio,
                    Y = rc.Y * ratio,
                    Width = rc.Width * ratio,
                    Height = rc.Height * ratio
                };
            });
        }

        /// <summary>
        /// 矩形区域坐标偏移
        /// </summary>
        /// <param name="regions">浮点坐标矩形区域</param>
        /// <param name="x">X轴方向偏移量</param>
        /// <param name="y">Y轴方向偏移量</param>
        public static List<RectangleF> OffsetRegions(List<RectangleF> regions, float x, float y)
        {
            // Unlike OffsetRegion, rectangles with zero width or height are shifted too.
            return regions.ConvertAll((rc) =>
            {
                return new RectangleF()
                {
                    X = rc.X + x,
                    Y = rc.Y + y,
                    Width = rc.Width,
                    Height = rc.Height
                };
            });
        }

        /// <summary>
        /// 矩形区域偏移
        /// </summary>
        /// <param name="regions">整数坐标矩形区域</param>
        /// <param name="x">X轴方向偏移量</param>
        /// <param name="y">Y轴方向偏移量</param>
        /// <returns></returns>
        public static List<Rectangle> OffsetRegions(List<Rectangle> regions, int x, int y)
        {
            // Integer counterpart of the float offset: plain int additions with no rounding
            // involved.
            return regions.ConvertAll((rc) =>
            {
                return new Rectangle()
                {
                    X = rc.X + x,
                    Y = rc.Y + y,
                    Width = rc.Width,
                    Height = rc.Height
                };
            });
        }

        /// <summary>
        /// 矩形区域规格转换
        /// </summary>
        /// <param name="regions">浮点坐标矩形区域</param>
        /// <returns></returns>
        public static List<Rectangle> TransferRegions(List<RectangleF> regions)
        {
            // Applies the same per-component rounding as TransferRegion to each element, producing
            // a new list.
            return regions.ConvertAll((region) => { return new Rectangle() { X = ftoi(region.X), Y = ftoi(region.Y), Width = ftoi(region.Width), Height = ftoi(region.Height) }; });
        }

        /// <summary>
        /// 判断矩形区域是否为空
        /// </summary>
        /// <param name="region">目标矩形区域</param>
        public static bool IsRegionEmpty(RectangleF region)
        {
            // Only an exact zero counts as empty, so a negative width or height returns false.
            return region.Width == 0 || region.Height == 0;
        }

        /// <summary>
        /// 判断矩形区域是否为空
        /// </summary>
        /// <param name="region">目标矩形区域</param>
        public static bool IsRegionEmpty(Rectangle region)
        {
            return region.Width == 0 || region.Height == 0;
        }

        /// <summary>
        /// 浮点数转换为整数
        /// </summary>
        /// <param name="f">原始浮点数</param>
        public static int ftoi(float f)
        {
            // The float is widened to double, and Math.Round without a MidpointRounding argument
            // sends halves to the nearest even integer, so 2.5 gives 2 and 3.5 gives 4.
            return (int)Math.Round(f, 0);
        }

        /// <summary>
        /// 计算显示图片的缩放比例
        /// </summary>
        /// <param name="imageSize">图片实际尺寸</param>
        /// <param name="containerSize">图片显示框尺寸</param>
        public static float CalculateRatio(Size imageSize, Size containerSize)
        {
            //保持原比例，以宽度缩放
            float ratio = 1f * containerSize.Width / imageSize.Width;
            // Only widths are compared, so a 2000-pixel-wide image in an 800-wide box gives 0.4
            // and the scaled height may exceed the box. An image width of 0 yields infinity rather
            // than an exception, because the division is done in float.
            return ratio;
        }

        /// <summary>
        /// 显示提示消息
        /// </summary>
        /// <param name="info">消息内容</param>
        public static DialogResult ShowMessage(string info)
        {
            // An informational box with a fixed caption and a single OK button.
            return MessageBox.Show(info, "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 显示确认消息
        /// </summary>
        /// <param name="question">消息内容</param>
        public static DialogResult ShowQuestion(string question)
        {
            // Returns OK or Cancel for the caller to test before going ahead.
            return MessageBox.Show(question, "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// 判断对应的盘空间是否足够
        /// </summary>
        /// <param name="absolutePath">路径</param>
        public static bool IsDriveSpaceAvailable(string absolutePath)
        {
            // Takes the first two characters as the drive name, so "D:\data\x" gives "D:". A path
            // shorter than two characters throws from Substring, and a UNC path yields a name
            // DriveInfo rejects.
            string drive = absolutePath.Trim().Substring(0, 2);
            DriveInfo drive1 = new DriveInfo(drive);
            // Free bytes are integer-divided down to whole megabytes and must exceed 10, so 10.9
            // MB free still returns false.
            if ((drive1.AvailableFreeSpace / 1024 / 1024) > 10)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 发起网络API请求
        /// </summary>
        /// <param name="url">API地址</param>
        /// <param name="token">访问令牌</param>
        /// <param name="body">提交的数据</param>
        /// <param name="method">请求方式</param>
        public static string SendRequest(string url, string token, NameValueCollection body, string method = "post")
        {
            try
            {
                // The token travels in a custom header named token, and the timeout of 30 seconds
                // is given in milliseconds.
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.Headers["token"] = token;
                request.Timeout = 30 * 1000;

                // The method check ignores case, so "GET" and "get" both skip the body, and any
                // other method sends a JSON body.
                if (method.ToLower() != "get")
                {
                    // Each key becomes a string property of a flat JSON object; for a key holding
                    // several values, the collection indexer returns them joined with commas.
                    JsonData json = new JsonData(JsonType.Object);
                    foreach (string key in body.AllKeys)
                    {
                        json[key] = body[key];
                    }
                    request.ContentType = "application/json";
                    byte[] bytes = Encoding.UTF8.GetBytes(json.ToJson());
                    using (Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(bytes, 0, bytes.Length);
                    }
                }

                // The response body is returned as raw text, without checking its status or
                // content.
                using (WebResponse response = request.GetResponse())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is turned into a JSON object with status -1 and the exception
                // message, so callers always get a string to parse. This includes a WebException
                // for an error HTTP status or a timeout, and a null body on a non-GET call.
                JsonData json = new JsonData();
                json["status"] = -1;
                json["message"] = ex.Message;
                return json.ToJson();
            }
        }

        /// <summary>
        /// 发起网络API请求
        /// </summary>
        /// <param name="url">API地址</param>
        /// <param name="token">访问令牌</param>
        /// <param name="body">提交的数据</param>
        /// <param name="method">请求方式</param>
        public static string SendRequest(string url, string token, JsonData body, string method = "post")
        {
            try
            {
                // Builds the same request as the overload above, but the JsonData body is
                // serialized as given instead of being built from key-value pairs.
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.Headers["token"] = token;
                request.Timeout = 30 * 1000;

                if (method.ToLower() != "get")
                {
                    request.ContentType = "application/json";
                    byte[] bytes = Encoding.UTF8.GetBytes(body.ToJson());
                    using (Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(bytes, 0, bytes.Length);
                    }
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // Produces the same error shape as the other overload: status -1 with the
                // exception message.
                JsonData json = new JsonData();
                json["status"] = -1;
                json["message"] = ex.Message;
                return json.ToJson();
            }
        }

        /// <summary>
        /// Creates a throwaway 100 by 100 bitmap only to obtain a Graphics for measuring. A
        /// measured 37.2 by 15.6, for example, becomes 38 by 17 after adding 1.5 and truncating.
        /// </summary>
        public static Size CalculateTextSize(string text, Font font)
        {
            var bmp = new Bitmap(100, 100);
            var g = Graphics.FromImage(bmp);
            var size = g.MeasureString(text, font);
            // 返回的尺寸比实际尺寸小，内边距需要加上1.5，然后取整会比实际更保险
            int width = (int)(size.Width + 1.5);
            int height = (int)(size.Height + 1.5);
            g.Dispose();
            bmp.Dispose();
            return new Size(width, height);
        }

        /// <summary>
        /// 处理题号长度，超过长度头尾去掉中间
        /// </summary>
        /// <param name="th">原题号</param>
        /// <returns></returns>
        public static string HandleTH(string th)
        {
            // Parts are counted after splitting on semicolons, empty parts included. Up to four
            // parts are returned untouched, and longer lists keep the first two and the last
            // around an ellipsis, so "1;2;3;4;5;6" becomes "1;2;…;6".
            string[] ths = th.Split(new char[] { ';' });
            if (ths.Length <= 4) return th;
            string[] ths1 = new string[] { ths[0], ths[1], "…", ths[ths.Length - 1] };
            return string.Join(";", ths1);
        }

        /// <summary>
        /// Three exact, case-sensitive mode names map to fixed lists, and a name containing '|'
        /// after its first character is split into its parts. Anything else is returned as a
        /// single-item list, including a name whose '|' sits at index 0, since that check needs an
        /// index above 0.
        /// </summary>
        public static List<string> getStudentCodeModes(string khmode)
        {
            var codemodes = new List<string>();
            if (khmode.Equals("手涂"))
            {
                codemodes.Add("涂点");
                codemodes.Add("加框数字");
            }
            else if (khmode.Equals("无框数姓"))
            {
                codemodes.Add("无框数字");
                codemodes.Add("无框姓名");
            }
            else if (khmode.Equals("手写"))
            {
                codemodes.Add("加框数字");
            }
            else if (khmode.IndexOf('|') > 0)
            {
                // Split keeps empty entries, so "A||B" yields "A", an empty string and "B".
                codemodes.AddRange(khmode.Split(new char[] { '|' }));
            }
            else
            {
                codemodes.Add(khmode);
            }
            return codemodes;
        }
    }
}
