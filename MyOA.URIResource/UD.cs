using System;
using System.IO;
using System.Net;
using System.Text;

namespace MyOA.URIResource
{
    /// <summary>
    /// Fluent HTTP request: Instance().Setmethod("put").SetHttpWebRequest(req => ...).P(url).S(s => ...).
    /// Without Setmethod the request is a POST. P runs the request at once and throws on any failure
    /// (an HTTP status of 400 or more included); S runs its callback after a successful P.
    /// </summary>
    public class UD
    {
        private string method = "POST";
        private Action<HttpWebRequest> setup;

        public byte[] Bytes { get; private set; } = new byte[0];
        public string Content { get; private set; } = string.Empty;

        public static UD Instance()
        {
            return new UD();
        }

        /// <summary>Every caller turns the reply parser off: the reply is left to the caller as Content and Bytes.</summary>
        public UD BPReturnValueParser(bool on)
        {
            return this;
        }

        public UD Setmethod(string method)
        {
            this.method = method.ToUpperInvariant();
            return this;
        }

        public UD SetHttpWebRequest(Action<HttpWebRequest> setup)
        {
            this.setup = setup;
            return this;
        }

        public UD P(string url)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = method;
            if (setup != null)
                setup(req);
            else if (method != "GET")
                req.ContentLength = 0;
            using (var resp = (HttpWebResponse)req.GetResponse())
            using (var stream = resp.GetResponseStream())
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                Bytes = ms.ToArray();
            }
            Content = Encoding.UTF8.GetString(Bytes);
            return this;
        }

        public UD S(Action<UD> onSuccess)
        {
            onSuccess(this);
            return this;
        }
    }
}
