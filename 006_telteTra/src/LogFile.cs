/*
 * Uploads finished info, error and debug log files from one directory to object storage, deleting
 * each local file once its upload succeeds, and separately deletes files older than a retention
 * period. The first constructor reads the retention days and upload interval from app settings and
 * clamps both to 1–5; the second stores them as given. StartTimingUpload creates a timer that runs
 * TimingUpload at once and then every interval minutes, until StopTimingUpload disposes it.
 * TimingUpload sorts and groups the matching files, then ForeachUpload sends each group, reading
 * every file through a temporary copy made by ReadOccupiedFile.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.IO;
using selreTia;
using velmeVik;

namespace telteTra
{
    /// <summary>
    /// 日志文件类
    /// </summary>
    internal sealed class LogFile
    {
        /// <summary>
        /// 日志路径
        /// </summary>
        private string logPath;

        /// <summary>
        /// 日志路径
        /// </summary>
        public string LogPath
        {
            get { return this.logPath; }
            set { this.logPath = value; }
        }

        /// <summary>
        /// 日志自动清理过期天数
        /// </summary>
        private int clearExpiryDay;

        /// <summary>
        /// 日志自动清理过期天数
        /// </summary>
        public int ClearExpiryDay
        {
            get { return this.clearExpiryDay; }
            set { this.clearExpiryDay = value; }
        }

        /// <summary>
        /// 上传日志到oss时间间隔 单位分钟
        /// </summary>
        private int uploadLogInterval;

        /// <summary>
        /// 日志文件定时上传任务
        /// </summary>
        private System.Threading.Timer timingUploadTimer = null;


        /// <summary>
        /// 读写日志文件锁定对象
        /// </summary>
        private object _readFileLock = new object();


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logPath"></param>
        public LogFile(string logPath) {
            this.logPath = logPath;
            //日志保留时间参数
            try {
                // A missing key gives null, which TryParse rejects, so the default of 5 days is
                // used.
                string sclearExpiryDay = ConfigurationManager.AppSettings["clearLogExpiryDay"];
                if(!int.TryParse(sclearExpiryDay, out clearExpiryDay)) {
                    clearExpiryDay = 5;
                }
            } catch {
                this.clearExpiryDay = 5;
            }
            // Clamps the setting, e.g. "10" becomes 5 and "0" becomes 1.
            if(this.clearExpiryDay < 1) {
                this.clearExpiryDay = 1;
            } else if(this.clearExpiryDay > 5) {
                this.clearExpiryDay = 5;
            }
            //上传日志时间间隔参数
            try {
                // Same pattern as the retention setting, with a default of 1 minute and the same
                // 1–5 clamp.
                string suploadLogInterval = ConfigurationManager.AppSettings["uploadLogInterval"];
                if(!int.TryParse(suploadLogInterval, out uploadLogInterval)) {
                    uploadLogInterval = 1;
                }
            } catch {
                uploadLogInterval = 1;
            }
            if(this.uploadLogInterval < 1) {
                this.uploadLogInterval = 1;
            } else if(this.uploadLogInterval > 5) {
                this.uploadLogInterval = 5;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logPath">日志路径</param>
        /// <param name="clearExpiryDay">日志保留时间 单位天</param>
        /// <param name="uploadLogInterval">日志上传oss间隔时间 单位分钟</param>
        public LogFile(string logPath, int clearExpiryDay, int uploadLogInterval) {
            // Unlike the other constructor, no defaults or clamping are applied, so the caller
            // owns the range of both values.
            this.logPath = logPath;
            this.clearExpiryDay = clearExpiryDay;
            this.uploadLogInterval = uploadLogInterval;
        }

        /// <summary>
        /// 终止日志文件定时上传任务
        /// </summary>
        public void StopTimingUpload() {
            // The null check and reset make repeated calls harmless.
            if(this.timingUploadTimer != null) {
                this.timingUploadTimer.Dispose();
                this.timingUploadTimer = null;
            }
        }

        /// <summary>
        /// 开始日志文件定时上传任务
        /// </summary>
        /// <param name="ossserver"></param>
        /// <param name="ticket"></param>
        /// <param name="keyPrefix"></param>
        /// <param name="fileSearchPattern"></param>
        public void StartTimingUpload(string ossserver, string ticket, string keyPrefix, string fileSearchPattern) {
            // Due time 0 runs the first upload immediately; the period is in milliseconds, e.g. an
            // interval of 5 gives 300000. Exceptions are caught so none escape onto the timer
            // thread.
            this.timingUploadTimer = new System.Threading.Timer(e => {
                try {
                    this.TimingUpload(ossserver, ticket, keyPrefix, fileSearchPattern, false);
                } catch {
                }
            }, null, 0, uploadLogInterval * 60 * 1000);
        }

        #region 日志文件上传oss
        /// <summary>
        /// 日志文件定时上传oss
        /// </summary>
        /// <param name="ossserver"></param>
        /// <param name="ticket"></param>
        /// <param name="keyPrefix"></param>
        /// <param name="fileSearchPattern"></param>
        /// <param name="isClose"></param>
        public void TimingUpload(string ossserver, string ticket, string keyPrefix, string fileSearchPattern, bool isClose) {
            try {
                // A missing directory throws here and is swallowed by the outer catch, so the call
                // simply does nothing.
                DirectoryInfo logDirInfo = new DirectoryInfo(this.logPath);
                FileInfo[] logFiles = logDirInfo.GetFiles(fileSearchPattern, SearchOption.TopDirectoryOnly);
                if(logFiles == null || logFiles.Length == 0) {
                    return;
                }
                //按升序排序
                FileComparer fileComparer = new FileComparer();
                // Files are put in FileComparer's order before grouping, so each group is uploaded
                // in that order.
                Array.Sort(logFiles, fileComparer);
                DateTime nowTime = DateTime.Now;
                // Names of the files for the current minute, e.g. at 14:05 the info file is
                // info_<date>_14_05.txt.
                string nowInfoFileName = string.Format("info_{0}.txt", nowTime.ToString("yyyy-MM-dd_HH_mm"));
                string errorInfoFileName = string.Format("error_{0}.txt", nowTime.ToString("yyyy-MM-dd_HH_mm"));
                string debugInfoFileName = $"debug_{nowTime.ToString("yyyy-MM-dd_HH_mm")}.txt";

                //数据日志列表
                List<FileInfo> infosFileList = new List<FileInfo>();
                //错误日志列表
                List<FileInfo> errorFileList = new List<FileInfo>();
                //debug日志列表
                List<FileInfo> debugFileList = new List<FileInfo>();

                //排除相关条件的日志文件
                foreach(FileInfo logFile in logFiles) {
                    // When isClose is false, the current minute's files are left for a later run.
                    // When it is true, every matching file is taken.
                    if(!isClose && (logFile.Name.Equals(nowInfoFileName) || logFile.Name.Equals(errorInfoFileName) || logFile.Name.Equals(debugInfoFileName))) {
                        continue;
                    }
                    // Files whose names start with none of the three prefixes are ignored.
                    if(logFile.Name.StartsWith("info")) {
                        infosFileList.Add(logFile);
                    } else if(logFile.Name.StartsWith("error")) {
                        errorFileList.Add(logFile);
                    } else if(logFile.Name.StartsWith("debug")) {
                        debugFileList.Add(logFile);
                    }
                }

                if(infosFileList.Count > 0) {
                    this.ForeachUpload(ossserver, ticket, infosFileList, keyPrefix);
                }
                if(errorFileList.Count > 0) {
                    this.ForeachUpload(ossserver, ticket, errorFileList, keyPrefix);
                }
                if(debugFileList.Count > 0) {
                    this.ForeachUpload(ossserver, ticket, debugFileList, keyPrefix);
                }
            } catch(Exception) {
            }
        }

        /// <summary>
        /// 上传日志文件到oss
        /// </summary>
        /// <param name="ossserver"></param>
        /// <param name="ticket"></param>
        /// <param name="logFiles"></param>
        /// <param name="keyPrefix"></param>
        private void ForeachUpload(string ossserver, string ticket, List<FileInfo> logFiles, string keyPrefix) {
            string key;
            string resourceKey;
            byte[] temp;
            string text;
            bool isSuccess;
            foreach(FileInfo fileInfo in logFiles) {
                // Example: prefix "logs" and file "info_D_14_05.txt" give key
                // "logs/info_D_14_05.txt".
                key = string.Format("{0}/{1}", keyPrefix, fileInfo.Name);
                // Cutting at the last underscore drops the minute, so the example becomes
                // "logs/info_D_14.txt" and every minute file of one hour is appended to the same
                // object. A key with no underscore makes Substring throw, which ends the whole
                // TimingUpload run.
                resourceKey = key.Substring(0, key.LastIndexOf('_')) + ".txt";
                temp = this.ReadOccupiedFile(fileInfo);
                // An empty result comes from an empty file or one that vanished before copying.
                // The local file is deleted without uploading.
                if(temp.Length == 0) {
                    File.Delete(fileInfo.FullName);
                    continue;
                }
                // The bytes are decoded with the platform default encoding. Angle brackets are
                // then replaced by the full-width 《 and 》 before upload.
                text = Encoding.Default.GetString(temp);
                text = text.Replace("<", "《").Replace(">", "》");
                isSuccess = OSSOperation.AppendUpload(resourceKey, text, ossserver, ticket);
                // On failure the file stays and is picked up again by the next run.
                if(isSuccess) {
                    File.Delete(fileInfo.FullName);
                }
            }
        }

        /// <summary>
        /// 读取被占用的日志文件内容
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        private byte[] ReadOccupiedFile(FileInfo fileInfo) {
            // The lock serializes use of the single shared upload folder, since timer callbacks
            // and direct TimingUpload calls can overlap.
            lock(_readFileLock) {
                // The copy folder is a subdirectory, so TopDirectoryOnly searches never list the
                // copies themselves.
                string uploadFolderPath = Path.Combine(this.logPath, "upload");
                if(Directory.Exists(uploadFolderPath)) {
                    // The folder is recreated empty before each read and removed after it, so no
                    // copy outlives one call.
                    Directory.Delete(uploadFolderPath, true);
                }
                Directory.CreateDirectory(uploadFolderPath);
                byte[] temp = new byte[0];
                string tempFileName = Path.Combine(uploadFolderPath, fileInfo.Name);
                // If the source is gone, the empty array is returned, which the caller treats as a
                // file to delete.
                if(File.Exists(fileInfo.FullName) && !File.Exists(tempFileName)) {
                    File.Copy(fileInfo.FullName, tempFileName);
                    temp = File.ReadAllBytes(tempFileName);
                }
                Directory.Delete(uploadFolderPath, true);
                return temp;
            }
        }
        #endregion 日志文件上传oss

        #region 清理日志
        /// <summary>
        /// 清理过期日志文件
        /// </summary>
        public void ClearExpiredLogFiles() {
            try {
                DirectoryInfo logDirInfo = new DirectoryInfo(logPath);
                FileInfo[] logFiles = logDirInfo.GetFiles();
                if(logFiles == null || logFiles.Length == 0) {
                    return;
                }
                // Any top-level file is matched, not only logs. With 5 days, a file last written 5
                // or more days before the check is deleted.
                FileInfo[] deleteLogFiles = Array.FindAll(logFiles, e => e.LastWriteTime <= DateTime.Now.AddDays(-this.clearExpiryDay));
                if(deleteLogFiles == null || deleteLogFiles.Length == 0) {
                    return;
                }
                foreach(FileInfo fileInfo in deleteLogFiles) {
                    // An exception from any delete is swallowed and ends the loop, so the
                    // remaining files wait for the next call.
                    fileInfo.Delete();
                }
            } catch {
            }
        }
        #endregion 清理日志
    }
}
