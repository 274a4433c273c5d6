using System.Windows.Forms;
using syvivia;
namespace selreTia
{
	partial class BigSizeImageForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码


		private void InitializeComponent()
		{
			this.btnPreview = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.panelOperation = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.cbScale = new System.Windows.Forms.ComboBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.tbImageSize = new System.Windows.Forms.TextBox();
			this.tbMousePosition = new System.Windows.Forms.TextBox();
			this.labelInfo = new System.Windows.Forms.Label();
			this.panelTip = new System.Windows.Forms.Panel();
			this.panelImage = new syvivia.KeepScrollPanel();
			this.pictureBoxImage = new System.Windows.Forms.PictureBox();
			this.labelTH = new System.Windows.Forms.Label();
			this.panelOperation.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelTip.SuspendLayout();
			this.panelImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
			this.SuspendLayout();
			// 
			// btnPreview
			// 
			this.btnPreview.Location = new System.Drawing.Point(432, 8);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(75, 30);
			this.btnPreview.TabIndex = 11;
			this.btnPreview.Text = "预览";
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(592, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 30);
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = "关闭";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// panelOperation
			// 
			this.panelOperation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelOperation.Controls.Add(this.labelTH);
			this.panelOperation.Controls.Add(this.panel1);
			this.panelOperation.Controls.Add(this.btnPreview);
			this.panelOperation.Controls.Add(this.btnClose);
			this.panelOperation.Controls.Add(this.btnSave);
			this.panelOperation.Controls.Add(this.btnClear);
			this.panelOperation.Controls.Add(this.tbImageSize);
			this.panelOperation.Controls.Add(this.tbMousePosition);
			this.panelOperation.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOperation.Location = new System.Drawing.Point(0, 0);
			this.panelOperation.Name = "panelOperation";
			this.panelOperation.Size = new System.Drawing.Size(1147, 50);
			this.panelOperation.TabIndex = 5;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.cbScale);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(914, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(229, 46);
			this.panel1.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "缩放比例";
			// 
			// cbScale
			// 
			this.cbScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbScale.FormattingEnabled = true;
			this.cbScale.Location = new System.Drawing.Point(68, 13);
			this.cbScale.Name = "cbScale";
			this.cbScale.Size = new System.Drawing.Size(150, 20);
			this.cbScale.TabIndex = 2;
			this.cbScale.SelectedIndexChanged += new System.EventHandler(this.cbScale_SelectedIndexChanged);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(512, 8);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 30);
			this.btnSave.TabIndex = 9;
			this.btnSave.Text = "保存";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(352, 8);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(75, 30);
			this.btnClear.TabIndex = 8;
			this.btnClear.Text = "清除";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// tbImageSize
			// 
			this.tbImageSize.Location = new System.Drawing.Point(10, 13);
			this.tbImageSize.Name = "tbImageSize";
			this.tbImageSize.ReadOnly = true;
			this.tbImageSize.Size = new System.Drawing.Size(150, 21);
			this.tbImageSize.TabIndex = 4;
			// 
			// tbMousePosition
			// 
			this.tbMousePosition.Location = new System.Drawing.Point(180, 13);
			this.tbMousePosition.Name = "tbMousePosition";
			this.tbMousePosition.ReadOnly = true;
			this.tbMousePosition.Size = new System.Drawing.Size(150, 21);
			this.tbMousePosition.TabIndex = 2;
			// 
			// labelInfo
			// 
			this.labelInfo.AutoSize = true;
			this.labelInfo.Location = new System.Drawing.Point(10, 7);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(1013, 12);
			this.labelInfo.TabIndex = 0;
			this.labelInfo.Text = "程序功能：重新裁切图像，使每个切块的尺寸不超过4096像素。操作提示：双击鼠标左键添加或删除垂直切割线，双击鼠标右键添加或删除水平切割线。在切割线上拖拽鼠标可以调整其位置。";
			// 
			// panelTip
			// 
			this.panelTip.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelTip.Controls.Add(this.labelInfo);
			this.panelTip.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelTip.Location = new System.Drawing.Point(0, 631);
			this.panelTip.Name = "panelTip";
			this.panelTip.Size = new System.Drawing.Size(1147, 30);
			this.panelTip.TabIndex = 6;
			// 
			// panelImage
			// 
			this.panelImage.AutoScroll = true;
			this.panelImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelImage.Controls.Add(this.pictureBoxImage);
			this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelImage.Location = new System.Drawing.Point(0, 50);
			this.panelImage.Name = "panelImage";
			this.panelImage.Size = new System.Drawing.Size(1147, 581);
			this.panelImage.TabIndex = 7;
			// 
			// pictureBoxImage
			// 
			this.pictureBoxImage.Cursor = System.Windows.Forms.Cursors.Cross;
			this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxImage.Name = "pictureBoxImage";
			this.pictureBoxImage.Size = new System.Drawing.Size(100, 50);
			this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxImage.TabIndex = 0;
			this.pictureBoxImage.TabStop = false;
			this.pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxImage_Paint);
			this.pictureBoxImage.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDoubleClick);
			this.pictureBoxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDown);
			this.pictureBoxImage.MouseEnter += new System.EventHandler(this.pictureBoxImage_MouseEnter);
			this.pictureBoxImage.MouseLeave += new System.EventHandler(this.pictureBoxImage_MouseLeave);
			this.pictureBoxImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseMove);
			this.pictureBoxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseUp);
			// 
			// labelTH
			// 
			this.labelTH.AutoSize = true;
			this.labelTH.Location = new System.Drawing.Point(688, 17);
			this.labelTH.Name = "labelTH";
			this.labelTH.Size = new System.Drawing.Size(29, 12);
			this.labelTH.TabIndex = 13;
			this.labelTH.Text = "题号";
			// 
			// BigSizeImageForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(1147, 661);
			this.Controls.Add(this.panelImage);
			this.Controls.Add(this.panelOperation);
			this.Controls.Add(this.panelTip);
			this.Name = "BigSizeImageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "重新裁切切块图像";
			this.Load += new System.EventHandler(this.BigSizeImageForm_Load);
			this.panelOperation.ResumeLayout(false);
			this.panelOperation.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelTip.ResumeLayout(false);
			this.panelTip.PerformLayout();
			this.panelImage.ResumeLayout(false);
			this.panelImage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private KeepScrollPanel panelImage;
		private PictureBox pictureBoxImage;
		private Button btnPreview;
		private Button btnClose;
		private Panel panelOperation;
		private Button btnSave;
		private Button btnClear;
		private TextBox tbImageSize;
		private TextBox tbMousePosition;
		private Label labelInfo;
		private Panel panelTip;
		private Panel panel1;
		private Label label1;
		private ComboBox cbScale;
		private Label labelTH;
	}
}
