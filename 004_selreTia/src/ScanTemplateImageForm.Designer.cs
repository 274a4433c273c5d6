using syvivia;
namespace selreTia
{
    partial class ScanTemplateImageForm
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
            this.panelOperation = new System.Windows.Forms.Panel();
            this.labelImageCount = new System.Windows.Forms.Label();
            this.labelTemplateInfo = new System.Windows.Forms.Label();
            this.panelTemplateInfo = new System.Windows.Forms.Panel();
            this.btnScanning = new System.Windows.Forms.Button();
            this.btnSetup = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ScanningMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuScannerSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImageSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelLeft = new syvivia.KeepScrollPanel();
            this.panelRight = new syvivia.KeepScrollPanel();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelBottom = new System.Windows.Forms.Panel();
            this.labelTip = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panelOperation.SuspendLayout();
            this.panelTemplateInfo.SuspendLayout();
            this.ScanningMenu.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelOperation
            // 
            this.panelOperation.Controls.Add(this.labelImageCount);
            this.panelOperation.Controls.Add(this.labelTemplateInfo);
            this.panelOperation.Controls.Add(this.panelTemplateInfo);
            this.panelOperation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOperation.Location = new System.Drawing.Point(0, 0);
            this.panelOperation.Name = "panelOperation";
            this.panelOperation.Size = new System.Drawing.Size(984, 50);
            this.panelOperation.TabIndex = 0;
            // 
            // labelImageCount
            // 
            this.labelImageCount.AutoSize = true;
            this.labelImageCount.Location = new System.Drawing.Point(234, 19);
            this.labelImageCount.Name = "labelImageCount";
            this.labelImageCount.Size = new System.Drawing.Size(95, 12);
            this.labelImageCount.TabIndex = 7;
            this.labelImageCount.Text = "已选择模板数：0";
            // 
            // labelTemplateInfo
            // 
            this.labelTemplateInfo.AutoSize = true;
            this.labelTemplateInfo.Location = new System.Drawing.Point(10, 19);
            this.labelTemplateInfo.Name = "labelTemplateInfo";
            this.labelTemplateInfo.Size = new System.Drawing.Size(209, 12);
            this.labelTemplateInfo.TabIndex = 0;
            this.labelTemplateInfo.Text = "扫描版面：双面，扫描分辨率：150DPI";
            // 
            // panelTemplateInfo
            // 
            this.panelTemplateInfo.Controls.Add(this.btnScanning);
            this.panelTemplateInfo.Controls.Add(this.btnSetup);
            this.panelTemplateInfo.Controls.Add(this.btnOK);
            this.panelTemplateInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelTemplateInfo.Location = new System.Drawing.Point(626, 0);
            this.panelTemplateInfo.Name = "panelTemplateInfo";
            this.panelTemplateInfo.Size = new System.Drawing.Size(358, 50);
            this.panelTemplateInfo.TabIndex = 6;
            // 
            // btnScanning
            // 
            this.btnScanning.Location = new System.Drawing.Point(130, 10);
            this.btnScanning.Name = "btnScanning";
            this.btnScanning.Size = new System.Drawing.Size(100, 30);
            this.btnScanning.TabIndex = 1;
            this.btnScanning.Text = "扫描";
            this.toolTip.SetToolTip(this.btnScanning, "扫描空白答卷，把扫描后的图像做为模板");
            this.btnScanning.UseVisualStyleBackColor = true;
            this.btnScanning.Click += new System.EventHandler(this.btnScanning_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.Location = new System.Drawing.Point(20, 10);
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(100, 30);
            this.btnSetup.TabIndex = 7;
            this.btnSetup.Text = "设置";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(240, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "保存";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ScanningMenu
            // 
            this.ScanningMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ScanningMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuScannerSetting,
            this.menuImageSetting});
            this.ScanningMenu.Name = "contextMenuStrip";
            this.ScanningMenu.Size = new System.Drawing.Size(137, 48);
            // 
            // menuScannerSetting
            // 
            this.menuScannerSetting.Name = "menuScannerSetting";
            this.menuScannerSetting.Size = new System.Drawing.Size(136, 22);
            this.menuScannerSetting.Text = "扫描仪设置";
            this.menuScannerSetting.ToolTipText = "除了分辨率、扫描版面和颜色模式之外的其他扫描仪设置，如纸张大小、双张进纸等";
            this.menuScannerSetting.Click += new System.EventHandler(this.menuScannerSetting_Click);
            // 
            // menuImageSetting
            // 
            this.menuImageSetting.Name = "menuImageSetting";
            this.menuImageSetting.Size = new System.Drawing.Size(136, 22);
            this.menuImageSetting.Text = "图像设置";
            this.menuImageSetting.ToolTipText = "扫描成像设置，包括进纸方向、折角检测等";
            this.menuImageSetting.Click += new System.EventHandler(this.menuImageSetting_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 50);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.panelLeft);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelRight);
            this.splitContainer.Size = new System.Drawing.Size(984, 611);
            this.splitContainer.SplitterDistance = 200;
            this.splitContainer.TabIndex = 2;
            // 
            // panelLeft
            // 
            this.panelLeft.AutoScroll = true;
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(198, 609);
            this.panelLeft.TabIndex = 1;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.pictureBoxImage);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(0, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(778, 609);
            this.panelRight.TabIndex = 1;
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(778, 609);
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxImage_Paint);
            this.pictureBoxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDown);
            this.pictureBoxImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseMove);
            this.pictureBoxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseUp);
            // 
            // panelBottom
            // 
            this.panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottom.Controls.Add(this.labelTip);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 631);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(984, 30);
            this.panelBottom.TabIndex = 6;
            // 
            // labelTip
            // 
            this.labelTip.AutoSize = true;
            this.labelTip.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTip.Location = new System.Drawing.Point(10, 8);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(929, 12);
            this.labelTip.TabIndex = 2;
            this.labelTip.Text = "操作提示：请先扫描图像，然后在左侧栏的图像列表中按答题卡页码由小到大次序点击图像以选择答题卡。在右侧图像显示窗口中拖拽和滚动鼠标可以调整图像的位置和大小。";
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // ScanTemplateImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelOperation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ScanTemplateImageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "扫描模板图像";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScanTemplateImageForm_FormClosing);
            this.Load += new System.EventHandler(this.ScanTemplateImageForm_Load);
            this.panelOperation.ResumeLayout(false);
            this.panelOperation.PerformLayout();
            this.panelTemplateInfo.ResumeLayout(false);
            this.ScanningMenu.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelOperation;
        private System.Windows.Forms.Button btnScanning;
        private System.Windows.Forms.ContextMenuStrip ScanningMenu;
        private System.Windows.Forms.ToolStripMenuItem menuImageSetting;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.SplitContainer splitContainer;
        private KeepScrollPanel panelLeft;
        private KeepScrollPanel panelRight;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelTemplateInfo;
        private System.Windows.Forms.Label labelTemplateInfo;
        private System.Windows.Forms.Button btnSetup;
        private System.Windows.Forms.ToolStripMenuItem menuScannerSetting;
        private System.Windows.Forms.Label labelTip;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.Label labelImageCount;
    }
}
