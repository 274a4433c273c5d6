/*
 * Moves files and JSON requests between this program and a storage server over HTTP. The three
 * Upload overloads send the file bytes as a PUT with a caller-supplied content type and
 * Content-MD5 header. One overload also turns a JSON object into lowercase x-oss-prefixed metadata
 * headers ordered by raw UTF-8 bytes. The server helpers post a form body whose single field,
 * _syvivia_document, holds URL-encoded JSON, to ossserver plus an /auth/ path with the token in
 * the query string. Network steps sit inside try blocks that turn failures into false, an empty
 * list or an empty object. The file reads and the metadata conversion run outside those try blocks
 * and can still throw.
 */
using MyOA.URIResource;
using System;
using System.Collections.Generic;
using System.Text;

namespace dorveRio
{
    public class OSSOperation
    {
        /// <summary>
        /// Returns true unless something in the try throws. Unlike the file-path overloads, an
        /// empty byte array is not rejected.
        /// </summary>
        public static bool Upload(byte[] fileBytes, string url, string md5, string type)
        {
            bool isSuccess = true;
            try
            {
                UD.Instance()
                    .BPReturnValueParser(false)
                    .Setmethod("put")
                    .SetHttpWebRequest(req =>
                    {
                        // ContentLength is set before GetRequestStream because HttpWebRequest
                        // rejects a length change once the request stream has been obtained.
                        req.ContentLength = fileBytes.Length;
                        req.ContentType = type;
                        req.Headers.Add("Content-MD5", md5);

                        req.GetRequestStream().Write(fileBytes, 0, fileBytes.Length);
                    })
                    .P(url);
            }
            catch
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// Opening the file is outside the try, so a missing or unreadable file throws instead of
        /// returning false. FileShare.ReadWrite lets it read a file another process still has open
        /// for writing.
        /// </summary>
        public static bool Upload(string filePath, string url, string md5, string type)
        {
            bool isSuccess = true;
            byte[] fileBytes = null;
            using (System.IO.FileStream fsOfficeInstaller = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                fileBytes = new byte[fsOfficeInstaller.Length];
                fsOfficeInstaller.Read(fileBytes, 0, (int)fsOfficeInstaller.Length);
            }

            // A zero-length file returns false without attempting a request.
            if (fileBytes.Length > 0)
            {
                try
                {
                    UD.Instance()
                        .BPReturnValueParser(false)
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
                catch
                {
                    isSuccess = false;
                }
            }
            else
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// 上传文件到oss
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="url"></param>
        /// <param name="md5"></param>
        /// <param name="type"></param>
        /// <param name="meta">meta数据，JsonData格式，Object类型</param>
        /// <returns></returns>
        public static bool Upload(string filePath, string url, string md5, string type, JsonData meta)
        {
            bool isSuccess = true;
            byte[] fileBytes = null;
            using (System.IO.FileStream fsOfficeInstaller = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                fileBytes = new byte[fsOfficeInstaller.Length];
                fsOfficeInstaller.Read(fileBytes, 0, (int)fsOfficeInstaller.Length);
            }

            // The conversion runs before the length check and outside the try. A failure here
            // therefore throws even for an empty file.
            var nc = ConventToNC(meta);

            if (fileBytes.Length > 0)
            {
                try
                {
                    UD.Instance()
                        .BPReturnValueParser(false)
                        .Setmethod("put")
                        .SetHttpWebRequest(req =>
                        {
                            foreach (var key in nc.AllKeys)
                            {
                                // Metadata values go through GetHeadSafeString so that non-Latin
                                // text can be placed in a header.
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
                    isSuccess = false;
                }
            }
            else
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// 追加OSS Object
        /// </summary>
        /// <param name="ossKey"></param>
        /// <param name="content"></param>
        /// <param name="ossserver"></param>
        /// <param name="token"></param>
        public static bool AppendUpload(string ossKey, string content, string ossserver, string token)
        {
            JsonData jd = new JsonData(JsonType.Object);
            jd["OssKey"] = ossKey;
            jd["Content"] = content;
            // The token is inserted into the query string without escaping, so callers must pass a
            // URL-safe token.
            string bodyString = string.Format("_syvivia_document={0}", System.Web.HttpUtility.UrlEncode(jd.ToJson(), Encoding.GetEncoding("utf-8")));
            var bodyBytes = Encoding.UTF8.GetBytes(bodyString);
            var isSuccess = true;

            try
            {
                UD.Instance()
                    .BPReturnValueParser(false)
                    .SetHttpWebRequest(req =>
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                        req.ContentLength = bodyBytes.Length;
                        req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                    })
                    .P(string.Format("{0}/auth/AppendContent?token={1}", ossserver, token));
            }
            catch
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// Returns an empty array on any exception, so callers cannot tell a failed download from
        /// an empty file. Installer.GetEnv depends on this to fall back.
        /// </summary>
        public static byte[] Download(string url)
        {
            byte[] bytes = new byte[0];

            try
            {
                bytes = UD.Instance().BPReturnValueParser(false).Setmethod("get").P(url).Bytes;
            }
            catch
            { }

            return bytes;
        }

        /// <summary>
        /// Reinterprets the UTF-8 bytes as ISO-8859-1 characters, one per byte, so every character
        /// fits in a header. For example, "é" (bytes C3 A9) becomes the two characters "Ã©", which
        /// go out as the original two bytes.
        /// </summary>
        private static string GetHeadSafeString(string str)
        {
            return Encoding.GetEncoding("iso-8859-1").GetString(System.Text.Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// A non-object JsonData yields an empty collection. Two keys equal after lowercasing, such
        /// as "Name" and "name", make SortedDictionary.Add throw ArgumentException.
        /// </summary>
        private static System.Collections.Specialized.NameValueCollection ConventToNC(JsonData jd)
        {
            var sotredDic = new SortedDictionary<string, string>();
            if (jd.IsObject)
            {
                foreach (var key in jd.inst_object.Keys)
                {
                    var k = key.ToLower();
                    // For example, "Author" becomes "x-oss-meta-author", while "X-OSS-Storage" is
                    // only lowercased to "x-oss-storage".
                    k = k.StartsWith("x-oss") ? k : string.Format("x-oss-meta-{0}", k);
                    sotredDic.Add(k, jd[key].ToString());
                }
            }

            // Keys are re-sorted by raw UTF-8 byte values, because the dictionary's default string
            // order is culture-based and may differ. For example, "x-oss-meta-a_b" sorts before
            // "x-oss-meta-ab" since '_' (0x5F) is less than 'b' (0x62).
            var keyList = new List<string>(sotredDic.Keys).ConvertAll(s => System.Text.Encoding.UTF8.GetBytes(s));
            keyList.Sort((b1, b2) =>
            {
                int i = 0;
                while (i < Math.Min(b1.Length, b2.Length))
                {
                    if (b1[i] != b2[i])
                        return b1[i] - b2[i];
                    ++i;
                }
                // When one key is a prefix of the other, the shorter key comes first.
                return b1.Length - b2.Length;
            });

            var nc = new System.Collections.Specialized.NameValueCollection();
            // Decoding the same bytes gives back the exact dictionary key, so the lookup cannot
            // miss.
            foreach (var key in keyList.ConvertAll<string>(b => System.Text.Encoding.UTF8.GetString(b)))
            {
                nc.Add(key, sotredDic[key]);
            }

            return nc;
        }

        /// <summary>
        /// Wraps the list overload for one path and returns an empty string when no address comes
        /// back.
        /// </summary>
        public static string GetDownloadAddress(string osspath, string ossserver, string token)
        {
            var list = GetDownloadAddress(new List<string> { osspath }, ossserver, token);
            return list.Count > 0 ? list[0] : string.Empty;
        }

        /// <summary>
        /// The paths are sent as a JSON array. The callback replaces the empty results list only
        /// when the response status parses to 200. Any other status, or an exception thrown inside
        /// the try, leaves the list empty.
        /// </summary>
        public static List<string> GetDownloadAddress(List<string> ossPaths, string ossserver, string token)
        {
            var results = new List<string>();
            string bodyString = string.Format("_syvivia_document={0}", System.Web.HttpUtility.UrlEncode(JsonMapper.ConvertToJsonData<List<string>>(ossPaths).ToJson(), Encoding.GetEncoding("utf-8")));
            var bodyBytes = Encoding.UTF8.GetBytes(bodyString);

            try
            {
                UD.Instance()
                    .BPReturnValueParser(false)
                    .SetHttpWebRequest(req =>
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                        req.ContentLength = bodyBytes.Length;
                        req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                    })
                    .P(string.Format("{0}/auth/DownloadUrl?token={1}", ossserver, token))
                    .S(s =>
                    {
                        JsonData data = JsonMapper.ToObject(s.Content);
                        // int.Parse throws if the status is missing or not numeric.
                        int status = int.Parse(data["status"].ToString());
                        if (status == 200)
                        {
                            results = JsonMapper.ParseFromJsonData<List<string>>(data["data"]);
                        }
                    });
            }
            catch
            { }

            return results;
        }

        /// <summary>
        /// Posts a JSON object with a single "prefix" field to DownloadUrlByPrefix. Its result
        /// handling is the same as GetDownloadAddress.
        /// </summary>
        public static List<string> GetDownloadAddressByPrefix(string prefix, string ossserver, string token)
        {
            var results = new List<string>();

            JsonData jd = new JsonData(JsonType.Object);
            jd["prefix"] = prefix;
            string bodyString = string.Format("_syvivia_document={0}", System.Web.HttpUtility.UrlEncode(jd.ToJson(), Encoding.GetEncoding("utf-8")));
            var bodyBytes = Encoding.UTF8.GetBytes(bodyString);

            try
            {
                UD.Instance()
                    .BPReturnValueParser(false)
                    .SetHttpWebRequest(req =>
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                        req.ContentLength = bodyBytes.Length;
                        req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                    })
                    .P(string.Format("{0}/auth/DownloadUrlByPrefix?token={1}", ossserver, token))
                    .S(s =>
                    {
                        JsonData data = JsonMapper.ToObject(s.Content);
                        int status = int.Parse(data["status"].ToString());
                        if (status == 200)
                        {
                            results = JsonMapper.ParseFromJsonData<List<string>>(data["data"]);
                        }
                    });
            }
            catch
            { }

            return results;
        }

        /// <summary>
        /// Returns the response's "data" node unchanged when the status is 200. Otherwise the
        /// caller gets an empty JSON object, so it should check the contents rather than test for
        /// null.
        /// </summary>
        public static JsonData GetUploadAddress(List<UploadUrlInput> models, string ossserver, string token)
        {
            var result = new JsonData(JsonType.Object);
            string bodyString = string.Format("_syvivia_document={0}", System.Web.HttpUtility.UrlEncode(JsonMapper.ConvertToJsonData<List<UploadUrlInput>>(models).ToJson(), Encoding.GetEncoding("utf-8")));
            var bodyBytes = Encoding.UTF8.GetBytes(bodyString);

            try
            {
                UD.Instance()
                    .BPReturnValueParser(false)
                    .SetHttpWebRequest(req =>
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                        req.ContentLength = bodyBytes.Length;
                        req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                    })
                    .P(string.Format("{0}/auth/UploadUrl?token={1}", ossserver, token))
                    .S(s =>
                    {
                        JsonData data = JsonMapper.ToObject(s.Content);
                        int status = int.Parse(data["status"].ToString());
                        if (status == 200)
                        {
                            result = data["data"];
                        }
                    });
            }
            catch
            { }

            return result;
        }
    }

    /// <summary>
    /// Each property defaults to an empty string, so an unset field is never null when the list is
    /// converted to JSON in GetUploadAddress.
    /// </summary>
    public class UploadUrlInput
    {
        public string MD5 { get; set; } = string.Empty;
        public string Type { get; set; } = string.Empty;
        public string Path { get; set; } = string.Empty;
        public string Meta { get; set; } = string.Empty;
        public string File { get; set; } = string.Empty;
    }
}
