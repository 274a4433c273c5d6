/*
 * Runs the main window of a scanning applet. On load it reads exam, user and scanner parameters
 * from AppletInfo.FormData, loads saved scanner and imaging settings from a Syvivia folder under
 * the user's documents, and resolves the image folder from a registry value. It then starts the
 * backup, upload and log-upload managers. The window draws its own title bar (drag, minimize,
 * maximize/restore, close), and once Form1_Load registers it as a message filter, application
 * messages reach the Twain object first. Images left on disk by other accounts for the same
 * subject can be re-owned or deleted. When the server enables it, the window also reports to a
 * message queue and shows paper counts.
 */
using log4net;
using log4net.Appender;
using log4net.Repository;
using Microsoft.Win32;
using MyOA.URIResource;
using SyviviaApplet.Common;
using syvivia;
using telteTra.Properties;
using telteTra;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace telteTra
{
    public partial class Form1 : Form, IMessageFilter, IAppletForm
    {
        #region "控件"

        private Panel panelSurroundLeft;
        private Panel panelSurroundRight;
        private Panel panelSurroundBottom;
        private Panel panelTop;
        private Panel panelOperation;
        private ToolTip toolTip;
        private Panel panelBlankLeft;
        private Panel panelBlankRight;
        private ContextMenuStrip setupMenuStrip;
        private ToolStripMenuItem menuScannerSetting;
        private ToolStripMenuItem menuImageSetting;
        private System.Windows.Forms.Timer timer;
        private Label labelScanningSetting;
        private Panel panelBottom;
        private Button btnViewUploadMessages;
        private Button btnViewErrorImages;
        private Button btnViewAllImages;
        private Panel panelViewAllImages;
        private Panel panelViewAllTop;
        private PictureBox pictureBoxImage;
        private Panel panelPictureBox2Right;
        private Button btnPictureBox2Next;
        private Button btnPictureBox2Last;
        private Panel panelPictureBox2Left;
        private Button btnPictureBox2First;
        private Button btnPictureBox2Previous;
        private Panel panelViewAllBottom;
        private Label labelPictureBox2;
        private Panel panelViewAllOperation;
        private LinkLabel linkDeleteAllImages;
        private LinkLabel linkDeleteCurrentImage;
        private Panel panelViewMessages;
        private Panel panelViewMessagesTop;
        private TextBox textBoxMessage;
        private Panel panelViewMessagesBottom;
        private Label labelMachineName;
        private Panel panelStartUpload;
        private LinkLabel linkStartUpload;
        private Panel panelViewErrorImages;
        private Panel panelViewErrorTop;
        private PictureBox pictureBoxErrorImage;
        private Panel panelPictureBox1Right;
        private Button btnPictureBox1Next;
        private Button btnPictureBox1Last;
        private Panel panelPictureBox1Left;
        private Button btnPictureBox1First;
        private Button btnPictureBox1Previous;
        private Panel panelViewErrorBottom;
        private Label labelPictureBox1;
        private Panel panelViewErrorOperation;
        private LinkLabel linkDeleteAllErrorImages;
        private LinkLabel linkDeleteCurrentErrorImage;
        private LinkLabel linkSaveAllErrorImages;
        private LinkLabel linkSaveCurrentErrorImage;
        private Label labelTip;
        private Panel panelScanningProcess;
        private Label labelUploading;
        private Label labelScanned;
        private Label labelNumUploading;
        private Label labelNumScanned;
        private LinkLabel linkClearMessage;
        private Panel panelExamInfo;
        private ToolStripMenuItem menuScanningSetting;
        /// <summary>
        /// panelMiddle is the only control field declared public, so code outside this class can
        /// reach it directly.
        /// </summary>
        public Panel panelMiddle;
        private Panel panelScanningIcon;
        private Panel panelUserIcon;
        private Panel panelUserInfo;
        private Panel panelBlank3;
        private Panel panelMin;
        private Panel panelBlank2;
        private Panel panelMax;
        private Panel panelBlank1;
        private Panel panelClose;
        private Panel panelSettingIcon;
        private Panel panelIcon;
        private Panel panelTitle;
        private Panel panelVerticalLine2;
        private Panel panelSetting;
        private Panel panelPrescanning;
        private Panel panelScanning;
        private Panel panelVerticalLine1;
        private Panel panelConverting;
        private Label labelUserInfo;
        private Panel panelVerticalLine3;
        private Label labelTitle;
        private Panel panelScanningSingle;
        private Label labelKmInfo;
        private Label labelExamInfo;
        private Button btnSwitchKM;
        private Panel panelVerticalLine4;
        private Panel panelExceptionState;
        private Panel panelFresh;
        private Panel panelException;
        private Label labelException;
        private Label labelFresh;
        private ContextMenuStrip uploadMenuStrip;
        private ToolStripMenuItem menuUploadLocal;
        private ToolStripMenuItem menuUploadBackup;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region "构造函数及全局变量"

        /// <summary>
        /// Twain is created before anything else, because PreFilterMessage dereferences it as soon
        /// as the filter is registered in Form1_Load. The Syvivia folder is created here because
        /// Form1_Load writes teltetra.txt into it and the settings readers look there.
        /// </summary>
        public Form1()
        {
            twain = new Twain();
            InitializeComponent();

            Screen s = Screen.FromControl(this);
            // MaximizedBounds takes the working-area size at the origin, so a maximized window
            // fills the working area rather than the whole screen. It is recomputed before every
            // maximize because the window may have moved to another screen.
            this.MaximizedBounds = new Rectangle(Point.Empty, s.WorkingArea.Size);

            // SpecialFolder.Personal resolves to the current user's documents folder.
            syviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
            if (!Directory.Exists(syviviaPath))
            {
                Directory.CreateDirectory(syviviaPath);
            }
        }

        private int logmax = 10;
        private int logidx = 0;
        private List<string> loglines = new List<string>();

        //运行期执行的文件夹
        private string imageFolder = @"C:\jaldedorOMR\";
        /// <summary>
        /// These folder paths stay empty here and are filled later during SetDataFolder.
        /// Directory.Exists returns false for an empty path, so CheckOtherUserScannedImages returns
        /// false if it runs before they are set.
        /// </summary>
        private string twainFolder = string.Empty;
        private string errorFolder = string.Empty;
        private string logFolder = string.Empty;
        private string backupFolder = string.Empty;
        private string examImageFolder = string.Empty;

        /// <summary>
        /// The ticket is passed to every Utils.SendRequest call and to the log upload, so it must
        /// be loaded before any server call.
        /// </summary>
        private string ticket = String.Empty;
        private string ip = String.Empty;
        /// <summary>
        /// The bucket keeps this value at run time, while host and ossserver are overwritten from
        /// the form parameters in Form1_Load.
        /// </summary>
        private string bucket = "7netomr";
        private string ossserver = "https://oss.scanning.example";
        private string host = "https://ks.scanning.example";
        private string tenantID = string.Empty;
        private string examplanGuid = String.Empty;
        private string examplanName = String.Empty;
        private string gradeName = String.Empty;
        private string km = String.Empty;
        private string userCode = String.Empty;
        private string userName = String.Empty;
        private string fileTag = String.Empty;
        /// <summary>
        /// Where the code needs the current time, it adds secondsElapsed to serverTime, so the pair
        /// gives a clock aligned to the server's time. File ages and new file names are computed
        /// from it.
        /// </summary>
        private DateTime serverTime = DateTime.Now;
        private long secondsElapsed = 0;

        //扫描面，1单面，2双面
        private int side = 2;
        //分辨率，0最优，75，150，300，600
        private int dpi = 150;
        //色彩选项，0 = 灰阶，1 = 彩色，其他 = 黑白
        private int color = 0;

        //亮度,值-1000到 1000
        private int brightness = 0;
        //对比度,值-1000到 1000
        private int contrast = 1000;
        //减少双张报警敏感度
        private bool doubleFeedDetection = true;
        //自动执行
        private bool autoExecute = true;
        //显示自动审相标识
        private bool showAutoLabel = true;

        //卡纸数，0为停止扫描，1为扫描一张自动停止扫描，以后每次扫描多张卡纸后扫描停止
        private int papercount = 1;
        //是否纠偏
        private int deskew = 1;
        //是否需要去线
        private int scratch = 0;
        //是否需要识别角标
        private int corner = 63;
        //是否需要识别边框
        private int removeBlackFrame = 1;
        //裁边方向
        private int detectA4Direction = 3;

        //扫描仪接口
        private Twain twain = null;
        //是否取消线程
        private bool cancelThreadWork = false;
        //生成JPW及识别二维码线程
        private Thread createImageThread = null;
        //合并图像及封包线程
        private Thread mergeImageThread = null;
        //当前上传线程
        private Thread uploadImageThread = null;

        //当前查看大图对序号
        private int index1 = -1;
        //当前查看小图的序号
        private int index2 = -1;

        //是否需要上传 
        private bool isUploading = true;

        //本地扫描图像总数
        private int totalImageCount = 0;

        //CPU信息
        private string cpu = string.Empty;
        //操作系统
        private string os = string.Empty;
        //网卡地址
        private string mac = string.Empty;
        //安装内存，GB
        private int gb = -1;
        //设置分辨率
        private int screendpi = 0;
        //计算机名称
        private string computername = string.Empty;
        //扫描仪序列号
        private string scannerSN = string.Empty;
        private string scannerName = string.Empty;

        //日志文件管理
        private LogFile logFile = null;
        //备份文件管理
        private BackupManager backupManager = null;
        //上传文件管理
        private UploadManager uploadManager = null;
        //云端已上传文件
        private List<string> uploadFilePreffixes = new List<string>();

        //syvivia目录
        private string syviviaPath = string.Empty;
        //封包服务状态
        private FileStatus fileStatus = new FileStatus();

        /// <summary>
        /// Initialised to a new object so it is never null. Form1_Load reads FormData from it, so
        /// the host must fill it before the form loads.
        /// </summary>
        public AppletInfo AppletInfo { get; set; } = new AppletInfo();

        //是否需要连接MQ
        private bool needSendToMQ = false;

        #endregion

        #region "窗口初始化与释放"

        private void panelClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Toggles between Normal and Maximized and recomputes the bounds for the current screen
        /// before maximizing. The button icon and tooltip are then refreshed to match the new
        /// state.
        /// </summary>
        private void panelMax_Click(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                Screen s = Screen.FromControl(this);
                this.MaximizedBounds = new Rectangle(Point.Empty, s.WorkingArea.Size);
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.RenderMaximunButton();
        }

        private void panelMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Shared hover handler for several panels. It assumes the sender is a Panel and lightens
        /// its background; panel_MouseLeave restores the base blue.
        /// </summary>
        private void panel_MouseEnter(object sender, EventArgs e)
        {
            Panel panel = sender as Panel;
            panel.BackColor = Color.FromArgb(75, 195, 255);
        }

        private void panel_MouseLeave(object sender, EventArgs e)
        {
            Panel panel = sender as Panel;
            panel.BackColor = Color.FromArgb(0, 168, 252);
        }

        /// <summary>
        /// One click starts a window drag and a double click toggles maximize. Other click counts
        /// do nothing, and a minimized window is left unchanged. The button is re-rendered in every
        /// case.
        /// </summary>
        private void panelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            int clicks = e.Clicks;
            switch (clicks)
            {
                case 1:
                    // Releasing the mouse capture first lets the system take over the mouse for
                    // the move loop.
                    WinAPI.ReleaseCapture();
                    // Sends WM_SYSCOMMAND (0x0112) with 0xF012, which the system treats as a move
                    // started from the caption, so the window follows the mouse until the button
                    // is released.
                    WinAPI.SendMessage(this.Handle, 0x0112, (IntPtr)0xF012, IntPtr.Zero);
                    break;
                case 2:
                    if (this.WindowState == FormWindowState.Maximized)
                    {
                        this.WindowState = FormWindowState.Normal;
                    }
                    else if (this.WindowState == FormWindowState.Normal)
                    {
                        Screen s = Screen.FromControl(this);
                        this.MaximizedBounds = new Rectangle(Point.Empty, s.WorkingArea.Size);
                        this.WindowState = FormWindowState.Maximized;
                    }
                    break;
            }
            this.RenderMaximunButton();
        }

        /// <summary>
        /// Draws a 1-pixel separator, centred horizontally, covering 85% of the panel height and
        /// centred vertically. For a 40-pixel panel: VerticalHeight = 34, y = 3, so the line runs
        /// from 3 to 37.
        /// </summary>
        private void panelVerticlLine_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            Color color = Color.FromArgb(75, 195, 255);

            int x = panel.Width / 2;
            int VerticalHeight = (int)Math.Round(panel.Height * 0.85);
            int y = (panel.Height - VerticalHeight) / 2;

            e.Graphics.DrawLine(new Pen(color, 1), x, y, x, y + VerticalHeight);
        }

        private void panelExamInfo_SizeChanged(object sender, EventArgs e)
        {
            // Forces a full repaint at the new size, so content that depends on the panel's size
            // is redrawn instead of leaving stale pixels.
            this.panelExamInfo.Refresh();
        }

        /// <summary>
        /// Keeps the maximize button consistent with WindowState: when maximized it shows the
        /// restore icon with a restore tooltip, otherwise the maximize icon.
        /// </summary>
        private void RenderMaximunButton()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.panelMax.BackgroundImage = Resources.syvivia_restore;
                this.toolTip.SetToolTip(this.panelMax, "还原");
            }
            else
            {
                this.panelMax.BackgroundImage = Resources.syvivia_maximize;
                this.toolTip.SetToolTip(this.panelMax, "最大化");
            }
        }

        /// <summary>
        /// Returning true removes the message from normal dispatch, so twain.ProcessMessage alone
        /// decides whether the form's controls ever see it.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            return twain.ProcessMessage(ref m);
        }



        /// <summary>
        /// Runs in a fixed order: reset the flag file, check for a single instance, read
        /// parameters, fix up URLs and the clock, load settings, set folders, query the
        /// message-queue flag, register the filter, start the managers, and fill in the labels. The
        /// check for other users' images runs last.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //取消工作线程
            string stopfile = Path.Combine(syviviaPath, "teltetra.txt");
            // Resets the flag file to 0 on every start, before anything else can read it.
            File.WriteAllText(stopfile, "0");

            this.RenderMaximunButton();

            Process[] processes = Processes.GetProcessesByName("telteTra"); //Mono 下由启动器启动的 telteTra 进程名为 mono-sgen
            // The count includes this process, so more than one means another copy is already
            // running; this copy then closes without reading any parameters.
            if (processes.Length > 1)
            {
                MessageBox.Show("系统检测到有扫描程序telteTra.exe已经在运行，请关闭这个程序！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }

            // Required keys are read directly. For several settings either a lower-case or a
            // capitalised key is accepted, and the lower-case key wins when both are present.
            JsonData param = AppletInfo.FormData;
            this.tenantID = param["RU"].ToString();
            this.examplanGuid = param["ExamplanGuid"].ToString();
            this.examplanName = param["ExamplanName"].ToString();
            this.userCode = param["UserCode"].ToString();
            this.userName = param["UserName"].ToString();
            this.km = param["KM"].ToString();

            // For km "M1" and userCode "000123" the tag is "sn_M1_000123", the same prefix pattern
            // that image files use.
            this.fileTag = string.Format("sn_{0}_{1}", km, userCode);
            // The value 单面 maps to 1 (single-sided); any other text maps to 2.
            this.side = param.inst_object.ContainsKey("page") ? (param["page"].ToString().Equals("单面") ? 1 : 2) : (param["Page"].ToString().Equals("单面") ? 1 : 2);
            this.dpi = param.inst_object.ContainsKey("dpi") ? Convert.ToInt32(param["dpi"].ToString()) : Convert.ToInt32(param["DPI"].ToString());
            this.color = param.inst_object.ContainsKey("color") ? Convert.ToInt32(param["color"].ToString()) : Convert.ToInt32(param["Color"].ToString());
            this.papercount = param.inst_object.ContainsKey("papercount") ? Convert.ToInt32(param["papercount"].ToString()) : Convert.ToInt32(param["PaperCount"].ToString());
            this.ticket = param.inst_object.ContainsKey("ticket") ? param["ticket"].ToString() : param["Ticket"].ToString();
            this.gradeName = param.inst_object.ContainsKey("gradeName") ? param["gradeName"].ToString() : param["GradeName"].ToString();

            this.ip = param["IP"].ToString().Trim();
            this.host = param["Host"].ToString().Trim('/');
            if (!this.host.StartsWith("https://") && !this.host.StartsWith("http://")) this.host = "https://" + this.host;
            this.ossserver = param.inst_object.ContainsKey("ossserver") ? param["ossserver"].ToString().Trim('/') : param["OssServer"].ToString().Trim('/');
            if (!this.ossserver.StartsWith("https://") && !this.ossserver.StartsWith("http://")) this.ossserver = "https://" + this.ossserver;

            //本地时间
            DateTime serverDt = DateTime.Now;

            //服务器时间
            if (param.inst_object.ContainsKey("ServerTime"))
            {
                // An unparseable ServerTime falls back to the local time taken just above, so
                // serverTime is always set.
                bool parsed = DateTime.TryParse(param["ServerTime"].ToString(), out this.serverTime);
                if (!parsed)
                    this.serverTime = serverDt;
            }
            else
            {
                this.serverTime = serverDt;
            }
            this.timer.Enabled = true; 

            // A dpi of 0 is replaced by 150 and written back to the server, so both sides hold a
            // concrete resolution.
            if (this.dpi == 0)
            {
                this.dpi = 150;
                this.SyncScannerSettingToServer(this.examplanGuid, this.km, this.dpi, this.side, this.color, this.papercount);
            }

            // When the key is absent this resolves to false, overriding the field's initial true.
            showAutoLabel = param.inst_object.ContainsKey("ShowAutoLabel") ? Convert.ToBoolean(param["ShowAutoLabel"].ToString()) : false;


            // Scanner settings load first. Imaging settings come next and need side already set,
            // because side selects setting1.txt or setting2.txt. Folders are resolved last.
            this.InitScannerSetting();
            this.InitImagingSetting();
            this.SetDataFolder();

            //检查是否需要上送MQ
            string posturl = $"{this.host}/api/Common/IsMQScanInfo?ru={this.tenantID}&examguid={this.examplanGuid}&km={this.km}";
            // needSendToMQ becomes true only when the server answers status 200 and data.autojob
            // is true. The same flag controls whether the exception counters and their separator
            // are shown.
            string logapi = Utils.SendRequest(posturl, this.ticket, JsonData.Empty, "get");
            JsonData json = JsonMapper.ToObject(logapi);
            if (json["status"].ToString() == "200")
                this.needSendToMQ = Convert.ToBoolean(json["data"]["autojob"].ToString());
            panelExceptionState.Visible = needSendToMQ;
            panelVerticalLine4.Visible = needSendToMQ;

            if (needSendToMQ)
            {
                this.SendMQ("Form1_Load");
                //捕获异常状态
                this.DetectException("Form1_Load");
            }

            // A single log line records every effective setting, the server and local times, and
            // the window handle, so a log can be matched to one run.
            logger.Info($"\t窗口启动@This:{ this.Handle.ToString("x8")}@进程数:{processes.Length}@程序信息@ru:{this.tenantID},exam:{this.examplanGuid},km:{this.km},user:{this.userCode},side:{this.side},dpi:{this.dpi},color:{this.color},pc:{this.papercount},deskew:{this.deskew},remove:{this.removeBlackFrame},corner:{this.corner},scratch:{this.scratch},direction:{this.detectA4Direction},bright:{this.brightness},contrast:{this.contrast},doubleFeedDetection:{this.doubleFeedDetection},autoExcute:{this.autoExecute},needSendToMQ:{this.needSendToMQ},serverTime:{this.serverTime.ToString("yyyy-MM-dd HH:mm:ss")},localTime:{serverDt.ToString("yyyy-MM-dd HH:mm:ss")},host:{this.host.Replace("https://", "")},version:{SystemInfo.GetAppVersion()}");

            // From this point every queued application message passes through PreFilterMessage.
            Application.AddMessageFilter(this);      //添加过滤消息列表
            this.ClearOldUselessFiles();

            // The backup manager is stamped with the local start time formatted as yyyyMMddHHmmss
            // and starts immediately.
            this.backupManager = new BackupManager(backupFolder, examplanGuid, serverDt.ToString("yyyyMMddHHmmss"), 1024L);
            this.backupManager.Start();
            // The upload manager is identified by the window handle as eight hex digits, the same
            // value written to the startup log line.
            this.uploadManager = new UploadManager(this.Handle.ToString("x8"), this.host, this.ticket, this.bucket, this.tenantID, this.examplanGuid, this.dpi, this.side);

            //开启时，重新初始化所有参数
            this.Initialize();

            // PostMessage only queues 0x7010, so it is handled after Form1_Load returns and the
            // message loop resumes.
            WinAPI.PostMessage(this.Handle, 0x7010, IntPtr.Zero, IntPtr.Zero);

            this.btnViewAllImages_Click();

            //日志文件管理
            this.logFile = new LogFile(this.logFolder);
            // Expired log files are removed before the periodic upload starts, so they are never
            // uploaded.
            this.logFile.ClearExpiredLogFiles();

            // Logs go to bucket/scanninginfo2021/ks/log/<server date>/<tenant>_<exam>_<km>_<user>,
            // grouping each day's uploads by tenant, exam, subject and user.
            string ossfolder = string.Format("{0}/scanninginfo2021/ks/log/{1}/{2}_{3}_{4}_{5}", this.bucket, this.serverTime.ToString("yyyy-MM-dd"), this.tenantID, this.examplanGuid, this.km, this.userCode);
            logFile.StartTimingUpload(this.ossserver, this.ticket, ossfolder, "*.txt");

            labelKmInfo.Text = this.km;
            labelExamInfo.Text = $"{this.examplanName}-【{this.gradeName}】";
            labelUserInfo.Text = $"{this.userName}（{this.userCode}）";
            // Places the switch button 10 pixels to the right of the subject label, centred on it
            // vertically. A 30-pixel label and a 24-pixel button give a vertical offset of 3.
            btnSwitchKM.Location = new Point(labelKmInfo.Location.X + labelKmInfo.Width + 10, labelKmInfo.Location.Y + (this.labelKmInfo.Height - btnSwitchKM.Height) / 2);

            // For side 2, color 0 and dpi 150 the text is "双面灰度扫描 150DPI". A color other than 0 or
            // 1 shows 黑白.
            labelScanningSetting.Text = this.dpi == 0 ? labelScanningSetting.Text :
                $"{(side == 1 ? "单面" : "双面")}{(color == 1 ? "彩色" : (color == 0 ? "灰度" : "黑白"))}扫描 {dpi}DPI";

            this.CheckOtherUserScannedImages(1);
        }

        /// <summary>
        /// 检查别人扫描图像
        /// </summary>
        /// <param name="method">1，启动扫描，2，启动本地上传，3，窗口关闭，4，切换科目</param>
        /// <returns></returns>
        private bool CheckOtherUserScannedImages(int method)
        {
            if (!Directory.Exists(this.examImageFolder))
                return false;

            try
            {
                //科目文件夹内的非本人照片
                var files = Directory.GetFiles(examImageFolder, $"sn_{this.km}_*.jpg", SearchOption.TopDirectoryOnly).ToList();
                // Ordinal sorting gives the same order on every platform, and the page numbers
                // assigned on rename follow this order.
                files.Sort(StringComparer.Ordinal); //Windows 按名称返回，Linux 不排序：按扫描顺序编号
                // Drops every path in which userCode appears anywhere as a substring, leaving only
                // other accounts' files.
                files = files.FindAll(file => file.IndexOf(this.userCode) < 0);
                if (files.Count == 0)
                    return false;

                List<string> renames = new List<string>();
                List<string> datetimes = new List<string>();
                foreach (string file in files)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    // Names are expected as sn_km_user_timestamp_...; items[3] is the timestamp.
                    // Names with too few parts, or a timestamp shorter than eight characters, are
                    // deleted.
                    string[] items = fileInfo.Name.Split('_');
                    if (items.Length <= 3)
                    {
                        File.Delete(file);
                        continue;
                    }
                    if (items[3].Length < 8)
                    {
                        File.Delete(file);
                        continue;
                    }
                    // Rearranges the first eight characters, yyyyMMdd, into yyyy-MM-dd so that
                    // DateTime.TryParse can read the date; files with an invalid date are deleted.
                    string dtstring = items[3].Substring(0, 8);
                    string no1 = dtstring.Substring(0, 4);
                    string no2 = dtstring.Substring(4, 2);
                    string no3 = dtstring.Substring(6, 2);
                    bool parsed = DateTime.TryParse($"{no1}-{no2}-{no3}", out DateTime dt);
                    if (!parsed)
                    {
                        File.Delete(file);
                        continue;
                    }
                    //计算扫描时间与系统时间之差
                    if (Math.Abs((this.serverTime.AddSeconds(this.secondsElapsed) - dt).TotalDays) > 30)
                    {
                        File.Delete(file);
                        continue;
                    }
                    renames.Add(file);
                    // Each distinct scan date is collected once.
                    if (!datetimes.Contains(dtstring))
                    {
                        datetimes.Add(dtstring);
                    }
                }
                if (renames.Count == 0)
                    return false;

                string datetime = string.Join(",", datetimes.ToArray());
                string text = string.Empty;
                switch (method)
                {
                    case 1:
                        text = "启动扫描";
                        break;
                    case 2:
                        text = "启动本地上传";
                        break;
                    case 3:
                        text = "窗口关闭";
                        break;
                    case 4:
                        text = "切换科目";
                        break;
                }

                string info = $"程序检测到 非本人帐号 在本地电脑的扫描图像共 {renames.Count} 个，在{text}之前，是否先上传这些图像？【是】上传这些图像，【否】删除这些图像，【取消】不做任何操作";
                DialogResult dr = MessageBox.Show(info, "Syvivia", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Cancel)
                {
                    return false;
                }
                // Every file is moved to sn_{km}_{userCode}_{now}_R{old user}P{page}.jpg, with
                // page padded to four digits. The first file from user 000000 ends in
                // _R000000P0001.jpg. If a move throws, the catch returns false and files already
                // moved keep their new names.
                if (dr == DialogResult.Yes)
                {
                    //执行改名操作
                    int page = 1;
                    DateTime dt = this.serverTime.AddSeconds(this.secondsElapsed);
                    string newDatetime = dt.ToString("yyyyMMddHHmmss");
                    foreach (string rename in renames)
                    {
                        FileInfo fileInfo = new FileInfo(rename);
                        string d1 = fileInfo.Name.Split('_')[2];
                        //文件名样结：sn_jaldedorOMR学业自评_000000_20200507143434_V4P05.jpg
                        string filename = $"sn_{km}_{userCode}_{newDatetime}_R{d1}P{page:0000}.jpg";
                        string destname = Path.Combine(fileInfo.DirectoryName, filename);
                        File.Move(rename, destname);
                        page++;
                    }
                    return true;
                }
                // Deletion needs a second confirmation, and Cancel there leaves every file in
                // place. Even after deleting, the method returns false.
                if (dr == DialogResult.No)
                {
                    DialogResult dr2 = MessageBox.Show($"确定删除所有这些非本人帐号图像吗？", "Syvivia", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dr2 == DialogResult.Cancel)
                    {
                        return false;
                    }
                    //执行删除操作
                    foreach (string rename in renames)
                    {
                        File.Delete(rename);
                    }
                }

            }
            catch { }
            return false;
        }

        #endregion

        #region "SendMQ"

        /// <summary>
        /// Posts the tenant, exam and subject to the message-queue endpoint. Only a non-200 reply
        /// is logged, with its status, its message and the caller name passed in method.
        /// </summary>
        private void SendMQ(string method)
        {
            string posturl = $"{this.host}/api/Common/MQScanInfo";
            SendToMQ sendMQ = new SendToMQ()
            {
                ru = this.tenantID,
                examguid = this.examplanGuid,
                km = this.km
            };
            string logapi = Utils.SendRequest(posturl, this.ticket, JsonMapper.ConvertToJsonData<SendToMQ>(sendMQ), "post");
            JsonData apiRes = JsonMapper.ToObject(logapi);
            if (apiRes["status"].ToString() != "200")
            {
                JsonData errInfo = new JsonData();
                errInfo["status"] = apiRes["status"].ToString();
                errInfo["message"] = apiRes["message"].ToString();
                errInfo["method"] = method;
                logger.Error(errInfo.ToJson());
            }
        }

        #endregion

        #region "异步调用自动化执行作业"
        /// <summary>
        /// Fires the auto-job request on a background task and returns at once. Any exception is
        /// swallowed and the task always reports true, so the caller never learns the outcome.
        /// </summary>
        private void AutoExec(string method)
        {
            AsyncTask.InvokeAsync(() =>
            {
                try
                {
                    string posturl = $"{this.host}/api/Examinee/ScanAutoJob";
                    JsonData form = new JsonData()
                    {
                        ["examguid"] = this.examplanGuid,
                        ["km"] = this.km
                    };
                    Utils.SendRequest(posturl, this.ticket, form, "post");
                }
                catch { }
                return true;
            }, null, null);
        }


        #endregion

        #region "捕获异常状态"
        /// <summary>
        /// Asks the server for scan counts for this exam and subject. paperCount is shown as 未识别
        /// and errPaperCount as 异常数; any non-200 reply shows "-" for both.
        /// </summary>
        private void DetectException(string method)
        {

            //检查封包数
            string posturl = $"{this.host}/api/PaperScan/GetScanInfo";
            JsonData form = new JsonData()
            {
                ["examguid"] = this.examplanGuid,
                ["km"] = this.km
            };
            string logapi = Utils.SendRequest(posturl, this.ticket, form, "post");

            JsonData json = JsonMapper.ToObject(logapi);
            if (json["status"].ToString() == "200")
            {
                int paperCount = int.Parse(json["data"]["paperCount"].ToString());
                int errPaperCount = int.Parse(json["data"]["errPaperCount"].ToString());
                labelFresh.Text = $"未识别：{paperCount}";
                this.labelException.Text = $"异常数：{errPaperCount}";
            }
            else
            {
                labelFresh.Text = "未识别：-";
                this.labelException.Text = "异常数：-";
            }
        }

        #endregion

        #region "初始化与释放"
        private void InitImagingSetting()
        {
            // Single-sided and double-sided scanning keep separate imaging files, so switching
            // sides never reuses the other mode's values.
            string file = (side == 1 ? Path.Combine(syviviaPath, "setting1.txt")
                                   : Path.Combine(syviviaPath, "setting2.txt"));

            if (File.Exists(file))
            {
                //记录定位方法
                int old0_detectA4Direction = this.detectA4Direction;
                int old1_deskew = this.deskew;
                int old2_scratch = this.scratch;
                int old3_corner = this.corner;
                int old4_removeBlackFrame = this.removeBlackFrame;

                try
                {
                    string content = File.ReadAllText(file);
                    JsonData param = JsonMapper.ToObject(content);
                    // Keys a, b, c, d and r map in order to direction, deskew, scratch, corner and
                    // frame removal. A missing or non-numeric key throws into the catch.
                    this.detectA4Direction = Convert.ToInt32(param["a"].ToString());
                    this.deskew = Convert.ToInt32(param["b"].ToString());
                    this.scratch = Convert.ToInt32(param["c"].ToString());
                    this.corner = Convert.ToInt32(param["d"].ToString());
                    this.removeBlackFrame = Convert.ToInt32(param["r"].ToString());
                }
                catch
                {
                    this.detectA4Direction = old0_detectA4Direction;
                    this.deskew = old1_deskew;
                    this.scratch = old2_scratch;
                    this.corner = old3_corner;
                    this.removeBlackFrame = old4_removeBlackFrame;
                    // The unreadable file is deleted, so the next start runs with the defaults
                    // instead of failing again.
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Reads scanner.setting as UTF-8 JSON and clamps brightness and contrast to the range
        /// -1000 to 1000. For example, 1500 becomes 1000 and -2000 becomes -1000.
        /// </summary>
        private void InitScannerSetting()
        {
            try
            {
                string file = Path.Combine(syviviaPath, "scanner.setting");
                if (!File.Exists(file))
                {
                    return;
                }

                JsonData setting = JsonMapper.ToObject(File.ReadAllText(file, Encoding.UTF8));
                this.brightness = Convert.ToInt32(setting["brightness"].ToString());
                this.contrast = Convert.ToInt32(setting["contrast"].ToString());
                // A missing doubleFeedDetection key means true, while a missing autoExecute key
                // keeps the current value.
                doubleFeedDetection = setting.inst_object.ContainsKey("doubleFeedDetection") ? Convert.ToBoolean(setting["doubleFeedDetection"].ToString()) : true;
                autoExecute = setting.inst_object.ContainsKey("autoExecute") ? Convert.ToBoolean(setting["autoExecute"].ToString()) : this.autoExecute;

                if (brightness < -1000)
                {
                    brightness = -1000;
                }
                if (contrast < -1000)
                {
                    contrast = -1000;
                }
                if (brightness > 1000)
                {
                    brightness = 1000;
                }
                if (contrast > 1000)
                {
                    contrast = 1000;
                }
            }
            catch
            {
                // On any failure, brightness, contrast and doubleFeedDetection return to their
                // defaults; autoExecute keeps whatever value it had.
                brightness = 0;
                contrast = 1000;
                doubleFeedDetection = true;
            }
        }

        //设置数据文件夹
        private void SetDataFolder()
        {
            string root = @"HKEY_CURRENT_USER\Software\Syvivia\AppletRunning";
            string key = @"Folder";
            // Registry.GetValue returns null when the key is absent and string.Empty when only the
            // value is missing. Both cases keep the default image folder.
            string folder = Registry.GetValue(root, key, string.Empty) as string;
            // The stored value is Base64 of the UTF-8 path, so it is decoded before use.
            string text = (folder == null ? string.Empty : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(folder))); //获取注册表中对应键的值
            if (text.Length > 0)
            {
                this.imageFolder = text;
            }

            //检查盘符合法性
            // 按路径根在本机磁盘中查找：Mono 的 new DriveInfo 对不存在的盘符（如 Linux 上的 C:）抛出异常
            DriveInfo drive = DriveInfo.GetDrives().FirstOrDefault(d => d.Name.Equals(Path.GetPathRoot(this.imageFolder), StringComparison.OrdinalIgnoreCase));
            // Only the first character of the path is used, and only to name the drive in the
            // messages.
            string drive2 = this.imageFolder.Substring(0, 1).ToUpper();
            if (drive == null || !Directory.Exists(drive.Name))
            {
                MessageBox.Show($"您的电脑无{drive2}盘，请鼠标右键点击右下角“阅卷小程序监控”图标，在“高级设置”菜单中设置图像文件夹！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }

            //确保磁盘空间大于500M
            long freespace = SystemInfo.GetDiskFreeSpace(drive.Name);
            // Closes the form when SystemInfo.GetDiskFreeSpace returns less than 500 for the
            // chosen drive.
            if (freespace < 500)
            {
                MessageBox.Show($"{drive2}盘空间不足，请清理磁盘空间，确保{drive2}盘有500M以上的剩余空间！", "Syvivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }

            // Runs only after the drive exists and the space check has passed.
            ResetDataFolder();

            //重新设定日志文件地址
            string logFolder1 = @"C:\jaldedorOMR\log";
            // When logFolder differs from the default path (ignoring case), every appender is
            // pointed at logFolder and re-activated so the new path takes effect.
            if (!this.logFolder.Equals(logFolder1, StringComparison.CurrentCultureIgnoreCase))
            {
                ILoggerRepository loggerRepository = LogManager.GetRepository();
                log4net.Appender.IAppender[] appenders = loggerRepository.GetAppenders();
                foreach (IAppender appender in appenders)
                {
                    RollingFileAppender rfa = appender as RollingFileAppender;
                    rfa.File = this.logFolder + "\\";
                    rfa.ActivateOptions();
                }

                //删除目录
                string[] files = Directory.Exists(logFolder1) ? Directory.GetFiles(logFolder1) : new string[0]; //Linux 上没有 C 盘的默认目录
                // The files are removed first because Directory.Delete without recursion needs an
                // empty folder.
                foreach (string file in files)
                {
                    File.Delete(file);
                }
                if (Directory.Exists(logFolder1)) Directory.Delete(logFolder1);
            }
        }


        #endregion

    }
}
