/*
 * Stores and fetches files in an object store whose URLs come from a separate auth server. An
 * upload has three steps. GetUploadUrlInput builds an UploadUrlInput carrying the content MD5,
 * GetUploadAddress sends a list of these to auth/UploadUrl and gets addresses back, and an Upload
 * overload sends the bytes to such an address with Content-MD5 and optional x-oss metadata
 * headers. UploadBinaryData runs the steps for one buffer, while the GetDownloadAddress methods
 * obtain URLs for Download. Auth requests carry URL-encoded JSON in a _syvivia_document form
 * field, token in the query string, and failures come back as return values.
 */
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Aliyun.OSS.Util;
using MyOA.URIResource;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace velmeVik
{
    public class OSSOperation
    {
        /// <summary>
        /// 上传内存文件
        /// </summary>
        /// <param name="fileBytes">文件内容</param>
        /// <param name="url">上传URL地址</param>
        /// <param name="md5">32位小写的base64编码md5值</param>
        /// <param name="type">content-type</param>
        /// <returns>上传是否成功</returns>
        public static bool Upload( byte[] fileBytes,string url,string md5,string type )
        {
            // Returns false only if an exception reaches the catch; md5 goes into the Content-MD5
            // header as given, without being checked against fileBytes.
            bool result = true;
            try
            {
                UD.Instance().BPReturnValueParser( false ).Setmethod( "put" ).SetHttpWebRequest( delegate ( System.Net.HttpWebRequest req )
                {
                    // Length, type and headers are set before GetRequestStream because
                    // HttpWebRequest rejects header changes once the request stream is open.
                    req.ContentLength = fileBytes.Length;
                    req.ContentType = type;
                    req.Headers.Add( "Content-MD5",md5 );
                    req.GetRequestStream().Write( fileBytes,0,fileBytes.Length );
                } ).P( url );
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 上传物理路径文件
        /// </summary>
        /// <param name="filePath">文件物理地址</param>
        /// <param name="url">上传URL地址</param>
        /// <param name="md5">32位小写的base64编码md5值</param>
        /// <param name="type">content-type</param>
        /// <returns>上传是否成功</returns>
        public static bool Upload( string filePath,string url,string md5,string type )
        {
            bool result = true;
            byte[] fileBytes = null;
            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing; the whole file is loaded into memory in one Read call.
            using( FileStream fs = File.Open( filePath,FileMode.Open,FileAccess.Read,FileShare.ReadWrite ) )
            {
                fileBytes = new byte[fs.Length];
                fs.Read( fileBytes,0,(int)fs.Length );
            }
            // An empty file counts as a failure and no request is made.
            if( fileBytes.Length != 0 )
            {
                try
                {
                    UD.Instance().BPReturnValueParser( false ).Setmethod( "put" ).SetHttpWebRequest( delegate ( System.Net.HttpWebRequest req )
                    {
                        req.ContentLength = fileBytes.Length;
                        req.ContentType = type;
                        req.Headers.Add( "Content-MD5",md5 );
                        req.GetRequestStream().Write( fileBytes,0,fileBytes.Length );
                    } ).P( url );
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 上传文件（含meta参数）
        /// </summary>
        /// <param name="filePath">文件物理地址</param>
        /// <param name="url">上传URL地址</param>
        /// <param name="md5">32位小写的base64编码md5值</param>
        /// <param name="type">content-type</param>
        /// <param name="meta">文件meta JsonData</param>
        /// <returns></returns>
        public static bool Upload( string filePath,string url,string md5,string type,JsonData meta )
        {
            bool result = true;
            byte[] fileBytes = null;
            using( FileStream fs = File.Open( filePath,FileMode.Open,FileAccess.Read,FileShare.ReadWrite ) )
            {
                fileBytes = new byte[fs.Length];
                fs.Read( fileBytes,0,(int)fs.Length );
            }
            // Converted before the try, so a null meta throws to the caller instead of producing
            // false.
            NameValueCollection nc = ConventToNC( meta );
            if( fileBytes.Length != 0 )
            {
                try
                {
                    UD.Instance().BPReturnValueParser( false ).Setmethod( "put" ).SetHttpWebRequest( delegate ( System.Net.HttpWebRequest req )
                    {
                        // Metadata headers come first, each value passed through
                        // GetHeadSafeString, in the byte order ConventToNC produces.
                        foreach( string mk in nc.AllKeys )
                        {
                            req.Headers.Add( mk,GetHeadSafeString( nc[mk] ) );
                        }
                        req.ContentLength = fileBytes.Length;
                        req.ContentType = type;
                        req.Headers.Add( "Content-MD5",md5 );
                        req.GetRequestStream().Write( fileBytes,0,fileBytes.Length );
                    } ).P( url );
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 上传内存文件（含meta参数）
        /// </summary>
        /// <param name="fileBytes">文件内容</param>
        /// <param name="url">上传URL地址</param>
        /// <param name="md5">32位小写的base64编码md5值</param>
        /// <param name="type">content-type</param>
        /// <param name="meta">文件meta JsonData</param>
        /// <returns>空字符串表示上传成功，否则为出错信息</returns>
        public static string Upload( byte[] fileBytes,string url,string md5,string type,JsonData meta )
        {
            string result = string.Empty;
            // As in the other metadata overload, a null meta throws here rather than becoming an
            // error string.
            NameValueCollection nc = ConventToNC( meta );
            try
            {
                UD.Instance().BPReturnValueParser( false ).Setmethod( "put" ).SetHttpWebRequest( delegate ( System.Net.HttpWebRequest req )
                {
                    foreach( string mk in nc.AllKeys )
                    {
                        req.Headers.Add( mk,GetHeadSafeString( nc[mk] ) );
                    }
                    req.ContentLength = fileBytes.Length;
                    req.ContentType = type;
                    req.Headers.Add( "Content-MD5",md5 );
                    req.GetRequestStream().Write( fileBytes,0,fileBytes.Length );
                } ).P( url );
            }
            catch( Exception ex )
            {
                result = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// appendOss文件
        /// </summary>
        /// <param name="ossKey">OSSKEY</param>
        /// <param name="content">内容</param>
        /// <param name="ossserver">OSS 服务器</param>
        /// <param name="token">Token</param>
        /// <returns></returns>
        public static bool AppendUpload( string ossKey,string content,string ossserver,string token )
        {
            // Sends {OssKey, Content} as JSON to the auth/AppendContent endpoint; false only when
            // an exception reaches the catch.
            JsonData data = new JsonData( JsonType.Object );
            data["OssKey"] = ossKey;
            data["Content"] = content;
            string formData = string.Format( "_syvivia_document={0}",HttpUtility.UrlEncode( data.ToJson(),Encoding.GetEncoding( "utf-8" ) ) );
            byte[] bodyBytes = Encoding.UTF8.GetBytes( formData );
            bool result = true;
            try
            {
                UD.Instance().BPReturnValueParser( false ).SetHttpWebRequest( delegate ( System.Net.HttpWebRequest req )
                  {
                      req.ContentType = "application/x-www-form-urlencoded";
                      req.ContentLength = bodyBytes.Length;
                      req.GetRequestStream().Write( bodyBytes,0,bodyBytes.Length );
                  } ).P( string.Format( "{0}/auth/AppendContent?token={1}",ossserver,token ) );
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        public static string UploadBinaryData(string ossserver, string ticket, string osskey, byte[] content, string type)
        {
            // This MD5 comes from MyOA.URIResource.MD5, not from OssUtils as in GetUploadUrlInput;
            // an empty result stops before any request.
            MyOA.URIResource.MD5 md5 = new MyOA.URIResource.MD5();
            String md5str = md5.CreateMDString(content);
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
            // An errormessage key is how GetUploadAddress reports its own failure, so that text is
            // returned as is.
            if (uploadAddress.inst_object.ContainsKey("errormessage"))
                return uploadAddress["errormessage"].ToString();

            // One input was sent, so exactly one entry is expected back. Each entry's key is
            // passed to Upload as the Content-MD5 value and its value as the URL. Upload's bool is
            // not checked, so the empty string below means only that addresses were obtained; a
            // count mismatch also returns empty without uploading.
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
        /// 通过带权限的URL访问Oss文件
        /// </summary>
        /// <param name="url">带权限校验的JSON URL</param>
        public static byte[] Download( string url )
        {
            // Starts as a zero-length array, which is what callers get when the request throws.
            byte[] data = new byte[0];
            try
            {
                data = UD.Instance().BPReturnValueParser( false ).Setmethod( "get" ).P( url ).Bytes;
            }
            catch
            { }
            return data;
        }

        /// <summary>
        /// Maps each UTF-8 byte to one Latin-1 character, so the header value contains only
        /// characters 0 to 255. Example: é (U+00E9) is bytes C3 A9 and becomes the two characters
        /// Ã©.
        /// </summary>
        private static string GetHeadSafeString( string str )
        {
            return Encoding.GetEncoding( "iso-8859-1" ).GetString( Encoding.UTF8.GetBytes( str ) );
        }

        /// <summary>
        /// Each top-level key is lower-cased and, unless it already starts with x-oss, prefixed
        /// with x-oss-meta-, so Author becomes x-oss-meta-author. Keys differing only in case
        /// collide and SortedDictionary.Add throws. A non-object JsonData gives an empty
        /// collection; a null one throws.
        /// </summary>
        private static NameValueCollection ConventToNC( JsonData jd )
        {
            SortedDictionary<string,string> dic = new SortedDictionary<string,string>();
            if( jd.IsObject )
            {
                foreach( string k in jd.inst_object.Keys )
                {
                    string tmp = k.ToLower();
                    tmp = tmp.StartsWith( "x-oss" ) ? tmp : string.Format( "x-oss-meta-{0}",tmp );
                    dic.Add( tmp,jd[k].ToString() );
                }
            }
            // Keys are re-sorted by their UTF-8 bytes, shorter first on a common prefix, which
            // gives an ordinal order independent of the current culture. For x-oss-meta-a-b and
            // x-oss-meta-ab the first differing bytes are - (0x2D) and b (0x62), so a-b comes
            // first.
            List<byte[]> keylist = new List<string>( dic.Keys ).ConvertAll( s => Encoding.UTF8.GetBytes( s ) );
            keylist.Sort( ( b1,b2 ) =>
            {
                int i = 0;
                while( i < Math.Min( b1.Length,b2.Length ) )
                {
                    if( b1[i] != b2[i] )
                        return b1[i] - b2[i];
                    i++;
                }
                return b1.Length - b2.Length;
            } );
            NameValueCollection ret = new NameValueCollection();
            foreach( string k in keylist.ConvertAll( b => Encoding.UTF8.GetString( b ) ) )
            {
                ret.Add( k,dic[k] );
            }
            return ret;
        }

        /// <summary>
        /// 获取上传模型
        /// </summary>
        /// <param name="fileBytes">文件字节流</param>
        /// <param name="ossPath">oss存放Key,"/syvivia/web/html/file"</param>
        /// <param name="contentType">内容类型</param>
        /// <param name="meta">文件键值对</param>
        /// <returns></returns>
        public static UploadUrlInput GetUploadUrlInput( byte[] fileBytes,string ossPath,string contentType,JsonData meta )
        {
            // Hashes the whole buffer with the Aliyun SDK's ComputeContentMd5, the value Upload
            // sends as Content-MD5 when passed this field. Meta becomes meta's JSON text, or an
            // empty string when meta is null; Buffer and File stay unset.
            string md5 = string.Empty;
            using( MemoryStream fs = new MemoryStream( fileBytes ) )
            {
                md5 = OssUtils.ComputeContentMd5( fs,fs.Length );
            }
            return new UploadUrlInput { MD5=md5,Path=ossPath,Type=contentType,Meta=(meta == null ? string.Empty : meta.ToJson()) };
        }

        /// <summary>
        /// 获取上传模型
        /// </summary>
        /// <param name="fileBytes">文件字节流</param>
        /// <param name="ossPath">oss存放Key,"/syvivia/web/html/file"</param>
        /// <param name="contentType">内容类型</param>
        /// <returns></returns>
        public static UploadUrlInput GetUploadUrlInput( byte[] fileBytes,string ossPath,string contentType )
        {
            // Same as the overload above, but Meta stays empty.
            string md5 = string.Empty;
            using( MemoryStream fs = new MemoryStream( fileBytes ) )
            {
                md5 = OssUtils.ComputeContentMd5( fs,fs.Length );
            }
            return new UploadUrlInput { MD5=md5,Path=ossPath,Type=contentType };
        }

        /// <summary>
        /// 获取上传模型
        /// </summary>
        /// <param name="filePath">文件绝对路径</param>
        /// <param name="ossPath">oss存放Key,"/syvivia/web/html/file"</param>
        /// <param name="contentType">内容类型</param>
        /// <returns></returns>
        public static UploadUrlInput GetUploadUrlInput( string filePath,string ossPath,string contentType )
        {
            // A missing file gives null rather than an exception, so callers must check before
            // adding the result to a request list. Only the path is kept in File; the bytes are
            // hashed from disk and not stored.
            if( !File.Exists( filePath ) )
                return null;
            string md5 = string.Empty;
            using( FileStream fs = File.Open( filePath,FileMode.Open,FileAccess.Read,FileShare.ReadWrite ) )
            {
                md5 = OssUtils.ComputeContentMd5( fs,fs.Length );
            }
            return new UploadUrlInput { MD5=md5,Path=ossPath,Type=contentType,File=filePath };
        }

        /// <summary>
        ///  获取上传模型
        /// </summary>
        /// <param name="filePath">文件绝对路径</param>
        /// <param name="ossPath">oss存放Key,"/syvivia/web/html/file"</param>
        /// <param name="contentType">内容类型</param>
        /// <param name="meta">文件键值对</param>
        /// <returns></returns>
        public static UploadUrlInput GetUploadUrlInput( string filePath,string ossPath,string contentType,JsonData meta )
        {
            // Same as the path overload above, plus Meta as JSON text or an empty string.
            if( !File.Exists( filePath ) )
                return null;
            string md5 = string.Empty;
            using( FileStream fs = File.Open( filePath,FileMode.Open,FileAccess.Read,FileShare.ReadWrite ) )
            {
                md5 = OssUtils.ComputeContentMd5( fs,fs.Length );
            }
            return new UploadUrlInput { MD5=md5,Path=ossPath,Type=contentType,File=filePath,Meta=(meta == null ? string.Empty : meta.ToJson()) };
        }

        /// <summary>
        /// 授权下载
        /// </summary>
        /// <param name="osspath">Oss文件路径</param>
        /// <returns>授权地址</returns>
        public static string GetDownloadAddress( string osspath,string ossserver,string token )
        {
            // Returns the first address, or an empty string when the list call failed or returned
            // nothing.
            List<string> result = GetDownloadAddress( new List<string> { osspath },ossserver,token );
            return result.Count > 0 ? result[0] : string.Empty;
        }

        /// <summary>
        /// 授权下载
        /// </summary>
        /// <param name="ossPaths">Oss文件路径列表</param>
        /// <param name="ossserver">OSS文件服务器</param>
        /// <param name="token">请求Token</param>
        /// <returns>授权地址，长度同osspaths</returns>
        public static List<string> GetDownloadAddress( List<string> ossPaths,string ossserver,string token )
        {
            // results stays an empty list unless the callback sees status 200. A non-numeric
            // status makes int.Parse throw, and the catch swallows that, like any other exception.
            List<string> results = new List<string>();
            string formData = string.Format( "_syvivia_document={0}",HttpUtility.UrlEncode( JsonMapper.ConvertToJsonData( ossPaths ).ToJson(),Encoding.GetEncoding( "utf-8" ) ) );
            byte[] bodyBytes = Encoding.UTF8.GetBytes( formData );
            try
            {
                UD.Instance().BPReturnValueParser( false ).SetHttpWebRequest( delegate ( System.Net.HttpWebRequest req )
                {
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bodyBytes.Length;
                    req.GetRequestStream().Write( bodyBytes,0,bodyBytes.Length );
                } ).P( string.Format( "{0}/auth/DownloadUrl?token={1}",ossserver,token ) ).S( delegate ( UD s )
                     {
                         JsonData result = JsonMapper.ToObject( s.Content );
                         int status = int.Parse( result["status"].ToString() );
                         if( status == 200 )
                         {
                             results = JsonMapper.ParseFromJsonData<List<string>>( result["data"] );
                         }
                     } );
            }
            catch
            { 
            }
            return results;
        }

         /// <summary>
        /// 前缀匹配下载
        /// </summary>
        /// <param name="prefix">Oss文件路径前缀</param>
        /// <param name="ossserver">OSS文件服务器</param>
        /// <param name="token">请求Token</param>
        /// <returns>授权地址列表</returns>
        public static List<string> GetDownloadAddressByPrefix( string prefix,string ossserver,string token )
        {
            // Same exchange as GetDownloadAddress, but sends {prefix} to auth/DownloadUrlByPrefix,
            // so the number of addresses depends only on the server's answer.
            List<string> results = new List<string>();
            JsonData prefixData = new JsonData( JsonType.Object );
            prefixData["prefix"] = prefix;
            string formData = string.Format( "_syvivia_document={0}",HttpUtility.UrlEncode( prefixData.ToJson(),Encoding.GetEncoding( "utf-8" ) ) );
            byte[] bodyBytes = Encoding.UTF8.GetBytes( formData );
            try
            {
                UD.Instance().BPReturnValueParser( false ).SetHttpWebRequest( delegate ( System.Net.HttpWebRequest req )
                {
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bodyBytes.Length;
                    req.GetRequestStream().Write( bodyBytes,0,bodyBytes.Length );
                } ).P( string.Format( "{0}/auth/DownloadUrlByPrefix?token={1}",ossserver,token ) ).S( delegate ( UD s )
                {
                    JsonData result = JsonMapper.ToObject( s.Content );
                    int status = int.Parse( result["status"].ToString() );
                    if( status == 200 )
                    {
                        results = JsonMapper.ParseFromJsonData<List<string>>( result["data"] );
                    }
                } );
            }
            catch
            { }
            return results;
        }

        /// <summary>
        /// 获取上传地址
        /// </summary>
        public static JsonData GetUploadAddress(List<UploadUrlInput> models, string ossserver, string token)
        {
            // Returns the response's data object on status 200. A response without status 200
            // throws inside the callback, and the catch then replaces result with an object whose
            // only key is errormessage, holding the server's message or a default failure text;
            // callers test for that key.
            JsonData result = new JsonData(JsonType.Object);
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
                        // Each check before int.Parse guards a missing part of the response; a
                        // status such as 500 goes to the else branch.
                        if (jd != null && jd.inst_object != null && jd.inst_object.ContainsKey("status") && 200 == int.Parse(jd["status"].ToString()))
                        {
                            result = jd["data"];
                        }
                        else
                        {
                            if (jd != null && jd.inst_object != null && jd.inst_object.ContainsKey("message"))
                            {
                                // Thrown inside the callback so the catch below turns the server's
                                // message into the errormessage entry.
                                throw new Exception(jd["message"].ToString());
                            }
                            else
                                throw new Exception("获取上传地址失败");
                        }
                    });
            }
            catch (Exception ex)
            {
                result= new JsonData(JsonType.Object);
                result["errormessage"] = ex.Message;
            }

            return result;
        }
    }

    /// <summary>
    /// Describes one file for the upload-address request; GetUploadAddress serializes a list of
    /// these with JsonMapper. Every string property defaults to empty, so an unset field is not
    /// null unless null is assigned.
    /// </summary>
    public class UploadUrlInput
    {
        public string MD5 { get; set; } = string.Empty;
        public string Type { get; set; } = string.Empty;
        public string Path { get; set; } = string.Empty;
        public string Meta { get; set; } = string.Empty;
        public string File { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        /// <summary>文件内容，只在本机上传时用，不随上传地址请求发出</summary>
        [Newtonsoft.Json.JsonIgnore]
        public byte[] Buffer { get; set; }
    }
}
