namespace welneVia
{
    partial class Form2
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.panelSurroundLeft = new System.Windows.Forms.Panel();
            this.panelSurroundRight = new System.Windows.Forms.Panel();
            this.panelSurroundBottom = new System.Windows.Forms.Panel();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.labelProgramInfo = new System.Windows.Forms.Label();
            this.pictureBoxUserInfo = new System.Windows.Forms.PictureBox();
            this.panelUserInfo = new System.Windows.Forms.Panel();
            this.labelUserInfo = new System.Windows.Forms.Label();
            this.pictureBoxHelp = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxMin = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxMax = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelBlankLeft = new System.Windows.Forms.Panel();
            this.pictureBoxExamIcon = new System.Windows.Forms.PictureBox();
            this.labelExamInfo = new System.Windows.Forms.Label();
            this.labelKmInfo = new System.Windows.Forms.Label();
            this.panelOperation = new System.Windows.Forms.Panel();
            this.panelVertiaclLine = new System.Windows.Forms.Panel();
            this.pictureStartDownload = new System.Windows.Forms.PictureBox();
            this.pictureCancelDownload = new System.Windows.Forms.PictureBox();
            this.pictureStartZip = new System.Windows.Forms.PictureBox();
            this.panelBlankRight = new System.Windows.Forms.Panel();
            this.backgroundDownload = new System.ComponentModel.BackgroundWorker();
            this.panelMainWindow = new syvivia.KeepScrollPanel();
            this.panelDowning = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelFreeSpace = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelTimeElasped = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelTotalBytes = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelDownStat = new System.Windows.Forms.Label();
            this.progressBarDown = new System.Windows.Forms.ProgressBar();
            this.labelDownProgress = new System.Windows.Forms.Label();
            this.panelWatiDown = new System.Windows.Forms.Panel();
            this.buttonViewImage = new System.Windows.Forms.Button();
            this.labelWaitDownNumValue = new System.Windows.Forms.Label();
            this.labelWaitDownNum = new System.Windows.Forms.Label();
            this.buttonChangeDir = new System.Windows.Forms.Button();
            this.tbExportFolder = new System.Windows.Forms.TextBox();
            this.labelSaveDir = new System.Windows.Forms.Label();
            this.panelImgRangeDetail = new System.Windows.Forms.Panel();
            this.labelCheckTypeValue = new System.Windows.Forms.Label();
            this.labelImgTypeValue = new System.Windows.Forms.Label();
            this.labelSchoolNameValue = new System.Windows.Forms.Label();
            this.labelCheckType = new System.Windows.Forms.Label();
            this.labelImgType = new System.Windows.Forms.Label();
            this.labelSchoolName = new System.Windows.Forms.Label();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUserInfo)).BeginInit();
            this.panelUserInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExamIcon)).BeginInit();
            this.panelOperation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStartDownload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCancelDownload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStartZip)).BeginInit();
            this.panelMainWindow.SuspendLayout();
            this.panelDowning.SuspendLayout();
            this.panelWatiDown.SuspendLayout();
            this.panelImgRangeDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSurroundLeft
            // 
            this.panelSurroundLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.panelSurroundLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSurroundLeft.Location = new System.Drawing.Point(0, 140);
            this.panelSurroundLeft.Name = "panelSurroundLeft";
            this.panelSurroundLeft.Size = new System.Drawing.Size(5, 505);
            this.panelSurroundLeft.TabIndex = 1;
            // 
            // panelSurroundRight
            // 
            this.panelSurroundRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.panelSurroundRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelSurroundRight.Location = new System.Drawing.Point(775, 140);
            this.panelSurroundRight.Name = "panelSurroundRight";
            this.panelSurroundRight.Size = new System.Drawing.Size(5, 505);
            this.panelSurroundRight.TabIndex = 2;
            // 
            // panelSurroundBottom
            // 
            this.panelSurroundBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.panelSurroundBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSurroundBottom.Location = new System.Drawing.Point(0, 645);
            this.panelSurroundBottom.Name = "panelSurroundBottom";
            this.panelSurroundBottom.Size = new System.Drawing.Size(780, 5);
            this.panelSurroundBottom.TabIndex = 3;
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.panelTitle.Controls.Add(this.labelProgramInfo);
            this.panelTitle.Controls.Add(this.pictureBoxUserInfo);
            this.panelTitle.Controls.Add(this.panelUserInfo);
            this.panelTitle.Controls.Add(this.pictureBoxHelp);
            this.panelTitle.Controls.Add(this.pictureBox4);
            this.panelTitle.Controls.Add(this.pictureBoxMin);
            this.panelTitle.Controls.Add(this.pictureBox3);
            this.panelTitle.Controls.Add(this.pictureBoxMax);
            this.panelTitle.Controls.Add(this.pictureBox1);
            this.panelTitle.Controls.Add(this.pictureBoxClose);
            this.panelTitle.Controls.Add(this.pictureBoxLogo);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(780, 30);
            this.panelTitle.TabIndex = 4;
            this.panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // labelProgramInfo
            // 
            this.labelProgramInfo.AutoSize = true;
            this.labelProgramInfo.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelProgramInfo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelProgramInfo.Location = new System.Drawing.Point(36, 7);
            this.labelProgramInfo.Name = "labelProgramInfo";
            this.labelProgramInfo.Size = new System.Drawing.Size(104, 17);
            this.labelProgramInfo.TabIndex = 0;
            this.labelProgramInfo.Text = "批量答卷图像下载";
            // 
            // pictureBoxUserInfo
            // 
            this.pictureBoxUserInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBoxUserInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxUserInfo.Image = global::welneVia.Properties.Resources.syvivia_user;
            this.pictureBoxUserInfo.Location = new System.Drawing.Point(340, 0);
            this.pictureBoxUserInfo.Name = "pictureBoxUserInfo";
            this.pictureBoxUserInfo.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxUserInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxUserInfo.TabIndex = 7;
            this.pictureBoxUserInfo.TabStop = false;
            // 
            // panelUserInfo
            // 
            this.panelUserInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.panelUserInfo.Controls.Add(this.labelUserInfo);
            this.panelUserInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelUserInfo.Location = new System.Drawing.Point(370, 0);
            this.panelUserInfo.Name = "panelUserInfo";
            this.panelUserInfo.Size = new System.Drawing.Size(200, 30);
            this.panelUserInfo.TabIndex = 6;
            // 
            // labelUserInfo
            // 
            this.labelUserInfo.AutoSize = true;
            this.labelUserInfo.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUserInfo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelUserInfo.Location = new System.Drawing.Point(8, 7);
            this.labelUserInfo.Name = "labelUserInfo";
            this.labelUserInfo.Size = new System.Drawing.Size(56, 17);
            this.labelUserInfo.TabIndex = 0;
            this.labelUserInfo.Text = "用户信息";
            // 
            // pictureBoxHelp
            // 
            this.pictureBoxHelp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBoxHelp.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxHelp.Image = global::welneVia.Properties.Resources.syvivia_help;
            this.pictureBoxHelp.Location = new System.Drawing.Point(570, 0);
            this.pictureBoxHelp.Name = "pictureBoxHelp";
            this.pictureBoxHelp.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxHelp.TabIndex = 11;
            this.pictureBoxHelp.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxHelp, "帮助");
            this.pictureBoxHelp.Visible = false;
            this.pictureBoxHelp.Click += new System.EventHandler(this.pictureBoxHelp_Click);
            this.pictureBoxHelp.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxHelp.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBox4.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox4.Location = new System.Drawing.Point(600, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(30, 30);
            this.pictureBox4.TabIndex = 10;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBoxMin.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxMin.Image = global::welneVia.Properties.Resources.syvivia_minimize;
            this.pictureBoxMin.Location = new System.Drawing.Point(630, 0);
            this.pictureBoxMin.Name = "pictureBoxMin";
            this.pictureBoxMin.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxMin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMin.TabIndex = 5;
            this.pictureBoxMin.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxMin, "最小化");
            this.pictureBoxMin.Click += new System.EventHandler(this.pictureBoxMin_Click);
            this.pictureBoxMin.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxMin.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox3.Location = new System.Drawing.Point(660, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(30, 30);
            this.pictureBox3.TabIndex = 4;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBoxMax.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxMax.Image = global::welneVia.Properties.Resources.syvivia_maximize;
            this.pictureBoxMax.Location = new System.Drawing.Point(690, 0);
            this.pictureBoxMax.Name = "pictureBoxMax";
            this.pictureBoxMax.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxMax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMax.TabIndex = 3;
            this.pictureBoxMax.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxMax, "最大化");
            this.pictureBoxMax.Click += new System.EventHandler(this.pictureBoxMax_Click);
            this.pictureBoxMax.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxMax.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox1.Location = new System.Drawing.Point(720, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 30);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBoxClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxClose.Image = global::welneVia.Properties.Resources.syvivia_close;
            this.pictureBoxClose.Location = new System.Drawing.Point(750, 0);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 1;
            this.pictureBoxClose.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxClose, "关闭");
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            this.pictureBoxClose.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureBoxClose.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.pictureBoxLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxLogo.Image = global::welneVia.Properties.Resources.syvivia_logo;
            this.pictureBoxLogo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            this.toolTip.ShowAlways = true;
            // 
            // panelBlankLeft
            // 
            this.panelBlankLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelBlankLeft.Location = new System.Drawing.Point(0, 0);
            this.panelBlankLeft.Name = "panelBlankLeft";
            this.panelBlankLeft.Size = new System.Drawing.Size(30, 110);
            this.panelBlankLeft.TabIndex = 5;
            // 
            // pictureBoxExamIcon
            // 
            this.pictureBoxExamIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxExamIcon.Image = global::welneVia.Properties.Resources.dl_info_icon;
            this.pictureBoxExamIcon.Location = new System.Drawing.Point(30, 0);
            this.pictureBoxExamIcon.Name = "pictureBoxExamIcon";
            this.pictureBoxExamIcon.Size = new System.Drawing.Size(110, 110);
            this.pictureBoxExamIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxExamIcon.TabIndex = 7;
            this.pictureBoxExamIcon.TabStop = false;
            // 
            // labelExamInfo
            // 
            this.labelExamInfo.AutoSize = true;
            this.labelExamInfo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelExamInfo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelExamInfo.Location = new System.Drawing.Point(160, 61);
            this.labelExamInfo.Name = "labelExamInfo";
            this.labelExamInfo.Size = new System.Drawing.Size(74, 21);
            this.labelExamInfo.TabIndex = 0;
            this.labelExamInfo.Text = "考试名称";
            // 
            // labelKmInfo
            // 
            this.labelKmInfo.AutoSize = true;
            this.labelKmInfo.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelKmInfo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelKmInfo.Location = new System.Drawing.Point(160, 29);
            this.labelKmInfo.Name = "labelKmInfo";
            this.labelKmInfo.Size = new System.Drawing.Size(88, 25);
            this.labelKmInfo.TabIndex = 8;
            this.labelKmInfo.Text = "科目名称";
            // 
            // panelOperation
            // 
            this.panelOperation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.panelOperation.Controls.Add(this.panelVertiaclLine);
            this.panelOperation.Controls.Add(this.pictureStartDownload);
            this.panelOperation.Controls.Add(this.pictureCancelDownload);
            this.panelOperation.Controls.Add(this.pictureStartZip);
            this.panelOperation.Controls.Add(this.panelBlankRight);
            this.panelOperation.Controls.Add(this.labelKmInfo);
            this.panelOperation.Controls.Add(this.labelExamInfo);
            this.panelOperation.Controls.Add(this.pictureBoxExamIcon);
            this.panelOperation.Controls.Add(this.panelBlankLeft);
            this.panelOperation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOperation.Location = new System.Drawing.Point(0, 30);
            this.panelOperation.Name = "panelOperation";
            this.panelOperation.Size = new System.Drawing.Size(780, 110);
            this.panelOperation.TabIndex = 8;
            this.panelOperation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // panelVertiaclLine
            // 
            this.panelVertiaclLine.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelVertiaclLine.Location = new System.Drawing.Point(465, 0);
            this.panelVertiaclLine.Name = "panelVertiaclLine";
            this.panelVertiaclLine.Size = new System.Drawing.Size(30, 110);
            this.panelVertiaclLine.TabIndex = 14;
            this.panelVertiaclLine.Paint += new System.Windows.Forms.PaintEventHandler(this.panelVertiaclLine_Paint);
            // 
            // pictureStartDownload
            // 
            this.pictureStartDownload.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureStartDownload.Image = global::welneVia.Properties.Resources.dl_start;
            this.pictureStartDownload.Location = new System.Drawing.Point(495, 0);
            this.pictureStartDownload.Name = "pictureStartDownload";
            this.pictureStartDownload.Size = new System.Drawing.Size(85, 110);
            this.pictureStartDownload.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureStartDownload.TabIndex = 17;
            this.pictureStartDownload.TabStop = false;
            this.pictureStartDownload.Click += new System.EventHandler(this.pictureStartDownload_Click);
            this.pictureStartDownload.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureStartDownload.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureCancelDownload
            // 
            this.pictureCancelDownload.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureCancelDownload.Enabled = false;
            this.pictureCancelDownload.Image = global::welneVia.Properties.Resources.dl_cancel;
            this.pictureCancelDownload.Location = new System.Drawing.Point(580, 0);
            this.pictureCancelDownload.Name = "pictureCancelDownload";
            this.pictureCancelDownload.Size = new System.Drawing.Size(85, 110);
            this.pictureCancelDownload.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureCancelDownload.TabIndex = 16;
            this.pictureCancelDownload.TabStop = false;
            this.pictureCancelDownload.Tag = "0";
            this.pictureCancelDownload.Click += new System.EventHandler(this.pictureCancelDownload_Click);
            this.pictureCancelDownload.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureCancelDownload.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // pictureStartZip
            // 
            this.pictureStartZip.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureStartZip.Image = global::welneVia.Properties.Resources.zip_start;
            this.pictureStartZip.Location = new System.Drawing.Point(665, 0);
            this.pictureStartZip.Name = "pictureStartZip";
            this.pictureStartZip.Size = new System.Drawing.Size(85, 110);
            this.pictureStartZip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureStartZip.TabIndex = 15;
            this.pictureStartZip.TabStop = false;
            this.pictureStartZip.Visible = false;
            this.pictureStartZip.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.pictureStartZip.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            // 
            // panelBlankRight
            // 
            this.panelBlankRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBlankRight.Location = new System.Drawing.Point(750, 0);
            this.panelBlankRight.Name = "panelBlankRight";
            this.panelBlankRight.Size = new System.Drawing.Size(30, 110);
            this.panelBlankRight.TabIndex = 13;
            // 
            // backgroundDownload
            // 
            this.backgroundDownload.WorkerReportsProgress = true;
            this.backgroundDownload.WorkerSupportsCancellation = true;
            this.backgroundDownload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundDownload_DoWork);
            this.backgroundDownload.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundDownload_ProgressChanged);
            this.backgroundDownload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundDownload_RunWorkerCompleted);
            // 
            // panelMainWindow
            // 
            this.panelMainWindow.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelMainWindow.Controls.Add(this.panelDowning);
            this.panelMainWindow.Controls.Add(this.panelWatiDown);
            this.panelMainWindow.Controls.Add(this.panelImgRangeDetail);
            this.panelMainWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainWindow.Location = new System.Drawing.Point(5, 140);
            this.panelMainWindow.Name = "panelMainWindow";
            this.panelMainWindow.Size = new System.Drawing.Size(770, 505);
            this.panelMainWindow.TabIndex = 13;
            // 
            // panelDowning
            // 
            this.panelDowning.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panelDowning.Controls.Add(this.labelStatus);
            this.panelDowning.Controls.Add(this.label5);
            this.panelDowning.Controls.Add(this.labelFreeSpace);
            this.panelDowning.Controls.Add(this.label4);
            this.panelDowning.Controls.Add(this.labelTimeElasped);
            this.panelDowning.Controls.Add(this.label3);
            this.panelDowning.Controls.Add(this.labelTotalBytes);
            this.panelDowning.Controls.Add(this.label1);
            this.panelDowning.Controls.Add(this.labelDownStat);
            this.panelDowning.Controls.Add(this.progressBarDown);
            this.panelDowning.Controls.Add(this.labelDownProgress);
            this.panelDowning.Location = new System.Drawing.Point(23, 282);
            this.panelDowning.Name = "panelDowning";
            this.panelDowning.Size = new System.Drawing.Size(725, 208);
            this.panelDowning.TabIndex = 9;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelStatus.ForeColor = System.Drawing.Color.Purple;
            this.labelStatus.Location = new System.Drawing.Point(139, 134);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(61, 19);
            this.labelStatus.TabIndex = 22;
            this.labelStatus.Text = "等待下载";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(46, 134);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 19);
            this.label5.TabIndex = 21;
            this.label5.Text = "当前状态:";
            // 
            // labelFreeSpace
            // 
            this.labelFreeSpace.AutoSize = true;
            this.labelFreeSpace.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelFreeSpace.ForeColor = System.Drawing.Color.Black;
            this.labelFreeSpace.Location = new System.Drawing.Point(139, 103);
            this.labelFreeSpace.Name = "labelFreeSpace";
            this.labelFreeSpace.Size = new System.Drawing.Size(17, 19);
            this.labelFreeSpace.TabIndex = 20;
            this.labelFreeSpace.Text = "0";
            this.labelFreeSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(20, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 19);
            this.label4.TabIndex = 19;
            this.label4.Text = "磁盘剩余空间:";
            // 
            // labelTimeElasped
            // 
            this.labelTimeElasped.AutoSize = true;
            this.labelTimeElasped.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTimeElasped.ForeColor = System.Drawing.Color.Black;
            this.labelTimeElasped.Location = new System.Drawing.Point(139, 41);
            this.labelTimeElasped.Name = "labelTimeElasped";
            this.labelTimeElasped.Size = new System.Drawing.Size(17, 19);
            this.labelTimeElasped.TabIndex = 18;
            this.labelTimeElasped.Text = "0";
            this.labelTimeElasped.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(46, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 19);
            this.label3.TabIndex = 17;
            this.label3.Text = "累计耗时:";
            // 
            // labelTotalBytes
            // 
            this.labelTotalBytes.AutoSize = true;
            this.labelTotalBytes.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTotalBytes.ForeColor = System.Drawing.Color.Black;
            this.labelTotalBytes.Location = new System.Drawing.Point(139, 72);
            this.labelTotalBytes.Name = "labelTotalBytes";
            this.labelTotalBytes.Size = new System.Drawing.Size(17, 19);
            this.labelTotalBytes.TabIndex = 16;
            this.labelTotalBytes.Text = "0";
            this.labelTotalBytes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(7, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 19);
            this.label1.TabIndex = 15;
            this.label1.Text = "累计下载字节数:";
            // 
            // labelDownStat
            // 
            this.labelDownStat.AutoSize = true;
            this.labelDownStat.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelDownStat.ForeColor = System.Drawing.Color.Black;
            this.labelDownStat.Location = new System.Drawing.Point(139, 10);
            this.labelDownStat.Name = "labelDownStat";
            this.labelDownStat.Size = new System.Drawing.Size(39, 19);
            this.labelDownStat.TabIndex = 14;
            this.labelDownStat.Text = "0 / 0";
            this.labelDownStat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBarDown
            // 
            this.progressBarDown.Location = new System.Drawing.Point(10, 169);
            this.progressBarDown.Name = "progressBarDown";
            this.progressBarDown.Size = new System.Drawing.Size(705, 23);
            this.progressBarDown.Step = 1;
            this.progressBarDown.TabIndex = 13;
            // 
            // labelDownProgress
            // 
            this.labelDownProgress.AutoSize = true;
            this.labelDownProgress.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelDownProgress.Location = new System.Drawing.Point(46, 10);
            this.labelDownProgress.Name = "labelDownProgress";
            this.labelDownProgress.Size = new System.Drawing.Size(64, 19);
            this.labelDownProgress.TabIndex = 8;
            this.labelDownProgress.Text = "下载进度:";
            // 
            // panelWatiDown
            // 
            this.panelWatiDown.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panelWatiDown.Controls.Add(this.buttonViewImage);
            this.panelWatiDown.Controls.Add(this.labelWaitDownNumValue);
            this.panelWatiDown.Controls.Add(this.labelWaitDownNum);
            this.panelWatiDown.Controls.Add(this.buttonChangeDir);
            this.panelWatiDown.Controls.Add(this.tbExportFolder);
            this.panelWatiDown.Controls.Add(this.labelSaveDir);
            this.panelWatiDown.Location = new System.Drawing.Point(23, 149);
            this.panelWatiDown.Name = "panelWatiDown";
            this.panelWatiDown.Size = new System.Drawing.Size(725, 120);
            this.panelWatiDown.TabIndex = 8;
            // 
            // buttonViewImage
            // 
            this.buttonViewImage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonViewImage.Location = new System.Drawing.Point(457, 80);
            this.buttonViewImage.Name = "buttonViewImage";
            this.buttonViewImage.Size = new System.Drawing.Size(115, 30);
            this.buttonViewImage.TabIndex = 14;
            this.buttonViewImage.Text = "查看图像";
            this.buttonViewImage.UseVisualStyleBackColor = true;
            this.buttonViewImage.Click += new System.EventHandler(this.buttonViewImage_Click);
            // 
            // labelWaitDownNumValue
            // 
            this.labelWaitDownNumValue.AutoSize = true;
            this.labelWaitDownNumValue.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelWaitDownNumValue.Location = new System.Drawing.Point(106, 8);
            this.labelWaitDownNumValue.Name = "labelWaitDownNumValue";
            this.labelWaitDownNumValue.Size = new System.Drawing.Size(17, 19);
            this.labelWaitDownNumValue.TabIndex = 13;
            this.labelWaitDownNumValue.Text = "0";
            this.labelWaitDownNumValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelWaitDownNum
            // 
            this.labelWaitDownNum.AutoSize = true;
            this.labelWaitDownNum.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelWaitDownNum.Location = new System.Drawing.Point(6, 8);
            this.labelWaitDownNum.Name = "labelWaitDownNum";
            this.labelWaitDownNum.Size = new System.Drawing.Size(90, 19);
            this.labelWaitDownNum.TabIndex = 12;
            this.labelWaitDownNum.Text = "待下载答卷数:";
            // 
            // buttonChangeDir
            // 
            this.buttonChangeDir.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonChangeDir.Location = new System.Drawing.Point(600, 80);
            this.buttonChangeDir.Name = "buttonChangeDir";
            this.buttonChangeDir.Size = new System.Drawing.Size(115, 30);
            this.buttonChangeDir.TabIndex = 10;
            this.buttonChangeDir.Text = "修改路径";
            this.buttonChangeDir.UseVisualStyleBackColor = true;
            this.buttonChangeDir.Click += new System.EventHandler(this.buttonChangeDir_Click);
            // 
            // tbExportFolder
            // 
            this.tbExportFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tbExportFolder.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbExportFolder.Location = new System.Drawing.Point(106, 45);
            this.tbExportFolder.Name = "tbExportFolder";
            this.tbExportFolder.ReadOnly = true;
            this.tbExportFolder.Size = new System.Drawing.Size(609, 23);
            this.tbExportFolder.TabIndex = 9;
            // 
            // labelSaveDir
            // 
            this.labelSaveDir.AutoSize = true;
            this.labelSaveDir.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSaveDir.Location = new System.Drawing.Point(6, 47);
            this.labelSaveDir.Name = "labelSaveDir";
            this.labelSaveDir.Size = new System.Drawing.Size(90, 19);
            this.labelSaveDir.TabIndex = 8;
            this.labelSaveDir.Text = "图像存放路径:";
            // 
            // panelImgRangeDetail
            // 
            this.panelImgRangeDetail.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panelImgRangeDetail.Controls.Add(this.labelCheckTypeValue);
            this.panelImgRangeDetail.Controls.Add(this.labelImgTypeValue);
            this.panelImgRangeDetail.Controls.Add(this.labelSchoolNameValue);
            this.panelImgRangeDetail.Controls.Add(this.labelCheckType);
            this.panelImgRangeDetail.Controls.Add(this.labelImgType);
            this.panelImgRangeDetail.Controls.Add(this.labelSchoolName);
            this.panelImgRangeDetail.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelImgRangeDetail.Location = new System.Drawing.Point(23, 17);
            this.panelImgRangeDetail.Name = "panelImgRangeDetail";
            this.panelImgRangeDetail.Size = new System.Drawing.Size(725, 120);
            this.panelImgRangeDetail.TabIndex = 0;
            // 
            // labelCheckTypeValue
            // 
            this.labelCheckTypeValue.AutoSize = true;
            this.labelCheckTypeValue.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCheckTypeValue.Location = new System.Drawing.Point(104, 86);
            this.labelCheckTypeValue.Name = "labelCheckTypeValue";
            this.labelCheckTypeValue.Size = new System.Drawing.Size(66, 21);
            this.labelCheckTypeValue.TabIndex = 5;
            this.labelCheckTypeValue.Text = "xxx标签";
            this.labelCheckTypeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelImgTypeValue
            // 
            this.labelImgTypeValue.AutoSize = true;
            this.labelImgTypeValue.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelImgTypeValue.Location = new System.Drawing.Point(104, 48);
            this.labelImgTypeValue.Name = "labelImgTypeValue";
            this.labelImgTypeValue.Size = new System.Drawing.Size(66, 21);
            this.labelImgTypeValue.TabIndex = 4;
            this.labelImgTypeValue.Text = "xxx类型";
            this.labelImgTypeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSchoolNameValue
            // 
            this.labelSchoolNameValue.AutoSize = true;
            this.labelSchoolNameValue.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSchoolNameValue.Location = new System.Drawing.Point(104, 13);
            this.labelSchoolNameValue.Name = "labelSchoolNameValue";
            this.labelSchoolNameValue.Size = new System.Drawing.Size(66, 21);
            this.labelSchoolNameValue.TabIndex = 3;
            this.labelSchoolNameValue.Text = "xxx学校";
            this.labelSchoolNameValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCheckType
            // 
            this.labelCheckType.AutoSize = true;
            this.labelCheckType.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCheckType.Location = new System.Drawing.Point(8, 86);
            this.labelCheckType.Name = "labelCheckType";
            this.labelCheckType.Size = new System.Drawing.Size(78, 21);
            this.labelCheckType.TabIndex = 2;
            this.labelCheckType.Text = "筛选范围:";
            // 
            // labelImgType
            // 
            this.labelImgType.AutoSize = true;
            this.labelImgType.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelImgType.Location = new System.Drawing.Point(8, 48);
            this.labelImgType.Name = "labelImgType";
            this.labelImgType.Size = new System.Drawing.Size(78, 21);
            this.labelImgType.TabIndex = 1;
            this.labelImgType.Text = "图像类型:";
            // 
            // labelSchoolName
            // 
            this.labelSchoolName.AutoSize = true;
            this.labelSchoolName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelSchoolName.Location = new System.Drawing.Point(8, 13);
            this.labelSchoolName.Name = "labelSchoolName";
            this.labelSchoolName.Size = new System.Drawing.Size(78, 21);
            this.labelSchoolName.TabIndex = 0;
            this.labelSchoolName.Text = "学校名称:";
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(780, 650);
            this.Controls.Add(this.panelMainWindow);
            this.Controls.Add(this.panelSurroundRight);
            this.Controls.Add(this.panelSurroundLeft);
            this.Controls.Add(this.panelOperation);
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.panelSurroundBottom);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量答卷图像下载";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form2_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form2_FormClosed);
            this.Load += new System.EventHandler(this.Form2_Load);
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUserInfo)).EndInit();
            this.panelUserInfo.ResumeLayout(false);
            this.panelUserInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExamIcon)).EndInit();
            this.panelOperation.ResumeLayout(false);
            this.panelOperation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStartDownload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCancelDownload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStartZip)).EndInit();
            this.panelMainWindow.ResumeLayout(false);
            this.panelDowning.ResumeLayout(false);
            this.panelDowning.PerformLayout();
            this.panelWatiDown.ResumeLayout(false);
            this.panelWatiDown.PerformLayout();
            this.panelImgRangeDetail.ResumeLayout(false);
            this.panelImgRangeDetail.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelSurroundLeft;
        private System.Windows.Forms.Panel panelSurroundRight;
        private System.Windows.Forms.Panel panelSurroundBottom;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.PictureBox pictureBoxUserInfo;
        private System.Windows.Forms.Panel panelUserInfo;
        private System.Windows.Forms.Label labelUserInfo;
        private System.Windows.Forms.Label labelProgramInfo;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pictureBoxHelp;
        private System.Windows.Forms.Panel panelBlankLeft;
        private System.Windows.Forms.PictureBox pictureBoxExamIcon;
        private System.Windows.Forms.Label labelExamInfo;
        private System.Windows.Forms.Label labelKmInfo;
        private System.Windows.Forms.Panel panelOperation;
        private syvivia.KeepScrollPanel panelMainWindow;
        private System.Windows.Forms.PictureBox pictureBoxMin;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBoxMax;
        private System.Windows.Forms.Panel panelImgRangeDetail;
        private System.Windows.Forms.Label labelImgType;
        private System.Windows.Forms.Label labelSchoolName;
        private System.Windows.Forms.Label labelCheckType;
        private System.Windows.Forms.Label labelCheckTypeValue;
        private System.Windows.Forms.Label labelImgTypeValue;
        private System.Windows.Forms.Label labelSchoolNameValue;
        private System.Windows.Forms.Panel panelWatiDown;
        private System.Windows.Forms.Button buttonChangeDir;
        private System.Windows.Forms.TextBox tbExportFolder;
        private System.Windows.Forms.Label labelSaveDir;
        private System.Windows.Forms.Panel panelDowning;
        private System.Windows.Forms.Label labelDownProgress;
        private System.Windows.Forms.ProgressBar progressBarDown;
        private System.Windows.Forms.Label labelDownStat;
        private System.ComponentModel.BackgroundWorker backgroundDownload;
        private System.Windows.Forms.Panel panelVertiaclLine;
        private System.Windows.Forms.PictureBox pictureStartDownload;
        private System.Windows.Forms.PictureBox pictureCancelDownload;
        private System.Windows.Forms.PictureBox pictureStartZip;
        private System.Windows.Forms.Panel panelBlankRight;
        private System.Windows.Forms.Label labelTotalBytes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelTimeElasped;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelWaitDownNumValue;
        private System.Windows.Forms.Label labelWaitDownNum;
        private System.Windows.Forms.Label labelFreeSpace;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonViewImage;
    }
}
