namespace selreTia
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelProgramInfo = new System.Windows.Forms.Label();
            this.labelExamInfo = new System.Windows.Forms.Label();
            this.labelKmInfo = new System.Windows.Forms.Label();
            this.btnSwitchKM = new System.Windows.Forms.Button();
            this.labelUserInfo = new System.Windows.Forms.Label();
            this.panelTool = new System.Windows.Forms.Panel();
            this.pictureBoxSave = new System.Windows.Forms.PictureBox();
            this.labelSave = new System.Windows.Forms.Label();
            this.pictureBoxClear = new System.Windows.Forms.PictureBox();
            this.labelClear = new System.Windows.Forms.Label();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.labelPreview = new System.Windows.Forms.Label();
            this.pictureBoxAutoCutting = new System.Windows.Forms.PictureBox();
            this.labelAutoCutting = new System.Windows.Forms.Label();
            this.pictureBoxClassfy = new System.Windows.Forms.PictureBox();
            this.labelClassfy = new System.Windows.Forms.Label();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.btnRatio = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.panelImage = new System.Windows.Forms.Panel();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.labelImageSize = new System.Windows.Forms.Label();
            this.labelMouseLocation = new System.Windows.Forms.Label();
            this.labelRegionTip = new System.Windows.Forms.Label();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSetImageType = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPreviewImage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSortRegion = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetScoreRegion = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearScoreRegion = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetObjectiveParam = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAutoRecognizeParam = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearObjectiveParam = new System.Windows.Forms.ToolStripMenuItem();
            this.classfyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSetClassfyParams = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClearClassfyParams = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelTop.SuspendLayout();
            this.panelTool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAutoCutting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClassfy)).BeginInit();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.panelStatus.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.classfyMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(252)))));
            this.panelTop.Controls.Add(this.labelProgramInfo);
            this.panelTop.Controls.Add(this.labelExamInfo);
            this.panelTop.Controls.Add(this.labelKmInfo);
            this.panelTop.Controls.Add(this.btnSwitchKM);
            this.panelTop.Controls.Add(this.labelUserInfo);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1184, 40);
            this.panelTop.TabIndex = 0;
            // 
            // labelProgramInfo
            // 
            this.labelProgramInfo.AutoSize = true;
            this.labelProgramInfo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.labelProgramInfo.ForeColor = System.Drawing.Color.White;
            this.labelProgramInfo.Location = new System.Drawing.Point(12, 12);
            this.labelProgramInfo.Name = "labelProgramInfo";
            this.labelProgramInfo.Size = new System.Drawing.Size(106, 16);
            this.labelProgramInfo.TabIndex = 0;
            this.labelProgramInfo.Text = "答卷图像切割";
            // 
            // labelExamInfo
            // 
            this.labelExamInfo.AutoSize = true;
            this.labelExamInfo.Font = new System.Drawing.Font("宋体", 12F);
            this.labelExamInfo.ForeColor = System.Drawing.Color.White;
            this.labelExamInfo.Location = new System.Drawing.Point(160, 12);
            this.labelExamInfo.Name = "labelExamInfo";
            this.labelExamInfo.Size = new System.Drawing.Size(40, 16);
            this.labelExamInfo.TabIndex = 1;
            this.labelExamInfo.Text = "考试";
            // 
            // labelKmInfo
            // 
            this.labelKmInfo.AutoSize = true;
            this.labelKmInfo.Font = new System.Drawing.Font("宋体", 12F);
            this.labelKmInfo.ForeColor = System.Drawing.Color.White;
            this.labelKmInfo.Location = new System.Drawing.Point(480, 12);
            this.labelKmInfo.Name = "labelKmInfo";
            this.labelKmInfo.Size = new System.Drawing.Size(40, 16);
            this.labelKmInfo.TabIndex = 2;
            this.labelKmInfo.Text = "科目";
            // 
            // btnSwitchKM
            // 
            this.btnSwitchKM.BackColor = System.Drawing.Color.White;
            this.btnSwitchKM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwitchKM.Location = new System.Drawing.Point(530, 7);
            this.btnSwitchKM.Name = "btnSwitchKM";
            this.btnSwitchKM.Size = new System.Drawing.Size(75, 26);
            this.btnSwitchKM.TabIndex = 3;
            this.btnSwitchKM.Text = "切换科目";
            this.btnSwitchKM.UseVisualStyleBackColor = false;
            this.btnSwitchKM.Click += new System.EventHandler(this.btnSwitchKM_Click);
            // 
            // labelUserInfo
            // 
            this.labelUserInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelUserInfo.AutoSize = true;
            this.labelUserInfo.Font = new System.Drawing.Font("宋体", 12F);
            this.labelUserInfo.ForeColor = System.Drawing.Color.White;
            this.labelUserInfo.Location = new System.Drawing.Point(1000, 12);
            this.labelUserInfo.Name = "labelUserInfo";
            this.labelUserInfo.Size = new System.Drawing.Size(40, 16);
            this.labelUserInfo.TabIndex = 4;
            this.labelUserInfo.Text = "用户";
            // 
            // panelTool
            // 
            this.panelTool.Controls.Add(this.pictureBoxSave);
            this.panelTool.Controls.Add(this.labelSave);
            this.panelTool.Controls.Add(this.pictureBoxClear);
            this.panelTool.Controls.Add(this.labelClear);
            this.panelTool.Controls.Add(this.pictureBoxPreview);
            this.panelTool.Controls.Add(this.labelPreview);
            this.panelTool.Controls.Add(this.pictureBoxAutoCutting);
            this.panelTool.Controls.Add(this.labelAutoCutting);
            this.panelTool.Controls.Add(this.pictureBoxClassfy);
            this.panelTool.Controls.Add(this.labelClassfy);
            this.panelTool.Controls.Add(this.btnZoomIn);
            this.panelTool.Controls.Add(this.btnRatio);
            this.panelTool.Controls.Add(this.btnZoomOut);
            this.panelTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTool.Location = new System.Drawing.Point(0, 40);
            this.panelTool.Name = "panelTool";
            this.panelTool.Size = new System.Drawing.Size(1184, 60);
            this.panelTool.TabIndex = 1;
            // 
            // pictureBoxSave
            // 
            this.pictureBoxSave.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pictureBoxSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxSave.Location = new System.Drawing.Point(16, 4);
            this.pictureBoxSave.Name = "pictureBoxSave";
            this.pictureBoxSave.Size = new System.Drawing.Size(56, 30);
            this.pictureBoxSave.TabIndex = 0;
            this.pictureBoxSave.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxSave, "保存切割参数");
            this.pictureBoxSave.Click += new System.EventHandler(this.pictureBoxSave_Click);
            // 
            // labelSave
            // 
            this.labelSave.Location = new System.Drawing.Point(16, 36);
            this.labelSave.Name = "labelSave";
            this.labelSave.Size = new System.Drawing.Size(56, 20);
            this.labelSave.TabIndex = 1;
            this.labelSave.Text = "保存";
            this.labelSave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxClear
            // 
            this.pictureBoxClear.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pictureBoxClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxClear.Location = new System.Drawing.Point(88, 4);
            this.pictureBoxClear.Name = "pictureBoxClear";
            this.pictureBoxClear.Size = new System.Drawing.Size(56, 30);
            this.pictureBoxClear.TabIndex = 2;
            this.pictureBoxClear.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxClear, "清除所有切割参数");
            this.pictureBoxClear.Click += new System.EventHandler(this.pictureBoxClear_Click);
            // 
            // labelClear
            // 
            this.labelClear.Location = new System.Drawing.Point(88, 36);
            this.labelClear.Name = "labelClear";
            this.labelClear.Size = new System.Drawing.Size(56, 20);
            this.labelClear.TabIndex = 3;
            this.labelClear.Text = "清除";
            this.labelClear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pictureBoxPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxPreview.Location = new System.Drawing.Point(160, 4);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(56, 30);
            this.pictureBoxPreview.TabIndex = 4;
            this.pictureBoxPreview.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxPreview, "预览切割结果");
            this.pictureBoxPreview.Click += new System.EventHandler(this.pictureBoxPreview_Click);
            // 
            // labelPreview
            // 
            this.labelPreview.Location = new System.Drawing.Point(160, 36);
            this.labelPreview.Name = "labelPreview";
            this.labelPreview.Size = new System.Drawing.Size(56, 20);
            this.labelPreview.TabIndex = 5;
            this.labelPreview.Text = "预览";
            this.labelPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxAutoCutting
            // 
            this.pictureBoxAutoCutting.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pictureBoxAutoCutting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxAutoCutting.Location = new System.Drawing.Point(232, 4);
            this.pictureBoxAutoCutting.Name = "pictureBoxAutoCutting";
            this.pictureBoxAutoCutting.Size = new System.Drawing.Size(56, 30);
            this.pictureBoxAutoCutting.TabIndex = 6;
            this.pictureBoxAutoCutting.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxAutoCutting, "智能切割");
            this.pictureBoxAutoCutting.Click += new System.EventHandler(this.pictureBoxAutoCutting_Click);
            // 
            // labelAutoCutting
            // 
            this.labelAutoCutting.Location = new System.Drawing.Point(224, 36);
            this.labelAutoCutting.Name = "labelAutoCutting";
            this.labelAutoCutting.Size = new System.Drawing.Size(72, 20);
            this.labelAutoCutting.TabIndex = 7;
            this.labelAutoCutting.Text = "智能切割";
            this.labelAutoCutting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxClassfy
            // 
            this.pictureBoxClassfy.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pictureBoxClassfy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxClassfy.Location = new System.Drawing.Point(304, 4);
            this.pictureBoxClassfy.Name = "pictureBoxClassfy";
            this.pictureBoxClassfy.Size = new System.Drawing.Size(56, 30);
            this.pictureBoxClassfy.TabIndex = 8;
            this.pictureBoxClassfy.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxClassfy, "智能分类设置");
            this.pictureBoxClassfy.Click += new System.EventHandler(this.pictureBoxClassfy_Click);
            // 
            // labelClassfy
            // 
            this.labelClassfy.Location = new System.Drawing.Point(304, 36);
            this.labelClassfy.Name = "labelClassfy";
            this.labelClassfy.Size = new System.Drawing.Size(56, 20);
            this.labelClassfy.TabIndex = 9;
            this.labelClassfy.Text = "分类";
            this.labelClassfy.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomIn.Location = new System.Drawing.Point(400, 12);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(60, 30);
            this.btnZoomIn.TabIndex = 10;
            this.btnZoomIn.Tag = "zoomin";
            this.btnZoomIn.Text = "放大";
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoom_Click);
            // 
            // btnRatio
            // 
            this.btnRatio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRatio.Location = new System.Drawing.Point(466, 12);
            this.btnRatio.Name = "btnRatio";
            this.btnRatio.Size = new System.Drawing.Size(60, 30);
            this.btnRatio.TabIndex = 11;
            this.btnRatio.Tag = "zoom100";
            this.btnRatio.Text = "50%";
            this.toolTip1.SetToolTip(this.btnRatio, "按100%显示");
            this.btnRatio.UseVisualStyleBackColor = true;
            this.btnRatio.Click += new System.EventHandler(this.btnZoom_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomOut.Location = new System.Drawing.Point(532, 12);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(60, 30);
            this.btnZoomOut.TabIndex = 12;
            this.btnZoomOut.Tag = "zoomout";
            this.btnZoomOut.Text = "缩小";
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoom_Click);
            // 
            // panelImage
            // 
            this.panelImage.AutoScroll = true;
            this.panelImage.BackColor = System.Drawing.Color.DarkGray;
            this.panelImage.Controls.Add(this.pictureBoxImage);
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImage.Location = new System.Drawing.Point(0, 100);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(1184, 637);
            this.panelImage.TabIndex = 2;
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxImage_Paint);
            this.pictureBoxImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseClick);
            this.pictureBoxImage.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDoubleClick);
            this.pictureBoxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDown);
            this.pictureBoxImage.MouseEnter += new System.EventHandler(this.pictureBoxImage_MouseEnter);
            this.pictureBoxImage.MouseLeave += new System.EventHandler(this.pictureBoxImage_MouseLeave);
            this.pictureBoxImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseMove);
            this.pictureBoxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseUp);
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.labelImageSize);
            this.panelStatus.Controls.Add(this.labelMouseLocation);
            this.panelStatus.Controls.Add(this.labelRegionTip);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStatus.Location = new System.Drawing.Point(0, 737);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(1184, 24);
            this.panelStatus.TabIndex = 3;
            this.panelStatus.Paint += new System.Windows.Forms.PaintEventHandler(this.panelStatus_Paint);
            // 
            // labelImageSize
            // 
            this.labelImageSize.AutoSize = true;
            this.labelImageSize.Location = new System.Drawing.Point(12, 6);
            this.labelImageSize.Name = "labelImageSize";
            this.labelImageSize.Size = new System.Drawing.Size(65, 12);
            this.labelImageSize.TabIndex = 0;
            this.labelImageSize.Text = "图像大小：";
            // 
            // labelMouseLocation
            // 
            this.labelMouseLocation.AutoSize = true;
            this.labelMouseLocation.Location = new System.Drawing.Point(200, 6);
            this.labelMouseLocation.Name = "labelMouseLocation";
            this.labelMouseLocation.Size = new System.Drawing.Size(65, 12);
            this.labelMouseLocation.TabIndex = 1;
            this.labelMouseLocation.Text = "鼠标位置：";
            // 
            // labelRegionTip
            // 
            this.labelRegionTip.AutoSize = true;
            this.labelRegionTip.ForeColor = System.Drawing.Color.Red;
            this.labelRegionTip.Location = new System.Drawing.Point(400, 6);
            this.labelRegionTip.Name = "labelRegionTip";
            this.labelRegionTip.Size = new System.Drawing.Size(0, 12);
            this.labelRegionTip.TabIndex = 2;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetImageType,
            this.menuPreviewImage,
            this.menuSortRegion,
            this.menuSetScoreRegion,
            this.menuClearScoreRegion,
            this.menuSetObjectiveParam,
            this.menuAutoRecognizeParam,
            this.menuClearObjectiveParam});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(185, 180);
            // 
            // menuSetImageType
            // 
            this.menuSetImageType.Name = "menuSetImageType";
            this.menuSetImageType.Size = new System.Drawing.Size(184, 22);
            this.menuSetImageType.Text = "设置图像类型";
            this.menuSetImageType.Click += new System.EventHandler(this.menuSetImageType_Click);
            // 
            // menuPreviewImage
            // 
            this.menuPreviewImage.Name = "menuPreviewImage";
            this.menuPreviewImage.Size = new System.Drawing.Size(184, 22);
            this.menuPreviewImage.Text = "预览图像";
            this.menuPreviewImage.Click += new System.EventHandler(this.menuPreviewImage_Click);
            // 
            // menuSortRegion
            // 
            this.menuSortRegion.Name = "menuSortRegion";
            this.menuSortRegion.Size = new System.Drawing.Size(184, 22);
            this.menuSortRegion.Text = "切块排序";
            this.menuSortRegion.Click += new System.EventHandler(this.menuSortRegion_Click);
            // 
            // menuSetScoreRegion
            // 
            this.menuSetScoreRegion.Name = "menuSetScoreRegion";
            this.menuSetScoreRegion.Size = new System.Drawing.Size(184, 22);
            this.menuSetScoreRegion.Text = "设置评分识别参数";
            this.menuSetScoreRegion.Click += new System.EventHandler(this.menuSetScoreRegion_Click);
            // 
            // menuClearScoreRegion
            // 
            this.menuClearScoreRegion.Name = "menuClearScoreRegion";
            this.menuClearScoreRegion.Size = new System.Drawing.Size(184, 22);
            this.menuClearScoreRegion.Text = "清除评分识别参数";
            this.menuClearScoreRegion.Click += new System.EventHandler(this.menuClearScoreRegion_Click);
            // 
            // menuSetObjectiveParam
            // 
            this.menuSetObjectiveParam.Name = "menuSetObjectiveParam";
            this.menuSetObjectiveParam.Size = new System.Drawing.Size(184, 22);
            this.menuSetObjectiveParam.Text = "设置客观题识别参数";
            this.menuSetObjectiveParam.Click += new System.EventHandler(this.menuSetObjectiveParam_Click);
            // 
            // menuAutoRecognizeParam
            // 
            this.menuAutoRecognizeParam.Name = "menuAutoRecognizeParam";
            this.menuAutoRecognizeParam.Size = new System.Drawing.Size(184, 22);
            this.menuAutoRecognizeParam.Text = "自动识别客观题参数";
            this.menuAutoRecognizeParam.Click += new System.EventHandler(this.menuAutoRecognizeParam_Click);
            // 
            // menuClearObjectiveParam
            // 
            this.menuClearObjectiveParam.Name = "menuClearObjectiveParam";
            this.menuClearObjectiveParam.Size = new System.Drawing.Size(184, 22);
            this.menuClearObjectiveParam.Text = "清除客观题识别参数";
            this.menuClearObjectiveParam.Click += new System.EventHandler(this.menuClearObjectiveParam_Click);
            // 
            // classfyMenu
            // 
            this.classfyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetClassfyParams,
            this.menuClearClassfyParams});
            this.classfyMenu.Name = "classfyMenu";
            this.classfyMenu.Size = new System.Drawing.Size(161, 48);
            // 
            // menuSetClassfyParams
            // 
            this.menuSetClassfyParams.Name = "menuSetClassfyParams";
            this.menuSetClassfyParams.Size = new System.Drawing.Size(160, 22);
            this.menuSetClassfyParams.Text = "设置分类参数";
            this.menuSetClassfyParams.Click += new System.EventHandler(this.menuSetClassfyParams_Click);
            // 
            // menuClearClassfyParams
            // 
            this.menuClearClassfyParams.Name = "menuClearClassfyParams";
            this.menuClearClassfyParams.Size = new System.Drawing.Size(160, 22);
            this.menuClearClassfyParams.Text = "清除分类参数";
            this.menuClearClassfyParams.Click += new System.EventHandler(this.menuClearClassfyParams_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1184, 761);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.panelTool);
            this.Controls.Add(this.panelTop);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "答卷图像切割";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelTool.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAutoCutting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClassfy)).EndInit();
            this.panelImage.ResumeLayout(false);
            this.panelImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.classfyMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label labelProgramInfo;
        private System.Windows.Forms.Label labelExamInfo;
        private System.Windows.Forms.Label labelKmInfo;
        private System.Windows.Forms.Button btnSwitchKM;
        private System.Windows.Forms.Label labelUserInfo;
        private System.Windows.Forms.Panel panelTool;
        private System.Windows.Forms.PictureBox pictureBoxSave;
        private System.Windows.Forms.Label labelSave;
        private System.Windows.Forms.PictureBox pictureBoxClear;
        private System.Windows.Forms.Label labelClear;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.Label labelPreview;
        private System.Windows.Forms.PictureBox pictureBoxAutoCutting;
        private System.Windows.Forms.Label labelAutoCutting;
        private System.Windows.Forms.PictureBox pictureBoxClassfy;
        private System.Windows.Forms.Label labelClassfy;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.Button btnRatio;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Panel panelImage;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Label labelImageSize;
        private System.Windows.Forms.Label labelMouseLocation;
        private System.Windows.Forms.Label labelRegionTip;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuSetImageType;
        private System.Windows.Forms.ToolStripMenuItem menuPreviewImage;
        private System.Windows.Forms.ToolStripMenuItem menuSortRegion;
        private System.Windows.Forms.ToolStripMenuItem menuSetScoreRegion;
        private System.Windows.Forms.ToolStripMenuItem menuClearScoreRegion;
        private System.Windows.Forms.ToolStripMenuItem menuSetObjectiveParam;
        private System.Windows.Forms.ToolStripMenuItem menuAutoRecognizeParam;
        private System.Windows.Forms.ToolStripMenuItem menuClearObjectiveParam;
        private System.Windows.Forms.ContextMenuStrip classfyMenu;
        private System.Windows.Forms.ToolStripMenuItem menuSetClassfyParams;
        private System.Windows.Forms.ToolStripMenuItem menuClearClassfyParams;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
