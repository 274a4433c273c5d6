/*
 * Runs the scanning side of the main form: deleting pending images, starting a scanner session,
 * and three background loops that turn scanned bitmaps into uploaded images. The scanner driver
 * fills twain.bitmapQueue. CreateImage writes each queued bitmap to a BMP file in twainFolder.
 * MergeImage pairs the _A and _B sides, converts each page through OMRUtils and logs its
 * measurements, and hands failed sources to HandleBmpFile. UploadImage sends files from
 * GetImageFiles in batches and deletes each one whose upload succeeds. The loops share
 * cancelThreadWork, isUploading, fileStatus and the log buffer, and Initialize runs its startup
 * file checks before starting them.
 */
using MyOA.URIResource;
using SyviviaApplet.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using log4net;
using System.Security.Principal;
using System.Web;
using selreTia;
using velmeVik;

namespace telteTra
{
    public partial class Form1 : Form, IMessageFilter, IAppletForm
    {
        /// <summary>
        /// Deletes every pending image that has an error marker file, together with the marker. It
        /// returns at once when no error image is on screen, and asks for confirmation first.
        /// </summary>
        private void linkDeleteAllErrorImages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (this.pictureBoxErrorImage.Image == null) return;
            if (MessageBox.Show("确定删除所有异常图像吗？", "Syvivia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // Files are gathered first and deleted in a second pass, so every marker check sees
            // the folder as it was before any deletion.
            List<String> imageFiles = new List<string>();
            foreach (string fileName in this.GetImageFiles()) {
                string errorFilename = this.GetErrorFilename(fileName);
                if (File.Exists(errorFilename)) {
                    imageFiles.Add(fileName);
                }
            }

            foreach (string fileName in imageFiles) {
                FileInfo info = new FileInfo(fileName);
                // The deletion target is rebuilt from the bare file name inside examImageFolder,
                // and its marker name comes from that rebuilt path rather than from the listed
                // one.
                string toRemoveImage = Path.Combine(this.examImageFolder, info.Name);
                if (File.Exists(toRemoveImage)) {
                    File.Delete(toRemoveImage);
                }

                string toRemoveError = this.GetErrorFilename(toRemoveImage);
                if (File.Exists(toRemoveError)) {
                    File.Delete(toRemoveError);
                }
            }
            // Refreshes the preview after the folder has changed.
            this.ShowCurrentImage();
            logger.Info("\t界面操作@linkDeleteAllErrorImages_LinkClicked");
        }

        /// <summary>
        /// Deletes every JPEG that is waiting for upload and has no error marker file.
        /// </summary>
        private void linkDeleteAllImages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // With no image in the preview box the handler returns before the confirmation prompt.
            if (this.pictureBoxImage.Image == null) return;
            if (MessageBox.Show("确定删除所有图像吗？", "Syvivia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            foreach (string fileName in this.GetImageFiles()) {
                // A file whose marker exists belongs to the error list and is kept; only images
                // without a marker are removed, and no marker file is touched.
                if (!File.Exists(this.GetErrorFilename(fileName))) {
                    File.Delete(fileName);
                }
            }
            this.ShowCurrentImage();
            logger.Info("\t界面操作@linkDeleteAllImages_LinkClicked");
        }

        /// <summary>
        /// Deletes the image shown in the preview box (index2 among the images without error
        /// marker file).
        /// </summary>
        private void linkDeleteCurrentImage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The list is rebuilt from GetImageFiles with the no-marker filter and index2 selects
            // from it; an index outside the rebuilt list ends the handler without deleting
            // anything.
            string[] imageFiles = Array.FindAll(this.GetImageFiles(), f => !File.Exists(this.GetErrorFilename(f)));
            if (this.pictureBoxImage.Image == null || this.index2 < 0 || this.index2 >= imageFiles.Length) return;
            string fileName = imageFiles[this.index2];
            if (MessageBox.Show("确定删除当前图像 " + Path.GetFileName(fileName) + " 吗？", "Syvivia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // Only the image is deleted, since a file in this list has no marker.
            File.Delete(fileName);
            this.ShowCurrentImage();
            logger.Info("\t界面操作@linkDeleteCurrentImage_LinkClicked@" + Path.GetFileName(fileName));
        }

        /// <summary>
        /// Deletes the error image shown (index1 among the images with an error marker file),
        /// together with its marker.
        /// </summary>
        private void linkDeleteCurrentErrorImage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Same selection as for normal images, but over files that do have a marker, indexed
            // by index1.
            string[] errorFiles = Array.FindAll(this.GetImageFiles(), f => File.Exists(this.GetErrorFilename(f)));
            if (this.pictureBoxErrorImage.Image == null || this.index1 < 0 || this.index1 >= errorFiles.Length) return;
            string fileName = errorFiles[this.index1];
            if (MessageBox.Show("确定删除当前异常图像 " + Path.GetFileName(fileName) + " 吗？", "Syvivia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            File.Delete(fileName);
            // The marker is removed too, so no marker is left behind for a file that no longer
            // exists.
            File.Delete(this.GetErrorFilename(fileName));
            this.ShowCurrentImage();
            logger.Info("\t界面操作@linkDeleteCurrentErrorImage_LinkClicked@" + Path.GetFileName(fileName));
        }

        // 扫描：送纸器中的全部答题卡
        private void panelScanning_Click(object sender, EventArgs e) {
            this.Scanning(this.panelScanning.Name, false);
        }

        // 单张扫描：只扫一张答题卡（单面一幅，双面两幅）
        private void panelScanningSingle_Click(object sender, EventArgs e) {
            this.Scanning(this.panelScanningSingle.Name, true);
        }

        // 预扫描：先扫一张答题卡，查看图像是否合适
        private void panelPrescanning_Click(object sender, EventArgs e) {
            // Single scan and prescan make the same driver call; only the panel name passed to the
            // login check and written to the log differs.
            this.Scanning(this.panelPrescanning.Name, true);
        }

        /// <summary>
        /// Opens the scanner with the session's settings and starts the transfer. The images go
        /// to twainFolder as {fileTag}_{batch}_{nnnn}[_A|_B]; the batch is the server time now.
        /// </summary>
        private void Scanning(string name, bool isSingleScanning) {
            // CheckLoginStatus returns an empty string when scanning may go ahead; any other text
            // is shown to the user and stops the scan here.
            string message = this.CheckLoginStatus(name);
            if (message.Length > 0) {
                MessageBox.Show(message, "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try {
                // The current server time is estimated as serverTime plus secondsElapsed.
                // Formatted as yyyyMMddHHmmss, it becomes the batch part of every file name in
                // this session, and the same value is logged as createtime.
                DateTime startTime = this.serverTime.AddSeconds(this.secondsElapsed);
                bool result = this.twain.Initialize(this.Handle, this.twainFolder, this.fileTag, startTime.ToString("yyyyMMddHHmmss"),
                    this.dpi, this.side, this.color, this.doubleFeedDetection, this.brightness, this.contrast, isSingleScanning);
                // The scanner name and serial number are read and stored only after a successful
                // Initialize, so the session log and later error reports carry them. Acquire then
                // starts the transfer.
                if (result) {
                    this.scannerName = this.twain.GetScannerName();
                    this.scannerSN = this.twain.GetScannerSN();
                    this.LogScaningInfo(startTime);
                    this.twain.Acquire();
                } else {
                    // A false result still goes through Finish, the same cleanup the catch block
                    // uses.
                    this.twain.Finish();
                }
                logger.Info(string.Format("\t界面操作@{0}@{1}", name, result));
            } catch (Exception exc) {
                // The end message enables the form again, since the start message may already
                // have disabled it.
                this.twain.Finish();
                syvivia.WinAPI.PostMessage(this.Handle, 0x700D, IntPtr.Zero, IntPtr.Zero);
                MessageBox.Show("扫描驱动初始化出错=>" + exc.Message, "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Toggles the upload loop on and off and keeps the link text matching the state.
        /// </summary>
        private void linkStartUpload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // UploadImage reads isUploading on its own thread. Flipping it takes effect at that
            // loop's next check, and a batch that is already under way runs through all its
            // rounds.
            if (this.isUploading == true) {
                this.linkStartUpload.Text = "启动上传";
                Loging("图像上传服务已暂停");
                this.isUploading = !this.isUploading;
            } else {
                this.linkStartUpload.Text = "停止上传";
                Loging("图像上传服务已启动");
                this.isUploading = !this.isUploading;
            }
            logger.Info("\t界面操作@linkStartUpload_LinkClicked");
        }

        /// <summary>
        /// Empties the on-screen message log.
        /// </summary>
        private void linkClearMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The list, the text box and logidx are reset together under one lock so they stay in
            // step; logidx goes back to zero to match the empty list.
            lock (this.loglines)
            {
                this.loglines.Clear();
                this.textBoxMessage.Lines = this.loglines.ToArray();
                this.logidx = 0;
            }
            logger.Info("\t界面操作@linkClearMessage_LinkClicked");
        }

        /// <summary>
        /// Fills each machine detail once. A field is queried only while it still holds its
        /// starting value (an empty string, -1 for memory, 0 for screen DPI), so repeated calls
        /// keep the earlier values and skip the system queries.
        /// </summary>
        private void GetSystemInfo() {
            if (this.cpu.Length == 0) this.cpu = SystemInfo.GetCPUInfo().Trim();
            if (this.os.Length == 0) this.os = SystemInfo.GetSystemType().Trim();
            if (this.mac.Length == 0) this.mac = SystemInfo.GetMacAddress().Trim();
            if (this.gb == -1) this.gb = SystemInfo.GetPhisicalMemory();
            if (this.screendpi == 0) this.screendpi = syvivia.WinAPI.GetScreenDPI();
            if (this.computername.Length == 0) this.computername = SystemInfo.GetComputerName().Trim();
        }

        /// <summary>
        /// Keeps only log files named by the error_/info_/debug_ date-time pattern. Every other
        /// file in logFolder, and every exception_* file in syviviaPath, is deleted.
        /// </summary>
        private void ClearOldUselessFiles() {
            string[] errors, infos, debugs, files, exceptionFiles;

            errors = Directory.GetFiles(this.logFolder, "error_????-??-??_??_??.txt", SearchOption.TopDirectoryOnly);
            infos = Directory.GetFiles(this.logFolder, "info_????-??-??_??_??.txt", SearchOption.TopDirectoryOnly);
            debugs = Directory.GetFiles(this.logFolder, "debug_????-??-??_??_??.txt", SearchOption.TopDirectoryOnly);

            // Every top-level file is compared by full path against the three lists to keep, which
            // were built from the same folder, so equal names give equal strings. For example, a
            // file named trace.txt in logFolder matches no pattern and is deleted.
            files = Directory.GetFiles(this.logFolder, "*.*", SearchOption.TopDirectoryOnly);
            foreach (string file in files) {
                int i = Array.IndexOf<string>(errors, file);
                int j = Array.IndexOf<string>(infos, file);
                int k = Array.IndexOf<string>(debugs, file);
                if (i < 0 && j < 0 && k < 0) {
                    File.Delete(file);
                }
            }

            // exception_* files in syviviaPath are removed whatever their age or content.
            exceptionFiles = Directory.GetFiles(this.syviviaPath, "exception_*", SearchOption.TopDirectoryOnly);
            foreach (string file in exceptionFiles) {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Lists this session's BMP files in twainFolder in FileComparer order, and MergeImage
        /// always works on the first entry. Any exception, such as a missing folder, returns an
        /// empty array, so callers see no files instead of an error.
        /// </summary>
        private FileInfo[] GetTwainFileInfos() {
            try {
                DirectoryInfo directory = new DirectoryInfo(this.twainFolder);
                // With fileTag T1 the pattern is T1_*.bmp, which matches names such as
                // T1_batch_0001_A.bmp.
                string tag = string.Format("{0}_*.bmp", this.fileTag);
                FileInfo[] fileInfos = directory.GetFiles(tag, SearchOption.TopDirectoryOnly);
                FileComparer cm = new FileComparer();
                Array.Sort(fileInfos, cm);
                return fileInfos;
            } catch {
                return new FileInfo[0];
            }
        }

        /// <summary>
        /// Maps one side's file name to the other side's: T1_b_0003_A.bmp gives T1_b_0003_B.bmp,
        /// and the reverse. The suffix test is case-sensitive. Any other name returns an empty
        /// string; File.Exists is false for that, so callers treat the file as having no partner.
        /// </summary>
        private string GetPairFile(string filename) {
            if (filename.EndsWith("_A.bmp")) {
                int index = filename.LastIndexOf("_A.bmp");
                string filename2 = filename.Substring(0, index) + "_B.bmp";
                return filename2;
            } else if (filename.EndsWith("_B.bmp")) {
                int index = filename.LastIndexOf("_B.bmp");
                string filename2 = filename.Substring(0, index) + "_A.bmp";
                return filename2;
            } else {
                return string.Empty;
            }
        }

        /// <summary>
        /// A file counts as expired when it was last written one day or more before now. A file
        /// written 25 hours ago counts; one written 23 hours ago does not.
        /// </summary>
        private FileInfo[] CheckExpiredFiles() {
            FileInfo[] fileInfos = GetTwainFileInfos();
            FileInfo[] expiredFileInfos = Array.FindAll(fileInfos, delegate (FileInfo fileInfo) { return fileInfo.LastWriteTime <= DateTime.Now.AddDays(-1); });
            return expiredFileInfos;
        }

        /// <summary>
        /// Runs the startup checks in order, first expired files and then zero-length files, each
        /// behind a yes/no prompt. Only after both checks does it start the worker threads, so the
        /// merge thread cannot pick up a file the user is still being asked about.
        /// </summary>
        private void Initialize() {
            FileInfo[] expiredFileInfos = this.CheckExpiredFiles();
            if (expiredFileInfos.Length > 0) {
                DialogResult btn = MessageBox.Show(string.Format("系统检测到一天前的未处理的图像文件 {0} 个，是否删除这些文件？", expiredFileInfos.Length), "Syvivia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (btn == DialogResult.Yes) {
                    foreach (FileInfo fileInfo in expiredFileInfos) {
                        fileInfo.Delete();
                    }
                }
            }
            this.CheckInvalidateFiles();

            // Turning off cross-thread checks lets the worker threads below read this.Handle for
            // their log lines. They add messages through Loging, and the timer shows them.
            Control.CheckForIllegalCrossThreadCalls = false;

            // The bitmap-writing thread gets the highest priority, while the merge and upload
            // threads keep the default. All three loop until cancelThreadWork is set.
            this.createImageThread = new Thread(CreateImage);
            this.createImageThread.Priority = ThreadPriority.Highest;
            this.createImageThread.Start();
            this.mergeImageThread = new Thread(MergeImage);
            this.mergeImageThread.Start();
            this.uploadImageThread = new Thread(UploadImage);
            this.uploadImageThread.Start();

            this.Loging("图像生成线程已启动");
            this.Loging("图像合并线程已启动");
            this.Loging("图像上传服务已启动");
        }

        /// <summary>
        /// Treats zero-length BMP files as invalid. Once the user confirms, each is deleted
        /// together with its partner side, and all deleted names go into one log line.
        /// </summary>
        private void CheckInvalidateFiles() {
            try {
                FileInfo[] fileInfos = this.GetTwainFileInfos();
                // Where is lazy, so each Count() call and the foreach run the length filter again
                // over the same array.
                IEnumerable<FileInfo> invalidateFileInfos = fileInfos?.Where(f => f.Length == 0);
                if (invalidateFileInfos != null && invalidateFileInfos.Count() > 0) {
                    DialogResult btn = MessageBox.Show(string.Format("系统检测到异常图像文件 {0} 个，是否删除这些文件？", invalidateFileInfos.Count()), "Syvivia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (btn == DialogResult.Yes) {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("删除异常图像@");
                        foreach (FileInfo fileInfo in invalidateFileInfos) {
                            fileInfo.Delete();
                            sb.Append(fileInfo.Name);
                            // Deleting the partner as well means a lone side is not left in
                            // MergeImage waiting for a page that was removed.
                            string pairFile = this.GetPairFile(fileInfo.FullName);
                            if (File.Exists(pairFile)) {
                                File.Delete(pairFile);
                                sb.Append("," + Path.GetFileName(pairFile) + ";");
                            }
                        }
                        logger.Info(sb.ToString());
                    }
                }
            } catch (Exception e) {
                // Errors are logged and swallowed so that Initialize goes on to start the threads.
                logger.Error(string.Format("删除异常图像报错@{0}", e));
            }
        }

        /// <summary>
        /// Polls the driver's bitmap queue every 100 ms and writes each dequeued bitmap handle as a
        /// BMP file, under the name stored with it, at the session dpi.
        /// </summary>
        private void CreateImage() {
            while (!this.cancelThreadWork) {
                try {
                    // Count is read without the lock only as a quick emptiness test; the Dequeue
                    // itself happens under bitmapQueueLock.
                    if (this.twain.bitmapQueue.Count == 0) {
                        Thread.Sleep(100);
                        continue;
                    }
                    BitmapData bitmapData = null;
                    lock (this.twain.bitmapQueueLock) {
                        bitmapData = this.twain.bitmapQueue.Dequeue();
                    }
                    // An entry that is null or has a zero handle is dropped without writing a
                    // file.
                    if (bitmapData != null && bitmapData.hBitmap != IntPtr.Zero) {
                        BMPUtils.DIBToBMPWithFile(this.Handle, bitmapData.hBitmap, bitmapData.fileName, this.dpi);
                    }
                } catch (Exception e) {
                    this.Loging("生成图像出错=>" + e.Message);
                    logger.Error(string.Format("生成图像@线程出错@{0}", e));
                }
            }
        }

        /// <summary>
        /// Takes the first file of the sorted listing on each pass and looks for its partner side.
        /// It then converts the page through OMRUtils and logs the measurements. On success the
        /// sources are deleted; on failure they go to HandleBmpFile.
        /// </summary>
        private void MergeImage() {
            // Fragments of file-lock and access-denied messages. A matching exception is logged in
            // full at most five times per fragment, while every occurrence still goes to the
            // on-screen log.
            string[] errors = new string[] { "因此该进程无法访问该文件", "because it is being used by another process", "访问被拒绝" };
            Dictionary<string, int> frequency = new Dictionary<String, int>();
            while (!this.cancelThreadWork) {
                try {
                    FileInfo[] fileInfos = this.GetTwainFileInfos();
                    if (fileInfos.Length == 0) {
                        Thread.Sleep(100);
                        continue;
                    }
                    FileInfo fileInfo = fileInfos[0];
                    // A file created less than 5 seconds ago is skipped, and the loop lists the
                    // folder again straight away without sleeping, because the listing was not
                    // empty.
                    if ((DateTime.Now - fileInfo.CreationTime).TotalSeconds < 5)
                        continue;
                    List<FileInfo> infos = null;
                    if (fileInfo.Name.EndsWith("_A.bmp", System.StringComparison.OrdinalIgnoreCase)) {
                        string pairFile = this.GetPairFile(fileInfo.FullName);
                        if (File.Exists(pairFile)) {
                            infos = new List<FileInfo>();
                            infos.Add(fileInfo);
                            infos.Add(new FileInfo(pairFile));
                        } else {
                            // An unpaired side written one day ago or more is dropped. A newer one
                            // has its creation and access times reset to now, so the 5-second age
                            // check makes it wait. Its LastWriteTime stays, so both one-day checks
                            // count from when it was written.
                            if (fileInfo.LastWriteTime <= DateTime.Now.AddDays(-1)) {
                                this.FileDelete(fileInfo);
                                logger.Info(string.Format("\t合并图像@This:{0}@B面不存在@{1}", this.Handle.ToString("x8"), fileInfo.Name));
                            } else {
                                fileInfo.LastAccessTime = fileInfo.CreationTime = DateTime.Now;
                            }
                        }
                    } else if (fileInfo.Name.EndsWith("_B.bmp", System.StringComparison.OrdinalIgnoreCase)) {
                        string pairFile = this.GetPairFile(fileInfo.FullName);
                        if (File.Exists(pairFile)) {
                            infos = new List<FileInfo>();
                            infos.Add(new FileInfo(pairFile));
                            infos.Add(fileInfo);
                        } else {
                            // Same rule as for the A side: a lone B side is dropped after one day,
                            // and otherwise its times are reset so that it waits again.
                            if (fileInfo.LastWriteTime <= DateTime.Now.AddDays(-1)) {
                                this.FileDelete(fileInfo);
                                logger.Info(string.Format("\t合并图像@This:{0}@A面不存在@{1}", this.Handle.ToString("x8"), fileInfo.Name));
                            } else {
                                fileInfo.LastAccessTime = fileInfo.CreationTime = DateTime.Now;
                            }
                        }
                    } else {
                        // A name with neither suffix is treated as a page on its own.
                        infos = new List<FileInfo>();
                        infos.Add(fileInfo);
                    }
                    // infos stays null when a lone side was deleted or put back to wait; the next
                    // pass lists the folder again.
                    if (infos == null) continue;

                    // When side is 1, infos[0] is treated as a single page; any other side value
                    // expects the A file in infos[0] and the B file in infos[1].
                    if (this.side == 1) {
                        double[] angles = new double[2];
                        int[] percents = new int[24];
                        FileInfo single = infos[0];
                        // The output name is the BMP name without its extension: T1_b_0001.bmp
                        // gives T1_b_0001.
                        string name = single.Name.Substring(0, single.Name.LastIndexOf('.'));
                        // A color of 2 is passed to OMRUtils as 0; every other value passes
                        // through unchanged.
                        int uranichno = this.color == 2 ? 0 : this.color;
                        int error = OMRUtils.saveImageFromFile(single.FullName, this.examImageFolder, name, 80,
                            this.deskew, uranichno, this.scratch, this.corner, this.detectA4Direction, this.dpi,
                            angles, percents, this.errorFolder, this.backupManager.GetBackupBatchDir(single.Name));
                        // An error of 0 means success. The MergingImageInfo fields are then filled
                        // from fixed positions: percents 0 to 9 and angles[0] for the page, and 20
                        // to 22 for the W fields.
                        if (error == 0) {
                            MergingImageInfo merging = new MergingImageInfo {
                                F = single.Name,
                                W = percents[0],
                                H = percents[1],
                                CL = percents[2],
                                CT = percents[3],
                                CW = percents[4],
                                CH = percents[5],
                                S = percents[6],
                                P = percents[7],
                                Q = percents[8],
                                B = percents[9],

                                A = Math.Round(angles[0], 3),

                                WP = percents[20],
                                WQ = percents[21],
                                WB = percents[22],

                                T = this.serverTime.AddSeconds(this.secondsElapsed)
                            };
                            // The measurements are logged before the sources are deleted, so the
                            // log line is written even if a delete throws.
                            this.LogMergingInfo(merging);
                            foreach (FileInfo file in infos) {
                                this.FileDelete(file);
                            }
                            logger.Info(string.Format("\t合并图像@This:{0}@单面扫描CV@{1}", this.Handle.ToString("x8"), single.Name));
                        } else {
                            // On failure the error code is logged as eight hex digits, and the
                            // error log also carries the handle, image count, side and color.
                            logger.Info(string.Format("\t合并图像@This:{0}@单面扫描出错CV@{1},Error:{2}", this.Handle.ToString("x8"), single.Name, error.ToString("x8")));
                            logger.Error(string.Format("生成单面图像出错@{0},Handle:{1},ImageCount:{2},Side:{3},Color:{4},Error:{5}", single.Name, this.Handle.ToString("x8"), this.totalImageCount, this.side, this.color, error.ToString("x8")));
                            // For each file, HandleBmpFile decides whether to keep it for another
                            // try or delete it, and uploads a failure report.
                            foreach (FileInfo file in infos) {
                                this.HandleBmpFile(file, error);
                            }
                        }
                    } else {
                        double[] angles = new double[2];
                        int[] percents = new int[24];
                        FileInfo fileA = infos[0];
                        FileInfo fileB = infos[1];
                        // The pair's name is cut at the last underscore of the A file:
                        // T1_b_0001_A.bmp gives T1_b_0001, so both sides share one output name.
                        string name = fileA.Name.Substring(0, fileA.Name.LastIndexOf('_'));
                        int uranichno = this.color == 2 ? 0 : this.color;
                        int error = OMRUtils.mergeImageFromFiles(fileA.FullName, fileB.FullName, this.examImageFolder, name, 80,
                            this.deskew, uranichno, this.scratch, this.corner, this.detectA4Direction, this.dpi,
                            angles, percents, this.errorFolder, this.backupManager.GetBackupBatchDir(fileA.Name));
                        if (error == 0) {
                            // One timestamp is taken for both log entries, so the two sides carry
                            // the same T.
                            DateTime T = this.serverTime.AddSeconds(this.secondsElapsed);
                            MergingImageInfo merging = new MergingImageInfo {
                                F = fileA.Name,
                                W = percents[0],
                                H = percents[1],
                                CL = percents[2],
                                CT = percents[3],
                                CW = percents[4],
                                CH = percents[5],
                                S = percents[6],
                                P = percents[7],
                                Q = percents[8],
                                B = percents[9],

                                A = Math.Round(angles[0], 3),

                                WP = percents[20],
                                WQ = percents[21],
                                WB = percents[22],

                                T = T
                            };
                            this.LogMergingInfo(merging);
                            // The same object is reused for the B side. Positions 10 to 19 and
                            // angles[1] replace the page values, 20 to 22 are written again
                            // unchanged, and the object is logged a second time under the B file
                            // name.
                            merging.F = fileB.Name;
                            merging.W = percents[10];
                            merging.H = percents[11];
                            merging.CL = percents[12];
                            merging.CT = percents[13];
                            merging.CW = percents[14];
                            merging.CH = percents[15];
                            merging.S = percents[16];
                            merging.P = percents[17];
                            merging.Q = percents[18];
                            merging.B = percents[19];

                            merging.A = Math.Round(angles[1], 3);

                            merging.WP = percents[20];
                            merging.WQ = percents[21];
                            merging.WB = percents[22];

                            this.LogMergingInfo(merging);
                            foreach (FileInfo file in infos) {
                                this.FileDelete(file);
                            }
                            logger.Info(string.Format("\t合并图像@This:{0}@双面扫描CV@A:{1},B:{2}", this.Handle.ToString("x8"), fileA.Name, fileB.Name));
                        } else {
                            logger.Info(string.Format("\t合并图像@This:{0}@双面扫描出错CV@A:{1},B:{2},Error:{3}", this.Handle.ToString("x8"), fileA.Name, fileB.Name, error.ToString("x8")));
                            logger.Error(string.Format("合并双面图像出错@A:{0},B:{1},Handle:{2},ImageCount:{3},Side:{4},Color:{5},Error:{6}", fileA.Name, fileB.Name, this.Handle.ToString("x8"), this.totalImageCount, this.side, this.color, error.ToString("x8")));
                            foreach (FileInfo file in infos) {
                                this.HandleBmpFile(file, error);
                            }
                        }
                    }
                } catch (Exception ex) {
                    this.Loging("合并图像出错=>" + ex.Message);
                    // Counting goes by the matching message fragment, not by exception type, and
                    // the counts last as long as this thread runs.
                    int idx = Array.FindIndex<string>(errors, delegate (string error) { return ex.Message.IndexOf(error) >= 0; });
                    if (idx >= 0) {
                        string error = errors[idx];
                        if (!frequency.ContainsKey(error)) frequency.Add(error, 0);
                        frequency[error]++;
                        if (frequency[error] <= 5) {
                            logger.Error(string.Format("合并图像@线程出错@{0}", ex));
                        }
                    } else {
                        logger.Error(string.Format("合并图像@线程出错@{0}", ex));
                    }
                }
            }
        }

        /// <summary>
        /// Deletes through FileInfo and does nothing for null.
        /// </summary>
        private void FileDelete(FileInfo info) {
            if (info == null) return;
            info.Delete();
        }

        /// <summary>
        /// Writes one debug line describing the session: account and exam fields, scan settings,
        /// machine details from GetSystemInfo and the scanner details read in Scanning.
        /// </summary>
        private void LogScaningInfo(DateTime startTime) {
            JsonData json = new JsonData(JsonType.Object);
            json["ru"] = this.tenantID;
            json["examguid"] = this.examplanGuid;
            json["km"] = this.km;
            json["usercode"] = this.userCode;
            json["side"] = this.side;
            json["dpi"] = this.dpi;
            json["screendpi"] = this.screendpi;
            json["papercount"] = this.papercount;
            json["color"] = this.color;
            json["host"] = this.host.Replace("https://", "");
            json["cpu"] = this.cpu;
            json["memory"] = this.gb;
            json["os"] = this.os;
            json["mac"] = this.mac;
            json["ip"] = this.ip;
            json["computername"] = this.computername;
            json["scannername"] = this.scannerName;
            json["scannersn"] = this.scannerSN;
            json["version"] = SystemInfo.GetAppVersion();
            // Builds a yyyy-MM-dd HH:mm:ss string by hand from zero-padded startTime fields.
            json["createtime"] = string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, startTime.Second);
            string info = "SystemnInfo:" + json.ToJson();
            logger.Debug(info);
        }

        /// <summary>
        /// Serializes the whole MergingImageInfo through JsonMapper and writes it as a debug line.
        /// </summary>
        private void LogMergingInfo(MergingImageInfo merging) {
            JsonData json = JsonMapper.ConvertToJsonData<MergingImageInfo>(merging);
            string info = "MergingInfo:" + json.ToJson();
            logger.Debug(info);
        }

        /// <summary>
        /// While isUploading is on, collects every file for which FileIsExpired is true and no
        /// error marker exists. It sends them ten at a time and deletes each local file whose
        /// upload succeeds. A file that fails stays on disk and is picked up again on the next
        /// pass.
        /// </summary>
        private void UploadImage() {
            // The first two entries are the not-logged-in messages, which get special wording
            // below. The others are network and file-lock messages, and full logging of each is
            // capped at five times.
            string[] errors = new string[] { "账号未登录", "帐号未登录", "无法解析此远程名称", "无法连接到远程服务器", "基础连接已经关闭", "操作超时", "The remote name could not be resolved", "因此该进程无法访问该文件", "because it is being used by another process" };
            Dictionary<String, int> frequency = new Dictionary<String, int>();
            while (!this.cancelThreadWork) {
                try {
                    if (!this.isUploading) {
                        Thread.Sleep(2000);
                        continue;
                    }
                    List<string> imageFiles = new List<string>();
                    foreach (string file in this.GetImageFiles()) {
                        // Files for which FileIsExpired returns false are left for a later pass.
                        if (!FileIsExpired(file)) {
                            continue;
                        }
                        string error = this.GetErrorFilename(file);
                        if (File.Exists(error)) {
                            continue;
                        }
                        imageFiles.Add(file);
                    }
                    if (imageFiles.Count == 0) {
                        Thread.Sleep(2000);
                        continue;
                    }

                    int count = 10;
                    // Ceiling division: 23 files with count 10 give (23 + 9) / 10 = 3 rounds, of
                    // 10, 10 and 3 files.
                    int round = (imageFiles.Count + count - 1) / count;

                    for (int i = 0; i < round; i++) {
                        // Only cancelThreadWork stops a batch early; turning isUploading off takes
                        // effect once all rounds are done.
                        if (this.cancelThreadWork) {
                            break;
                        }

                        int currStep = i * count;
                        List<string> currImageFiles = imageFiles.Skip(currStep).Take(count).ToList();
                        List<UploadUrlInput> uploadInputs = new List<UploadUrlInput>();
                        foreach (string imageFile in currImageFiles) {
                            int waitCount = 0;
                            // When fileStatus names this file with a nonzero State, the loop waits
                            // up to 20 × 50 ms = 1 second and then goes on regardless.
                            while (this.fileStatus.FilePath == imageFile && this.fileStatus.State != 0 && waitCount < 20) {
                                Thread.Sleep(50);
                                waitCount++;
                            }
                            // GenUploadInput returns null in two cases: a file that is not a valid
                            // JPEG, which it has already reported and deleted, and an empty MD5
                            // string. Both are logged here as a format error.
                            UploadUrlInput uploadInput = this.GenUploadInput(imageFile);
                            if (uploadInput != null) {
                                uploadInputs.Add(uploadInput);
                            } else {
                                logger.Error("上传图像@JPG图像格式错误@" + imageFile);
                            }
                        }
                        // A round in which every file failed sends no request.
                        if (uploadInputs.Count == 0) {
                            continue;
                        }

                        // The reply either maps each file's MD5 to an upload address or carries
                        // errormessage for the whole round. In the second case nothing in the
                        // round is uploaded and the files stay on disk.
                        JsonData addrs = OSSOperation.GetUploadAddress(uploadInputs, this.ossserver, this.ticket);
                        if (addrs.inst_object.ContainsKey("errormessage")) {
                            string file = uploadInputs.First().Name;
                            string status = addrs["errormessage"].ToString();
                            int idx = Array.FindIndex<string>(errors, delegate (string err) { return status.IndexOf(err) >= 0; });
                            if (idx >= 0) {
                                string error = errors[idx];
                                if (!frequency.ContainsKey(error)) frequency.Add(error, 0);
                                frequency[error]++;
                                if (frequency[error] <= 5) {
                                    logger.Error("上传图像@GetUploadAddress@" + status + "@" + file);
                                }
                            }
                            // Index 0 or 1 means one of the two not-logged-in messages. The
                            // on-screen text then tells the user to log in again and, when local
                            // images remain, how many are still waiting.
                            if (idx == 0 || idx == 1) {
                                string[] files = this.GetImageFiles();
                                if (files.Length > 0) {
                                    status = string.Format("您的帐号 {0} 登录凭据已失效，导致本地还有 {1} 个图像无法上传，请用本帐号重新登录网站，再启动扫描程序，否则图像会丢失", this.userCode, files.Length);
                                } else {
                                    status = "您的帐号 " + this.userCode + " 登录凭据已失效，请重新登录网站，再启动扫描程序";
                                }
                            }
                            this.Loging("上传图像出错=>" + status);
                        } else {
                            foreach (UploadUrlInput uploadInput in uploadInputs) {
                                // A file with no entry in the reply gets an empty address. The
                                // local file is deleted only when Upload reports Result as true.
                                string url = addrs.inst_object.ContainsKey(uploadInput.MD5) ? addrs[uploadInput.MD5].ToString() : string.Empty;
                                UploadResult res = this.uploadManager.Upload(uploadInput, url);
                                if (res.LocalLogs.Count > 0) {
                                    foreach (string localLog in res.LocalLogs) {
                                        this.Loging(localLog);
                                    }
                                }
                                if (res.Result) {
                                    // SendScanningInfo is called only on the first successful
                                    // upload for a prefix not yet in uploadFilePreffixes; later
                                    // files with the same prefix skip it.
                                    string preffix = this.GetFilePreffix(uploadInput.Name);
                                    if (!this.uploadFilePreffixes.Contains(preffix)) {
                                        this.uploadFilePreffixes.Add(preffix);
                                        this.SendScanningInfo(preffix);
                                    }
                                    // The same wait of up to one second as before the read, so the
                                    // delete is not attempted while fileStatus still reports this
                                    // file as busy.
                                    int waitCount = 0;
                                    while (this.fileStatus.FilePath == uploadInput.File && this.fileStatus.State != 0 && waitCount < 20) {
                                        Thread.Sleep(50);
                                        waitCount++;
                                    }
                                    File.Delete(uploadInput.File);
                                }
                            }
                            // Logs three counts: files found this pass, files in this round, and
                            // inputs that reached the request.
                            logger.Info(string.Format("\t上传图像@This:{0}@图像数量@{1}-{2}-{3}", this.Handle.ToString("x8"), imageFiles.Count, currImageFiles.Count, uploadInputs.Count));
                        }
                    }
                } catch (Exception ex) {
                    this.Loging("上传图像出错=>" + ex.Message);
                    int idx = Array.FindIndex<string>(errors, delegate (string error) { return ex.Message.IndexOf(error) >= 0; });
                    if (idx >= 0) {
                        string error = errors[idx];
                        if (!frequency.ContainsKey(error)) frequency.Add(error, 0);
                        frequency[error]++;
                        if (frequency[error] <= 5) {
                            logger.Error(string.Format("上传图像@线程出错@{0}", ex));
                        }
                    } else {
                        logger.Error(string.Format("上传图像@线程出错@{0}", ex));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the whole file, checks that it is a JPEG, and builds the upload description: the
        /// MD5 of the bytes, the object path bucket/tenantID/examplanGuid/name, and a small
        /// metadata JSON.
        /// </summary>
        private UploadUrlInput GenUploadInput(string imagefile) {
            FileInfo info = new FileInfo(imagefile);
            byte[] buffer = File.ReadAllBytes(imagefile);
            // A bad file is reported as a JSON record under the fileerror folder for today's
            // estimated server date with the fixed code other. It is then deleted locally, so it
            // is never retried.
            if (!Utils.IsValidateJpgImage(buffer)) {
                DateTime T = this.serverTime.AddSeconds(this.secondsElapsed);
                string now = T.ToString("yyyy-MM-dd");
                string dir2 = this.bucket + "/scanninginfo2021/ks/fileerror/" + now + "/other/" + this.tenantID + "_" + this.examplanGuid;
                // The report name replaces .jpg with .json: T1_b_0001.jpg becomes T1_b_0001.json.
                string path2 = dir2 + "/" + info.Name.Replace(".jpg", ".json");
                JsonData jsonData = new JsonData(JsonType.Object) {
                    ["usercode"] = this.userCode,
                    ["side"] = this.side,
                    ["dpi"] = this.dpi,
                    ["screendpi"] = this.screendpi,
                    ["papercount"] = this.papercount,
                    ["color"] = this.color,
                    ["host"] = this.host.Replace("https://", ""),
                    ["cpu"] = this.cpu,
                    ["memory"] = this.gb,
                    ["os"] = this.os,
                    ["mac"] = this.mac,
                    ["ip"] = this.ip,
                    ["computername"] = this.computername,
                    ["scannername"] = this.scannerName,
                    ["scannersn"] = this.scannerSN,
                    ["imageCount"] = this.totalImageCount,
                    ["handle"] = this.Handle.ToString("x8"),
                    ["filename"] = info.Name,
                    ["time"] = T.ToString("yyyy-MM-dd HH:mm:ss")
                };
                byte[] fileData2 = Encoding.UTF8.GetBytes(jsonData.ToJson());
                this.UploadBinaryData(path2, fileData2, "text/plain");
                logger.Info(string.Format("\t上传图像@This:{0}@JPG图像格式错误@{1}", this.Handle.ToString("x8"), info.Name));
                File.Delete(imagefile);
                return null;
            }

            UploadUrlInput input = null;
            MD5 mymd5 = new MyOA.URIResource.MD5();
            string mdstr = mymd5.CreateMDString(buffer);
            // An empty hash returns null without deleting the file, so the file is read again on
            // the next pass.
            if (mdstr.Length == 0) return input;
            string dir = this.bucket + "/" + this.tenantID + "/" + this.examplanGuid;
            JsonData json = new JsonData(JsonType.Object);
            json["name"] = info.Name;
            json["size"] = info.Length.ToString();
            // The metadata time is the file's local last-write time, not the estimated server time
            // used elsewhere in this file.
            json["time"] = info.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
            json["dpi"] = this.dpi;
            json["side"] = this.side;

            input = new UploadUrlInput {
                File = imagefile, Name = info.Name, MD5 = mdstr,
                Meta = json.ToJson(), Path = dir + "/" + info.Name, Type = "image/jpeg",
                Buffer = buffer
            };
            return input;
        }

        /// <summary>
        /// Handles one source of a failed conversion. A file that still decodes as a BMP is kept
        /// with its times set to now, so MergeImage waits 5 seconds before retrying it and its
        /// one-day limits start again. A missing file, an invalid BMP or one that fails to decode
        /// is deleted. In every case a JSON report is uploaded.
        /// </summary>
        private void HandleBmpFile(FileInfo fileinfo, int error) {
            // A missing file becomes an empty buffer, and the report then records length 0.
            byte[] buffer = fileinfo.Exists ? File.ReadAllBytes(fileinfo.FullName) : new byte[0];
            Boolean b = Utils.IsValidateBmpImage(buffer);
            if (b) {
                try {
                    Image img = OMRUtils.BufferToImage(buffer);
                    // Resetting LastWriteTime as well moves the one-day drop point in MergeImage
                    // forward.
                    fileinfo.LastAccessTime = fileinfo.LastWriteTime = fileinfo.CreationTime = DateTime.Now;
                } catch (Exception e) {
                    logger.Error(string.Format("HandleBmpFile@{0}@{1}@{2}", fileinfo.Name, error, e));
                    fileinfo.Delete();
                }
            } else {
                fileinfo.Delete();
            }

            DateTime T = this.serverTime.AddSeconds(this.secondsElapsed);
            string now = T.ToString("yyyy-MM-dd");
            // Reports go under
            // bucket/scanninginfo2021/ks/fileerror/{date}/{error}/{tenant}_{exam}, with the error
            // code written in decimal, so a failure with error 12 files under folder 12.
            string dir = string.Format("{0}/scanninginfo2021/ks/fileerror/{1}/{2}/{3}_{4}", this.bucket, now, error, this.tenantID, this.examplanGuid);
            // T1_b_0001_A.bmp is reported as T1_b_0001_A.json.
            string path = string.Format("{0}/{1}", dir, fileinfo.Name.Replace(".bmp", ".json"));

            JsonData json = new JsonData(JsonType.Object);
            json["usercode"] = this.userCode;
            json["side"] = this.side;
            json["dpi"] = this.dpi;
            json["screendpi"] = this.screendpi;
            json["papercount"] = this.papercount;
            json["color"] = this.color;
            json["host"] = this.host.Replace("https://", "");
            json["cpu"] = this.cpu;
            json["memory"] = this.gb;
            json["os"] = this.os;
            json["mac"] = this.mac;
            json["ip"] = this.ip;
            json["computername"] = this.computername;
            json["scannername"] = this.scannerName;
            json["scannersn"] = this.scannerSN;
            json["length"] = buffer.Length;
            // errord and errorx hold the same code in decimal and as eight hex digits; validate
            // records whether the BMP check passed, even if decoding failed afterwards.
            json["validate"] = b;
            json["errord"] = error;
            json["errorx"] = error.ToString("x8");
            json["imageCount"] = this.totalImageCount;
            json["handle"] = this.Handle.ToString("x8");
            // The time field here holds only the date, unlike the full date and time in the JPEG
            // report.
            json["time"] = now;
            json["filename"] = fileinfo.Name;
            json["version"] = SystemInfo.GetAppVersion();
            byte[] fileData = Encoding.UTF8.GetBytes(json.ToJson());

            this.UploadBinaryData(path, fileData, "text/json");
        }
    }
}
