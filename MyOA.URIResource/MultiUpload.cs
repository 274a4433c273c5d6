using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace MyOA.URIResource
{
    /// <summary>
    /// multipart/form-data 上传：AddHeader/AddForm/AddFile 依次加入请求头、表单字段和文件，UploadData 以 POST 发出，
    /// 应答内容放在 response 中；出错（HTTP 400 及以上、连不上）时抛出异常
    /// </summary>
    public class MultiUpload
    {
        private readonly string boundary = "----MultiUpload" + System.DateTime.Now.Ticks.ToString("x");
        private readonly NameValueCollection headers = new NameValueCollection();
        private readonly MemoryStream body = new MemoryStream();

        public void AddHeader(string name, string value)
        {
            // Replaces an earlier value for the same name.
            headers[name] = value;
        }

        public void AddForm(string name, string value)
        {
            Write(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, name, value));
        }

        public void AddFile(string name, string fileName, string contentType, byte[] data)
        {
            Write(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n", boundary, name, fileName, contentType));
            body.Write(data, 0, data.Length);
            Write("\r\n");
        }

        public bool UploadData(string url, out byte[] response)
        {
            Write(string.Format("--{0}--\r\n", boundary));
            using (WebClient client = new WebClient())
            {
                client.Headers.Add(headers);
                // Set after the copied headers, so a Content-Type from AddHeader is overwritten
                // and the boundary always matches the body.
                client.Headers[HttpRequestHeader.ContentType] = "multipart/form-data; boundary=" + boundary;
                response = client.UploadData(url, "POST", body.ToArray());
            }
            // Never false: WebClient throws WebException for HTTP errors and failed connections.
            return true;
        }

        private void Write(string text)
        {
            // UTF-8, so non-ASCII names and values are sent as UTF-8 bytes.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            body.Write(bytes, 0, bytes.Length);
        }
    }
}
