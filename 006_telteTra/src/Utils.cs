/*
 * Stateless static helpers for cleaning names, calling HTTP endpoints and checking image headers.
 * The request helpers never throw: any failure becomes JSON text with status -1 and the exception
 * message, so callers read success and failure from the same returned string.
 */
using MyOA.URIResource;
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace telteTra
{
    public class Utils
    {
        #region 名称处理
        /// <summary>
        /// 文件夹名称或文件名称处理
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string HandleName(string name)
        {
            string newName = string.Empty;

            // http://en.wikipedia.org/wiki/Filename
            char[] chars = "\\/:*?\"<>|".ToCharArray();
            // For example "a/b:c" becomes "a-b-c"; a null name throws here.
            foreach (char c in name.ToCharArray())
            {
                int index = Array.IndexOf(chars, c);
                if (index < 0)
                    newName += c.ToString();
                else
                    newName += "-";
            }
            return newName;
        }
        #endregion

        #region 接口访问
        /// <summary>
        /// 接口请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="method"></param>
        public static string SendRequest(string url, string token, NameValueCollection body, string method = "post")
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.Headers["token"] = token;
                // The check ignores case, so "GET" also skips the body, while the method string
                // goes to the request unchanged.
                if (method.ToLower() != "get")
                {
                    JsonData json = new JsonData(JsonType.Object);
                    // Every value is sent as a JSON string; a key added twice yields its values
                    // joined by a comma, such as "1,2", as the NameValueCollection indexer
                    // returns.
                    foreach (string key in body.AllKeys)
                    {
                        json[key] = (JsonData)body[key];
                    }
                    request.ContentType = "application/json";
                    byte[] buffer = Encoding.UTF8.GetBytes(json.ToJson());
                    
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(buffer, 0, buffer.Length);
                    }
                }

                // GetResponse throws WebException for error status codes as well as network
                // failures, so both end up in the catch block.
                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // Callers must look for status -1 in the returned text instead of catching
                // exceptions.
                JsonData obj = new JsonData()
                {
                    ["status"] = (JsonData)(int)-1,
                    ["message"] = (JsonData)ex.Message
                };
                return obj.ToJson();
            }
        }

        /// <summary>
        /// 接口请求
        /// </summary>
        /// <param name="url">接口地址</param>
        /// <param name="method">提交方式（支持 get、post）</param>
        /// <param name="body">请求数据（method = post 时需要传）</param>
        /// <returns></returns>
        public static string SendRequest(string url, string token, JsonData body, string method = "post")
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.Headers["token"] = token;
                if (method.ToLower() != "get")
                {
                    request.ContentType = "application/json";
                    // Unlike the overload above, the JsonData is serialised as given, so nested
                    // and non-string values keep their types; body is unused for GET.
                    byte[] buffer = Encoding.UTF8.GetBytes(body.ToJson());
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(buffer, 0, buffer.Length);
                    }
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                JsonData obj = new JsonData()
                {
                    ["status"] = (JsonData)(int)-1,
                    ["message"] = (JsonData)ex.Message
                };
                return obj.ToJson();
            }
        }
        #endregion

        #region 文件检测
        /// <summary>
        /// 检测文件是否是有效位图
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static bool IsValidateBmpImage(byte[] buffer)
        {
            // 66 and 77 are ASCII 'B' and 'M', the bitmap signature; 54 bytes is the 14-byte file
            // header plus the 40-byte info header, so shorter buffers fail.
            if (buffer.Length > 54 && buffer[0] == 66 && buffer[1] == 77)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 检测文件是否是有效JPEG图像
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static bool IsValidateJpgImage(byte[] buffer)
        {
            // 255, 216 is the JPEG start-of-image marker 0xFF 0xD8; only these two bytes and a
            // length above 16 are checked.
            if (buffer.Length > 16 && buffer[0] == 255 && buffer[1] == 216)
                return true;
            else
                return false;
        }
        #endregion
    }
}
