namespace telteTra
{
    partial class Form1
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法：控件由 Form1.cs 声明，这里创建、布置并挂接事件。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelOperation = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelSurroundLeft = new System.Windows.Forms.Panel();
            this.panelSurroundRight = new System.Windows.Forms.Panel();
            this.panelSurroundBottom = new System.Windows.Forms.Panel();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelIcon = new System.Windows.Forms.Panel();
            this.panelUserInfo = new System.Windows.Forms.Panel();
            this.labelUserInfo = new System.Windows.Forms.Label();
            this.panelUserIcon = new System.Windows.Forms.Panel();
            this.panelSettingIcon = new System.Windows.Forms.Panel();
            this.panelBlank3 = new System.Windows.Forms.Panel();
            this.panelMin = new System.Windows.Forms.Panel();
            this.panelBlank2 = new System.Windows.Forms.Panel();
            this.panelMax = new System.Windows.Forms.Panel();
            this.panelBlank1 = new System.Windows.Forms.Panel();
            this.panelClose = new System.Windows.Forms.Panel();
            this.panelExamInfo = new System.Windows.Forms.Panel();
            this.panelScanningIcon = new System.Windows.Forms.Panel();
            this.labelExamInfo = new System.Windows.Forms.Label();
            this.labelKmInfo = new System.Windows.Forms.Label();
            this.btnSwitchKM = new System.Windows.Forms.Button();
            this.labelScanningSetting = new System.Windows.Forms.Label();
            this.panelBlankLeft = new System.Windows.Forms.Panel();
            this.panelSetting = new System.Windows.Forms.Panel();
            this.panelVerticalLine1 = new System.Windows.Forms.Panel();
            this.panelPrescanning = new System.Windows.Forms.Panel();
            this.panelScanning = new System.Windows.Forms.Panel();
            this.panelScanningSingle = new System.Windows.Forms.Panel();
            this.panelVerticalLine2 = new System.Windows.Forms.Panel();
            this.panelConverting = new System.Windows.Forms.Panel();
            this.panelVerticalLine3 = new System.Windows.Forms.Panel();
            this.panelBlankRight = new System.Windows.Forms.Panel();
            this.panelExceptionState = new System.Windows.Forms.Panel();
            this.panelVerticalLine4 = new System.Windows.Forms.Panel();
            this.panelFresh = new System.Windows.Forms.Panel();
            this.labelFresh = new System.Windows.Forms.Label();
            this.panelException = new System.Windows.Forms.Panel();
            this.labelException = new System.Windows.Forms.Label();
            this.labelTip = new System.Windows.Forms.Label();
            this.labelMachineName = new System.Windows.Forms.Label();
            this.panelScanningProcess = new System.Windows.Forms.Panel();
            this.labelScanned = new System.Windows.Forms.Label();
            this.labelNumScanned = new System.Windows.Forms.Label();
            this.labelUploading = new System.Windows.Forms.Label();
            this.labelNumUploading = new System.Windows.Forms.Label();
            this.btnViewUploadMessages = new System.Windows.Forms.Button();
            this.btnViewErrorImages = new System.Windows.Forms.Button();
            this.btnViewAllImages = new System.Windows.Forms.Button();
            this.panelViewAllImages = new System.Windows.Forms.Panel();
            this.panelViewAllTop = new System.Windows.Forms.Panel();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.panelPictureBox2Left = new System.Windows.Forms.Panel();
            this.panelPictureBox2Right = new System.Windows.Forms.Panel();
            this.btnPictureBox2First = new System.Windows.Forms.Button();
            this.btnPictureBox2Previous = new System.Windows.Forms.Button();
            this.btnPictureBox2Next = new System.Windows.Forms.Button();
            this.btnPictureBox2Last = new System.Windows.Forms.Button();
            this.panelViewAllBottom = new System.Windows.Forms.Panel();
            this.labelPictureBox2 = new System.Windows.Forms.Label();
            this.panelViewAllOperation = new System.Windows.Forms.Panel();
            this.linkDeleteCurrentImage = new System.Windows.Forms.LinkLabel();
            this.linkDeleteAllImages = new System.Windows.Forms.LinkLabel();
            this.panelViewErrorImages = new System.Windows.Forms.Panel();
            this.panelViewErrorTop = new System.Windows.Forms.Panel();
            this.pictureBoxErrorImage = new System.Windows.Forms.PictureBox();
            this.panelPictureBox1Left = new System.Windows.Forms.Panel();
            this.panelPictureBox1Right = new System.Windows.Forms.Panel();
            this.btnPictureBox1First = new System.Windows.Forms.Button();
            this.btnPictureBox1Previous = new System.Windows.Forms.Button();
            this.btnPictureBox1Next = new System.Windows.Forms.Button();
            this.btnPictureBox1Last = new System.Windows.Forms.Button();
            this.panelViewErrorBottom = new System.Windows.Forms.Panel();
            this.labelPictureBox1 = new System.Windows.Forms.Label();
            this.panelViewErrorOperation = new System.Windows.Forms.Panel();
            this.linkDeleteCurrentErrorImage = new System.Windows.Forms.LinkLabel();
            this.linkDeleteAllErrorImages = new System.Windows.Forms.LinkLabel();
            this.linkSaveCurrentErrorImage = new System.Windows.Forms.LinkLabel();
            this.linkSaveAllErrorImages = new System.Windows.Forms.LinkLabel();
            this.panelViewMessages = new System.Windows.Forms.Panel();
            this.panelViewMessagesTop = new System.Windows.Forms.Panel();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.panelViewMessagesBottom = new System.Windows.Forms.Panel();
            this.linkClearMessage = new System.Windows.Forms.LinkLabel();
            this.panelStartUpload = new System.Windows.Forms.Panel();
            this.linkStartUpload = new System.Windows.Forms.LinkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.setupMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuScannerSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuScanningSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImageSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuUploadLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUploadBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // panelMiddle
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddle.BackColor = System.Drawing.Color.White;
            this.panelMiddle.Name = "panelMiddle";
            this.Controls.Add(this.panelMiddle);
            // panelBottom
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Height = 36;
            this.panelBottom.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.panelBottom.Name = "panelBottom";
            this.Controls.Add(this.panelBottom);
            // panelOperation
            this.panelOperation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOperation.Height = 72;
            this.panelOperation.BackColor = System.Drawing.Color.FromArgb(0, 168, 252);
            this.panelOperation.Name = "panelOperation";
            this.Controls.Add(this.panelOperation);
            // panelTop
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Height = 40;
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(0, 168, 252);
            this.panelTop.Name = "panelTop";
            this.Controls.Add(this.panelTop);
            // panelSurroundLeft
            this.panelSurroundLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSurroundLeft.Width = 1;
            this.panelSurroundLeft.BackColor = System.Drawing.Color.FromArgb(0, 168, 252);
            this.panelSurroundLeft.Name = "panelSurroundLeft";
            this.Controls.Add(this.panelSurroundLeft);
            // panelSurroundRight
            this.panelSurroundRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelSurroundRight.Width = 1;
            this.panelSurroundRight.BackColor = System.Drawing.Color.FromArgb(0, 168, 252);
            this.panelSurroundRight.Name = "panelSurroundRight";
            this.Controls.Add(this.panelSurroundRight);
            // panelSurroundBottom
            this.panelSurroundBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSurroundBottom.Height = 1;
            this.panelSurroundBottom.BackColor = System.Drawing.Color.FromArgb(0, 168, 252);
            this.panelSurroundBottom.Name = "panelSurroundBottom";
            this.Controls.Add(this.panelSurroundBottom);
            // panelTitle
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseDown);
            this.panelTop.Controls.Add(this.panelTitle);
            // labelTitle
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitle.Text = "阅卷扫描";
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseDown);
            this.panelTitle.Controls.Add(this.labelTitle);
            // panelIcon
            this.panelIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelIcon.Width = 40;
            this.panelIcon.BackgroundImage = global::telteTra.Properties.Resources.syvivia_logo;
            this.panelIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelIcon.Name = "panelIcon";
            this.panelTop.Controls.Add(this.panelIcon);
            // panelUserInfo
            this.panelUserInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelUserInfo.Width = 220;
            this.panelUserInfo.Name = "panelUserInfo";
            this.panelTop.Controls.Add(this.panelUserInfo);
            // labelUserInfo
            this.labelUserInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUserInfo.ForeColor = System.Drawing.Color.White;
            this.labelUserInfo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelUserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUserInfo.Name = "labelUserInfo";
            this.panelUserInfo.Controls.Add(this.labelUserInfo);
            // panelUserIcon
            this.panelUserIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelUserIcon.Width = 32;
            this.panelUserIcon.BackgroundImage = global::telteTra.Properties.Resources.syvivia_user;
            this.panelUserIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelUserIcon.Name = "panelUserIcon";
            this.panelUserInfo.Controls.Add(this.panelUserIcon);
            // panelSettingIcon
            this.panelSettingIcon.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelSettingIcon.Width = 40;
            this.panelSettingIcon.BackgroundImage = global::telteTra.Properties.Resources.syvivia_help;
            this.panelSettingIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelSettingIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelSettingIcon.Name = "panelSettingIcon";
            this.panelSettingIcon.Click += new System.EventHandler(this.panelSetting_Click);
            this.panelSettingIcon.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelSettingIcon.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            this.panelTop.Controls.Add(this.panelSettingIcon);
            // panelBlank3
            this.panelBlank3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBlank3.Width = 4;
            this.panelBlank3.Name = "panelBlank3";
            this.panelTop.Controls.Add(this.panelBlank3);
            // panelMin
            this.panelMin.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelMin.Width = 40;
            this.panelMin.BackgroundImage = global::telteTra.Properties.Resources.syvivia_minimize;
            this.panelMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelMin.Name = "panelMin";
            this.panelMin.Click += new System.EventHandler(this.panelMin_Click);
            this.panelMin.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelMin.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            this.panelTop.Controls.Add(this.panelMin);
            // panelBlank2
            this.panelBlank2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBlank2.Width = 4;
            this.panelBlank2.Name = "panelBlank2";
            this.panelTop.Controls.Add(this.panelBlank2);
            // panelMax
            this.panelMax.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelMax.Width = 40;
            this.panelMax.BackgroundImage = global::telteTra.Properties.Resources.syvivia_maximize;
            this.panelMax.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelMax.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelMax.Name = "panelMax";
            this.panelMax.Click += new System.EventHandler(this.panelMax_Click);
            this.panelMax.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelMax.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            this.panelTop.Controls.Add(this.panelMax);
            // panelBlank1
            this.panelBlank1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBlank1.Width = 4;
            this.panelBlank1.Name = "panelBlank1";
            this.panelTop.Controls.Add(this.panelBlank1);
            // panelClose
            this.panelClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelClose.Width = 40;
            this.panelClose.BackgroundImage = global::telteTra.Properties.Resources.syvivia_close;
            this.panelClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelClose.Name = "panelClose";
            this.panelClose.Click += new System.EventHandler(this.panelClose_Click);
            this.panelClose.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelClose.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            this.panelTop.Controls.Add(this.panelClose);
            // panelExamInfo
            this.panelExamInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExamInfo.Name = "panelExamInfo";
            this.panelExamInfo.SizeChanged += new System.EventHandler(this.panelExamInfo_SizeChanged);
            this.panelOperation.Controls.Add(this.panelExamInfo);
            // panelScanningIcon
            this.panelScanningIcon.Location = new System.Drawing.Point(10, 8);
            this.panelScanningIcon.Size = new System.Drawing.Size(24, 24);
            this.panelScanningIcon.BackgroundImage = global::telteTra.Properties.Resources.scan_info_icon;
            this.panelScanningIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelScanningIcon.Name = "panelScanningIcon";
            this.panelExamInfo.Controls.Add(this.panelScanningIcon);
            // labelExamInfo
            this.labelExamInfo.AutoSize = true;
            this.labelExamInfo.Location = new System.Drawing.Point(38, 10);
            this.labelExamInfo.ForeColor = System.Drawing.Color.White;
            this.labelExamInfo.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.labelExamInfo.Name = "labelExamInfo";
            this.panelExamInfo.Controls.Add(this.labelExamInfo);
            // labelKmInfo
            this.labelKmInfo.AutoSize = true;
            this.labelKmInfo.Location = new System.Drawing.Point(38, 40);
            this.labelKmInfo.ForeColor = System.Drawing.Color.White;
            this.labelKmInfo.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.labelKmInfo.Name = "labelKmInfo";
            this.panelExamInfo.Controls.Add(this.labelKmInfo);
            // btnSwitchKM
            this.btnSwitchKM.Location = new System.Drawing.Point(120, 38);
            this.btnSwitchKM.Size = new System.Drawing.Size(80, 26);
            this.btnSwitchKM.Text = "切换科目";
            this.btnSwitchKM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwitchKM.ForeColor = System.Drawing.Color.White;
            this.btnSwitchKM.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSwitchKM.Name = "btnSwitchKM";
            this.btnSwitchKM.Click += new System.EventHandler(this.btnSwitchKM_Click);
            this.panelExamInfo.Controls.Add(this.btnSwitchKM);
            // labelScanningSetting
            this.labelScanningSetting.AutoSize = true;
            this.labelScanningSetting.Location = new System.Drawing.Point(230, 44);
            this.labelScanningSetting.ForeColor = System.Drawing.Color.White;
            this.labelScanningSetting.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelScanningSetting.Text = "扫描设置";
            this.labelScanningSetting.Name = "labelScanningSetting";
            this.panelExamInfo.Controls.Add(this.labelScanningSetting);
            // panelBlankLeft
            this.panelBlankLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelBlankLeft.Width = 10;
            this.panelBlankLeft.Name = "panelBlankLeft";
            // panelSetting
            this.panelSetting.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSetting.Width = 72;
            this.panelSetting.BackgroundImage = global::telteTra.Properties.Resources.scan_setting;
            this.panelSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelSetting.Name = "panelSetting";
            this.panelSetting.Click += new System.EventHandler(this.panelSetting_Click);
            this.panelSetting.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelSetting.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            // panelVerticalLine1
            this.panelVerticalLine1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelVerticalLine1.Width = 10;
            this.panelVerticalLine1.Name = "panelVerticalLine1";
            this.panelVerticalLine1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVerticlLine_Paint);
            // panelPrescanning
            this.panelPrescanning.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPrescanning.Width = 72;
            this.panelPrescanning.BackgroundImage = global::telteTra.Properties.Resources.scan_precanning;
            this.panelPrescanning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelPrescanning.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelPrescanning.Name = "panelPrescanning";
            this.panelPrescanning.Click += new System.EventHandler(this.panelPrescanning_Click);
            this.panelPrescanning.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelPrescanning.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            // panelScanning
            this.panelScanning.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelScanning.Width = 72;
            this.panelScanning.BackgroundImage = global::telteTra.Properties.Resources.scan_scanning;
            this.panelScanning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelScanning.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelScanning.Name = "panelScanning";
            this.panelScanning.Click += new System.EventHandler(this.panelScanning_Click);
            this.panelScanning.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelScanning.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            // panelScanningSingle
            this.panelScanningSingle.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelScanningSingle.Width = 72;
            this.panelScanningSingle.BackgroundImage = global::telteTra.Properties.Resources.scan_single;
            this.panelScanningSingle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelScanningSingle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelScanningSingle.Name = "panelScanningSingle";
            this.panelScanningSingle.Click += new System.EventHandler(this.panelScanningSingle_Click);
            this.panelScanningSingle.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelScanningSingle.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            // panelVerticalLine2
            this.panelVerticalLine2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelVerticalLine2.Width = 10;
            this.panelVerticalLine2.Name = "panelVerticalLine2";
            this.panelVerticalLine2.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVerticlLine_Paint);
            // panelConverting
            this.panelConverting.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelConverting.Width = 72;
            this.panelConverting.BackgroundImage = global::telteTra.Properties.Resources.scan_upload;
            this.panelConverting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelConverting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelConverting.Name = "panelConverting";
            this.panelConverting.Click += new System.EventHandler(this.panelConverting_Click);
            this.panelConverting.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelConverting.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            // panelVerticalLine3
            this.panelVerticalLine3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelVerticalLine3.Width = 10;
            this.panelVerticalLine3.Name = "panelVerticalLine3";
            this.panelVerticalLine3.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVerticlLine_Paint);
            // panelBlankRight
            this.panelBlankRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBlankRight.Width = 10;
            this.panelBlankRight.Name = "panelBlankRight";
            // panelExceptionState
            this.panelExceptionState.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelExceptionState.Width = 260;
            this.panelExceptionState.Name = "panelExceptionState";
            // panelVerticalLine4
            this.panelVerticalLine4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelVerticalLine4.Width = 10;
            this.panelVerticalLine4.Name = "panelVerticalLine4";
            this.panelVerticalLine4.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVerticlLine_Paint);
            // panelFresh
            this.panelFresh.Location = new System.Drawing.Point(4, 20);
            this.panelFresh.Size = new System.Drawing.Size(32, 32);
            this.panelFresh.BackgroundImage = global::telteTra.Properties.Resources.scan_fresh;
            this.panelFresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelFresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelFresh.Name = "panelFresh";
            this.panelFresh.Click += new System.EventHandler(this.panelFresh_Click);
            this.panelFresh.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelFresh.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            this.panelExceptionState.Controls.Add(this.panelFresh);
            // labelFresh
            this.labelFresh.AutoSize = true;
            this.labelFresh.Location = new System.Drawing.Point(38, 26);
            this.labelFresh.ForeColor = System.Drawing.Color.White;
            this.labelFresh.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelFresh.Text = "未识别：-";
            this.labelFresh.Name = "labelFresh";
            this.panelExceptionState.Controls.Add(this.labelFresh);
            // panelException
            this.panelException.Location = new System.Drawing.Point(130, 20);
            this.panelException.Size = new System.Drawing.Size(32, 32);
            this.panelException.BackgroundImage = global::telteTra.Properties.Resources.scan_exception;
            this.panelException.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelException.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelException.Name = "panelException";
            this.panelException.Click += new System.EventHandler(this.panelException_Click);
            this.panelException.MouseEnter += new System.EventHandler(this.panel_MouseEnter);
            this.panelException.MouseLeave += new System.EventHandler(this.panel_MouseLeave);
            this.panelExceptionState.Controls.Add(this.panelException);
            // labelException
            this.labelException.AutoSize = true;
            this.labelException.Location = new System.Drawing.Point(164, 26);
            this.labelException.ForeColor = System.Drawing.Color.White;
            this.labelException.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelException.Text = "异常数：-";
            this.labelException.Name = "labelException";
            this.panelExceptionState.Controls.Add(this.labelException);
            // labelTip
            this.labelTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTip.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelTip.ForeColor = System.Drawing.Color.DimGray;
            this.labelTip.Text = "双击图像可查看大图";
            this.labelTip.Name = "labelTip";
            this.panelBottom.Controls.Add(this.labelTip);
            // labelMachineName
            this.labelMachineName.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelMachineName.Width = 160;
            this.labelMachineName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelMachineName.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelMachineName.ForeColor = System.Drawing.Color.DimGray;
            this.labelMachineName.Name = "labelMachineName";
            this.panelBottom.Controls.Add(this.labelMachineName);
            // panelScanningProcess
            this.panelScanningProcess.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelScanningProcess.Width = 400;
            this.panelScanningProcess.Name = "panelScanningProcess";
            this.panelBottom.Controls.Add(this.panelScanningProcess);
            // labelScanned
            this.labelScanned.AutoSize = true;
            this.labelScanned.Location = new System.Drawing.Point(4, 10);
            this.labelScanned.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelScanned.Text = "扫描图像数：";
            this.labelScanned.Name = "labelScanned";
            this.panelScanningProcess.Controls.Add(this.labelScanned);
            // labelNumScanned
            this.labelNumScanned.AutoSize = true;
            this.labelNumScanned.Location = new System.Drawing.Point(86, 10);
            this.labelNumScanned.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.labelNumScanned.Text = "0 / 0";
            this.labelNumScanned.Name = "labelNumScanned";
            this.panelScanningProcess.Controls.Add(this.labelNumScanned);
            // labelUploading
            this.labelUploading.AutoSize = true;
            this.labelUploading.Location = new System.Drawing.Point(200, 10);
            this.labelUploading.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelUploading.Text = "待生成/待上传：";
            this.labelUploading.Name = "labelUploading";
            this.panelScanningProcess.Controls.Add(this.labelUploading);
            // labelNumUploading
            this.labelNumUploading.AutoSize = true;
            this.labelNumUploading.Location = new System.Drawing.Point(300, 10);
            this.labelNumUploading.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.labelNumUploading.Text = "0 / 0";
            this.labelNumUploading.Name = "labelNumUploading";
            this.panelScanningProcess.Controls.Add(this.labelNumUploading);
            // btnViewUploadMessages
            this.btnViewUploadMessages.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnViewUploadMessages.Width = 110;
            this.btnViewUploadMessages.Text = "上传信息";
            this.btnViewUploadMessages.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnViewUploadMessages.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnViewUploadMessages.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnViewUploadMessages.Name = "btnViewUploadMessages";
            this.btnViewUploadMessages.Click += new System.EventHandler(this.btnViewUploadMessages_Click);
            this.panelBottom.Controls.Add(this.btnViewUploadMessages);
            // btnViewErrorImages
            this.btnViewErrorImages.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnViewErrorImages.Width = 110;
            this.btnViewErrorImages.Text = "异常图像(0)";
            this.btnViewErrorImages.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnViewErrorImages.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnViewErrorImages.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnViewErrorImages.Name = "btnViewErrorImages";
            this.btnViewErrorImages.Click += new System.EventHandler(this.btnViewErrorImages_Click);
            this.panelBottom.Controls.Add(this.btnViewErrorImages);
            // btnViewAllImages
            this.btnViewAllImages.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnViewAllImages.Width = 110;
            this.btnViewAllImages.Text = "图像预览(0)";
            this.btnViewAllImages.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnViewAllImages.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnViewAllImages.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnViewAllImages.Name = "btnViewAllImages";
            this.btnViewAllImages.Click += new System.EventHandler(this.btnViewAllImages_Click);
            this.panelBottom.Controls.Add(this.btnViewAllImages);
            // panelViewAllImages
            this.panelViewAllImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelViewAllImages.Name = "panelViewAllImages";
            this.panelViewAllImages.SizeChanged += new System.EventHandler(this.panelViewAllImages_SizeChanged);
            this.panelMiddle.Controls.Add(this.panelViewAllImages);
            // panelViewAllTop
            this.panelViewAllTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelViewAllTop.Name = "panelViewAllTop";
            this.panelViewAllImages.Controls.Add(this.panelViewAllTop);
            // pictureBoxImage
            this.pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxImage.BackgroundImage = global::telteTra.Properties.Resources.scan_no_image;
            this.pictureBoxImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.DoubleClick += new System.EventHandler(this.pictureBoxImage_DoubleClick);
            this.panelViewAllTop.Controls.Add(this.pictureBoxImage);
            // panelPictureBox2Left
            this.panelPictureBox2Left.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPictureBox2Left.Width = 100;
            this.panelPictureBox2Left.Name = "panelPictureBox2Left";
            this.panelPictureBox2Left.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewAllTop.Controls.Add(this.panelPictureBox2Left);
            // panelPictureBox2Right
            this.panelPictureBox2Right.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelPictureBox2Right.Width = 100;
            this.panelPictureBox2Right.Name = "panelPictureBox2Right";
            this.panelPictureBox2Right.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewAllTop.Controls.Add(this.panelPictureBox2Right);
            // btnPictureBox2First
            this.btnPictureBox2First.Location = new System.Drawing.Point(4, 200);
            this.btnPictureBox2First.Size = new System.Drawing.Size(44, 40);
            this.btnPictureBox2First.Text = "|<";
            this.btnPictureBox2First.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPictureBox2First.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPictureBox2First.Name = "btnPictureBox2First";
            this.btnPictureBox2First.Click += new System.EventHandler(this.btnPictureBox2First_Click);
            this.panelPictureBox2Left.Controls.Add(this.btnPictureBox2First);
            // btnPictureBox2Previous
            this.btnPictureBox2Previous.Location = new System.Drawing.Point(52, 200);
            this.btnPictureBox2Previous.Size = new System.Drawing.Size(44, 40);
            this.btnPictureBox2Previous.Text = "<";
            this.btnPictureBox2Previous.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPictureBox2Previous.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPictureBox2Previous.Name = "btnPictureBox2Previous";
            this.btnPictureBox2Previous.Click += new System.EventHandler(this.btnPictureBox2Previous_Click);
            this.panelPictureBox2Left.Controls.Add(this.btnPictureBox2Previous);
            // btnPictureBox2Next
            this.btnPictureBox2Next.Location = new System.Drawing.Point(4, 200);
            this.btnPictureBox2Next.Size = new System.Drawing.Size(44, 40);
            this.btnPictureBox2Next.Text = ">";
            this.btnPictureBox2Next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPictureBox2Next.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPictureBox2Next.Name = "btnPictureBox2Next";
            this.btnPictureBox2Next.Click += new System.EventHandler(this.btnPictureBox2Next_Click);
            this.panelPictureBox2Right.Controls.Add(this.btnPictureBox2Next);
            // btnPictureBox2Last
            this.btnPictureBox2Last.Location = new System.Drawing.Point(52, 200);
            this.btnPictureBox2Last.Size = new System.Drawing.Size(44, 40);
            this.btnPictureBox2Last.Text = ">|";
            this.btnPictureBox2Last.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPictureBox2Last.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPictureBox2Last.Name = "btnPictureBox2Last";
            this.btnPictureBox2Last.Click += new System.EventHandler(this.btnPictureBox2Last_Click);
            this.panelPictureBox2Right.Controls.Add(this.btnPictureBox2Last);
            // panelViewAllBottom
            this.panelViewAllBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelViewAllBottom.Height = 30;
            this.panelViewAllBottom.Name = "panelViewAllBottom";
            this.panelViewAllBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewAllImages.Controls.Add(this.panelViewAllBottom);
            // labelPictureBox2
            this.labelPictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPictureBox2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPictureBox2.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelPictureBox2.Name = "labelPictureBox2";
            this.panelViewAllBottom.Controls.Add(this.labelPictureBox2);
            // panelViewAllOperation
            this.panelViewAllOperation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelViewAllOperation.Height = 30;
            this.panelViewAllOperation.Name = "panelViewAllOperation";
            this.panelViewAllOperation.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewAllImages.Controls.Add(this.panelViewAllOperation);
            // linkDeleteCurrentImage
            this.linkDeleteCurrentImage.AutoSize = true;
            this.linkDeleteCurrentImage.Location = new System.Drawing.Point(10, 8);
            this.linkDeleteCurrentImage.Text = "删除当前图像";
            this.linkDeleteCurrentImage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.linkDeleteCurrentImage.Name = "linkDeleteCurrentImage";
            this.linkDeleteCurrentImage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDeleteCurrentImage_LinkClicked);
            this.panelViewAllOperation.Controls.Add(this.linkDeleteCurrentImage);
            // linkDeleteAllImages
            this.linkDeleteAllImages.AutoSize = true;
            this.linkDeleteAllImages.Location = new System.Drawing.Point(140, 8);
            this.linkDeleteAllImages.Text = "删除所有图像";
            this.linkDeleteAllImages.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.linkDeleteAllImages.Name = "linkDeleteAllImages";
            this.linkDeleteAllImages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDeleteAllImages_LinkClicked);
            this.panelViewAllOperation.Controls.Add(this.linkDeleteAllImages);
            // panelViewErrorImages
            this.panelViewErrorImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelViewErrorImages.Name = "panelViewErrorImages";
            this.panelViewErrorImages.SizeChanged += new System.EventHandler(this.panelViewErrorImages_SizeChanged);
            this.panelMiddle.Controls.Add(this.panelViewErrorImages);
            // panelViewErrorTop
            this.panelViewErrorTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelViewErrorTop.Name = "panelViewErrorTop";
            this.panelViewErrorImages.Controls.Add(this.panelViewErrorTop);
            // pictureBoxErrorImage
            this.pictureBoxErrorImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxErrorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxErrorImage.BackgroundImage = global::telteTra.Properties.Resources.scan_no_image;
            this.pictureBoxErrorImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxErrorImage.Name = "pictureBoxErrorImage";
            this.pictureBoxErrorImage.DoubleClick += new System.EventHandler(this.pictureBoxErrorImage_DoubleClick);
            this.panelViewErrorTop.Controls.Add(this.pictureBoxErrorImage);
            // panelPictureBox1Left
            this.panelPictureBox1Left.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPictureBox1Left.Width = 100;
            this.panelPictureBox1Left.Name = "panelPictureBox1Left";
            this.panelPictureBox1Left.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewErrorTop.Controls.Add(this.panelPictureBox1Left);
            // panelPictureBox1Right
            this.panelPictureBox1Right.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelPictureBox1Right.Width = 100;
            this.panelPictureBox1Right.Name = "panelPictureBox1Right";
            this.panelPictureBox1Right.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewErrorTop.Controls.Add(this.panelPictureBox1Right);
            // btnPictureBox1First
            this.btnPictureBox1First.Location = new System.Drawing.Point(4, 200);
            this.btnPictureBox1First.Size = new System.Drawing.Size(44, 40);
            this.btnPictureBox1First.Text = "|<";
            this.btnPictureBox1First.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPictureBox1First.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPictureBox1First.Name = "btnPictureBox1First";
            this.btnPictureBox1First.Click += new System.EventHandler(this.btnPictureBox1First_Click);
            this.panelPictureBox1Left.Controls.Add(this.btnPictureBox1First);
            // btnPictureBox1Previous
            this.btnPictureBox1Previous.Location = new System.Drawing.Point(52, 200);
            this.btnPictureBox1Previous.Size = new System.Drawing.Size(44, 40);
            this.btnPictureBox1Previous.Text = "<";
            this.btnPictureBox1Previous.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPictureBox1Previous.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPictureBox1Previous.Name = "btnPictureBox1Previous";
            this.btnPictureBox1Previous.Click += new System.EventHandler(this.btnPictureBox1Previous_Click);
            this.panelPictureBox1Left.Controls.Add(this.btnPictureBox1Previous);
            // btnPictureBox1Next
            this.btnPictureBox1Next.Location = new System.Drawing.Point(4, 200);
            this.btnPictureBox1Next.Size = new System.Drawing.Size(44, 40);
            this.btnPictureBox1Next.Text = ">";
            this.btnPictureBox1Next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPictureBox1Next.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPictureBox1Next.Name = "btnPictureBox1Next";
            this.btnPictureBox1Next.Click += new System.EventHandler(this.btnPictureBox1Next_Click);
            this.panelPictureBox1Right.Controls.Add(this.btnPictureBox1Next);
            // btnPictureBox1Last
            this.btnPictureBox1Last.Location = new System.Drawing.Point(52, 200);
            this.btnPictureBox1Last.Size = new System.Drawing.Size(44, 40);
            this.btnPictureBox1Last.Text = ">|";
            this.btnPictureBox1Last.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPictureBox1Last.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPictureBox1Last.Name = "btnPictureBox1Last";
            this.btnPictureBox1Last.Click += new System.EventHandler(this.btnPictureBox1Last_Click);
            this.panelPictureBox1Right.Controls.Add(this.btnPictureBox1Last);
            // panelViewErrorBottom
            this.panelViewErrorBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelViewErrorBottom.Height = 30;
            this.panelViewErrorBottom.Name = "panelViewErrorBottom";
            this.panelViewErrorBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewErrorImages.Controls.Add(this.panelViewErrorBottom);
            // labelPictureBox1
            this.labelPictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPictureBox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPictureBox1.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelPictureBox1.Name = "labelPictureBox1";
            this.panelViewErrorBottom.Controls.Add(this.labelPictureBox1);
            // panelViewErrorOperation
            this.panelViewErrorOperation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelViewErrorOperation.Height = 30;
            this.panelViewErrorOperation.Name = "panelViewErrorOperation";
            this.panelViewErrorOperation.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewErrorImages.Controls.Add(this.panelViewErrorOperation);
            // linkDeleteCurrentErrorImage
            this.linkDeleteCurrentErrorImage.AutoSize = true;
            this.linkDeleteCurrentErrorImage.Location = new System.Drawing.Point(10, 8);
            this.linkDeleteCurrentErrorImage.Text = "删除当前异常图像";
            this.linkDeleteCurrentErrorImage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.linkDeleteCurrentErrorImage.Name = "linkDeleteCurrentErrorImage";
            this.linkDeleteCurrentErrorImage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDeleteCurrentErrorImage_LinkClicked);
            this.panelViewErrorOperation.Controls.Add(this.linkDeleteCurrentErrorImage);
            // linkDeleteAllErrorImages
            this.linkDeleteAllErrorImages.AutoSize = true;
            this.linkDeleteAllErrorImages.Location = new System.Drawing.Point(140, 8);
            this.linkDeleteAllErrorImages.Text = "删除所有异常图像";
            this.linkDeleteAllErrorImages.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.linkDeleteAllErrorImages.Name = "linkDeleteAllErrorImages";
            this.linkDeleteAllErrorImages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDeleteAllErrorImages_LinkClicked);
            this.panelViewErrorOperation.Controls.Add(this.linkDeleteAllErrorImages);
            // linkSaveCurrentErrorImage
            this.linkSaveCurrentErrorImage.AutoSize = true;
            this.linkSaveCurrentErrorImage.Location = new System.Drawing.Point(270, 8);
            this.linkSaveCurrentErrorImage.Text = "保存当前异常图像";
            this.linkSaveCurrentErrorImage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.linkSaveCurrentErrorImage.Name = "linkSaveCurrentErrorImage";
            this.linkSaveCurrentErrorImage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSaveCurrentErrorImage_LinkClicked);
            this.panelViewErrorOperation.Controls.Add(this.linkSaveCurrentErrorImage);
            // linkSaveAllErrorImages
            this.linkSaveAllErrorImages.AutoSize = true;
            this.linkSaveAllErrorImages.Location = new System.Drawing.Point(400, 8);
            this.linkSaveAllErrorImages.Text = "保存所有异常图像";
            this.linkSaveAllErrorImages.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.linkSaveAllErrorImages.Name = "linkSaveAllErrorImages";
            this.linkSaveAllErrorImages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSaveAllErrorImages_LinkClicked);
            this.panelViewErrorOperation.Controls.Add(this.linkSaveAllErrorImages);
            // panelViewMessages
            this.panelViewMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelViewMessages.Name = "panelViewMessages";
            this.panelMiddle.Controls.Add(this.panelViewMessages);
            // panelViewMessagesTop
            this.panelViewMessagesTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelViewMessagesTop.Name = "panelViewMessagesTop";
            this.panelViewMessages.Controls.Add(this.panelViewMessagesTop);
            // textBoxMessage
            this.textBoxMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMessage.BackColor = System.Drawing.Color.White;
            this.textBoxMessage.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxMessage.Name = "textBoxMessage";
            this.panelViewMessagesTop.Controls.Add(this.textBoxMessage);
            // panelViewMessagesBottom
            this.panelViewMessagesBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelViewMessagesBottom.Height = 30;
            this.panelViewMessagesBottom.Name = "panelViewMessagesBottom";
            this.panelViewMessagesBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewMessages.Controls.Add(this.panelViewMessagesBottom);
            // linkClearMessage
            this.linkClearMessage.AutoSize = true;
            this.linkClearMessage.Location = new System.Drawing.Point(10, 8);
            this.linkClearMessage.Text = "清空信息";
            this.linkClearMessage.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.linkClearMessage.Name = "linkClearMessage";
            this.linkClearMessage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClearMessage_LinkClicked);
            this.panelViewMessagesBottom.Controls.Add(this.linkClearMessage);
            // panelStartUpload
            this.panelStartUpload.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStartUpload.Height = 30;
            this.panelStartUpload.Name = "panelStartUpload";
            this.panelStartUpload.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
            this.panelViewMessages.Controls.Add(this.panelStartUpload);
            // linkStartUpload
            this.linkStartUpload.AutoSize = true;
            this.linkStartUpload.Location = new System.Drawing.Point(10, 8);
            this.linkStartUpload.Text = "停止上传";
            this.linkStartUpload.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.linkStartUpload.Name = "linkStartUpload";
            this.linkStartUpload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkStartUpload_LinkClicked);
            this.panelStartUpload.Controls.Add(this.linkStartUpload);
            this.panelOperation.Controls.Add(this.panelVerticalLine3);
            this.panelOperation.Controls.Add(this.panelConverting);
            this.panelOperation.Controls.Add(this.panelVerticalLine2);
            this.panelOperation.Controls.Add(this.panelScanningSingle);
            this.panelOperation.Controls.Add(this.panelScanning);
            this.panelOperation.Controls.Add(this.panelPrescanning);
            this.panelOperation.Controls.Add(this.panelVerticalLine1);
            this.panelOperation.Controls.Add(this.panelSetting);
            this.panelOperation.Controls.Add(this.panelBlankLeft);
            this.panelOperation.Controls.Add(this.panelVerticalLine4);
            this.panelOperation.Controls.Add(this.panelExceptionState);
            this.panelOperation.Controls.Add(this.panelBlankRight);
            this.toolTip.SetToolTip(this.panelSetting, "设置");
            this.toolTip.SetToolTip(this.panelPrescanning, "预扫描（扫描一张）");
            this.toolTip.SetToolTip(this.panelScanning, "扫描");
            this.toolTip.SetToolTip(this.panelScanningSingle, "单张扫描");
            this.toolTip.SetToolTip(this.panelConverting, "上传");
            this.toolTip.SetToolTip(this.panelClose, "关闭");
            this.toolTip.SetToolTip(this.panelMax, "最大化");
            this.toolTip.SetToolTip(this.panelMin, "最小化");
            this.toolTip.SetToolTip(this.panelSettingIcon, "设置");
            this.toolTip.SetToolTip(this.panelFresh, "未识别");
            this.toolTip.SetToolTip(this.panelException, "异常数");
            // setupMenuStrip
            this.setupMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuScannerSetting,
            this.menuScanningSetting,
            this.menuImageSetting});
            this.setupMenuStrip.Name = "setupMenuStrip";
            this.menuScannerSetting.Name = "menuScannerSetting";
            this.menuScannerSetting.Text = "扫描仪设置";
            this.menuScannerSetting.Click += new System.EventHandler(this.menuScannerSetting_Click);
            this.menuScanningSetting.Name = "menuScanningSetting";
            this.menuScanningSetting.Text = "扫描参数";
            this.menuScanningSetting.Click += new System.EventHandler(this.menuScanningSetting_Click);
            this.menuImageSetting.Name = "menuImageSetting";
            this.menuImageSetting.Text = "图像设置";
            this.menuImageSetting.Click += new System.EventHandler(this.menuImageSetting_Click);
            // uploadMenuStrip
            this.uploadMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuUploadLocal,
            this.menuUploadBackup});
            this.uploadMenuStrip.Name = "uploadMenuStrip";
            this.menuUploadLocal.Name = "menuUploadLocal";
            this.menuUploadLocal.Text = "上传本地图像";
            this.menuUploadLocal.Click += new System.EventHandler(this.menuUploadLocal_Click);
            this.menuUploadBackup.Name = "menuUploadBackup";
            this.menuUploadBackup.Text = "上传备份图像";
            this.menuUploadBackup.Click += new System.EventHandler(this.menuUploadBackup_Click);
            // timer：Tag 为 1 时每秒刷新进度（SetControlStatus 在扫描时置 0）
            this.timer.Interval = 1000;
            this.timer.Tag = "1";
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // Form1
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(1000, 640);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "阅卷扫描";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
