using System.Net;
using System.Text;

namespace velmeVik
{
    public static class GetHttp
    {
        /// <summary>
        /// GET 请求，返回内容；失败返回空字符串
        /// </summary>
        public static string GetHttpCountent(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(url);
                }
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
