namespace velmeVik
{
    partial class UpdateForm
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
            this.panelTitle = new System.Windows.Forms.Panel();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelTip5 = new System.Windows.Forms.Label();
            this.labelUpdateContent5 = new System.Windows.Forms.Label();
            this.tbUpdateContent5 = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.labelTip4 = new System.Windows.Forms.Label();
            this.llInstall = new System.Windows.Forms.LinkLabel();
            this.labelUpdateContent4 = new System.Windows.Forms.Label();
            this.tbUpdateContent4 = new System.Windows.Forms.TextBox();
            this.labelVersion4 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.labelTip3 = new System.Windows.Forms.Label();
            this.labelUpdateContent3 = new System.Windows.Forms.Label();
            this.tbUpdateContent3 = new System.Windows.Forms.TextBox();
            this.labelVersion3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelTip2 = new System.Windows.Forms.Label();
            this.labelUpdating = new System.Windows.Forms.Label();
            this.pbUpdating = new System.Windows.Forms.ProgressBar();
            this.labelUpdateContent2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelTip1 = new System.Windows.Forms.Label();
            this.labelUpdateContent1 = new System.Windows.Forms.Label();
            this.tbUpdateContent1 = new System.Windows.Forms.TextBox();
            this.labelVersion1 = new System.Windows.Forms.Label();
            this.panel0 = new System.Windows.Forms.Panel();
            this.labelTip0 = new System.Windows.Forms.Label();
            this.panelLeft0 = new System.Windows.Forms.Panel();
            this.panelRight0 = new System.Windows.Forms.Panel();
            this.panelBottom0 = new System.Windows.Forms.Panel();
            this.panelBottom1 = new System.Windows.Forms.Panel();
            this.panelRight1 = new System.Windows.Forms.Panel();
            this.panelLeft1 = new System.Windows.Forms.Panel();
            this.panelBottom2 = new System.Windows.Forms.Panel();
            this.panelRight2 = new System.Windows.Forms.Panel();
            this.panelLeft2 = new System.Windows.Forms.Panel();
            this.panelBottom3 = new System.Windows.Forms.Panel();
            this.panelRight3 = new System.Windows.Forms.Panel();
            this.panelLeft3 = new System.Windows.Forms.Panel();
            this.panelBottom4 = new System.Windows.Forms.Panel();
            this.panelRight4 = new System.Windows.Forms.Panel();
            this.panelLeft4 = new System.Windows.Forms.Panel();
            this.panelBottom5 = new System.Windows.Forms.Panel();
            this.panelRight5 = new System.Windows.Forms.Panel();
            this.panelLeft5 = new System.Windows.Forms.Panel();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel0.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelTitle.Controls.Add(this.pictureBoxClose);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(1920, 30);
            this.panelTitle.TabIndex = 0;
            this.panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxClose.Image = global::velmeVik.Properties.Resources.syvivia_close;
            this.pictureBoxClose.Location = new System.Drawing.Point(1890, 0);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 0;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            this.pictureBoxClose.MouseEnter += new System.EventHandler(this.pictureBoxClose_MouseEnter);
            this.pictureBoxClose.MouseLeave += new System.EventHandler(this.pictureBoxClose_MouseLeave);
            // 
            // panel5
            // 
            this.panel5.BackgroundImage = global::velmeVik.Properties.Resources.update5;
            this.panel5.Controls.Add(this.panelBottom5);
            this.panel5.Controls.Add(this.panelRight5);
            this.panel5.Controls.Add(this.panelLeft5);
            this.panel5.Controls.Add(this.labelTip5);
            this.panel5.Controls.Add(this.labelUpdateContent5);
            this.panel5.Controls.Add(this.tbUpdateContent5);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(1600, 30);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(320, 400);
            this.panel5.TabIndex = 6;
            this.panel5.Tag = "5";
            this.panel5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // labelTip5
            // 
            this.labelTip5.AutoSize = true;
            this.labelTip5.BackColor = System.Drawing.Color.White;
            this.labelTip5.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTip5.ForeColor = System.Drawing.Color.Red;
            this.labelTip5.Location = new System.Drawing.Point(114, 200);
            this.labelTip5.Name = "labelTip5";
            this.labelTip5.Size = new System.Drawing.Size(92, 27);
            this.labelTip5.TabIndex = 11;
            this.labelTip5.Text = "更新失败";
            // 
            // labelUpdateContent5
            // 
            this.labelUpdateContent5.AutoSize = true;
            this.labelUpdateContent5.BackColor = System.Drawing.Color.White;
            this.labelUpdateContent5.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUpdateContent5.ForeColor = System.Drawing.Color.Red;
            this.labelUpdateContent5.Location = new System.Drawing.Point(20, 268);
            this.labelUpdateContent5.Name = "labelUpdateContent5";
            this.labelUpdateContent5.Size = new System.Drawing.Size(90, 21);
            this.labelUpdateContent5.TabIndex = 8;
            this.labelUpdateContent5.Text = "错误信息：";
            // 
            // tbUpdateContent5
            // 
            this.tbUpdateContent5.BackColor = System.Drawing.Color.White;
            this.tbUpdateContent5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbUpdateContent5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tbUpdateContent5.Location = new System.Drawing.Point(20, 293);
            this.tbUpdateContent5.Multiline = true;
            this.tbUpdateContent5.Name = "tbUpdateContent5";
            this.tbUpdateContent5.ReadOnly = true;
            this.tbUpdateContent5.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbUpdateContent5.Size = new System.Drawing.Size(280, 95);
            this.tbUpdateContent5.TabIndex = 7;
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = global::velmeVik.Properties.Resources.update4;
            this.panel4.Controls.Add(this.panelBottom4);
            this.panel4.Controls.Add(this.panelRight4);
            this.panel4.Controls.Add(this.panelLeft4);
            this.panel4.Controls.Add(this.label4);
            this.panel4.Controls.Add(this.labelTip4);
            this.panel4.Controls.Add(this.llInstall);
            this.panel4.Controls.Add(this.labelUpdateContent4);
            this.panel4.Controls.Add(this.tbUpdateContent4);
            this.panel4.Controls.Add(this.labelVersion4);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(1280, 30);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(320, 400);
            this.panel4.TabIndex = 5;
            this.panel4.Tag = "4";
            this.panel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(20, 237);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 21);
            this.label4.TabIndex = 12;
            this.label4.Text = "版本号：";
            // 
            // labelTip4
            // 
            this.labelTip4.AutoSize = true;
            this.labelTip4.BackColor = System.Drawing.Color.White;
            this.labelTip4.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTip4.Location = new System.Drawing.Point(64, 200);
            this.labelTip4.Name = "labelTip4";
            this.labelTip4.Size = new System.Drawing.Size(192, 27);
            this.labelTip4.TabIndex = 11;
            this.labelTip4.Text = "安装包已下载至桌面";
            // 
            // llInstall
            // 
            this.llInstall.AutoSize = true;
            this.llInstall.BackColor = System.Drawing.Color.White;
            this.llInstall.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.llInstall.Location = new System.Drawing.Point(195, 240);
            this.llInstall.Name = "llInstall";
            this.llInstall.Size = new System.Drawing.Size(63, 14);
            this.llInstall.TabIndex = 9;
            this.llInstall.TabStop = true;
            this.llInstall.Text = "立即安装";
            this.llInstall.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llInstall_LinkClicked);
            // 
            // labelUpdateContent4
            // 
            this.labelUpdateContent4.AutoSize = true;
            this.labelUpdateContent4.BackColor = System.Drawing.Color.White;
            this.labelUpdateContent4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUpdateContent4.Location = new System.Drawing.Point(20, 268);
            this.labelUpdateContent4.Name = "labelUpdateContent4";
            this.labelUpdateContent4.Size = new System.Drawing.Size(90, 21);
            this.labelUpdateContent4.TabIndex = 8;
            this.labelUpdateContent4.Text = "更新内容：";
            // 
            // tbUpdateContent4
            // 
            this.tbUpdateContent4.BackColor = System.Drawing.Color.White;
            this.tbUpdateContent4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbUpdateContent4.Location = new System.Drawing.Point(20, 293);
            this.tbUpdateContent4.Multiline = true;
            this.tbUpdateContent4.Name = "tbUpdateContent4";
            this.tbUpdateContent4.ReadOnly = true;
            this.tbUpdateContent4.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbUpdateContent4.Size = new System.Drawing.Size(280, 95);
            this.tbUpdateContent4.TabIndex = 7;
            // 
            // labelVersion4
            // 
            this.labelVersion4.AutoSize = true;
            this.labelVersion4.BackColor = System.Drawing.Color.White;
            this.labelVersion4.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelVersion4.ForeColor = System.Drawing.Color.SeaGreen;
            this.labelVersion4.Location = new System.Drawing.Point(90, 237);
            this.labelVersion4.Name = "labelVersion4";
            this.labelVersion4.Size = new System.Drawing.Size(82, 20);
            this.labelVersion4.TabIndex = 0;
            this.labelVersion4.Text = "2020.11.5.1";
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::velmeVik.Properties.Resources.update3;
            this.panel3.Controls.Add(this.panelBottom3);
            this.panel3.Controls.Add(this.panelRight3);
            this.panel3.Controls.Add(this.panelLeft3);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.labelTip3);
            this.panel3.Controls.Add(this.labelUpdateContent3);
            this.panel3.Controls.Add(this.tbUpdateContent3);
            this.panel3.Controls.Add(this.labelVersion3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(960, 30);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(320, 400);
            this.panel3.TabIndex = 4;
            this.panel3.Tag = "3";
            this.panel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(20, 237);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 21);
            this.label3.TabIndex = 11;
            this.label3.Text = "版本号：";
            // 
            // labelTip3
            // 
            this.labelTip3.AutoSize = true;
            this.labelTip3.BackColor = System.Drawing.Color.White;
            this.labelTip3.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTip3.Location = new System.Drawing.Point(114, 200);
            this.labelTip3.Name = "labelTip3";
            this.labelTip3.Size = new System.Drawing.Size(92, 27);
            this.labelTip3.TabIndex = 10;
            this.labelTip3.Text = "更新成功";
            // 
            // labelUpdateContent3
            // 
            this.labelUpdateContent3.AutoSize = true;
            this.labelUpdateContent3.BackColor = System.Drawing.Color.White;
            this.labelUpdateContent3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUpdateContent3.Location = new System.Drawing.Point(20, 268);
            this.labelUpdateContent3.Name = "labelUpdateContent3";
            this.labelUpdateContent3.Size = new System.Drawing.Size(90, 21);
            this.labelUpdateContent3.TabIndex = 8;
            this.labelUpdateContent3.Text = "更新内容：";
            // 
            // tbUpdateContent3
            // 
            this.tbUpdateContent3.BackColor = System.Drawing.Color.White;
            this.tbUpdateContent3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbUpdateContent3.Location = new System.Drawing.Point(20, 293);
            this.tbUpdateContent3.Multiline = true;
            this.tbUpdateContent3.Name = "tbUpdateContent3";
            this.tbUpdateContent3.ReadOnly = true;
            this.tbUpdateContent3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbUpdateContent3.Size = new System.Drawing.Size(280, 95);
            this.tbUpdateContent3.TabIndex = 7;
            // 
            // labelVersion3
            // 
            this.labelVersion3.AutoSize = true;
            this.labelVersion3.BackColor = System.Drawing.Color.White;
            this.labelVersion3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelVersion3.ForeColor = System.Drawing.Color.SeaGreen;
            this.labelVersion3.Location = new System.Drawing.Point(90, 237);
            this.labelVersion3.Name = "labelVersion3";
            this.labelVersion3.Size = new System.Drawing.Size(82, 20);
            this.labelVersion3.TabIndex = 0;
            this.labelVersion3.Text = "2020.11.5.1";
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::velmeVik.Properties.Resources.update2;
            this.panel2.Controls.Add(this.panelBottom2);
            this.panel2.Controls.Add(this.panelRight2);
            this.panel2.Controls.Add(this.panelLeft2);
            this.panel2.Controls.Add(this.labelTip2);
            this.panel2.Controls.Add(this.labelUpdating);
            this.panel2.Controls.Add(this.pbUpdating);
            this.panel2.Controls.Add(this.labelUpdateContent2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(640, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(320, 400);
            this.panel2.TabIndex = 3;
            this.panel2.Tag = "2";
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // labelTip2
            // 
            this.labelTip2.AutoSize = true;
            this.labelTip2.BackColor = System.Drawing.Color.White;
            this.labelTip2.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTip2.Location = new System.Drawing.Point(114, 200);
            this.labelTip2.Name = "labelTip2";
            this.labelTip2.Size = new System.Drawing.Size(92, 27);
            this.labelTip2.TabIndex = 12;
            this.labelTip2.Text = "软件更新";
            // 
            // labelUpdating
            // 
            this.labelUpdating.AutoSize = true;
            this.labelUpdating.BackColor = System.Drawing.Color.White;
            this.labelUpdating.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUpdating.Location = new System.Drawing.Point(148, 345);
            this.labelUpdating.Name = "labelUpdating";
            this.labelUpdating.Size = new System.Drawing.Size(24, 16);
            this.labelUpdating.TabIndex = 11;
            this.labelUpdating.Text = "0%";
            // 
            // pbUpdating
            // 
            this.pbUpdating.BackColor = System.Drawing.Color.White;
            this.pbUpdating.Location = new System.Drawing.Point(20, 306);
            this.pbUpdating.Name = "pbUpdating";
            this.pbUpdating.Size = new System.Drawing.Size(280, 23);
            this.pbUpdating.Step = 1;
            this.pbUpdating.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbUpdating.TabIndex = 10;
            // 
            // labelUpdateContent2
            // 
            this.labelUpdateContent2.AutoSize = true;
            this.labelUpdateContent2.BackColor = System.Drawing.Color.White;
            this.labelUpdateContent2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUpdateContent2.ForeColor = System.Drawing.Color.Red;
            this.labelUpdateContent2.Location = new System.Drawing.Point(20, 268);
            this.labelUpdateContent2.Name = "labelUpdateContent2";
            this.labelUpdateContent2.Size = new System.Drawing.Size(202, 21);
            this.labelUpdateContent2.TabIndex = 9;
            this.labelUpdateContent2.Text = "正在更新中，请勿关闭程序";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::velmeVik.Properties.Resources.update1;
            this.panel1.Controls.Add(this.panelBottom1);
            this.panel1.Controls.Add(this.panelRight1);
            this.panel1.Controls.Add(this.panelLeft1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.labelTip1);
            this.panel1.Controls.Add(this.labelUpdateContent1);
            this.panel1.Controls.Add(this.tbUpdateContent1);
            this.panel1.Controls.Add(this.labelVersion1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(320, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(320, 400);
            this.panel1.TabIndex = 2;
            this.panel1.Tag = "1";
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(20, 237);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 10;
            this.label1.Text = "版本号：";
            // 
            // labelTip1
            // 
            this.labelTip1.AutoSize = true;
            this.labelTip1.BackColor = System.Drawing.Color.White;
            this.labelTip1.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTip1.Location = new System.Drawing.Point(54, 200);
            this.labelTip1.Name = "labelTip1";
            this.labelTip1.Size = new System.Drawing.Size(212, 27);
            this.labelTip1.TabIndex = 9;
            this.labelTip1.Text = "当前软件版本是最新的";
            // 
            // labelUpdateContent1
            // 
            this.labelUpdateContent1.AutoSize = true;
            this.labelUpdateContent1.BackColor = System.Drawing.Color.White;
            this.labelUpdateContent1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelUpdateContent1.Location = new System.Drawing.Point(20, 268);
            this.labelUpdateContent1.Name = "labelUpdateContent1";
            this.labelUpdateContent1.Size = new System.Drawing.Size(122, 21);
            this.labelUpdateContent1.TabIndex = 8;
            this.labelUpdateContent1.Text = "最近更新内容：";
            // 
            // tbUpdateContent1
            // 
            this.tbUpdateContent1.BackColor = System.Drawing.Color.White;
            this.tbUpdateContent1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbUpdateContent1.Location = new System.Drawing.Point(20, 293);
            this.tbUpdateContent1.Multiline = true;
            this.tbUpdateContent1.Name = "tbUpdateContent1";
            this.tbUpdateContent1.ReadOnly = true;
            this.tbUpdateContent1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbUpdateContent1.Size = new System.Drawing.Size(280, 95);
            this.tbUpdateContent1.TabIndex = 7;
            // 
            // labelVersion1
            // 
            this.labelVersion1.AutoSize = true;
            this.labelVersion1.BackColor = System.Drawing.Color.White;
            this.labelVersion1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelVersion1.ForeColor = System.Drawing.Color.SeaGreen;
            this.labelVersion1.Location = new System.Drawing.Point(90, 237);
            this.labelVersion1.Name = "labelVersion1";
            this.labelVersion1.Size = new System.Drawing.Size(94, 21);
            this.labelVersion1.TabIndex = 0;
            this.labelVersion1.Text = "2020.11.5.1";
            // 
            // panel0
            // 
            this.panel0.BackgroundImage = global::velmeVik.Properties.Resources.update0;
            this.panel0.Controls.Add(this.panelBottom0);
            this.panel0.Controls.Add(this.panelRight0);
            this.panel0.Controls.Add(this.panelLeft0);
            this.panel0.Controls.Add(this.labelTip0);
            this.panel0.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel0.Location = new System.Drawing.Point(0, 30);
            this.panel0.Name = "panel0";
            this.panel0.Size = new System.Drawing.Size(320, 400);
            this.panel0.TabIndex = 1;
            this.panel0.Tag = "0";
            this.panel0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
            // 
            // labelTip0
            // 
            this.labelTip0.AutoSize = true;
            this.labelTip0.BackColor = System.Drawing.Color.White;
            this.labelTip0.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTip0.Location = new System.Drawing.Point(86, 200);
            this.labelTip0.Name = "labelTip0";
            this.labelTip0.Size = new System.Drawing.Size(148, 27);
            this.labelTip0.TabIndex = 10;
            this.labelTip0.Text = "正在检查更新…";
            // 
            // panelLeft0
            // 
            this.panelLeft0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelLeft0.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft0.Location = new System.Drawing.Point(0, 0);
            this.panelLeft0.Name = "panelLeft0";
            this.panelLeft0.Size = new System.Drawing.Size(5, 400);
            this.panelLeft0.TabIndex = 11;
            // 
            // panelRight0
            // 
            this.panelRight0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelRight0.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight0.Location = new System.Drawing.Point(315, 0);
            this.panelRight0.Name = "panelRight0";
            this.panelRight0.Size = new System.Drawing.Size(5, 400);
            this.panelRight0.TabIndex = 12;
            // 
            // panelBottom0
            // 
            this.panelBottom0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelBottom0.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom0.Location = new System.Drawing.Point(5, 395);
            this.panelBottom0.Name = "panelBottom0";
            this.panelBottom0.Size = new System.Drawing.Size(310, 5);
            this.panelBottom0.TabIndex = 13;
            // 
            // panelBottom1
            // 
            this.panelBottom1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelBottom1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom1.Location = new System.Drawing.Point(5, 395);
            this.panelBottom1.Name = "panelBottom1";
            this.panelBottom1.Size = new System.Drawing.Size(310, 5);
            this.panelBottom1.TabIndex = 16;
            // 
            // panelRight1
            // 
            this.panelRight1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelRight1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight1.Location = new System.Drawing.Point(315, 0);
            this.panelRight1.Name = "panelRight1";
            this.panelRight1.Size = new System.Drawing.Size(5, 400);
            this.panelRight1.TabIndex = 15;
            // 
            // panelLeft1
            // 
            this.panelLeft1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelLeft1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft1.Location = new System.Drawing.Point(0, 0);
            this.panelLeft1.Name = "panelLeft1";
            this.panelLeft1.Size = new System.Drawing.Size(5, 400);
            this.panelLeft1.TabIndex = 14;
            // 
            // panelBottom2
            // 
            this.panelBottom2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelBottom2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom2.Location = new System.Drawing.Point(5, 395);
            this.panelBottom2.Name = "panelBottom2";
            this.panelBottom2.Size = new System.Drawing.Size(310, 5);
            this.panelBottom2.TabIndex = 16;
            // 
            // panelRight2
            // 
            this.panelRight2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelRight2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight2.Location = new System.Drawing.Point(315, 0);
            this.panelRight2.Name = "panelRight2";
            this.panelRight2.Size = new System.Drawing.Size(5, 400);
            this.panelRight2.TabIndex = 15;
            // 
            // panelLeft2
            // 
            this.panelLeft2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelLeft2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft2.Location = new System.Drawing.Point(0, 0);
            this.panelLeft2.Name = "panelLeft2";
            this.panelLeft2.Size = new System.Drawing.Size(5, 400);
            this.panelLeft2.TabIndex = 14;
            // 
            // panelBottom3
            // 
            this.panelBottom3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelBottom3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom3.Location = new System.Drawing.Point(5, 395);
            this.panelBottom3.Name = "panelBottom3";
            this.panelBottom3.Size = new System.Drawing.Size(310, 5);
            this.panelBottom3.TabIndex = 16;
            // 
            // panelRight3
            // 
            this.panelRight3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelRight3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight3.Location = new System.Drawing.Point(315, 0);
            this.panelRight3.Name = "panelRight3";
            this.panelRight3.Size = new System.Drawing.Size(5, 400);
            this.panelRight3.TabIndex = 15;
            // 
            // panelLeft3
            // 
            this.panelLeft3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelLeft3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft3.Location = new System.Drawing.Point(0, 0);
            this.panelLeft3.Name = "panelLeft3";
            this.panelLeft3.Size = new System.Drawing.Size(5, 400);
            this.panelLeft3.TabIndex = 14;
            // 
            // panelBottom4
            // 
            this.panelBottom4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelBottom4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom4.Location = new System.Drawing.Point(5, 395);
            this.panelBottom4.Name = "panelBottom4";
            this.panelBottom4.Size = new System.Drawing.Size(310, 5);
            this.panelBottom4.TabIndex = 16;
            // 
            // panelRight4
            // 
            this.panelRight4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelRight4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight4.Location = new System.Drawing.Point(315, 0);
            this.panelRight4.Name = "panelRight4";
            this.panelRight4.Size = new System.Drawing.Size(5, 400);
            this.panelRight4.TabIndex = 15;
            // 
            // panelLeft4
            // 
            this.panelLeft4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(148)))), ((int)(((byte)(250)))));
            this.panelLeft4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft4.Location = new System.Drawing.Point(0, 0);
            this.panelLeft4.Name = "panelLeft4";
            this.panelLeft4.Size = new System.Drawing.Size(5, 400);
            this.panelLeft4.TabIndex = 14;
            // 
            // panelBottom5
            // 
            this.panelBottom5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(173)))), ((int)(((byte)(43)))));
            this.panelBottom5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom5.Location = new System.Drawing.Point(5, 395);
            this.panelBottom5.Name = "panelBottom5";
            this.panelBottom5.Size = new System.Drawing.Size(310, 5);
            this.panelBottom5.TabIndex = 16;
            // 
            // panelRight5
            // 
            this.panelRight5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(173)))), ((int)(((byte)(43)))));
            this.panelRight5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight5.Location = new System.Drawing.Point(315, 0);
            this.panelRight5.Name = "panelRight5";
            this.panelRight5.Size = new System.Drawing.Size(5, 400);
            this.panelRight5.TabIndex = 15;
            // 
            // panelLeft5
            // 
            this.panelLeft5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(173)))), ((int)(((byte)(43)))));
            this.panelLeft5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft5.Location = new System.Drawing.Point(0, 0);
            this.panelLeft5.Name = "panelLeft5";
            this.panelLeft5.Size = new System.Drawing.Size(5, 400);
            this.panelLeft5.TabIndex = 14;
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 430);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel0);
            this.Controls.Add(this.panelTitle);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "安装包更新";
            this.Load += new System.EventHandler(this.FormUpload_Load);
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel0.ResumeLayout(false);
            this.panel0.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.Panel panel0;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelVersion1;
        private System.Windows.Forms.TextBox tbUpdateContent1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelUpdateContent1;
        private System.Windows.Forms.Label labelUpdateContent2;
        private System.Windows.Forms.Label labelUpdating;
        private System.Windows.Forms.ProgressBar pbUpdating;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelUpdateContent3;
        private System.Windows.Forms.TextBox tbUpdateContent3;
        private System.Windows.Forms.Label labelVersion3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label labelUpdateContent4;
        private System.Windows.Forms.TextBox tbUpdateContent4;
        private System.Windows.Forms.Label labelVersion4;
        private System.Windows.Forms.LinkLabel llInstall;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label labelUpdateContent5;
        private System.Windows.Forms.TextBox tbUpdateContent5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelTip1;
        private System.Windows.Forms.Label labelTip2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelTip3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelTip4;
        private System.Windows.Forms.Label labelTip5;
        private System.Windows.Forms.Label labelTip0;
        private System.Windows.Forms.Panel panelBottom5;
        private System.Windows.Forms.Panel panelRight5;
        private System.Windows.Forms.Panel panelLeft5;
        private System.Windows.Forms.Panel panelBottom4;
        private System.Windows.Forms.Panel panelRight4;
        private System.Windows.Forms.Panel panelLeft4;
        private System.Windows.Forms.Panel panelBottom3;
        private System.Windows.Forms.Panel panelRight3;
        private System.Windows.Forms.Panel panelLeft3;
        private System.Windows.Forms.Panel panelBottom2;
        private System.Windows.Forms.Panel panelRight2;
        private System.Windows.Forms.Panel panelLeft2;
        private System.Windows.Forms.Panel panelBottom1;
        private System.Windows.Forms.Panel panelRight1;
        private System.Windows.Forms.Panel panelLeft1;
        private System.Windows.Forms.Panel panelBottom0;
        private System.Windows.Forms.Panel panelRight0;
        private System.Windows.Forms.Panel panelLeft0;
    }
}
