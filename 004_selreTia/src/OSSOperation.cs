using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using System.ComponentModel;
using MyOA.URIResource;
using System.Collections.Specialized;
using System.Web;

namespace selreTia
{
    public class OSSOperation
    {
        /// <summary>
        /// 上传
        /// </summary>
        public static bool Upload(byte[] fileBytes, string url, string md5, string type)
        {
            // Any exception during the PUT becomes false; the cause is discarded.
            bool result = true;
            try
            {
                UD.Instance().BPReturnValueParser(false)
                    .Setmethod("put").SetHttpWebRequest(req =>
                    {
                        // ContentLength must be set before GetRequestStream; after the stream is
                        // opened it can no longer be changed.
                        req.ContentLength = fileBytes.Length;
                        req.ContentType = type;
                        req.Headers.Add("Content-MD5", md5);
                        req.GetRequestStream().Write(fileBytes, 0, fileBytes.Length);
                    })
                    .P(url);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 上传
        /// </summary>
        public static string Upload(string filePath, string url, string md5, string type)
        {
            // Empty string means success; otherwise it holds the exception message or the
            // read-failure text.
            string result = string.Empty;
            byte[] fileBytes = null;
            using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fileBytes = new byte[fs.Length];
                // A single Read may return fewer bytes than requested; the unread tail would stay
                // zero and still be uploaded. File.Open throws if the file is missing, outside the
                // try.
                fs.Read(fileBytes, 0, (int)fs.Length);
            }
            // A zero-length file is reported as a read failure instead of being uploaded.
            if (fileBytes.Length != 0)
            {
                try
                {
                    UD.Instance().BPReturnValueParser(false)
                        .Setmethod("put")
                        .SetHttpWebRequest(req =>
                        {
                            req.ContentLength = fileBytes.Length;
                            req.ContentType = type;
                            req.Headers.Add("Content-MD5", md5);
                            req.GetRequestStream().Write(fileBytes, 0, fileBytes.Length);
                        })
                        .P(url);
                }
                catch (Exception ex)
                {
                    result = ex.Message;
                }
            }
            else
            {
                result = "读取图像文件失败";
            }
            return result;
        }
        /// <summary>
        /// 上传文件
        /// </summary>
        public static bool Upload(string filePath, string url, string md5, string type, JsonData meta)
        {
            bool result = true;
            byte[] fileBytes = null;
            using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fileBytes = new byte[fs.Length];
                fs.Read(fileBytes, 0, (int)fs.Length);
            }
            NameValueCollection nc = ConventToNC(meta);
            if (fileBytes.Length != 0)
            {
                try
                {
                    UD.Instance().BPReturnValueParser(false)
                        .Setmethod("put").SetHttpWebRequest(req =>
                        {
                            foreach (string key in nc.AllKeys)
                            {
                                // Metadata headers are added first, in the byte order from
                                // ConventToNC, with values re-encoded so non-Latin text can be
                                // carried.
                                req.Headers.Add(key, GetHeadSafeString(nc[key]));
                            }
                            req.ContentLength = fileBytes.Length;
                            req.ContentType = type;
                            req.Headers.Add("Content-MD5", md5);
                            req.GetRequestStream().Write(fileBytes, 0, fileBytes.Length);
                        })
                        .P(url);
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                // An empty file returns false without any request.
                result = false;
            }
            return result;
        }
        
        /// <summary>
        /// 上传图片
        /// </summary>
        public static string UploadBinaryData(string ossserver, string ticket, string osskey, byte[] content, string type)
        {
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(content);
            // An empty digest stops the upload before any server call.
            if (md5str.Length == 0)
            {
                return "MD5出错";
            }
            UploadUrlInput uploadUrl = new UploadUrlInput
            {
                Type = type,
                MD5 = md5str,
                Path = osskey
            };
            List<UploadUrlInput> uploadUrlList = new List<UploadUrlInput>() { uploadUrl };
            JsonData uploadAddress = GetUploadAddress(uploadUrlList, ossserver, ticket);
            // GetUploadAddress reports failure through an "errormessage" key instead of throwing,
            // so it must be checked before the entries are treated as addresses.
            if (uploadAddress.inst_object.ContainsKey("errormessage"))
                return uploadAddress["errormessage"].ToString();

            // The upload goes ahead only if the server returned exactly one entry per requested
            // input. Each entry's key is sent as the Content-MD5 and its value as the upload
            // address. Results of the individual uploads are not checked, so an empty string here
            // only means an address was obtained.
            if (uploadUrlList.Count == uploadAddress.inst_object.Count)
            {
                foreach (KeyValuePair<string, JsonData> kv in uploadAddress.inst_object)
                {
                    Upload(content, kv.Value.ToString(), kv.Key, type);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        public static byte[] Download(string url)
        {
            // Returns an empty array, never null, when the GET fails.
            byte[] result = new byte[] { };
            try
            {
                result = UD.Instance().BPReturnValueParser(false)
                    .Setmethod("get")
                    .P(url)
                    .Bytes;
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 转编码
        /// </summary>
        private static string GetHeadSafeString(string str)
        {
            // Re-encodes the UTF-8 bytes one byte per char so each byte survives as a header
            // character; HTTP headers only carry ISO-8859-1. For example, a two-byte UTF-8
            // character becomes two header characters, which the receiver must decode as UTF-8 to
            // get the text back.
            return Encoding.GetEncoding("iso-8859-1").GetString(Encoding.UTF8.GetBytes(str));
        }
        /// <summary>
        /// 转集合
        /// </summary>
        private static NameValueCollection ConventToNC(JsonData jd)
        {
            SortedDictionary<string, string> nv = new SortedDictionary<string, string>();
            // A meta that is not a JSON object yields an empty collection, so no extra headers are
            // sent.
            if (jd.IsObject)
            {
                foreach (var key in jd.inst_object.Keys)
                {
                    var tKey = key.ToLower();
                    // Keys are lower-cased first, so "Name" and "name" collide and the second Add
                    // throws ArgumentException. Keys already starting with "x-oss" pass unchanged;
                    // any other key gets the "x-oss-meta-" prefix, so "Author" becomes
                    // "x-oss-meta-author".
                    tKey = tKey.StartsWith("x-oss") ? tKey : string.Format("x-oss-meta-{0}", tKey);
                    nv.Add(tKey, jd[key].ToString());
                }
            }
            // Keys are re-sorted by their UTF-8 bytes, unsigned and shortest first on a shared
            // prefix, so the headers go out in plain byte order instead of the culture-aware order
            // of the SortedDictionary above.
            List<byte[]> keys = new List<string>(nv.Keys).ConvertAll(s => Encoding.UTF8.GetBytes(s));
            keys.Sort((b1, b2) =>
            {
                int i = 0;
                while (i < Math.Min(b1.Length, b2.Length))
                {
                    if (b1[i] != b2[i])
                        return (int)b1[i] - (int)b2[i];
                    i++;
                }
                return b1.Length - b2.Length;
            });

            var tnc = new NameValueCollection();
            foreach (var ss in keys.ConvertAll(sb => Encoding.UTF8.GetString(sb)))
            {
                tnc.Add(ss, nv[ss]);
            }
            return tnc;
        }



        /// <summary>
        /// 上传
        /// </summary>
        public static UploadUrlInput GetUploadUrlInput(byte[] fileBytes, string ossPath, string contentType, JsonData meta)
        {
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(fileBytes);
            return new UploadUrlInput
            {
                MD5 = md5str,
                Path = ossPath,
                Type = contentType,
                Meta = meta == null ? string.Empty : meta.ToJson()
            };
        }
        /// <summary>
        /// 上传
        /// </summary>
        public static UploadUrlInput GetUploadUrlInput(byte[] fileBytes, string ossPath, string contentType)
        {
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(fileBytes);
            return new UploadUrlInput
            {
                MD5 = md5str,
                Path = ossPath,
                Type = contentType
            };
        }
        /// <summary>
        /// Setting File tells the receiver to add the file size to the meta, per the property
        /// comment.
        /// </summary>
        public static UploadUrlInput GetUploadUrlInput(string filePath, string ossPath, string contentType)
        {
            // Returns null when the file does not exist, so callers must check before adding it to
            // a request list.
            if (!File.Exists(filePath))
                return null;
            byte[] filebytes = File.ReadAllBytes(filePath);
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(filebytes);
            return new UploadUrlInput
            {
                MD5 = md5str,
                Path = ossPath,
                Type = contentType,
                File = filePath
            };
        }
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="filePath">源文件路径</param>
        /// <param name="ossPath">存储key</param>
        /// <param name="contentType">MIME类型</param>
        /// <param name="meta">用户附加信息</param>
        public static UploadUrlInput GetUploadUrlInput(string filePath, string ossPath, string contentType, JsonData meta)
        {
            if (!File.Exists(filePath))
                return null;
            byte[] filebytes = File.ReadAllBytes(filePath);
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(filebytes);
            return new UploadUrlInput
            {
                MD5 = md5str,
                Path = ossPath,
                Type = contentType,
                File = filePath,
                Meta = meta == null ? string.Empty : meta.ToJson()
            };
        }

        /// <summary>
        /// 获取下载地址
        /// </summary>
        public static List<string> GetDownloadAddress(List<string> ossPaths, string ossserver, string token)
        {
            List<string> results = new List<string>();
            string urldata = string.Format("_syvivia_document={0}", HttpUtility.UrlEncode(JsonMapper.ConvertToJsonData(ossPaths).ToJson(), Encoding.GetEncoding("utf-8")));
            byte[] bodyBytes = Encoding.UTF8.GetBytes(urldata);
            try
            {
                UD.Instance().BPReturnValueParser(false)
                    .SetHttpWebRequest(req =>
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                        req.ContentLength = bodyBytes.Length;
                        req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                    })
                    .P(string.Format("{0}/auth/DownloadUrl?token={1}", ossserver, token))
                    .S(s =>
                    {
                        JsonData jd = JsonMapper.ToObject(s.Content);
                        var status = int.Parse(jd["status"].ToString());
                        if (status == 200)
                        {
                            // The list stays empty on any status other than 200 and on any
                            // exception, so an empty list is the only sign of failure.
                            results = JsonMapper.ParseFromJsonData<List<string>>(jd["data"]);
                        }
                    });
            }
            catch
            {
            }
            return results;
        }
        /// <summary>
        /// 获取下载地址
        /// </summary>
        public static void GetDownloadAddressAsync(List<string> ossPaths, string ossserver, string token, Action<List<string>> actionCallBack)
        {
            List<string> results = new List<string>();
            string urldata = string.Format("_syvivia_document=" + HttpUtility.UrlEncode(JsonMapper.ConvertToJsonData(ossPaths).ToJson(), Encoding.GetEncoding("utf-8")));
            byte[] bodyBytes = Encoding.UTF8.GetBytes(urldata);

            string resuri = ossserver + "/auth/DownloadUrl?token=" + token;
            // Manual async request: the body is written once the request stream is ready, and only
            // then is the response requested. The callback runs on a thread-pool thread.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resuri);
            req.Method = "POST";
            // 30-minute overall timeout and 10-minute read/write timeout.
            req.Timeout = 1000 * 60 * 30;
            req.ReadWriteTimeout = 1000 * 60 * 10;
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = bodyBytes.Length;

            AsyncCallback getResCallBack = ar =>
            {
                try
                {
                    using (HttpWebResponse resp = (HttpWebResponse)req.EndGetResponse(ar))
                    {
                        using (var stream = resp.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                if (resp.StatusCode == HttpStatusCode.OK)
                                {
                                    string content = reader.ReadToEnd();
                                    JsonData jd = JsonMapper.ToObject(content);
                                    var status = int.Parse(jd["status"].ToString());
                                    if (status == 200)
                                    {
                                        results = JsonMapper.ParseFromJsonData<List<string>>(jd["data"]);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    var message = ex.Message;
                }
                // The callback always fires, with an empty list on any error or on a non-200
                // status.
                actionCallBack?.Invoke(results);
            };

            AsyncCallback ac = delegate (IAsyncResult ar)
            {
                // Exceptions here are not caught, so a failure to open or write the request stream
                // means actionCallBack is never invoked.
                using (Stream sr = req.EndGetRequestStream(ar))
                {
                    sr.Write(bodyBytes, 0, bodyBytes.Length);
                }
                req.BeginGetResponse(getResCallBack, req);
            };
            req.BeginGetRequestStream(ac, req);

        }

        /// <summary>
        /// 获取上传地址
        /// </summary>
        public static JsonData GetUploadAddress(List<UploadUrlInput> models, string ossserver, string token)
        {
            JsonData result = new JsonData(JsonType.Object);
            // The JSON is URL-encoded because the body is form-urlencoded; characters such as '&'
            // or '+' in paths or meta would otherwise break the field.
            string urldata = string.Format("_syvivia_document={0}",
                HttpUtility.UrlEncode(JsonMapper.ConvertToJsonData(models).ToJson(), Encoding.GetEncoding("utf-8")));
            byte[] bodyBytes = Encoding.UTF8.GetBytes(urldata);
            try
            {
                UD.Instance().BPReturnValueParser(false)
                    .SetHttpWebRequest(req =>
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                        req.ContentLength = bodyBytes.Length;
                        req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                    })
                    .P(string.Format("{0}/auth/UploadUrl?token={1}", ossserver, token))
                    .S(s =>
                    {
                        
                        JsonData jd = JsonMapper.ToObject(s.Content);
                        // Success needs an object reply whose "status" is 200; then "data" becomes
                        // the result. Anything else throws, either with the server's "message" or
                        // a fixed text, and the catch below turns that into the "errormessage"
                        // object.
                        if (jd != null && jd.inst_object != null && jd.inst_object.ContainsKey("status") && 200 == int.Parse(jd["status"].ToString()))
                        {
                            result = jd["data"];
                        }
                        else
                        {
                            if (jd != null && jd.inst_object != null && jd.inst_object.ContainsKey("message"))
                            {
                                throw new Exception(jd["message"].ToString());
                            }
                            else
                                throw new Exception("获取上传地址失败");
                        }
                    });
            }
            catch (Exception ex)
            {
                // A fresh object replaces any partial result, so callers see only the
                // "errormessage" key on failure.
                result= new JsonData(JsonType.Object);
                result["errormessage"] = ex.Message;
            }

            return result;
        }
    }

    public class UploadUrlInput
    {
        /// <summary>
        /// 文件MD5摘要
        /// </summary>
        public string MD5 { get; set; } = string.Empty;
        /// <summary>
        /// MIME类型
        /// </summary>
        public string Type { get; set; } = string.Empty;
        /// <summary>
        /// 存储key
        /// </summary>
        public string Path { get; set; } = string.Empty;
        /// <summary>
        /// 用户附加信息
        /// </summary>
        public string Meta { get; set; } = string.Empty;
        /// <summary>
        /// 文件地址（如果标识此信息，那么meta信息接收端会收到文件大小，如果没有标识则不标识文件大小）
        /// </summary>
        public string File { get; set; } = string.Empty;
    }
}
