/*
 * Runs the borderless window that fetches a paper list from object storage, shows its scope, and
 * batch-downloads each answer-sheet image into a chosen folder. Form2_Load reads
 * PaperDownloadConfig and the JSON list. pictureStartDownload_Click checks the login, the earlier
 * progress and the disk space, then hands a DownloadStarting to the BackgroundWorker.
 * backgroundDownload_DoWork walks the schools one at a time, downloads each school's papers in
 * parallel, and records the outcome in each PaperModel.state (0 pending, 1 saved, 2 image missing,
 * 3 watermark missing). The progress and completion handlers run on the UI thread to update
 * labels, write a failure list, fetch the roster spreadsheet and upload a JSON run summary; config
 * and paperList are shared by all of them and are assigned only in Form2_Load.
 */
using MyOA.URIResource;
using syvivia;
using velmeVik;
using welneVia.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace welneVia
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Holds the server, ticket, storage keys, paths and user fields that every network call
        /// and file path here reads; it is created in Form2_Load before anything else uses it.
        /// </summary>
        private PaperDownloadConfig config;
        /// <summary>
        /// Each PaperModel.state doubles as download bookkeeping, so a second run in the same
        /// window can resume where the last one stopped.
        /// </summary>
        private PaperList paperList;              // 图像数据
        /// <summary>
        /// Replaced in Form2_Load; downloads use one thread fewer than this when it is above 1,
        /// e.g. 8 cores give 7 threads.
        /// </summary>
        private int cpucorenumber = 1;            //环境CPU核数，可以用来优化下载速度
        /// <summary>
        /// Subtracted in the pre-start check and again in the per-file estimate in DoWork, so a run
        /// stops before the disk drops into this margin.
        /// </summary>
        private readonly double minmagabytes = 50;//保留50M磁盘空间
        private readonly double mbyte = 1048576;//1MB=1024*1024Byte=1048576Byte
        public Form2()
        {
            InitializeComponent();

            // Pins the window to its designed 780x650 size, so maximizing cannot grow it past
            // that.
            this.MaximumSize = new Size(780, 650);
        }

        //加载
        private void Form2_Load(object sender, EventArgs e)
        {
            // Syncs the maximize/restore icon with the starting WindowState before any step below
            // can close the form.
            RenderMaximinButton();

            config = new PaperDownloadConfig();
            // FormClosed writes "1" back to the same file, so the value stays "0" only while this
            // window is open.
            File.WriteAllText(config.ListenFile, "0");//防止另一个整卷保存程序在启动，参数置0
            ClearOldUselessFiles();
            //获取图像云端数据范围
            paperList = GetPaperList();
            // GetPaperList has already shown the reason, so the form just closes; FormClosed still
            // runs and writes the listen file.
            if (paperList == null)
            {
                this.Close();
                return;
            }
            // An empty list would leave nothing to download and a zero-length progress range.
            if (paperList.tModel.Count == 0)
            {
                Utils.ShowMessage("无答卷图像");
                this.Close();
                return;
            }

            //初始化下载列表
            InitText();

            //CPU核数
            cpucorenumber = Utils.GetCPUCoreNumber();
        }

        private void ClearOldUselessFiles()
        {
            // Only the top level of SyviviaPath is searched; files matching exception_* are
            // removed at every start.
            string[] files = Directory.GetFiles(config.SyviviaPath, "exception_*", SearchOption.TopDirectoryOnly);//syviviaPath
            foreach (string file in files)
            {
                File.Delete(file);
            }
        }

        //获取图像云端数据
        private PaperList GetPaperList()
        {
            string jspAddr = string.Empty;
            // Both failure checks throw so they share the catch below, which shows the message and
            // returns null for Form2_Load to close on.
            try
            {
                // Asks the server for a download address for the single JSON key; a missing or
                // empty address is treated as an expired ticket.
                List<string> addrs = OSSOperation.GetDownloadAddress(new List<string> { config.JsonKey }, config.OssServer, config.Ticket);
                jspAddr = addrs?.FirstOrDefault();
                if (string.IsNullOrEmpty(jspAddr))
                    throw new Exception("登录凭据失效，请重新登录！");
                byte[] jspData = OSSOperation.Download(jspAddr);
                if ((jspData?.Length ?? 0) == 0)
                    throw new Exception("初始化失败，请重新尝试！");
                string jspContent = Encoding.UTF8.GetString(jspData);
                // Decodes as UTF-8 and deserializes straight into PaperList; a parse error also
                // lands in the catch.
                return jspContent.ParseFromJsonData<PaperList>();
            }
            catch (Exception ex)
            {
                Utils.ShowMessage(ex.Message);
                return null;
            }
        }

        //下载考生名单文件
        private void DownloadExcel()
        {
            // Same address-then-download steps as GetPaperList, but for the roster key, saved as
            // 考生名单.xlsx in the export folder over any earlier copy; failures only show a message,
            // so completion handling carries on.
            string jspAddr = string.Empty;
            try
            {
                List<string> addrs = OSSOperation.GetDownloadAddress(new List<string> { config.ExcelKey }, config.OssServer, config.Ticket);
                jspAddr = addrs?.FirstOrDefault();
                if (string.IsNullOrEmpty(jspAddr))
                    throw new Exception("登录凭据失效，请重新登录！");
                byte[] jspData = OSSOperation.Download(jspAddr);
                if ((jspData?.Length ?? 0) == 0)
                    throw new Exception("文件内容异常，请重新尝试！");
                string filePath = Path.Combine(tbExportFolder.Text, "考生名单.xlsx");
                File.WriteAllBytes(filePath, jspData);
            }
            catch (Exception ex)
            {
                Utils.ShowMessage(ex.Message);
            }
        }

        #region 标题栏控制
        //关闭
        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, which refuses while a download is running.
            this.Close();
        }

        //还原、最大化
        private void pictureBoxMax_Click(object sender, EventArgs e)
        {
            // Any state other than Normal switches back to Normal.
            if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
            RenderMaximinButton();
        }

        //最小化
        private void pictureBoxMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        //帮助
        private void pictureBoxHelp_Click(object sender, EventArgs e)
        {
        }

        //titile按钮悬停效果
        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            // Shared by the title-bar and operation picture boxes; the lighter blue is reverted on
            // leave.
            PictureBox pbox = sender as PictureBox;
            pbox.BackColor = Color.FromArgb(75, 195, 255);
        }

        //title按钮离开效果
        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pbox = sender as PictureBox;
            // Resets to the same blue as the title and operation panels behind these boxes.
            pbox.BackColor = Color.FromArgb(0, 168, 252);
        }
        #endregion


        #region 内容
        //panel拖动效果
        private void panel_MouseDown(object sender, MouseEventArgs e)
        {
            // A single press hands the drag to Windows, which moves the borderless window until
            // the button is released; a double click toggles the size instead.
            int type = e.Clicks;//单击还是双击
            if (type <= 1)
            {
                // Capture has to be released first, otherwise the panel keeps the mouse and the
                // system move does not start.
                WinAPI.ReleaseCapture();
                WinAPI.SendMessage(this.Handle, 0x0112, (IntPtr)(0xF010 + 0x0002), IntPtr.Zero);//WM_SYSCOMMAND, SC_MOVE + HTCAPTION
            }
            else if (type == 2)
            {
                // Minimized is left alone; only Normal and Maximized swap.
                if (this.WindowState == FormWindowState.Maximized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
                else if (this.WindowState == FormWindowState.Normal)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
            }
            // Runs after every press, drags included, to keep the max/restore icon in step with
            // the window state.
            RenderMaximinButton();
        }
        #endregion

        //绘制竖线
        private void panelVertiaclLine_Paint(object sender, PaintEventArgs e)
        {
            // Draws a centred vertical separator covering 60% of the panel height; at the designed
            // 30x110 size it runs at x = 15 from y = 22 to y = 88.
            Panel panel = sender as Panel;
            Color color = Color.FromArgb(75, 195, 255);
            int x = panel.Width / 2;
            int height = (int)Math.Round(panel.Height * 0.6, 0);
            int y = (panel.Height - height) / 2;
            e.Graphics.DrawLine(new Pen(color, 1), x, y, x, y + height);
        }

        // 渲染窗体按钮
        private void RenderMaximinButton()
        {
            // Maximized shows the restore icon and tooltip; every other state shows maximize.
            if (WindowState == FormWindowState.Maximized)
            {
                pictureBoxMax.Image = Resources.syvivia_restore;
                toolTip.SetToolTip(pictureBoxMax, "还原");
            }
            else
            {
                pictureBoxMax.Image = Resources.syvivia_maximize;
                toolTip.SetToolTip(pictureBoxMax, "最大化");
            }
        }

        /// <summary>
        /// config is always set here because Form2_Load creates it before any path that can close
        /// the form.
        /// </summary>
        private void Form2_FormClosed(object sender, FormClosedEventArgs e)
        {
            File.WriteAllText(config.ListenFile, "1");
        }

        //关闭窗体前检查下载是否进行中
        private void Form2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is allowed when idle; during a download the user has to cancel first, so the
            // window cannot close under a running worker.
            if (!backgroundDownload.IsBusy)
                return;
            Utils.ShowMessage("下载正在进行中，如果要关闭窗口，请点击 取消下载 按钮");
            e.Cancel = true;
        }


        #region 目录设置
        private void InitText()
        {
            // Counts distinct non-empty school names in first-seen order, e.g. three distinct
            // names show 全部学校（共3个） unless the list itself names a single school.
            List<string> lstSchools = new List<string>();
            foreach (PaperModel model in paperList.tModel)
            {
                if ((model.schoolName.Length > 0) && (!lstSchools.Contains(model.schoolName)))
                {
                    lstSchools.Add(model.schoolName);
                }
            }
            labelProgramInfo.Text = "答卷图像下载";
            // Shown as name followed by the user code in full-width parentheses.
            labelUserInfo.Text = config.UserName + "（" + config.UserCode + "）";
            labelKmInfo.Text = paperList.km;
            labelExamInfo.Text = paperList.examName;
            labelSchoolNameValue.Text = (paperList.schoolName.Length > 0) ? paperList.schoolName : string.Format("全部学校（共{0}个）", lstSchools.Count);
            labelImgTypeValue.Text = paperList.imgTypeStr;
            labelCheckTypeValue.Text = paperList.checkTypeStr;
            // Both show the full list size; the start handler later replaces the right-hand side
            // with the pending count only.
            labelWaitDownNumValue.Text = string.Format("{0}", paperList.tModel.Count);
            labelDownStat.Text = string.Format("0 / {0}", paperList.tModel.Count);
        }

        private void buttonChangeDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = tbExportFolder.Text;
            dialog.RootFolder = Environment.SpecialFolder.Desktop;//设置此文件夹为根节点文件夹
            dialog.ShowNewFolderButton = true;//显示新建按钮
            dialog.Description = "请选择图像存放路径";

            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK && dialog.SelectedPath.Length > 0)
            {
                string selecteDir = dialog.SelectedPath;
                // The list's DirName is appended unless it already appears anywhere in the chosen
                // path, so picking D:\out gives D:\out\<DirName>, while picking that folder again
                // keeps it unchanged.
                if (selecteDir.IndexOf(paperList.DirName) < 0)
                {
                    selecteDir = Path.Combine(selecteDir, paperList.DirName);
                }
                if (!Directory.Exists(selecteDir))
                {
                    // CreateDirectory also builds any missing parent folders.
                    Directory.CreateDirectory(selecteDir);//不存在则创建
                }
                this.tbExportFolder.Text = selecteDir;

                //刷新剩余空间 labelFreeSpace==>tbExportFolder ==> 磁盘剩余空间
                Dictionary<string, long> dic = Utils.GetDiskFreeSpace();
                // The path root ("C:\", or "/" on Linux) is the key of the free-space dictionary.
                string drivName = Path.GetPathRoot(tbExportFolder.Text);
                long freeSpaceBytes = dic[drivName];
                // Bytes divided by 1048576 give MB, e.g. 10737418240 free bytes are passed on as
                // 10240.
                labelFreeSpace.Text = Utils.StringMegabytes(freeSpaceBytes / mbyte);
            }
        }

        private void pictureStartDownload_Click(object sender, EventArgs e)
        {
            if (backgroundDownload.IsBusy)
            {
                Utils.ShowMessage("下载正在进行中，请稍后尝试！");
                return;
            }
            // The empty-ticket test is local; CheckLoginStatus then asks the server and returns an
            // empty string when the login is valid.
            if (config.Ticket.Length == 0)
            {
                Utils.ShowMessage("登录凭据不能为空！");
                return;
            }
            string error = Utils.CheckLoginStatus(config.OssServer, config.Ticket, config.UserCode);
            if (error.Length > 0)
            {
                Utils.ShowMessage(error);
                return;
            }

            //同一个目录，如已经存在的文件，是否重新下载
            string dstDir = tbExportFolder.Text;
            // The export box is read-only and starts empty, so a folder has to be picked with
            // buttonChangeDir first.
            if (dstDir.Length == 0)
            {
                Utils.ShowMessage("请选择图像存放路径！");
                return;
            }

            #region 校验同名同路径下载文件是否覆盖
            // Stays true unless the user answers No below; true means the folder is emptied and
            // every selected paper is downloaded again.
            bool overwrite = true;

            //已经下载的答卷个数
            int downedCount = paperList.tModel.Count(r => (r.state >= 1));
            // States 1, 2 and 3 all count as handled here, so papers that failed on a missing
            // image or watermark are not retried unless the user restarts from scratch.
            if (downedCount == paperList.tModel.Count)
            {
                string message = string.Format("图像总数为{0}，已经全部下载，是否重新从头开始下载？", paperList.tModel.Count);
                DialogResult resultall = Utils.ShowQuestion(message);
                if (resultall == DialogResult.Cancel)
                    return;
                // Resetting every state to 0 makes all papers pending again.
                paperList.tModel.ForEach(m => m.state = 0);
            }
            else if (downedCount > 0)
            {
                string message = string.Format("图像总数为{0}，已经下载{1}，是否重新从头开始下载？【是】重新从头开始下载，【否】只下载上次的未下载的图像，【取消】直接返回", paperList.tModel.Count, downedCount);
                DialogResult result = MessageBox.Show(message, "Syvivia"
                                    , MessageBoxButtons.YesNoCancel
                                    , MessageBoxIcon.Question);
                // Yes restarts from scratch, No keeps the folder and the states so only state-0
                // papers download, and Cancel aborts.
                if (result == DialogResult.No)
                {
                    overwrite = false;
                }
                else if (result == DialogResult.Yes)
                {
                    paperList.tModel.ForEach(m => m.state = 0);
                }
                else
                {
                    return;
                }
            }
            #endregion

            //统计下载个数
            int downTotalCount = paperList.tModel.Count(m => (m.state == 0));
            if (downTotalCount == 0)
            {
                Utils.ShowMessage("无答卷可以下载！");
                return;
            }

            //清空文件夹
            if (overwrite)
            {
                // Deletes every file under the folder first, then each top-level subfolder
                // recursively, updating the message after each deletion.
                FormMessage formMessage = new FormMessage();//随时显示消息
                string[] files = Directory.GetFiles(dstDir, "*.*", SearchOption.AllDirectories);
                if (files.Length != 0)
                {
                    int index = 1;
                    foreach (string file in files)
                    {
                        File.Delete(file);
                        formMessage.showMessage(string.Format("正在清空文件夹...{0}/{1}...", index++, files.Length));
                    }
                }
                string[] dirs = Directory.GetDirectories(dstDir);
                if (dirs.Length != 0)
                {
                    int index = 1;
                    foreach (string dir in dirs)
                    {
                        Directory.Delete(dir, true);
                        formMessage.showMessage(string.Format("正在清空文件夹...{0}/{1}...", index++, dirs.Length));
                    }
                }
                formMessage.Close();
            }

            // Free space is read after the folder is cleared so the freed space counts; 40 MB free
            // is refused, while 51 MB is accepted.
            string drivName = Path.GetPathRoot(tbExportFolder.Text);
            Dictionary<string, long> dic = Utils.GetDiskFreeSpace();
            double freeSpace = dic[drivName] / mbyte;
            if (freeSpace <= minmagabytes)
            {
                Utils.ShowMessage(string.Format("磁盘空间不足，要保证至少有{0}MB剩余空间！", minmagabytes));
                return;
            }
            DialogResult resultDownload = Utils.ShowQuestion("确定下载吗？");
            if (resultDownload == DialogResult.Cancel)
                return;

            // From here until RunWorkerCompleted, the start, folder and view controls stay
            // disabled and cancel is enabled.
            SetControlState(false);
            // Leaves one core free when there are several: 4 cores give 3 download threads, and a
            // single core still gets 1. StartTime is kept as text and parsed back in
            // ProgressChanged.
            DownloadStarting starting = new DownloadStarting
            {
                ResponseCount = downTotalCount,
                FreeSpace = freeSpace,//磁盘剩余空间
                DstDir = dstDir,
                ThreadCount = cpucorenumber == 1 ? 1 : (cpucorenumber - 1),
                StartTime = DateTime.Now.ToString(),
            };

            int acresponsecount = 0;//已经下载的答卷张数
            labelDownStat.Text = string.Format("{0} / {1}", acresponsecount, downTotalCount);
            labelTotalBytes.Text = string.Format("{0}", acresponsecount);
            // Maximum equals the pending count, so every count DoWork reports fits on the bar.
            progressBarDown.Maximum = downTotalCount;
            progressBarDown.Value = acresponsecount;
            labelStatus.ForeColor = Color.Violet;
            labelStatus.Text = "等待下载";
            // The DownloadStarting arrives in DoWork as e.Argument, and DoWork runs on a
            // thread-pool thread.
            backgroundDownload.RunWorkerAsync(starting);
        }

        private void backgroundDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread: it reads paperList and config directly and writes each
            // model's state, while the UI sees progress only through ReportProgress.
            DownloadStarting starting = (DownloadStarting)e.Argument;
            // Updated only between schools, after that school's threads have all finished.
            double acmagabytes = 0;//表示目前为止已经使用的本地磁盘空间
            int acresponsecount = 0;//实际已经下载的答卷张数
            //汇报进度的步长，由答卷张数决定，改变相应的参数
            int step = (starting.ResponseCount <= 15) ? 1 : 10;
            //按学校顺序依次下载
            List<string> lstSchools = new List<string>();
            // Progress goes out every step-th paper: 12 pending papers report after each one,
            // while 200 report at 10, 20 and so on. Schools are gathered in first-seen order, and
            // only papers with a non-empty schoolName are placed in a batch.
            foreach (PaperModel model in paperList.tModel)
            {
                if ((model.schoolName.Length > 0) && (!lstSchools.Contains(model.schoolName)))
                {
                    lstSchools.Add(model.schoolName);
                }
            }
            foreach (string schoolName in lstSchools)
            {
                #region 这个学校的答卷数目
                // Only this school's pending papers; a school whose papers are all done is
                // skipped.
                List<PaperModel> listSchool = paperList.tModel.FindAll(t => t.state == 0 && t.schoolName == schoolName);
                if (listSchool.Count == 0)
                    continue;
                #endregion

                #region 多线程下载
                // Per-school byte total written by several worker threads at once, hence the
                // Interlocked.Add below.
                long currentschoolbytes = 0;                //当前学校的本次目录下载的字节总数
                // Each school gets a fresh pool of ThreadCount workers, and the next school starts
                // only after this one finishes.
                ParallelThreads<PaperModel, int> worker = new ParallelThreads<PaperModel, int>(starting.ThreadCount);
                worker.runAllItemThreads(listSchool, model =>
                {
                    int responseResult = 0;//返回值
                    #region 如果取消，就直接退出
                    // Each paper that starts after cancellation returns -1 without downloading,
                    // which later ends the school loop.
                    if (backgroundDownload.CancellationPending)
                    {
                        e.Cancel = true;
                        responseResult = -1;//取消
                        return responseResult;
                    }
                    #endregion

                    #region 创建目录，生成本地文件名
                    // When the list names a single school, subfolders are made per unitName;
                    // otherwise per schoolName.
                    string urlDir = paperList.schoolName.Length > 0 ? Utils.HandleName(model.unitName) : Utils.HandleName(model.schoolName);
                    string dir = Path.Combine(starting.DstDir, urlDir);
                    if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                    string tzname = (model.tz.Length == 0 ? "整卷" : Utils.HandleName(model.tz));
                    string studentName = Utils.HandleName(model.studentName);
                    // studentID 1001 with no tz and a score of 85 becomes 1001_<name>_整卷_85分.jpg;
                    // an existing file of that name is overwritten.
                    string localFile = Path.Combine(dir, string.Format("{0}_{1}_{2}_{3}分.jpg", model.studentID, studentName, tzname, model.tzScoreSum));
                    #endregion

                    List<string> keys = new List<string>();
                    // The image key comes first and the optional watermark key second, so
                    // resByte[0] is the image and resByte[1] the watermark.
                    keys.Add(model.asiImagKkey);
                    if (model.watermarkKey.Length > 0)
                        keys.Add(model.watermarkKey);
                    // One address request covers both keys, then one download runs per returned
                    // address, in the same order.
                    List<string> addrs = OSSOperation.GetDownloadAddress(keys, config.OssServer, config.Ticket);
                    List<byte[]> resByte = addrs.ConvertAll(addr =>
                    {
                        byte[] res = OSSOperation.Download(addr);
                        return res;
                    });
                    //如果长度相等说明本次接口都拿到数据了，否则就需要排除
                    if (resByte.Count != keys.Count)
                    {
                        // A count mismatch means the server did not return an address for every
                        // key; all remaining papers are asked to stop and this one returns -6.
                        backgroundDownload.CancelAsync();
                        responseResult = -6;
                        return responseResult;
                    }
                    else
                    {
                        // An empty image sets state 2 and an empty watermark state 3;
                        // RunWorkerCompleted lists both states in download_failures.txt.
                        if ((resByte[0].Length == 0))
                        {
                            model.state = 2;
                            backgroundDownload.CancelAsync();
                            responseResult = -5;
                            return responseResult;
                        }
                        if ((model.watermarkKey.Length > 0) && (resByte[1].Length == 0))
                        {
                            model.state = 3;
                            backgroundDownload.CancelAsync();
                            responseResult = -4;
                            return responseResult;
                        }
                    }
                    //切割合并
                    var imageContent = (model.watermarkKey.Length > 0) ? Utils.OverlayWatermark(resByte[0], resByte[1]) : resByte[0];
                    // The watermark, when present, is overlaid first, so the cut regions are taken
                    // from the watermarked image; the pieces are then merged into one image by
                    // mergeType.
                    if (model.lsRect.Count > 0)
                    {
                        List<byte[]> lstByte = model.lsRect.ConvertAll(rect =>
                        {
                            return Utils.CutImage(imageContent, rect);
                        });
                        imageContent = Utils.MergeImages(lstByte, model.mergeType);
                    }
                    File.WriteAllBytes(localFile, imageContent);//保存
                    Interlocked.Add(ref currentschoolbytes, imageContent.Length);

                    #region 检测磁盘剩余空间
                    // All values are in MB: with 2048 MB free at start, 100 MB from earlier
                    // schools and 52428800 bytes (50 MB) so far in this school, 2048 - 100 - 50 -
                    // 50 = 1848 remains and work continues. Zero or below stops with -2. Disk
                    // space is estimated from the bytes written, not re-read.
                    double diskFreeBytes = starting.FreeSpace - acmagabytes - currentschoolbytes / mbyte - minmagabytes;
                    if (diskFreeBytes <= 0)
                    {
                        backgroundDownload.CancelAsync();//send stop request
                        responseResult = -2;
                        return responseResult;
                    }
                    #endregion
                    //都下载完成后，本地设置有效位
                    model.state = 1;
                    // state becomes 1 only after the file is written and the space check passes,
                    // so a paper stopped by that check stays pending.
                    Interlocked.Increment(ref acresponsecount);
                    #region 更新已下载字节数
                    // ReportProgress passes the snapshot to ProgressChanged on the UI thread; the
                    // MB figure adds this school's running bytes to the earlier schools' total.
                    if (acresponsecount % step == 0)
                    {
                        DownloadRunning running = new DownloadRunning
                        {
                            TotalResponseCount = starting.ResponseCount,
                            CurrentResponseCount = acresponsecount,
                            CurrentMegaBytes = (acmagabytes + currentschoolbytes / mbyte),
                            StartTime = starting.StartTime,
                            FreeSpace = starting.FreeSpace,
                        };
                        backgroundDownload.ReportProgress(acresponsecount, running);
                    }
                    #endregion
                    return responseResult;
                });
                //阻塞，等待当前学校答卷全部下载完毕
                worker.waitforAllThreadsExit();

                #region 获取结果，统计
                // This school's bytes are added before the codes are checked, so a cancelled or
                // failed run still counts what it wrote.
                acmagabytes += currentschoolbytes / mbyte;
                List<int> listResult = worker.RetrieveParallelThreadResult();
                // The lowest code wins, so one hard failure outranks cancellation returns from
                // other papers: -6, -5, -4 and -2 throw and end the run with e.Error set, -1 stops
                // after this school, and 0 moves on.
                int min = listResult.Min();
                if (min == -6)
                {
                    throw new Exception("登录凭据失效或下载出错");
                }
                if (min == -5)
                {
                    throw new Exception("图像不存在");
                }
                if (min == -4)
                {
                    throw new Exception("水印不存在");
                }
                if (min == -2)
                {
                    throw new Exception("磁盘剩余空间不足");
                }
                if (min == -1)
                {
                    break;//取消，退出
                }
                #endregion
                #endregion
            }

            // Sends the final count when the last one was skipped, e.g. 23 papers at step 10
            // report 10 and 20 inside the loop and 23 here.
            if (acresponsecount % step != 0)
            {
                DownloadRunning running = new DownloadRunning
                {
                    TotalResponseCount = starting.ResponseCount,
                    CurrentResponseCount = acresponsecount,
                    CurrentMegaBytes = acmagabytes,
                    StartTime = starting.StartTime,
                    FreeSpace = starting.FreeSpace,
                };
                backgroundDownload.ReportProgress(acresponsecount, running);
            }
        }


        private void backgroundDownload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //显示...
            DownloadRunning running = (DownloadRunning)e.UserState;
            // Runs on the UI thread with the snapshot built in DoWork.
            labelDownStat.Text = string.Format("{0} / {1}", running.CurrentResponseCount, running.TotalResponseCount);
            labelTotalBytes.Text = Utils.StringMegabytes(running.CurrentMegaBytes);
            progressBarDown.Value = running.CurrentResponseCount;
            DateTime dtStart = DateTime.Parse(running.StartTime);
            DateTime dtEnd = DateTime.Now;
            TimeSpan span = dtEnd - dtStart;
            double totalminutes = span.TotalMinutes;
            // Under a minute the time is shown in seconds, e.g. 0.5 minutes shows 30 秒; otherwise
            // in minutes to three decimals.
            if (totalminutes < 1)
            {
                labelTimeElasped.Text = string.Format("{0} 秒", Math.Round(totalminutes * 60, 3));
            }
            else
            {
                labelTimeElasped.Text = string.Format("{0} 分钟", Math.Round(totalminutes, 3));
            }
            // Estimated remaining space minus the 50 MB reserve, e.g. a 2048 MB start with 300 MB
            // written shows 1698.
            labelFreeSpace.Text = Utils.StringMegabytes(running.FreeSpace - running.CurrentMegaBytes - minmagabytes);
            //按钮状态及标签
            int flagstate = int.Parse(pictureCancelDownload.Tag.ToString());
            pictureCancelDownload.Enabled = (flagstate == 0);
            if (flagstate == 0)
            {
                labelStatus.ForeColor = Color.Blue;
                labelStatus.Text = "下载正在进行";
            }
            else
            {
                labelStatus.ForeColor = Color.Orange;
                labelStatus.Text = "正在取消...";
            }
        }


        private void backgroundDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-enables the controls and fetches the roster spreadsheet into the export folder,
            // whatever the outcome.
            SetControlState(true);
            DownloadExcel();

            // Clears the cancel request so the next run starts with Tag 0.
            pictureCancelDownload.Tag = 0;//隐含参数，是否收到取消任务
            string terminalStatus = "normal";
            // An exception from DoWork takes priority over cancellation; terminalStatus becomes
            // part of the uploaded object name.
            if (e.Error != null)
            {
                terminalStatus = "error";
                labelStatus.ForeColor = Color.Red;
                labelStatus.Text = "下载出错=>" + e.Error.Message;

                List<PaperModel> failures = new List<PaperModel>();
                List<PaperModel> notexist = paperList.tModel.FindAll(t => t.state == 2);
                List<PaperModel> watermarknotexist = paperList.tModel.FindAll(t => t.state == 3);
                failures.AddRange(notexist);
                failures.AddRange(watermarknotexist);
                if (failures.Count > 0)
                {
                    // One tab-separated line per failed paper: ID, name and course.
                    List<string> lstcontent = failures.ConvertAll(er => er.studentID + "\t" + er.studentName + "\t" + er.course);
                    string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "download_failures.txt");
                    File.WriteAllLines(filePath, lstcontent.ToArray(), Encoding.UTF8);
                    Utils.ShowMessage("文件 download_failures.txt 已经存放在桌面上，点击 确定 打开");
                    // Opening the file is best effort; a failure to launch a viewer is ignored.
                    try
                    {
                        Process process = new Process();
                        process.StartInfo.FileName = filePath;
                        // Mono 在 Linux 上打不开非可执行文件，交给桌面的 xdg-open
                        if (Environment.OSVersion.Platform == PlatformID.Unix) { process.StartInfo.FileName = "xdg-open"; process.StartInfo.Arguments = "\"" + filePath + "\""; }
                        process.Start();
                    }
                    catch
                    {
                        ;
                    }
                }
            }
            else if (e.Cancelled)
            {
                terminalStatus = "cancel";
                labelStatus.ForeColor = Color.Magenta;
                labelStatus.Text = "下载已取消";
                Utils.ShowMessage("下载已取消");
            }
            else
            {
                labelStatus.ForeColor = Color.Blue;
                labelStatus.Text = "下载正常结束";
                Utils.ShowMessage("下载正常结束");
            }
            //统计上传...
            DateTime serverTime = DateTime.Now;
            // The summary records the label texts as displayed, so elapsed time, bytes and free
            // space are formatted strings, not numbers.
            JsonData jsonData = new JsonData()
            {
                ["ru"] = config.RU,
                ["examguid"] = config.ExamplanGuid,
                ["examname"] = config.ExamplanName,
                ["km"] = config.KM,
                ["usercode"] = config.UserCode,
                ["username"] = config.UserName,
                ["responsecount"] = paperList.tModel.Count,
                ["corenumber"] = cpucorenumber,
                ["dstdir"] = tbExportFolder.Text,
                ["endtime"] = serverTime.ToString("yyyy-MM-dd HH:mm:ss"),
                ["totalminutes"] = labelTimeElasped.Text,
                ["totalbytes"] = labelTotalBytes.Text,
                ["freespace"] = labelFreeSpace.Text,
                ["status"] = labelStatus.Text,
            };
            // Objects are grouped per day and per RU, exam, subject and user; inside that folder
            // the name is time plus status, e.g. a cancel at 14:05:09 gives 140509_cancel.json.
            string nameSpace = config.UploadBucket + "/scanninginfo2021/download/ks" + serverTime.ToString("yyyy-MM-dd") + "/" + config.RU + "_" + config.ExamplanGuid + "_" + config.KM + "_" + config.UserCode + "/";
            string objectName = nameSpace + serverTime.ToString("HHmmss") + "_" + terminalStatus + ".json";
            // Sent as UTF-8 JSON bytes with a text/plain content type.
            Utils.UploadBinaryData(objectName, config.OssServer, config.Ticket, Encoding.UTF8.GetBytes(jsonData.ToJson()), "text/plain");
        }

        private void SetControlState(bool status)
        {
            // false during a download disables view, folder and start and enables cancel; true
            // reverses all four.
            buttonViewImage.Enabled = status;
            buttonChangeDir.Enabled = status;
            pictureStartDownload.Enabled = status;
            pictureCancelDownload.Enabled = !status;
        }

        private void pictureCancelDownload_Click(object sender, EventArgs e)
        {
            // Ignored when no download is running.
            if (!backgroundDownload.IsBusy)
                return;
            DialogResult result = Utils.ShowQuestion("确定取消下载吗？");
            if (result == DialogResult.Cancel)
                return;
            // Tag 1 tells ProgressChanged to keep showing the cancelling state; DoWork checks
            // CancellationPending only as each paper starts, so papers already in flight finish
            // first.
            pictureCancelDownload.Tag = 1;
            pictureCancelDownload.Enabled = false;
            labelStatus.ForeColor = Color.Orange;
            labelStatus.Text = "正在取消...";
            backgroundDownload.CancelAsync();
        }
        #endregion

        private void buttonViewImage_Click(object sender, EventArgs e)
        {
            string dstDir = tbExportFolder.Text;
            if (dstDir.Length == 0)
            {
                Utils.ShowMessage("请选择图像存放路径！");
            }
            else
            {
                try
                {
                    Process process = new Process();
                    // Hands the folder to the shell, with Maximized as a request to whatever
                    // viewer opens it; launch errors are swallowed so a missing viewer does not
                    // disturb the form.
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                    process.StartInfo.FileName = dstDir;
                    // Mono 在 Linux 上打不开文件夹，交给桌面的 xdg-open
                    if (Environment.OSVersion.Platform == PlatformID.Unix) { process.StartInfo.FileName = "xdg-open"; process.StartInfo.Arguments = "\"" + dstDir + "\""; }
                    process.Start();
                }
                catch
                {
                    ;
                }
            }
        }
    }
}
