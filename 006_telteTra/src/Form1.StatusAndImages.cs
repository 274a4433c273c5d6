/*
 * Runs the scanning window's closing sequence, shows scan and upload progress with image previews,
 * handles custom window messages, and switches the form to another exam subject. Scanned images
 * pass through three stages: bitmaps held in twain.bitmapQueue, .bmp files in twainFolder, and
 * .jpg files in examImageFolder. A .jpg counts as an error image when a .err file of the same base
 * name exists in errorFolder. Each timer tick refreshes the counts, log box and previews through
 * ShowUploadProcess, but only while timer.Tag is 1. Closing and subject switching both check all
 * three stages and stop or ask the user while any stage still holds images.
 */
using log4net;
using log4net.Config;
using log4net.Repository;
using MyOA.URIResource;
using selreTia;
using SyviviaApplet.Common;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using velmeVik;

namespace telteTra
{
    public partial class Form1 : System.Windows.Forms.Form, IMessageFilter, SyviviaApplet.Common.IAppletForm
    {
        /// <summary>
        /// Each pending stage is checked in turn, and the user can cancel the close at any of them
        /// by setting e.Cancel. Only after all checks pass does shutdown start: twain.Finish,
        /// stopping the timer, raising cancelThreadWork and then joining the worker threads.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A non-empty in-memory queue means bitmaps have not yet been written to .bmp files.
            if (twain.bitmapQueue != null && twain.bitmapQueue.Count > 0)
            {
                DialogResult drr = MessageBox.Show("内存图像队列仍有图像未生成，请稍后关闭窗口。如果此时关闭窗口，可能会造成图像缺失。确定关闭窗口吗？", "ScanDesk", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (drr == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Leftover .bmp files mean images are still waiting to be converted into .jpg files.
            var twainFiles = GetTwainFiles();
            if (twainFiles.Length > 0)
            {
                DialogResult dr1 = MessageBox.Show("图像生成未结束，请稍后关闭窗口。如果此时关闭窗口，可能会造成图像缺失。确定关闭窗口吗？", "ScanDesk", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr1 == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Leftover .jpg files mean uploads are unfinished, whether they are normal or error
            // images.
            var imageFiles = GetImageFiles();
            if (imageFiles.Length > 0)
            {
                DialogResult dr2 = MessageBox.Show("图像上传未结束，请稍后关闭窗口。如果此时关闭窗口，可能会造成图像丢失。确定关闭窗口吗？", "ScanDesk", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr2 == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                    // Only on this cancel path is the login status also checked, and any message
                    // it returns is shown.
                    string message = CheckLoginStatus("Form1_FormClosing");
                    if (message.Length > 0)
                    {
                        MessageBox.Show(message, "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                    }
                    return;
                }
            }

            // When this returns true, the image folder is listed again before deciding, because
            // the call with argument 3 can change what GetImageFiles returns.
            bool b = CheckOtherUserScannedImages(3);//检测在别的考试的本机上是否有扫描图片
            if (b == true)
            {
                var imageFilesTemp = GetImageFiles();
                if (imageFilesTemp.Length > 0)
                {
                    DialogResult drdg = MessageBox.Show("图像上传未结束，请稍后关闭窗口。如果此时关闭窗口，可能会造成图像丢失。确定关闭窗口吗？", "ScanDesk", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (drdg == System.Windows.Forms.DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

            }

            // Process.GetProcessesByName also returns this process.
            var ps = Process.GetProcessesByName("telteTra");
            if (ps.Length > 1)
            {
                // Sorting by StartTime ascending puts the newest instance last. The loop kills
                // every entry except that last one, so this process survives only if it is the
                // newest.
                Array.Sort(ps, (p1, p2) => p1.StartTime.CompareTo(p2.StartTime));
                for (int i = 0; i < ps.Length - 1; i++)
                {
                    var p = ps[i];
                    p.Kill();
                }
            }

            // cancelThreadWork is raised before the Join calls below so that the worker threads
            // can see it and end their loops.
            twain.Finish();
            timer.Enabled = false;
            cancelThreadWork = true;

            // The busy message stays up while the threads are joined. The finally block closes it
            // even if a Join throws.
            FormMessage form = new FormMessage();
            form.showMessage("正在关闭...");
            try
            {
                if (mergeImageThread != null)
                {
                    mergeImageThread.Join();
                }

                if (createImageThread != null)
                {
                    createImageThread.Join();
                }

                if (uploadImageThread != null)
                {
                    uploadImageThread.Join();
                }
            }
            finally
            {
                form.Close();
            }

            // ps.Length is the count taken before the kills above, not the number still running.
            logger.Info(string.Format("\t窗口关闭@This:{0}@FormClosing@进程数:{1}", Handle.ToString("x8"), ps.Length));
        }

        /// <summary>
        /// Runs after FormClosing has let the close go ahead. It stops the backup manager, does a
        /// last log upload, writes the close marker and then notifies AutoExec and MQ.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            logger.Info(string.Format("\t窗口关闭@This:{0}@FormClosed", Handle.ToString("x8")));

            // backupManager may be null, and logFile is checked the same way below.
            if (backupManager != null)
            {
                backupManager.Stop();
            }

            if (logFile != null)
            {
                FormMessage form = new FormMessage();
                form.showMessage("正在关闭窗口，请稍候...");

                // Periodic log upload is stopped first, so the one-off upload below does not
                // overlap it.
                logFile.StopTimingUpload();

                // Current server time is estimated as serverTime plus secondsElapsed timer ticks,
                // so the log folder date follows the server clock rather than the local one.
                DateTime dt = serverTime.AddSeconds(secondsElapsed);
                string osskeypath = string.Format("{0}/scanninginfo2021/ks/log/{1}/{2}_{3}_{4}_{5}", bucket, dt.ToString("yyyy-MM-dd"), tenantID, examplanGuid, km, userCode);
                // The key groups logs by bucket, date, tenant, exam, subject and user, for example
                // bucket/scanninginfo2021/ks/log/2024-05-01/t_g_km_u. All *.txt log files are sent
                // under it.
                logFile.TimingUpload(ossserver, ticket, osskeypath, "*.txt", true);

                form.Close();
            }

            var filename = Path.Combine(syviviaPath, "teltetra.txt");
            // Writes "1" to teltetra.txt in the Syvivia folder as a marker that the window closed.
            File.WriteAllText(filename, "1");

            // AutoExec runs only when both autoExecute and the ShowAutoLabel setting from the
            // config are true.
            if (autoExecute && showAutoLabel)
            {
                AutoExec("Form1_FormClosed");
            }

			if (needSendToMQ)
			{
				SendMQ("Form1_FormClosed");
			}
		}

		/// <summary>
		/// Returns true only for a file that exists and was created at least 8 seconds ago. For
		/// example, a file created 5 seconds ago gives false. For a missing file,
		/// File.GetCreationTime returns a fixed date far in the past, so the age test passes and
		/// the File.Exists check is what returns false.
		/// </summary>
		private bool FileIsExpired(string fileName)
        {
            DateTime creationTime = File.GetCreationTime(fileName); ;//文件创建时间

            // The age is measured against the local clock, DateTime.Now, not the estimated server
            // time.
            if ((DateTime.Now - creationTime).TotalSeconds < 8)
            {
                return false;
            }

            if (!File.Exists(fileName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uploads a byte array to object storage in two steps. First it asks ossserver for an
        /// upload address keyed by the content's MD5 string, path and type. Then it sends the
        /// content to each returned entry. Failures are only logged and nothing is returned to the
        /// caller.
        /// </summary>
        private void UploadBinaryData(string osskey, byte[] content, string type)
        {
            // An empty MD5 string is treated as failure, and the method returns before contacting
            // the server.
            MD5 m = new MD5();
            var md5Content = m.CreateMDString(content);
            if (md5Content.Length == 0)
            {
                logger.Error("上传二进制字节内容@获取MD5出错");
                return;
            }

            var uui = new UploadUrlInput { Type = type, MD5 = md5Content, Path = osskey };
            var inputs = new List<UploadUrlInput> { uui };

            // An errormessage key in the response means the request failed. Otherwise the response
            // is used only when it holds exactly one entry per input, here one, and any other
            // count is silently ignored.
            JsonData data = OSSOperation.GetUploadAddress(inputs, ossserver, ticket);
            if (data.inst_object.ContainsKey("errormessage"))
            {
                string errmsg = data["errormessage"].ToString();
                logger.Error("上传二进制字节内容@GetUploadAddress@" + errmsg);
            }
            else if (inputs.Count == data.inst_object.Count)
            {
                foreach (var kvp in data.inst_object)
                {
                    // Each entry's value and key are passed to OSSOperation.Upload together with
                    // the content and type.
                    OSSOperation.Upload(content, kvp.Value.ToString(), kvp.Key, type);
                }
            }
        }

        /// <summary>
        /// Appends a timestamped line to loglines. ShowUploadProcess copies that list into
        /// textBoxMessage on each refresh.
        /// </summary>
        private void Loging(string msg)
        {
            // Timestamps use the estimated server time, serverTime plus elapsed ticks, so they
            // restart from the new server time after a subject switch resets secondsElapsed.
            var date = serverTime.AddSeconds(secondsElapsed);
            // The log buffer is bounded: once logidx reaches logmax, the oldest line is dropped
            // before the new one is added. logidx keeps counting past logmax, so every later call
            // also drops one line and the size stays at logmax. The worker threads log too, so
            // the list is used under its own lock.
            lock (loglines)
            {
                if (logidx >= logmax) //Log最大条数
                {
                    loglines.RemoveAt(0);
                }
                loglines.Add(string.Format("{0} {1} - {2}", date.ToLongDateString(), date.ToLongTimeString(), msg));
                logidx++;
            }
        }

        /// <summary>
        /// 可控范围内的防止程序异常结束的功能，该方法不能有调试信息，因为mainform窗口的父窗口有的不会显示，导致程序卡死感觉
        /// </summary>
        /// <param name="m"></param>
        protected override void DefWndProc(ref Message m)
        {
            // The handled codes are custom messages posted to this window. Only they are consumed
            // here; every other message goes to base.DefWndProc unchanged.
            switch (m.Msg)
            {
                case 28684:
                    //禁止界面操作
                    SetControlStatus(false);
                    break;
                case 28685:
                    //恢复界面操作
                    SetControlStatus(true);
                    //刷新图像界面
                    ShowCurrentImage();
                    break;
                case 28686:
                    //刷新上传进度
                    ShowUploadProcess();
                    break;
                case 28688:
                    //获取系统信息
                    GetSystemInfo();
                    break;
                case 28690:
                    //显示ISR扫描设置
                    menuImageSetting_Click(null, null);
                    break;
                case 28691:
                    //请求确认ISR扫描完成
                    VerifyISRScanning((int)m.WParam);
                    break;
                case 28695:
                    //显示ISR扫描设置说明
                    ShowISRSettings();
                    break;
                // Standard window messages must reach the base class, or the form would stop
                // responding to them.
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Builds the ISR scanner setting instructions from the current color, side and dpi values,
        /// saves them to the desktop and shows them. Color 1 gives true color and any other value
        /// single-layer; side 2 gives duplex and any other value front side only.
        /// </summary>
        private void ShowISRSettings()
        {
            var modeText = color == 1 ? "真彩扫描" : "单层扫描";
            var sideText = side == 2 ? "双面扫描" : "正面扫描";

            var settingText =
$"1、请在【ISR系列扫描仪配置程序】对话框中按照【扫描模式：{modeText}】，【扫描DPI：{dpi} DPI】，【光源类型：白光】，【扫描页面：{sideText}】进行设置，【纸张大小】依照实际纸张尺寸进行选择！\r\n" +
"2、注意：【扫描模式】不能选择【双层扫描】，【光源类型】必须选择【白光】！\r\n" +
"3、高级设置中【使能归一化】【倾斜校正】【自动去黑边】【图像增强】必须勾选，其他设置不要勾选！\r\n" +
"4、该设置文件已经写到桌面上，需要时请在桌面上查看文件ISRSetting.txt！";

            // ISRSetting.txt on the desktop is overwritten on every call and written as UTF-8.
            var filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ISRSetting.txt");
            File.WriteAllText(filename, settingText, Encoding.UTF8);
            MessageBox.Show(settingText, "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only s == 1 counts as confirmation. When .bmp files are still waiting, the user is
        /// warned but nothing is blocked.
        /// </summary>
        private void VerifyISRScanning(int s)
        {
            //User Confirm 确认操作

            if (s != 1)
                return;

            var twainFiles = GetTwainFiles();
            if (twainFiles.Length > 0)
            {
                MessageBox.Show("请确认待生成图像数为0再关闭此窗体，否则可能会造成图像丢失！", "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Enables or disables the top and operation panels. It also gates the timer refresh,
        /// because timer_Tick calls ShowUploadProcess only when Tag parses to 1.
        /// </summary>
        private void SetControlStatus(bool enabled)
        {
            // timer_Tick parses Tag with int.Parse, so Tag must hold 1 or 0 before the timer
            // starts ticking.
            timer.Tag = enabled ? 1 : 0;//数字状态
            panelTop.Enabled = enabled;
            panelOperation.Enabled = enabled;
        }

        /// <summary>
        /// Posts the scanning machine details for one file prefix to the SaveScanInfo API, using
        /// the same ticket as the other requests.
        /// </summary>
        private void SendScanningInfo(string preffix)
        {
            string requestUrl = string.Format("{0}/api/PaperScan/SaveScanInfo", host);
            // A prefix ending in "UP" marks scanner type 1; any other prefix gives 0. For example,
            // "sn_A_u_3_UP" gives 1 and "sn_A_u_3" gives 0.
            int scannerType = preffix.EndsWith("UP") ? 1 : 0;
            NameValueCollection postValues = new NameValueCollection();
            postValues.Add("examguid", examplanGuid);
            postValues.Add("km", km);
            postValues.Add("filePrefix", preffix);
            // Empty machine fields are sent as "-" instead of an empty value. This holds for ip,
            // computername, mac, scannerSN and scannerName alike.
            postValues.Add("ipAddress", ip.Length <= 0 ? "-" : ip);
            postValues.Add("computerName", computername.Length <= 0 ? "-" : computername);
            postValues.Add("computerMac", mac.Length <= 0 ? "-" : mac);
            postValues.Add("scannerSN", scannerSN.Length <= 0 ? "-" : scannerSN);
            postValues.Add("scannerMachine", scannerName.Length <= 0 ? "-" : scannerName);
            postValues.Add("scannerType", scannerType.ToString());

            Utils.SendRequest(requestUrl, ticket, postValues, "post");
        }

        /// <summary>
        /// Refreshes the progress labels, the log box and the two button counters from the folders
        /// on disk. It redraws the previews when their panels are visible. It runs on timer ticks
        /// and on custom window messages.
        /// </summary>
        private void ShowUploadProcess()
        {
            var imageFiles = GetImageFiles();
            var twainFiles = GetTwainFiles();

            var imagefiles = new List<string>();
            var errorimagefiles = new List<string>();
            // An image is an error image when its .err file exists. The same split is repeated in
            // ShowCurrentImage and in both double-click handlers, so all of them see the same
            // lists.
            foreach (string fullFilename in imageFiles)
            {
                var errorFilename = GetErrorFilename(fullFilename);
                if (File.Exists(errorFilename))
                {
                    errorimagefiles.Add(fullFilename);
                }
                else
                {
                    imagefiles.Add(fullFilename);
                }
            }

            // The first label shows pending .bmp files against all .jpg files, including error
            // images. For example, 3 bitmaps and 20 jpgs give "3 / 20".
            labelNumUploading.Text = string.Format("{0} / {1}", twainFiles.Length, imageFiles.Length);//正在生成 图像数量 / 总数（仅供参考）
            labelNumScanned.Text = string.Format("{0} / {1}", twain.GetImageCount(), totalImageCount);//扫描图像数 扫描结果数 / 总数（准确）
            // Copies the list under the same lock Loging uses, so the copy cannot see a
            // half-finished add or remove.
            lock (loglines) textBoxMessage.Lines = loglines.ToArray();

            btnViewErrorImages.Text = string.Format("异常图像({0})", errorimagefiles.Count);
            btnViewAllImages.Text = string.Format("图像预览({0})", imagefiles.Count);

            // If both panels are visible, ShowCurrentImage runs twice; each call refreshes both
            // previews.
            if (panelViewAllImages.Visible)
            {
                ShowCurrentImage();
            }

            if (panelViewErrorImages.Visible)
            {
                ShowCurrentImage();
            }

            Application.DoEvents();//作用保证PictureBox在图像发生变化时有动态效果,不然会卡顿在图像显示为空白的状态
        }

        /// <summary>
        /// Loads the current normal image and the current error image into their picture boxes.
        /// index2 and index1 are the positions in the sorted lists, and both are clamped into
        /// range. An empty list resets its index to -1 and shows the placeholder.
        /// </summary>
        private void ShowCurrentImage()
        {
            string[] imageFiles = GetImageFiles();

            var imagefiles = new List<string>();
            var errorimagefiles = new List<string>();
            foreach (string fullFilename in imageFiles)
            {
                var errorFilename = GetErrorFilename(fullFilename);
                if (File.Exists(errorFilename))
                {
                    errorimagefiles.Add(fullFilename);
                }
                else
                {
                    imagefiles.Add(fullFilename);
                }
            }

            // The index is clamped to 0..Count-1. For example, with 5 files an index of 7 becomes
            // 4, and -1 becomes 0.
            if (imagefiles.Count > 0)
            {
                //防止用户手工调节的滚动条溢出
                if (index2 >= imagefiles.Count)
                    index2 = imagefiles.Count - 1;
                if (index2 < 0)
                    index2 = 0;

                var imgfilename = imagefiles[index2];
                if (File.Exists(imgfilename))
                {
                    try
                    {
                        // 释放原始图像
                        if (pictureBoxImage.Image != null)
                            pictureBoxImage.Image.Dispose();

                        pictureBoxImage.Image = null;

                        // fileStatus records which file is being read and by which step: 1 here, 2
                        // for error images, and 3 and 4 for the double-click previews. State goes
                        // back to 0 only after a successful read; if an exception is swallowed, it
                        // keeps the step value.
                        fileStatus.FilePath = imgfilename;
                        fileStatus.State = 1;
                        // The file is read into memory, and the image is built from that copy
                        // instead of being opened from disk. Image.FromStream needs its stream to
                        // stay open while the image is used, so ms1 is not disposed.
                        var stream1 = File.ReadAllBytes(imgfilename);
                        MemoryStream ms1 = new MemoryStream(stream1);
                        pictureBoxImage.Image = System.Drawing.Image.FromStream(ms1);
                        var f = new FileInfo(imgfilename);
                        fileStatus.State = 0;
                        int lw = pictureBoxImage.Image.Width;
                        int lh = pictureBoxImage.Image.Height;
                        int lz = stream1.Length;
                        // Size is bytes / 1024 with two decimals. For example, position 0 of 12
                        // with 2048 bytes shows "1 / 12 … 2.00 KB".
                        labelPictureBox2.Text = string.Format("当前图像：{0} / {1}，{2}，{3}×{4}，{5:0.00} KB", index2 + 1, imagefiles.Count, f.Name, lw, lh, (1.0 * lz / 1024));
                    }
                    catch { }
                }
            }
            else
            {
                // -1 marks the empty list; the double-click handlers check for it before indexing.
                index2 = -1;
                if (pictureBoxImage.Image != null)
                    pictureBoxImage.Image.Dispose();
                pictureBoxImage.Image = null;
                pictureBoxImage.BackgroundImage = Properties.Resources.scan_no_image;
                labelPictureBox2.Text = string.Empty;
            }

            // The error view follows the same steps with index1 and adds the error description
            // when there is one.
            if (errorimagefiles.Count > 0)
            {
                //防止用户手工调节的滚动条溢出
                if (index1 >= errorimagefiles.Count)
                    index1 = errorimagefiles.Count - 1;
                if (index1 < 0)
                    index1 = 0;

                var errorimgfilename = errorimagefiles[index1];
                if (File.Exists(errorimgfilename))
                {
                    try
                    {
                        if (pictureBoxErrorImage.Image != null)
                            pictureBoxErrorImage.Image.Dispose();

                        pictureBoxErrorImage.Image = null;

                        fileStatus.FilePath = errorimgfilename;
                        fileStatus.State = 2;

                        var stream2 = File.ReadAllBytes(errorimgfilename);
                        MemoryStream ms2 = new MemoryStream(stream2);
                        pictureBoxErrorImage.Image = System.Drawing.Image.FromStream(ms2);
                        var f = new FileInfo(errorimgfilename);
                        fileStatus.State = 0;
                        int rw = pictureBoxErrorImage.Image.Width;
                        int rh = pictureBoxErrorImage.Image.Height;
                        int rz = stream2.Length;
                        // f.Name has no directory part, so GetErrorFilename keeps the whole name
                        // minus its extension and returns the matching .err path in errorFolder.
                        string errorfilename = GetErrorFilename(f.Name);
                        string errorMessage = SyviviaApplet.Common.TextHelper.GetErrorDesc(errorfilename);

                        if (errorMessage.Length == 0)
                        {
                            labelPictureBox1.Text = string.Format("当前图像：{0} / {1}，{2}，{3}×{4}，{5:0.00} KB", index1 + 1, errorimagefiles.Count, f.Name, rw, rh, (1.0 * rz / 1024));
                        }
                        else
                        {
                            labelPictureBox1.Text = string.Format("当前图像：{0} / {1}，{2}，{3}×{4}，{5:0.00} KB，{6}", index1 + 1, errorimagefiles.Count, f.Name, rw, rh, (1.0 * rz / 1024), errorMessage);
                        }
                    }
                    catch { }
                }
            }
            else
            {
                index1 = -1;
                if (pictureBoxErrorImage.Image != null)
                    pictureBoxErrorImage.Image.Dispose();
                pictureBoxErrorImage.Image = null;
                pictureBoxErrorImage.BackgroundImage = Properties.Resources.scan_no_image;

                labelPictureBox1.Text = string.Empty;
            }
        }

        /// <summary>
        /// Opens a full preview of the normal image currently selected by index2.
        /// </summary>
        void pictureBoxImage_DoubleClick(object sender, System.EventArgs e)
        {
            logger.Info("\t界面操作@pictureBoxImage_DoubleClick");

            var fullFiles = GetImageFiles();
            // Despite its name, errFiles keeps only files with no .err file. That matches the
            // normal list in ShowCurrentImage, so index2 selects the image that is on screen.
            string[] errFiles = Array.FindAll(fullFiles, v =>
            {
                var errfile = GetErrorFilename(v);
                return !File.Exists(errfile);
            });

            // The bounds check covers index2 == -1, the empty list, and lists that shrank since
            // the last refresh.
            if (index2 >= 0 && index2 < errFiles.Length)
            {
                var errimage = errFiles[index2];

                if (!File.Exists(errimage))
                    return;

                fileStatus.FilePath = errimage;
                fileStatus.State = 3;
                var blob = File.ReadAllBytes(errimage);
                fileStatus.State = 0;
                PreviewForm form = new PreviewForm();
                form.ImageContent = blob;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Opens a full preview of the error image currently selected by index1. Here the filter
        /// keeps files whose .err exists, matching the error list.
        /// </summary>
        void pictureBoxErrorImage_DoubleClick(object sender, System.EventArgs e)
        {
            logger.Info("\t界面操作@pictureBoxErrorImage_DoubleClick");

            var fullFiles = GetImageFiles();
            string[] errFiles = Array.FindAll(fullFiles, v =>
            {
                var errfile = GetErrorFilename(v);
                return File.Exists(errfile);
            });

            if (index1 >= 0 && index1 < errFiles.Length)
            {
                var errimage = errFiles[index1];

                if (!File.Exists(errimage))
                    return;

                fileStatus.FilePath = errimage;
                fileStatus.State = 4;
                var blob = File.ReadAllBytes(errimage);
                fileStatus.State = 0;
                PreviewForm form = new PreviewForm();
                form.ImageContent = blob;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Lists this subject's .jpg files, named fileTag_*.jpg, at the top level of
        /// examImageFolder. Any exception, such as a missing folder, gives an empty array.
        /// </summary>
        private string[] GetImageFiles()
        {
            try
            {
                // Ordinal sorting keeps positions stable between calls, which index1 and index2
                // rely on. It compares character by character, so "sn_A_u_10" sorts before
                // "sn_A_u_9".
                string[] files = Directory.GetFiles(examImageFolder, string.Format("{0}_*.jpg", fileTag), SearchOption.TopDirectoryOnly);
                Array.Sort(files, StringComparer.Ordinal); //Windows 按名称返回，Linux 不排序：图像按扫描顺序浏览
                return files;
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Maps an image path or bare file name to its marker file in errorFolder. Both backslash
        /// and slash separators are accepted.
        /// </summary>
        private string GetErrorFilename(string filename)
        {
            // Takes the file name after the last backslash or slash and drops its extension, keeping
            // the .err file name in step with the image. For example, C:\x\sn_A_1_5.jpg gives
            // errorFolder\sn_A_1_5.err. The name must contain a '.'; otherwise Substring throws.
            string shortname = filename.Substring(filename.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            shortname = shortname.Substring(0, shortname.LastIndexOf('.'));
            var errorFilename = Path.Combine(errorFolder, shortname + ".err");
            return errorFilename;
        }

        /// <summary>
        /// Builds the file prefix from the underscore-separated parts of an image name. It assumes
        /// that km and userCode, which fill parts 1 and 2 of fileTag, contain no underscore;
        /// otherwise the indexes shift.
        /// </summary>
        private string GetFilePreffix(string filename)
        {
            string preffix = string.Empty;
            // sn_{0}_{1}
            // sn_{0}_{1}_{2}_{3}
            // sn_{0}_{1}_{2}_UP_{3}_{4}
            string[] items = filename.Split('_');
            // For example, "sn_A_u_3_UP_1_2" has 7 parts and part 4 is "UP", giving fileTag +
            // "_3_UP".
            if (items.Length >= 5 && items[4] == "UP")
            {
                preffix = fileTag + "_" + items[3] + "_" + items[4];
            }
            else if (items.Length >= 4)
            {
                // For example, "sn_A_u_3_5" gives fileTag + "_3". A name with fewer than 4 parts
                // gives fileTag alone.
                preffix = fileTag + "_" + items[3];
            }
            else
            {
                preffix = fileTag;
            }

            return preffix;
        }

        /// <summary>
        /// Lists this subject's pending .bmp files in twainFolder. Callers use only the count, so
        /// the result is not sorted. Any exception gives an empty array.
        /// </summary>
        private string[] GetTwainFiles()
        {
            try
            {
                return Directory.GetFiles(twainFolder, string.Format("{0}_*.bmp", fileTag), SearchOption.TopDirectoryOnly);
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Re-centers the navigation buttons vertically on the left and right side panels of the
        /// normal-image view when it is resized.
        /// </summary>
        private void panelViewAllImages_SizeChanged(object sender, EventArgs e)
        {
            int btop = panelPictureBox2Left.Top;
            int bbottom = panelPictureBox2Left.Bottom;
            // For example, a panel spanning 0 to 400 with a 40-pixel button puts the button's top
            // at 200 - 20 = 180.
            int bmiddle = (btop + bbottom) / 2;
            btnPictureBox2First.Location = new Point(btnPictureBox2First.Location.X, bmiddle - btnPictureBox2First.Height / 2);
            btnPictureBox2Previous.Location = new Point(btnPictureBox2Previous.Location.X, bmiddle - btnPictureBox2Previous.Height / 2);

            int ctop = panelPictureBox2Right.Top;
            int cbottom = panelPictureBox2Right.Bottom;
            int cmiddle = (ctop + cbottom) / 2;
            btnPictureBox2Last.Location = new Point(btnPictureBox2Last.Location.X, cmiddle - btnPictureBox2Last.Height / 2);
            btnPictureBox2Next.Location = new Point(btnPictureBox2Next.Location.X, cmiddle - btnPictureBox2Next.Height / 2);
        }

        /// <summary>
        /// Does the same centering for the error-image view's side panels and buttons.
        /// </summary>
        private void panelViewErrorImages_SizeChanged(object sender, EventArgs e)
        {
            int btop = panelPictureBox1Left.Top;
            int bbottom = panelPictureBox1Left.Bottom;
            int bmiddle = (btop + bbottom) / 2;
            btnPictureBox1First.Location = new Point(btnPictureBox1First.Location.X, bmiddle - btnPictureBox1First.Height / 2);
            btnPictureBox1Previous.Location = new Point(btnPictureBox1Previous.Location.X, bmiddle - btnPictureBox1Previous.Height / 2);

            int ctop = panelPictureBox1Right.Top;
            int cbottom = panelPictureBox1Right.Bottom;
            int cmiddle = (ctop + cbottom) / 2;
            btnPictureBox1Last.Location = new Point(btnPictureBox1Last.Location.X, cmiddle - btnPictureBox1Last.Height / 2);
            btnPictureBox1Next.Location = new Point(btnPictureBox1Next.Location.X, cmiddle - btnPictureBox1Next.Height / 2);
        }

        /// <summary>
        /// Each tick refreshes the display, advances the elapsed tick count used to estimate server
        /// time, and sends periodic MQ and exception checks.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Refresh is skipped while SetControlStatus(false) has set Tag to 0.
            if (int.Parse(timer.Tag.ToString()) == 1)
            {//数字状态
                ShowUploadProcess();
            }

            // secondsElapsed counts ticks since the last subject switch or startup value, and
            // Loging and FormClosed add it to serverTime.
            secondsElapsed++;
            // SendMQ runs every 60 ticks and DetectException every 30, only when needSendToMQ is
            // true. On tick 60, 120 and so on, both run.
            if (secondsElapsed % 60 == 0 && needSendToMQ)
            {
                SendMQ("timer_Tick");
            }
            if (secondsElapsed % 30 == 0 && needSendToMQ)
            {
                DetectException("timer_Tick");
            }
        }

        /// <summary>
        /// One Paint handler shared by several panels draws 1-pixel borders in the accent color,
        /// chosen by the panel's Name. Unlisted names draw nothing.
        /// </summary>
        private void panelButtons_Paint(object sender, PaintEventArgs e)
        {
            Color c = Color.FromArgb(0, 168, 252);
            Panel p = sender as Panel;
            // Width - 1 and Height - 1 are the last pixel column and row that lie inside the
            // panel.
            int dx = p.Width - 1;
            int dy = p.Height - 1;
            switch (p.Name)
            {
                case "panelPictureBox2Left":
                case "panelPictureBox1Left":
                    e.Graphics.DrawLine(new Pen(c, 1), dx, 0, dx, dy);//右边线
                    break;
                case "panelPictureBox2Right":
                case "panelPictureBox1Right":
                    e.Graphics.DrawLine(new Pen(c, 1), 0, 0, 0, dy);//左边线
                    break;
                case "panelViewAllBottom":
                case "panelViewErrorBottom":
                case "panelViewMessagesBottom":
                case "panelStartUpload":
                case "panelViewAllOperation":
                case "panelViewErrorOperation":
                    e.Graphics.DrawLine(new Pen(c, 1), 0, 0, dx, 0);//上边线
                    e.Graphics.DrawLine(new Pen(c, 1), 0, dy, dx, dy);//下边线
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Switching is refused while the login check reports a problem or while any image stage is
        /// unfinished. The checks run in pipeline order: memory queue, .bmp files, .jpg files, then
        /// other users' images.
        /// </summary>
        private void btnSwitchKM_Click(object sender, EventArgs e)
        {
            string message = CheckLoginStatus(btnSwitchKM.Name);
            if (message.Length > 0)
            {
                MessageBox.Show(message, "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                return;
            }

            // Unlike closing, these checks give no option to go ahead; each one returns after its
            // message.
            if (twain.bitmapQueue != null && twain.bitmapQueue.Count > 0)
            {
                MessageBox.Show("内存图像队列仍有图像未生成，请稍后切换考试科目！", "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var twainFiles = GetTwainFiles();
            if (twainFiles.Length > 0)
            {
                MessageBox.Show("图像生成未结束，请稍后切换考试科目！", "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                return;
            }

            var imageFiles = GetImageFiles();
            if (imageFiles.Length > 0)
            {
                MessageBox.Show("图像正在上传，请稍后切换考试科目！", "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                return;
            }

            // With argument 4, a true result makes the image folder be re-read before the final
            // check.
            bool b = CheckOtherUserScannedImages(4);

            if (b == true)
            {
                var imageFilesTemp = GetImageFiles();
                if (imageFilesTemp.Length > 0)
                {
                    MessageBox.Show("图像正在上传，请稍后切换考试科目！", "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                    return;
                }

            }

            // AutoExec and MQ are notified before the dialog opens, so they run even if the user
            // then cancels.
            if (autoExecute && showAutoLabel)
            {
                AutoExec("Before_btnSwitchKM_Click");
            }			

			if (needSendToMQ)
			{
				SendMQ("Before_btnSwitchKM_Click");
			}

			// Cancelling the dialog, or picking the current exam and subject again, leaves every
			// field unchanged.
			FormSwitchKM form = new FormSwitchKM(host, tenantID, ticket, examplanGuid, km);
            if (form.ShowDialog() == DialogResult.Cancel)
                return;

            if (form.ExamGuid == examplanGuid && form.Km == km)
                return;

            // From this point the timer stays off until the new config has been parsed, so no tick
            // refreshes while the state is half-updated.
            timer.Enabled = false;

            logFile.StopTimingUpload();

            // The final upload still uses the old examplanGuid and km, because they are reassigned
            // only later. The date comes from serverTime alone, without secondsElapsed.
            string osskey1 = string.Format("{0}/scanninginfo2021/ks/log/{1}/{2}_{3}_{4}_{5}", bucket, serverTime.ToString("yyyy-MM-dd"), tenantID, examplanGuid, km, userCode);
            logFile.TimingUpload(ossserver, ticket, osskey1, "*.txt", true);

            var form2 = new FormMessage();
            form2.showMessage("正在切换...");
            // Checks that the server has scanning parameters for the new exam and subject. Any
            // status other than "200" shows an error and aborts, with the old subject still active
            // but its log upload already stopped.
            var url = string.Format("{0}/api/PaperScan/ScanningConfig?examguid={1}&km={2}", host, form.ExamGuid, form.Km);
            var kv = new NameValueCollection();
            var rr = Utils.SendRequest(url, ticket, kv, "get");
            var data = JsonMapper.ToObject(rr);
            // The error message is built as JSON from the exam name, subject and server message.
            if (data["status"].ToString() != "200")
            {
                form2.Close();
                var jd = new JsonData(JsonType.Object);
                jd["考试名称"] = form.ExamName;
                jd["科目名称"] = form.Km;
                jd["错误信息"] = data["message"].ToString();
                MessageBox.Show("切换科目获取扫描参数出错=>" + jd.ToJson(), "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The config key is built from tenant, exam, subject and user. No download address
            // means failure.
            var keys = new List<string> { "syvivia/appletconfig/telteTra_1_" + tenantID + "_" + form.ExamGuid + "_" + form.Km + "_"+userCode+".json" };
            var files = OSSOperation.GetDownloadAddress(keys, ossserver, ticket);
            if (files.Count == 0)
            {
                form2.Close();
                MessageBox.Show("切换科目下载数据失败", "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            form2.Close();

            // An empty download is also treated as failure.
            var data1 = Encoding.UTF8.GetString(OSSOperation.Download(files[0]));
            if (data1.Length == 0)
            {
                MessageBox.Show("切换科目下载数据失败", "ScanDesk", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The downloaded JSON is saved as config.txt in syviviaPath before it is parsed,
            // overwriting the previous subject's config.
            var configPathTxt = Path.Combine(syviviaPath, "config.txt");
            File.WriteAllText(configPathTxt, data1, Encoding.UTF8);

            var scanningData1 = JsonMapper.ToObject(data1);
            // ShowAutoLabel defaults to false when it is missing; bool.Parse requires "True" or
            // "False" when it is present.
            showAutoLabel = scanningData1.inst_object.ContainsKey("ShowAutoLabel") ? bool.Parse(scanningData1["ShowAutoLabel"].ToString()) : false;

            DateTime now = DateTime.Now;
            // ServerTime from the config becomes the new base time. When it is missing or
            // unreadable, the local time is used instead.
            if (scanningData1.inst_object.ContainsKey("ServerTime"))
            {
                bool isSuccess = DateTime.TryParse(scanningData1["ServerTime"].ToString(), out serverTime);
                if (!isSuccess)
                    serverTime = now;
            }
            else
            {
                serverTime = now;
            }
            // Resetting to 0 makes later timestamps count from the new base time.
            secondsElapsed = 0L;
            timer.Enabled = true;

            examplanName = form.ExamName;
            examplanGuid = form.ExamGuid;
            gradeName = form.GradeName;
            km = form.Km;
            // fileTag changes here, so GetImageFiles and GetTwainFiles look only at the new
            // subject's files from now on.
            fileTag = string.Format("sn_{0}_{1}", km, userCode);
            // Page "单面" means one side; any other value means both sides.
            side = scanningData1["Page"].ToString().Equals("单面") ? 1 : 2;
            dpi = int.Parse(scanningData1["DPI"].ToString());
            color = int.Parse(scanningData1["Color"].ToString());
            // DPI, Color and PaperCount are required; int.Parse throws if any of them is missing
            // or not a number.
            papercount = int.Parse(scanningData1["PaperCount"].ToString());

            //重置目录
            ResetDataFolder();

            labelKmInfo.Text = km;
            labelExamInfo.Text = examplanName + "-【" + gradeName + "】";
            // Color 1 shows color, 0 grayscale and any other value black-and-white.
            labelScanningSetting.Text = $"{(side == 1 ? "单面" : "双面")}{(color == 1 ? "彩色" : (color == 0 ? "灰度" : "黑白"))}扫描 {dpi}DPI"; //新科目的扫描参数

            // The switch button is placed 10 pixels right of the subject label and centered on it
            // vertically, since the label width changes with the subject text.
            btnSwitchKM.Location = new Point(labelKmInfo.Location.X + labelKmInfo.Width + 10, labelKmInfo.Location.Y + (labelKmInfo.Height - btnSwitchKM.Height) / 2);

            if (pictureBoxImage.Image != null)
            {
                pictureBoxImage.Image.Dispose();
                pictureBoxImage.Image = null;
            }

            if (pictureBoxErrorImage.Image != null)
            {
                pictureBoxErrorImage.Image.Dispose();
                pictureBoxErrorImage.Image = null;
            }

            // The image total and the scanner's image index restart for the new subject.
            totalImageCount = 0;//当前需要生成的图像总数重置0
            twain.ResetImageIndex();

            // needSendToMQ is cleared first, so a non-200 reply leaves MQ sending off.
            needSendToMQ = false;
            string urlNeedSendNew = host + "/api/Common/IsMQScanInfo?ru=" + tenantID + "&examguid=" + examplanGuid + "&km=" + km;
            string respNeedSendNew = Utils.SendRequest(urlNeedSendNew, ticket, JsonData.Empty, "get");
            JsonData dataNeedSendNew = JsonMapper.ToObject(respNeedSendNew);
            if (dataNeedSendNew["status"].ToString() == "200")
            {

                // data.autojob in the reply must be "True" or "False".
                needSendToMQ = bool.Parse(dataNeedSendNew["data"]["autojob"].ToString());

            }

            // The exception panel and its divider are visible only while MQ sending is on.
            panelExceptionState.Visible = needSendToMQ;
            panelVerticalLine4.Visible = needSendToMQ;
            if (needSendToMQ)
            {
                SendMQ("After_btnSwitchKM_Click");
                DetectException("After_btnSwitchKM_Click");
            }

            // The process count is included in the switch log line.
            var ps = syvivia.Processes.GetProcessesByName("telteTra");
            logger.Info(string.Format("\t切换科目@This:{0}@进程数:{1}@程序信息@ru:{2},exam:{3},km:{4},user:{5},side:{6},dpi:{7},color:{8},pc:{9},deskew:{10},remove:{11},corner:{12},scratch:{13},direction:{14},bright:{15},contrast:{16},doubleFeedDetection:{17},autoExcute:{18},needSendToMQ:{19},serverTime:{20},localTime:{21},host:{22},version:{23}", Handle.ToString("x8"), ps.Length,
                    tenantID, examplanGuid, km, userCode, side, dpi, color, papercount, deskew, removeBlackFrame, corner, scratch, detectA4Direction, brightness, contrast, doubleFeedDetection, autoExecute, needSendToMQ, serverTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), host.Replace("https://", ""), SystemInfo.GetAppVersion()));
            // Periodic log upload restarts under the new exam and subject key.
            string osskey = string.Format("{0}/scanninginfo2021/ks/log/{1}/{2}_{3}_{4}_{5}", bucket, serverTime.ToString("yyyy-MM-dd"), tenantID, examplanGuid, km, userCode);
            logFile.StartTimingUpload(ossserver, ticket, osskey, "*.txt");

            // With argument 1, the check for other users' scanned images runs once the switch has
            // finished.
            CheckOtherUserScannedImages(1); //检测在别的考试的本机上是否有扫描图片
        }
    }
}
