namespace telteTra
{
    partial class FileConvertingForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pbLandscape = new System.Windows.Forms.PictureBox();
            this.pbProtrait = new System.Windows.Forms.PictureBox();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.rbLandscape1 = new System.Windows.Forms.RadioButton();
            this.pbLandScape1 = new System.Windows.Forms.PictureBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnProcess = new System.Windows.Forms.Button();
            this.btnCancelConvert = new System.Windows.Forms.Button();
            this.btnStartConvert = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gbDirection = new System.Windows.Forms.GroupBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gb3rdSetting = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbDPI = new System.Windows.Forms.ComboBox();
            this.cbSide = new System.Windows.Forms.ComboBox();
            this.gbTip = new System.Windows.Forms.GroupBox();
            this.tbTip = new System.Windows.Forms.TextBox();
            this.gbSrcFolder = new System.Windows.Forms.GroupBox();
            this.tbSrcFolder = new System.Windows.Forms.TextBox();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.gbFileList = new System.Windows.Forms.GroupBox();
            this.cbSelectAll = new System.Windows.Forms.CheckBox();
            this.dgvFileList = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvColumnImageOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumnImageFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumnSetup = new System.Windows.Forms.DataGridViewLinkColumn();
            this.dgvColumnDelete = new System.Windows.Forms.DataGridViewLinkColumn();
            this.tcFileConverter = new System.Windows.Forms.TabControl();
            this.backgroundConvert = new System.ComponentModel.BackgroundWorker();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProtrait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLandScape1)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.gbDirection.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gb3rdSetting.SuspendLayout();
            this.gbTip.SuspendLayout();
            this.gbSrcFolder.SuspendLayout();
            this.gbFileList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileList)).BeginInit();
            this.tcFileConverter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbLandscape
            // 
            this.pbLandscape.BackColor = System.Drawing.SystemColors.Control;
            this.pbLandscape.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbLandscape.Image = global::telteTra.Properties.Resources.landscape;
            this.pbLandscape.Location = new System.Drawing.Point(33, 14);
            this.pbLandscape.Name = "pbLandscape";
            this.pbLandscape.Size = new System.Drawing.Size(290, 200);
            this.pbLandscape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLandscape.TabIndex = 2;
            this.pbLandscape.TabStop = false;
            this.toolTip.SetToolTip(this.pbLandscape, "文字排列方向与图像方向平行");
            this.pbLandscape.Click += new System.EventHandler(this.pbLandscape_Click);
            // 
            // pbProtrait
            // 
            this.pbProtrait.BackColor = System.Drawing.SystemColors.Control;
            this.pbProtrait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbProtrait.Image = global::telteTra.Properties.Resources.portrait;
            this.pbProtrait.Location = new System.Drawing.Point(33, 219);
            this.pbProtrait.Name = "pbProtrait";
            this.pbProtrait.Size = new System.Drawing.Size(200, 290);
            this.pbProtrait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbProtrait.TabIndex = 3;
            this.pbProtrait.TabStop = false;
            this.toolTip.SetToolTip(this.pbProtrait, "文字排列方向与图像方向垂直");
            this.pbProtrait.Click += new System.EventHandler(this.pbPortrait_Click);
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(15, 108);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(14, 13);
            this.rbLandscape.TabIndex = 5;
            this.rbLandscape.TabStop = true;
            this.toolTip.SetToolTip(this.rbLandscape, "文字排列方向与图像方向平行");
            this.rbLandscape.UseVisualStyleBackColor = true;
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(13, 359);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(14, 13);
            this.rbPortrait.TabIndex = 6;
            this.rbPortrait.TabStop = true;
            this.toolTip.SetToolTip(this.rbPortrait, "文字排列方向与图像方向垂直");
            this.rbPortrait.UseVisualStyleBackColor = true;
            // 
            // rbLandscape1
            // 
            this.rbLandscape1.AutoSize = true;
            this.rbLandscape1.Location = new System.Drawing.Point(373, 255);
            this.rbLandscape1.Name = "rbLandscape1";
            this.rbLandscape1.Size = new System.Drawing.Size(14, 13);
            this.rbLandscape1.TabIndex = 8;
            this.rbLandscape1.TabStop = true;
            this.toolTip.SetToolTip(this.rbLandscape1, "文字排列方向与图像方向平行");
            this.rbLandscape1.UseVisualStyleBackColor = true;
            // 
            // pbLandScape1
            // 
            this.pbLandScape1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbLandScape1.Image = global::telteTra.Properties.Resources.landscape1;
            this.pbLandScape1.Location = new System.Drawing.Point(392, 14);
            this.pbLandScape1.Name = "pbLandScape1";
            this.pbLandScape1.Size = new System.Drawing.Size(322, 494);
            this.pbLandScape1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLandScape1.TabIndex = 7;
            this.pbLandScape1.TabStop = false;
            this.toolTip.SetToolTip(this.pbLandScape1, "文字排列方向与图像方向平行");
            this.pbLandScape1.Click += new System.EventHandler(this.pbLandScape1_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.panel2);
            this.tabPage4.Location = new System.Drawing.Point(4, 44);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(784, 520);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "第3步：开始转换并上传";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnPreview);
            this.panel2.Controls.Add(this.btnProcess);
            this.panel2.Controls.Add(this.btnCancelConvert);
            this.panel2.Controls.Add(this.btnStartConvert);
            this.panel2.Controls.Add(this.progressBar);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(778, 514);
            this.panel2.TabIndex = 0;
            // 
            // btnPreview
            // 
            this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreview.Location = new System.Drawing.Point(428, 277);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(100, 35);
            this.btnPreview.TabIndex = 11;
            this.btnPreview.Text = "预览图像";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnProcess
            // 
            this.btnProcess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProcess.Location = new System.Drawing.Point(26, 277);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(250, 35);
            this.btnProcess.TabIndex = 10;
            this.btnProcess.Text = "转换进度：0 / 0";
            this.btnProcess.UseVisualStyleBackColor = true;
            // 
            // btnCancelConvert
            // 
            this.btnCancelConvert.Enabled = false;
            this.btnCancelConvert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelConvert.Location = new System.Drawing.Point(652, 277);
            this.btnCancelConvert.Name = "btnCancelConvert";
            this.btnCancelConvert.Size = new System.Drawing.Size(100, 35);
            this.btnCancelConvert.TabIndex = 9;
            this.btnCancelConvert.Text = "取消转换";
            this.btnCancelConvert.UseVisualStyleBackColor = true;
            this.btnCancelConvert.Click += new System.EventHandler(this.btnCancelConvert_Click);
            // 
            // btnStartConvert
            // 
            this.btnStartConvert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartConvert.Location = new System.Drawing.Point(540, 277);
            this.btnStartConvert.Name = "btnStartConvert";
            this.btnStartConvert.Size = new System.Drawing.Size(100, 35);
            this.btnStartConvert.TabIndex = 7;
            this.btnStartConvert.Text = "开始转换";
            this.btnStartConvert.UseVisualStyleBackColor = true;
            this.btnStartConvert.Click += new System.EventHandler(this.btnStartConvert_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(26, 202);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(727, 57);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 8;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gbDirection);
            this.tabPage2.Location = new System.Drawing.Point(4, 44);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(784, 520);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "第2步：选择图像方向";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gbDirection
            // 
            this.gbDirection.Controls.Add(this.rbLandscape1);
            this.gbDirection.Controls.Add(this.pbLandScape1);
            this.gbDirection.Controls.Add(this.rbPortrait);
            this.gbDirection.Controls.Add(this.rbLandscape);
            this.gbDirection.Controls.Add(this.pbProtrait);
            this.gbDirection.Controls.Add(this.pbLandscape);
            this.gbDirection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDirection.Location = new System.Drawing.Point(3, 3);
            this.gbDirection.Name = "gbDirection";
            this.gbDirection.Size = new System.Drawing.Size(778, 514);
            this.gbDirection.TabIndex = 6;
            this.gbDirection.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gb3rdSetting);
            this.tabPage1.Controls.Add(this.gbTip);
            this.tabPage1.Controls.Add(this.gbSrcFolder);
            this.tabPage1.Controls.Add(this.gbFileList);
            this.tabPage1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tabPage1.Location = new System.Drawing.Point(4, 44);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(784, 520);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "第1步：选择图像文件夹";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gb3rdSetting
            // 
            this.gb3rdSetting.BackColor = System.Drawing.Color.White;
            this.gb3rdSetting.Controls.Add(this.label2);
            this.gb3rdSetting.Controls.Add(this.label1);
            this.gb3rdSetting.Controls.Add(this.cbDPI);
            this.gb3rdSetting.Controls.Add(this.cbSide);
            this.gb3rdSetting.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gb3rdSetting.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gb3rdSetting.Location = new System.Drawing.Point(8, 90);
            this.gb3rdSetting.Name = "gb3rdSetting";
            this.gb3rdSetting.Size = new System.Drawing.Size(768, 66);
            this.gb3rdSetting.TabIndex = 13;
            this.gb3rdSetting.TabStop = false;
            this.gb3rdSetting.Text = "第三方扫描设置";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(573, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "分辨率";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(139, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "扫描版面";
            // 
            // cbDPI
            // 
            this.cbDPI.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDPI.FormattingEnabled = true;
            this.cbDPI.Location = new System.Drawing.Point(632, 29);
            this.cbDPI.Name = "cbDPI";
            this.cbDPI.Size = new System.Drawing.Size(121, 24);
            this.cbDPI.TabIndex = 1;
            // 
            // cbSide
            // 
            this.cbSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSide.FormattingEnabled = true;
            this.cbSide.Items.AddRange(new object[] {
            "单面扫描",
            "双面扫描正反面拼接",
            "双面扫描正反面不拼接(即正反面分别成像)"});
            this.cbSide.Location = new System.Drawing.Point(215, 29);
            this.cbSide.Name = "cbSide";
            this.cbSide.Size = new System.Drawing.Size(347, 24);
            this.cbSide.TabIndex = 0;
            this.cbSide.SelectedIndexChanged += new System.EventHandler(this.cbSide_SelectedIndexChanged);
            // 
            // gbTip
            // 
            this.gbTip.BackColor = System.Drawing.Color.White;
            this.gbTip.Controls.Add(this.tbTip);
            this.gbTip.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbTip.Location = new System.Drawing.Point(8, 355);
            this.gbTip.Name = "gbTip";
            this.gbTip.Size = new System.Drawing.Size(768, 156);
            this.gbTip.TabIndex = 12;
            this.gbTip.TabStop = false;
            this.gbTip.Text = "功能说明";
            // 
            // tbTip
            // 
            this.tbTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbTip.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbTip.Location = new System.Drawing.Point(3, 22);
            this.tbTip.Multiline = true;
            this.tbTip.Name = "tbTip";
            this.tbTip.ReadOnly = true;
            this.tbTip.Size = new System.Drawing.Size(762, 131);
            this.tbTip.TabIndex = 0;
            // 
            // gbSrcFolder
            // 
            this.gbSrcFolder.BackColor = System.Drawing.Color.White;
            this.gbSrcFolder.Controls.Add(this.tbSrcFolder);
            this.gbSrcFolder.Controls.Add(this.btnBrowser);
            this.gbSrcFolder.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbSrcFolder.Location = new System.Drawing.Point(8, 10);
            this.gbSrcFolder.Name = "gbSrcFolder";
            this.gbSrcFolder.Size = new System.Drawing.Size(768, 66);
            this.gbSrcFolder.TabIndex = 8;
            this.gbSrcFolder.TabStop = false;
            this.gbSrcFolder.Text = "选择图像文件夹";
            // 
            // tbSrcFolder
            // 
            this.tbSrcFolder.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbSrcFolder.Location = new System.Drawing.Point(138, 28);
            this.tbSrcFolder.Name = "tbSrcFolder";
            this.tbSrcFolder.ReadOnly = true;
            this.tbSrcFolder.Size = new System.Drawing.Size(489, 26);
            this.tbSrcFolder.TabIndex = 3;
            // 
            // btnBrowser
            // 
            this.btnBrowser.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBrowser.Location = new System.Drawing.Point(635, 25);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(118, 31);
            this.btnBrowser.TabIndex = 4;
            this.btnBrowser.Text = "浏览";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // gbFileList
            // 
            this.gbFileList.BackColor = System.Drawing.Color.White;
            this.gbFileList.Controls.Add(this.cbSelectAll);
            this.gbFileList.Controls.Add(this.dgvFileList);
            this.gbFileList.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbFileList.Location = new System.Drawing.Point(8, 172);
            this.gbFileList.Name = "gbFileList";
            this.gbFileList.Size = new System.Drawing.Size(768, 168);
            this.gbFileList.TabIndex = 9;
            this.gbFileList.TabStop = false;
            this.gbFileList.Text = "图像文件列表";
            // 
            // cbSelectAll
            // 
            this.cbSelectAll.AutoSize = true;
            this.cbSelectAll.Location = new System.Drawing.Point(10, 25);
            this.cbSelectAll.Name = "cbSelectAll";
            this.cbSelectAll.Size = new System.Drawing.Size(59, 20);
            this.cbSelectAll.TabIndex = 1;
            this.cbSelectAll.Text = "全选";
            this.cbSelectAll.UseVisualStyleBackColor = true;
            this.cbSelectAll.Click += new System.EventHandler(this.cbSelectAll_Click);
            // 
            // dgvFileList
            // 
            this.dgvFileList.AllowUserToAddRows = false;
            this.dgvFileList.AllowUserToDeleteRows = false;
            this.dgvFileList.AllowUserToResizeColumns = false;
            this.dgvFileList.AllowUserToResizeRows = false;
            this.dgvFileList.BackgroundColor = System.Drawing.SystemColors.Menu;
            this.dgvFileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFileList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.dgvColumnImageOrder,
            this.dgvColumnImageFile,
            this.dgvColumnSetup,
            this.dgvColumnDelete});
            this.dgvFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFileList.Location = new System.Drawing.Point(3, 22);
            this.dgvFileList.MultiSelect = false;
            this.dgvFileList.Name = "dgvFileList";
            this.dgvFileList.ReadOnly = true;
            this.dgvFileList.RowHeadersVisible = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvFileList.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvFileList.RowTemplate.Height = 23;
            this.dgvFileList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvFileList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFileList.Size = new System.Drawing.Size(762, 143);
            this.dgvFileList.TabIndex = 0;
            this.dgvFileList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFileList_CellClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Width = 80;
            // 
            // dgvColumnImageOrder
            // 
            this.dgvColumnImageOrder.HeaderText = "序号";
            this.dgvColumnImageOrder.Name = "dgvColumnImageOrder";
            this.dgvColumnImageOrder.ReadOnly = true;
            this.dgvColumnImageOrder.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvColumnImageOrder.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvColumnImageFile
            // 
            this.dgvColumnImageFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumnImageFile.HeaderText = "图像文件";
            this.dgvColumnImageFile.Name = "dgvColumnImageFile";
            this.dgvColumnImageFile.ReadOnly = true;
            this.dgvColumnImageFile.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvColumnImageFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvColumnSetup
            // 
            this.dgvColumnSetup.HeaderText = "";
            this.dgvColumnSetup.Name = "dgvColumnSetup";
            this.dgvColumnSetup.ReadOnly = true;
            this.dgvColumnSetup.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvColumnSetup.Text = "查看图像";
            this.dgvColumnSetup.UseColumnTextForLinkValue = true;
            this.dgvColumnSetup.Width = 70;
            // 
            // dgvColumnDelete
            // 
            this.dgvColumnDelete.HeaderText = "";
            this.dgvColumnDelete.Name = "dgvColumnDelete";
            this.dgvColumnDelete.ReadOnly = true;
            this.dgvColumnDelete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvColumnDelete.Text = "删除图像";
            this.dgvColumnDelete.UseColumnTextForLinkValue = true;
            this.dgvColumnDelete.Width = 70;
            // 
            // tcFileConverter
            // 
            this.tcFileConverter.Controls.Add(this.tabPage1);
            this.tcFileConverter.Controls.Add(this.tabPage2);
            this.tcFileConverter.Controls.Add(this.tabPage4);
            this.tcFileConverter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcFileConverter.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcFileConverter.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tcFileConverter.ItemSize = new System.Drawing.Size(170, 40);
            this.tcFileConverter.Location = new System.Drawing.Point(0, 0);
            this.tcFileConverter.Name = "tcFileConverter";
            this.tcFileConverter.SelectedIndex = 0;
            this.tcFileConverter.Size = new System.Drawing.Size(792, 568);
            this.tcFileConverter.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tcFileConverter.TabIndex = 0;
            this.tcFileConverter.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tcFileConverter_DrawItem);
            // 
            // backgroundConvert
            // 
            this.backgroundConvert.WorkerReportsProgress = true;
            this.backgroundConvert.WorkerSupportsCancellation = true;
            this.backgroundConvert.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundConvert_DoWork);
            this.backgroundConvert.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundConvert_ProgressChanged);
            this.backgroundConvert.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundConvert_RunWorkerCompleted);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // FileConvertingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(792, 568);
            this.Controls.Add(this.tcFileConverter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileConvertingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "本地图像文件上传工具";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileConvertingForm_FormClosing);
            this.Load += new System.EventHandler(this.FileConvertingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProtrait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLandScape1)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.gbDirection.ResumeLayout(false);
            this.gbDirection.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.gb3rdSetting.ResumeLayout(false);
            this.gb3rdSetting.PerformLayout();
            this.gbTip.ResumeLayout(false);
            this.gbTip.PerformLayout();
            this.gbSrcFolder.ResumeLayout(false);
            this.gbSrcFolder.PerformLayout();
            this.gbFileList.ResumeLayout(false);
            this.gbFileList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileList)).EndInit();
            this.tcFileConverter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox gbDirection;
        private System.Windows.Forms.RadioButton rbLandscape1;
        private System.Windows.Forms.PictureBox pbLandScape1;
        private System.Windows.Forms.RadioButton rbPortrait;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.PictureBox pbProtrait;
        private System.Windows.Forms.PictureBox pbLandscape;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox gbTip;
        private System.Windows.Forms.TextBox tbTip;
        private System.Windows.Forms.GroupBox gbSrcFolder;
        private System.Windows.Forms.TextBox tbSrcFolder;
        private System.Windows.Forms.Button btnBrowser;
        private System.Windows.Forms.GroupBox gbFileList;
        private System.Windows.Forms.DataGridView dgvFileList;
        private System.Windows.Forms.TabControl tcFileConverter;
        private System.Windows.Forms.GroupBox gb3rdSetting;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbDPI;
        private System.Windows.Forms.ComboBox cbSide;
        private System.ComponentModel.BackgroundWorker backgroundConvert;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Button btnProcess;
        private System.Windows.Forms.Button btnCancelConvert;
        private System.Windows.Forms.Button btnStartConvert;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.CheckBox cbSelectAll;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumnImageOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumnImageFile;
        private System.Windows.Forms.DataGridViewLinkColumn dgvColumnSetup;
        private System.Windows.Forms.DataGridViewLinkColumn dgvColumnDelete;
    }
}
