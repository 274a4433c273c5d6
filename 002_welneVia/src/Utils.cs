using MyOA.URIResource;
using selreTia;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using velmeVik;

namespace welneVia
{
    public class Utils : selreTia.Utils  // ShowMessage, ShowQuestion, HandleName: 004's
    {
        /// <summary>
        /// CPU核数
        /// </summary>
        public static int GetCPUCoreNumber()
        {
            return Environment.ProcessorCount;
        }

        /// <summary>
        /// 各个磁盘（根目录）的剩余空间，单位字节
        /// </summary>
        public static Dictionary<string, long> GetDiskFreeSpace()
        {
            Dictionary<string, long> dic = new Dictionary<string, long>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady) dic[drive.Name] = drive.AvailableFreeSpace;
            }
            return dic;
        }

        /// <summary>
        /// MB 数显示为文字
        /// </summary>
        public static string StringMegabytes(double megabytes)
        {
            if (megabytes >= 1024)
                return string.Format("{0} GB", Math.Round(megabytes / 1024, 2));
            return string.Format("{0} MB", Math.Round(megabytes, 2));
        }

        /// <summary>
        /// 用登录凭据向 OSS 服务器申请授权，返回空表示凭据有效
        /// </summary>
        public static string CheckLoginStatus(string ossserver, string ticket, string userCode)
        {
            string formData = "_syvivia_document=[]";
            byte[] bodyBytes = Encoding.UTF8.GetBytes(formData);
            try
            {
                string content = UD.Instance().BPReturnValueParser(false).SetHttpWebRequest(delegate (System.Net.HttpWebRequest req)
                {
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bodyBytes.Length;
                    req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                }).P(string.Format("{0}/auth/DownloadUrl?token={1}", ossserver, ticket)).Content;
                JsonData result = JsonMapper.ToObject(content);
                if (result["status"].ToString() != "200")
                    return "登录凭据失效，请重新登录！";
                return string.Empty;
            }
            catch (System.Net.WebException ex) when (ex.Response != null)
            {
                return "登录凭据失效，请重新登录！";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 叠加水印：水印图像拉伸到整张答卷图像上
        /// </summary>
        public static byte[] OverlayWatermark(byte[] image, byte[] watermark)
        {
            using (MemoryStream ms = new MemoryStream(image))
            using (MemoryStream wms = new MemoryStream(watermark))
            using (Image src = Image.FromStream(ms))
            using (Image mark = Image.FromStream(wms))
            using (Bitmap bmp = new Bitmap(src.Width, src.Height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.DrawImage(src, 0, 0, src.Width, src.Height);
                    g.DrawImage(mark, 0, 0, src.Width, src.Height);
                }
                return ToJpeg(bmp);
            }
        }

        /// <summary>
        /// 切出一个区域
        /// </summary>
        public static byte[] CutImage(byte[] image, Rectangle rect)
        {
            using (ImageHelper helper = new ImageHelper(image))
            {
                return helper.CutImage(rect).GetBuffer();
            }
        }

        /// <summary>
        /// 合并图像：0 横向排列，1 纵向排列，空白处为白色
        /// </summary>
        public static byte[] MergeImages(List<byte[]> images, int mergeType)
        {
            List<Image> list = images.ConvertAll(b => Image.FromStream(new MemoryStream(b)));
            int width = 0, height = 0;
            foreach (Image img in list)
            {
                width = mergeType == 0 ? width + img.Width : Math.Max(width, img.Width);
                height = mergeType == 0 ? Math.Max(height, img.Height) : height + img.Height;
            }
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    int offset = 0;
                    foreach (Image img in list)
                    {
                        if (mergeType == 0) g.DrawImage(img, offset, 0, img.Width, img.Height);
                        else g.DrawImage(img, 0, offset, img.Width, img.Height);
                        offset += mergeType == 0 ? img.Width : img.Height;
                        img.Dispose();
                    }
                }
                return ToJpeg(bmp);
            }
        }

        private static byte[] ToJpeg(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 上传数据到 OSS
        /// </summary>
        public static string UploadBinaryData(string osskey, string ossserver, string ticket, byte[] content, string type)
        {
            return OSSOperation.UploadBinaryData(ossserver, ticket, osskey, content, type);
        }
    }
}
