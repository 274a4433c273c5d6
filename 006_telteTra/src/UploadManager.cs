/*
 * Uploads one scanned image by one of three routes: a direct upload to the given storage URL, the
 * same upload sent to a proxy host, or a multipart POST to the Syvivia web API. A failed direct
 * attempt falls through to the proxy and a failed proxy attempt to the web API within the same
 * call. Per-instance fail counters decide where later calls start: after ten direct failures calls
 * begin at the proxy, and once the proxy count also reaches ten they go straight to the web API. A
 * success resets only its own route's counter, and an empty storage URL selects the web API.
 */
using log4net;
using MyOA.URIResource;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using velmeVik;

namespace telteTra
{
    /// <summary>
    /// The constructor's values stay fixed per instance; ticket, bucket, tenant, exam plan, dpi and
    /// side feed only the web API form, and _handleStr appears only in log lines.
    /// </summary>
    public class UploadManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(UploadManager));

        private readonly string _handleStr;

        /// <summary>
        /// The direct counter resets only inside UploadUseOss, which is not called once the limit
        /// is reached, so from then on this instance starts every upload at the proxy.
        /// </summary>
        private int ossServer1FailNum = 0;
        private int ossProxyServerFailNum = 0;
        private const int MAX_ALLOW_FAIL_NUM = 10;
        private const string PROXY_OSS_SERVER_HOST = "https://omr-proxy.example";

        private string _syviviaHost;
        private string _ticket;
        private string _bucket;
        private string _tenantID;
        private string _examplanGuid;
        private int _dpi;
        private int _side;

        public UploadManager(string handleStr, 
            string syviviaHost,
            string ticket, string bucket, string tenantID, string examplanGuid, int dpi, int side)
        {
            _handleStr = handleStr;
            _syviviaHost = syviviaHost;
            _ticket = ticket;
            _bucket = bucket;
            _tenantID = tenantID;
            _examplanGuid = examplanGuid;
            _dpi = dpi;
            _side = side;
        }

        private string GetSimpleFilename(string fullfilename)
        {
            int first = fullfilename.LastIndexOf('\\');
            string simplefilename = fullfilename.Substring(first + 1);
            return simplefilename;
        }

        /// <summary>
        /// For example, with 10 direct failures and 3 proxy failures the call goes to the proxy;
        /// with 10 and 10 it goes to the web API.
        /// </summary>
        public UploadResult Upload(UploadUrlInput input, string ossServerUrl)
        {
            string shortfilename = GetSimpleFilename(input.File);
            if (string.IsNullOrEmpty(ossServerUrl))
            {
                return UploadUseSyvivia(input, shortfilename);
            }

            //OSS_PROXY 服务器失败次数达到上限时
            if (this.ossServer1FailNum >= MAX_ALLOW_FAIL_NUM && this.ossProxyServerFailNum >= MAX_ALLOW_FAIL_NUM)
            {
                // Both the OSS and the proxy limits are reached, so only the web API is used.
                return UploadUseSyvivia(input, shortfilename);
            }

            if (this.ossServer1FailNum >= MAX_ALLOW_FAIL_NUM)
            {
                return UploadUseProxy(input, ossServerUrl, shortfilename);
            }

            return UploadUseOss(input, ossServerUrl, shortfilename);
        }

        private UploadResult UploadUseOss(UploadUrlInput input, string ossServerUrl, string file) 
        {
            UploadResult result = new UploadResult();
            // OSSOperation.Upload returns an empty string on success and the error text otherwise.
            result.Message = OSSOperation.Upload(input.Buffer, ossServerUrl, input.MD5, input.Type, JsonMapper.ToObject(input.Meta));
            if (result.Message.Length == 0)
            {
                logger.Info(string.Format("\t上传图像@This:{0}@OSS成功@{1}@{2}字节", _handleStr, file, input.Buffer.Length));
                result.Result = true;
                this.ossServer1FailNum = 0;
                return result;
            }
            Interlocked.Increment(ref this.ossServer1FailNum);
            logger.Info(string.Format("\t上传图像@This:{0}@OSS失败@{1}", _handleStr, file));
            result.LocalLogs.Add("上传图像出错=>TransferFileToOSS@" + result.Message);
            var proxyResult = UploadUseProxy(input, ossServerUrl, file);
            // Message keeps the direct error even when the proxy succeeds, and the proxy's logs
            // are appended only when it also fails.
            result.Result = proxyResult.Result;
            if (!result.Result)
            {
                result.LocalLogs.AddRange(proxyResult.LocalLogs);
            }
            return result;
        }

        private UploadResult UploadUseProxy(UploadUrlInput input, string ossServerUrl, string file)
        {
            UploadResult result = new UploadResult();
            //ossServerUrl 替换为代理的ossServerUrl
            string proxyOssServerUrl = GetProxyServerUrl(ossServerUrl);

            // Sends the same buffer, MD5, type and metadata as the direct route; only the URL
            // differs.
            result.Message = OSSOperation.Upload(input.Buffer, proxyOssServerUrl, input.MD5, input.Type, JsonMapper.ToObject(input.Meta));
            if (result.Message.Length == 0)
            {
                logger.Info(string.Format("\t上传图像@This:{0}@OSS_PROXY成功@{1}@{2}字节", _handleStr, file, input.Buffer.Length));
                result.Result = true;
                this.ossProxyServerFailNum = 0;
                return result;
            }
            Interlocked.Increment(ref this.ossProxyServerFailNum);
            logger.Info(string.Format("\t上传图像@This:{0}@OSS_PROXY失败@{1}", _handleStr, file));
            result.LocalLogs.Add("上传图像出错=>TransferFileToOSS_PROXY@" + result.Message);
            // A failed proxy attempt always falls through to the web API, so a call reaches at
            // most three routes.
            var wwwResult = UploadUseSyvivia(input, file);
            result.Result = wwwResult.Result;
            if (!result.Result)
            {
                result.LocalLogs.AddRange(wwwResult.LocalLogs);
            }
            return result;
        }


        private string GetProxyServerUrl(string ossServerUrl)
        {
            string host = string.Empty;
            int n = ossServerUrl.IndexOf("://") + 3;
            host = ossServerUrl.Substring(n);
            n = host.IndexOf('/');
            return HostSetting.Apply(PROXY_OSS_SERVER_HOST) + host.Substring(n);
        }

        private UploadResult UploadUseSyvivia(UploadUrlInput input, string file)
        {
            UploadResult result = new UploadResult();

            // Size and time come from the file at input.File, while the uploaded name comes from
            // input.Path.
            FileInfo fileInfo = new FileInfo(input.File);
            string fileName = Path.GetFileName(input.Path);
            string domain = string.Format("{0}/api/PaperScan/UpLoadImage", _syviviaHost);

            try
            {
                MultiUpload multiUpload = new MultiUpload();
                multiUpload.AddHeader("token", _ticket);
                // Gives, for example, "bucket/tenant/plan/1.jpg", the same layout for every upload
                // from this instance.
                multiUpload.AddForm("filepath", string.Format("{0}/{1}/{2}/{3}", _bucket, _tenantID, _examplanGuid, fileName));
                multiUpload.AddForm("name", fileName);
                multiUpload.AddForm("size", fileInfo.Length.ToString());
                multiUpload.AddForm("time", fileInfo.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
                multiUpload.AddForm("dpi", _dpi.ToString());
                multiUpload.AddForm("side", _side.ToString());
                // The part is always labelled image/jpeg, whatever format the buffer holds.
                multiUpload.AddFile("imgcontent", fileName, "image/jpeg", input.Buffer);

                byte[] bytes;
                multiUpload.UploadData(domain, out bytes);
                JsonData json = JsonMapper.ToObject(Encoding.UTF8.GetString(bytes));
                // The status is compared as text, so only "200" counts as success; a response
                // without the key or with no JSON body ends in the catch below.
                if (json["status"].ToString() != "200")
                {
                    result.Message = json["message"].ToString();
                }
                else
                {
                    result.Result = true;
                    logger.Info(string.Format("\t上传图像@This:{0}@WWW成功@{1}", _handleStr, file));
                }
            }
            catch (Exception ex)
            {
                // Network, parse and file errors all become the failure message instead of
                // escaping to the caller.
                result.Message = ex.Message;
            }

            if (!string.IsNullOrEmpty(result.Message))
            {
                result.LocalLogs.Add("上传图像出错=>TransferFileToWWW@" + result.Message);
                logger.Info(string.Format("\t上传图像@This:{0}@WWW失败@{1}", _handleStr, file));
                logger.Error("上传图像@WWW失败@" + file + "@" + result.Message);
            }

            return result;
        }
    }

    /// <summary>
    /// Result defaults to false and is set only on success; after a fallback it can be true while
    /// Message still holds the error of an earlier route.
    /// </summary>
    public class UploadResult
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public List<string> LocalLogs { get; set; } = new List<string>();
    }
}
