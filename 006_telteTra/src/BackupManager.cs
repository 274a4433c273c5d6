/*
 * Keeps a local backup area laid out as backup root, then one folder per exam, then one folder per
 * batch, and prunes it. The constructor creates the root and the current exam folder, removes the
 * sibling backupdes and backupsrc folders, and prepares a lowest-priority thread that Start
 * launches. That thread makes a single cleanup pass: old empty exam folders first, then batch
 * folders older than ten days, then older batch folders when free space is at or below the limit.
 * Callers ask GetBackupBatchDir for a target folder per file and get an empty string whenever
 * backup is off or space is short.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;

namespace telteTra
{
    public class BackupManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(BackupManager));

        /// <summary>
        /// Snapshot of one folder used by the cleanup queries; CreateTime is the folder's creation
        /// time, not the age of its contents.
        /// </summary>
        private class ExamDirInfo
        {
            public string Path { get; set; }

            public string Name { get; set; }

            public DateTime CreateTime { get; set; }

        }

        private string _backupDir;

        //备份空间磁盘标识
        private string driveName;
        //考试备份目录
        private string currentBackupExamPath;
        //系统线程
        private Thread backupManagerThread = null;

        private bool cancelThreadWork = false;

        //当前批数
        public string CurrentBatch { get; set; }
        //磁盘可用空间
        public long driveMinAvailableFreeSpace = 1024;//单位M
        /// <summary>
        /// Once true, no thread is created and GetBackupBatchDir always returns an empty string; it
        /// is set from configuration or by any constructor failure.
        /// </summary>
        private bool disableBackup = false;

        public BackupManager(string backupDir, string _examGuid, string _currentBatch, long _driveMinAvailableFreeSpace = 1024)
        {
            try
            {
                _backupDir = backupDir;
                driveMinAvailableFreeSpace = _driveMinAvailableFreeSpace;

                CurrentBatch = _currentBatch;
                // Takes the first two characters as the drive for free-space checks, e.g.
                // "D:\Backup" gives "D:".
                driveName = _backupDir.Substring(0, 2);
                // A missing or unparseable setting leaves the flag false, so backup stays on by
                // default.
                bool.TryParse(ConfigurationManager.AppSettings["disableBackup"], out disableBackup);//禁用备份

                if (!Directory.Exists(_backupDir))
                {
                    Directory.CreateDirectory(_backupDir);
                }
                currentBackupExamPath = Path.Combine(backupDir, _examGuid);
                if (!Directory.Exists(currentBackupExamPath))
                {
                    Directory.CreateDirectory(currentBackupExamPath);
                }
                // Any exception in these steps lands in the catch below and turns backup off for
                // this instance.
                DeleteOldDir(backupDir);
            }
            catch (Exception ex)
            {
                disableBackup = true;
                logger.Error(ex);
            }

            // The thread is only created here; nothing runs until Start is called.
            if (!disableBackup)
            {
                //启动线程
                backupManagerThread = new Thread(ManagerDir);
                backupManagerThread.Priority = ThreadPriority.Lowest;
            }

        }

        /// <summary>
        /// Removes the backupdes and backupsrc folders, with all their contents, from the parent
        /// folder of the backup root.
        /// </summary>
        private void DeleteOldDir(string backupDir)
        {
            string appDir = Path.GetDirectoryName(backupDir);
            string backupDesPath = Path.Combine(appDir, "backupdes");
            string backupSrcPath = Path.Combine(appDir, "backupsrc");

            if (Directory.Exists(backupDesPath))
            {
                Directory.Delete(backupDesPath, true);
            }
            if (Directory.Exists(backupSrcPath))
            {
                Directory.Delete(backupSrcPath, true);
            }
        }

        public void Start()
        {

            // backupManagerThread is null when backup was disabled, so Start does nothing then.
            if (!disableBackup && backupManagerThread != null)
            {
                backupManagerThread.Start();
            }
        }

        public long GetCurrentFreeSpace()
        {
            DriveInfo currentDrive = new DriveInfo(driveName);
            // Converts bytes to whole megabytes by integer division, e.g. 5,368,709,120 bytes
            // gives 5120, the unit of driveMinAvailableFreeSpace.
            return currentDrive.AvailableFreeSpace / 1024 / 1024;
        }

        /// <summary>
        /// Counts exceptions in GetBackupBatchDir so only the first five are logged.
        /// </summary>
        private int logNumber = 0;

        public string GetBackupBatchDir(string fileName)
        {
            try
            {
                if (disableBackup)
                    return string.Empty;
                long driveSpace = GetCurrentFreeSpace();
                // At or below the limit no folder is handed out, e.g. 1024 MB free with the
                // default limit of 1024 already returns empty.
                if (driveSpace <= driveMinAvailableFreeSpace)
                {
                    return string.Empty;
                }
                string backupBatchDir = string.Empty;
                string[] fileInfo = fileName.Split('_');
                // The fourth underscore-separated part names the batch folder: "a_b_c_07_x.dat"
                // gives "07" and the folder <exam>/07, created on demand; names with fewer than
                // four parts get an empty string.
                if (fileInfo.Length >= 4)
                {
                    backupBatchDir = Path.Combine(currentBackupExamPath, fileInfo[3]);
                    if (!Directory.Exists(backupBatchDir))
                    {
                        Directory.CreateDirectory(backupBatchDir);
                    }
                }
                return backupBatchDir;
            }
            catch (Exception e)
            {
                if (logNumber++ < 5)
                {
                    logger.Error(e);
                }
                return string.Empty;
            }

        }

        private void ManagerDir()
        {
            // The body ends by setting cancelThreadWork, so this runs one pass; an exception skips
            // the remaining steps of that pass and is swallowed.
            while (!disableBackup && !cancelThreadWork)
            {
                try
                {
                    //删除15天前的所有目录
                    DeleteExamDir();

                    //删除10天前的所有目录
                    DeleteBatchDir();

                    //磁盘空间不足
                    NoSpaceDelete();
                }
                catch
                { }

                //只运行一次
                cancelThreadWork = true;
            }
        }
        //磁盘空间不足
        private void NoSpaceDelete()
        {
            long driveSpace = GetCurrentFreeSpace();

            if (driveSpace <= driveMinAvailableFreeSpace)
            {
                // Batch folders of every exam are considered, not just the current exam.
                var allBatchDirStrs = GetBatchDirs();
                if (allBatchDirStrs == null) return;

                // All batches created at least two hours ago are removed at once, with no
                // free-space recheck between deletions; a folder whose name equals CurrentBatch is
                // kept in every exam folder.
                DateTime preHour = DateTime.Now.AddHours(-2);
                var allBatchDirs = from e in allBatchDirStrs
                                   let d = Path.GetFileName(e)
                                   let info = new DirectoryInfo(e)
                                   select new ExamDirInfo()
                                   {
                                       Path = e,
                                       Name = d,
                                       CreateTime = info.CreationTime
                                   };
                var delDirs = from w in allBatchDirs
                              where w.Name != CurrentBatch && w.CreateTime <= preHour
                              select w;

                DelDirs(delDirs);
            }
        }

        private void DelDirs(IEnumerable<ExamDirInfo> delDirs)
        {
            // Count() runs the lazy query, and the loop below runs it again, so the listing and
            // filters are evaluated twice.
            if (delDirs == null || delDirs.Count() == 0) return;
            foreach (var item in delDirs)
            {
                if (Directory.Exists(item.Path))
                {
                    Directory.Delete(item.Path, true);
                    logger.Info("\t备份管理@清理备份文件夹:" + item.Path);
                }
            }
        }

        //获取所有批次目录
        public List<string> GetBatchDirs()
        {
            // Only two levels are read: subfolders of the root are exams and their subfolders are
            // batches.
            var examDirs = Directory.GetDirectories(_backupDir);
            var batchDirs = new List<string>();
            if (examDirs == null) return batchDirs;
            examDirs.ToList().ForEach(j =>
            {
                var batches = Directory.GetDirectories(j);
                if (batches != null && batches.Count() > 0)
                {
                    batchDirs.AddRange(batches);
                }
            });
            return batchDirs;
        }

        /// <summary>
        /// 删除10天前的批数备份目录
        /// </summary>
        private void DeleteBatchDir()
        {
            var batchDirs = GetBatchDirs();
            if (batchDirs.Count == 0)
            { return; }

            // A batch folder created ten or more days ago is deleted even when its name matches
            // CurrentBatch.
            DateTime _pre10Day = DateTime.Now.AddDays(-10);
            var allSerialNos = from e in batchDirs
                               let d = Path.GetFileName(e)
                               let info = new DirectoryInfo(e)
                               select new ExamDirInfo()
                               {
                                   Path = e,
                                   Name = d,
                                   CreateTime = info.CreationTime
                               };
            var delDirs = from w in allSerialNos
                          where w.CreateTime <= _pre10Day
                          select w;

            DelDirs(delDirs);

        }
        /// <summary>
        /// Returns the parsed number, or 0 when the text is not an integer, e.g. "12" gives 12 and
        /// "x" gives 0.
        /// </summary>
        private int ConvertIntNoException(string str)
        {
            int val = 0;
            if (Int32.TryParse(str, out val))
            {
                return val;
            }
            return val;
        }
        //删除15天前的考试
        private void DeleteExamDir()
        {
            var examDirs = Directory.GetDirectories(_backupDir);
            if (examDirs == null || examDirs.Length == 0)
            { return; }

            DateTime _pre15Day = DateTime.Now.AddDays(-15);
            var allSerialNos = from e in examDirs
                               let d = Path.GetFileName(e)
                               let info = new DirectoryInfo(e)
                               select new ExamDirInfo()
                               {
                                   Path = e,
                                   Name = d,
                                   CreateTime = info.CreationTime
                               };
            var delDirs = from w in allSerialNos
                          where w.CreateTime <= _pre15Day
                          select w;
            // Only exam folders with no subfolders qualify; since this runs before DeleteBatchDir,
            // an old exam emptied by that step is removed only on a later pass.
            delDirs = delDirs?.Where(e =>
            {
                var batchDirs = Directory.GetDirectories(e.Path);
                return batchDirs == null || batchDirs.Length == 0;
            });
            DelDirs(delDirs);

        }

        public void Stop()
        {
            // The cleanup thread checks this flag only before its single pass, so Stop has an
            // effect only if it is called before that check; it does not abort a pass already
            // running.
            cancelThreadWork = true;

        }
    }
}
