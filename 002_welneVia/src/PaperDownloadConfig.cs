using MyOA.URIResource;
using System;
using System.IO;

namespace welneVia
{
    /// <summary>
    /// 下载配置：启动器下载到 Syvivia\config.txt 的小程序配置
    /// </summary>
    public class PaperDownloadConfig
    {
        public string SyviviaPath { get; set; }
        /// <summary>
        /// obleRio 提供的状态文件（?type=welnevia）
        /// </summary>
        public string ListenFile { get; set; }
        public string RU { get; set; }
        public string ExamplanGuid { get; set; }
        public string ExamplanName { get; set; }
        public string KM { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string Ticket { get; set; }
        public string OssServer { get; set; }
        /// <summary>
        /// 答卷列表（PaperList）的 OSS Key
        /// </summary>
        public string JsonKey { get; set; }
        /// <summary>
        /// 考生名单（xlsx）的 OSS Key
        /// </summary>
        public string ExcelKey { get; set; }
        /// <summary>
        /// 统计信息上传的 Bucket
        /// </summary>
        public string UploadBucket { get; set; }

        public PaperDownloadConfig()
        {
            SyviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
            ListenFile = Path.Combine(SyviviaPath, "welnevia.txt");
            JsonData json = JsonMapper.ToObject(File.ReadAllText(Path.Combine(SyviviaPath, "config.txt")));
            RU = json["RU"].ToString();
            ExamplanGuid = json["ExamplanGuid"].ToString();
            ExamplanName = json["ExamplanName"].ToString();
            KM = json["KM"].ToString();
            UserCode = json["UserCode"].ToString();
            UserName = json["UserName"].ToString();
            Ticket = json.inst_object.ContainsKey("ticket") ? json["ticket"].ToString() : json["Ticket"].ToString();
            OssServer = json.inst_object.ContainsKey("ossserver") ? json["ossserver"].ToString().Trim('/') : json["OssServer"].ToString().Trim('/');
            if (!OssServer.StartsWith("https://") && !OssServer.StartsWith("http://")) OssServer = "https://" + OssServer;
            JsonKey = json["JsonKey"].ToString();
            ExcelKey = json["ExcelKey"].ToString();
            UploadBucket = json.inst_object.ContainsKey("UploadBucket") ? json["UploadBucket"].ToString() : "syvivia";
        }
    }
}
