using syvivia;
namespace selreTia {
	partial class Rotate90ImageForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.panelRight = new System.Windows.Forms.Panel();
			this.panelOperation = new System.Windows.Forms.Panel();
			this.btnPreview = new System.Windows.Forms.Button();
			this.btnOperation = new System.Windows.Forms.Button();
			this.btnRestorOriginalImage = new System.Windows.Forms.Button();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.panelRight90 = new System.Windows.Forms.Panel();
			this.radioButton18 = new System.Windows.Forms.RadioButton();
			this.radioButton17 = new System.Windows.Forms.RadioButton();
			this.radioButton16 = new System.Windows.Forms.RadioButton();
			this.radioButton15 = new System.Windows.Forms.RadioButton();
			this.radioButton14 = new System.Windows.Forms.RadioButton();
			this.radioButton13 = new System.Windows.Forms.RadioButton();
			this.radioButton12 = new System.Windows.Forms.RadioButton();
			this.radioButton11 = new System.Windows.Forms.RadioButton();
			this.panelLeft90 = new System.Windows.Forms.Panel();
			this.radioButton7 = new System.Windows.Forms.RadioButton();
			this.radioButton8 = new System.Windows.Forms.RadioButton();
			this.radioButton9 = new System.Windows.Forms.RadioButton();
			this.radioButton10 = new System.Windows.Forms.RadioButton();
			this.radioButton6 = new System.Windows.Forms.RadioButton();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.panelTotal90 = new System.Windows.Forms.Panel();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.panelImage = new KeepScrollPanel();
			this.pictureBoxImage = new System.Windows.Forms.PictureBox();
			this.panelRight.SuspendLayout();
			this.panelOperation.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.panelRight90.SuspendLayout();
			this.panelLeft90.SuspendLayout();
			this.panelTotal90.SuspendLayout();
			this.panelImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
			this.SuspendLayout();
			// 
			// panelRight
			// 
			this.panelRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelRight.Controls.Add(this.panelOperation);
			this.panelRight.Controls.Add(this.panelButtons);
			this.panelRight.Controls.Add(this.panelRight90);
			this.panelRight.Controls.Add(this.panelLeft90);
			this.panelRight.Controls.Add(this.panelTotal90);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRight.Location = new System.Drawing.Point(810, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(245, 743);
			this.panelRight.TabIndex = 0;
			// 
			// panelOperation
			// 
			this.panelOperation.Controls.Add(this.btnPreview);
			this.panelOperation.Controls.Add(this.btnOperation);
			this.panelOperation.Controls.Add(this.btnRestorOriginalImage);
			this.panelOperation.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelOperation.Location = new System.Drawing.Point(0, 554);
			this.panelOperation.Name = "panelOperation";
			this.panelOperation.Size = new System.Drawing.Size(243, 121);
			this.panelOperation.TabIndex = 4;
			// 
			// btnPreview
			// 
			this.btnPreview.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnPreview.Location = new System.Drawing.Point(20, 46);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(203, 30);
			this.btnPreview.TabIndex = 13;
			this.btnPreview.Text = "预览图像";
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// btnOperation
			// 
			this.btnOperation.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnOperation.Location = new System.Drawing.Point(20, 10);
			this.btnOperation.Name = "btnOperation";
			this.btnOperation.Size = new System.Drawing.Size(203, 30);
			this.btnOperation.TabIndex = 12;
			this.btnOperation.Text = "确定操作";
			this.btnOperation.UseVisualStyleBackColor = true;
			this.btnOperation.Click += new System.EventHandler(this.btnOperation_Click);
			// 
			// btnRestorOriginalImage
			// 
			this.btnRestorOriginalImage.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnRestorOriginalImage.Location = new System.Drawing.Point(20, 82);
			this.btnRestorOriginalImage.Name = "btnRestorOriginalImage";
			this.btnRestorOriginalImage.Size = new System.Drawing.Size(203, 30);
			this.btnRestorOriginalImage.TabIndex = 11;
			this.btnRestorOriginalImage.Text = "恢复原图";
			this.btnRestorOriginalImage.UseVisualStyleBackColor = true;
			this.btnRestorOriginalImage.Click += new System.EventHandler(this.btnRestorOriginalImage_Click);
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btnClose);
			this.panelButtons.Controls.Add(this.btnSave);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 681);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(243, 60);
			this.panelButtons.TabIndex = 3;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnClose.Location = new System.Drawing.Point(123, 15);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(100, 30);
			this.btnClose.TabIndex = 11;
			this.btnClose.Text = "关闭";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// btnSave
			// 
			this.btnSave.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnSave.Location = new System.Drawing.Point(20, 15);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(100, 30);
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "保存";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// panelRight90
			// 
			this.panelRight90.Controls.Add(this.radioButton18);
			this.panelRight90.Controls.Add(this.radioButton17);
			this.panelRight90.Controls.Add(this.radioButton16);
			this.panelRight90.Controls.Add(this.radioButton15);
			this.panelRight90.Controls.Add(this.radioButton14);
			this.panelRight90.Controls.Add(this.radioButton13);
			this.panelRight90.Controls.Add(this.radioButton12);
			this.panelRight90.Controls.Add(this.radioButton11);
			this.panelRight90.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelRight90.Location = new System.Drawing.Point(0, 311);
			this.panelRight90.Name = "panelRight90";
			this.panelRight90.Size = new System.Drawing.Size(243, 243);
			this.panelRight90.TabIndex = 2;
			this.panelRight90.Visible = false;
			// 
			// radioButton18
			// 
			this.radioButton18.AutoSize = true;
			this.radioButton18.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radioButton18.Location = new System.Drawing.Point(20, 211);
			this.radioButton18.Name = "radioButton18";
			this.radioButton18.Size = new System.Drawing.Size(203, 16);
			this.radioButton18.TabIndex = 10;
			this.radioButton18.TabStop = true;
			this.radioButton18.Tag = "270,270";
			this.radioButton18.Text = "左图逆时针90度，右图逆时针90度";
			this.radioButton18.UseVisualStyleBackColor = true;
			// 
			// radioButton17
			// 
			this.radioButton17.AutoSize = true;
			this.radioButton17.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radioButton17.Location = new System.Drawing.Point(20, 183);
			this.radioButton17.Name = "radioButton17";
			this.radioButton17.Size = new System.Drawing.Size(203, 16);
			this.radioButton17.TabIndex = 9;
			this.radioButton17.TabStop = true;
			this.radioButton17.Tag = "90,270";
			this.radioButton17.Text = "左图顺时针90度，右图逆时针90度";
			this.radioButton17.UseVisualStyleBackColor = true;
			// 
			// radioButton16
			// 
			this.radioButton16.AutoSize = true;
			this.radioButton16.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radioButton16.Location = new System.Drawing.Point(26, 155);
			this.radioButton16.Name = "radioButton16";
			this.radioButton16.Size = new System.Drawing.Size(197, 16);
			this.radioButton16.TabIndex = 8;
			this.radioButton16.TabStop = true;
			this.radioButton16.Tag = "180,270";
			this.radioButton16.Text = "左图旋转180度，右图逆时针90度";
			this.radioButton16.UseVisualStyleBackColor = true;
			// 
			// radioButton15
			// 
			this.radioButton15.AutoSize = true;
			this.radioButton15.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radioButton15.Location = new System.Drawing.Point(44, 127);
			this.radioButton15.Name = "radioButton15";
			this.radioButton15.Size = new System.Drawing.Size(179, 16);
			this.radioButton15.TabIndex = 7;
			this.radioButton15.TabStop = true;
			this.radioButton15.Tag = "0,270";
			this.radioButton15.Text = "左图无操作，右图逆时针90度";
			this.radioButton15.UseVisualStyleBackColor = true;
			// 
			// radioButton14
			// 
			this.radioButton14.AutoSize = true;
			this.radioButton14.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radioButton14.Location = new System.Drawing.Point(20, 99);
			this.radioButton14.Name = "radioButton14";
			this.radioButton14.Size = new System.Drawing.Size(203, 16);
			this.radioButton14.TabIndex = 6;
			this.radioButton14.TabStop = true;
			this.radioButton14.Tag = "270,90";
			this.radioButton14.Text = "左图逆时针90度，右图顺时针90度";
			this.radioButton14.UseVisualStyleBackColor = true;
			// 
			// radioButton13
			// 
			this.radioButton13.AutoSize = true;
			this.radioButton13.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radioButton13.Location = new System.Drawing.Point(20, 71);
			this.radioButton13.Name = "radioButton13";
			this.radioButton13.Size = new System.Drawing.Size(203, 16);
			this.radioButton13.TabIndex = 5;
			this.radioButton13.TabStop = true;
			this.radioButton13.Tag = "90,90";
			this.radioButton13.Text = "左图顺时针90度，右图顺时针90度";
			this.radioButton13.UseVisualStyleBackColor = true;
			// 
			// radioButton12
			// 
			this.radioButton12.AutoSize = true;
			this.radioButton12.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radioButton12.Location = new System.Drawing.Point(26, 43);
			this.radioButton12.Name = "radioButton12";
			this.radioButton12.Size = new System.Drawing.Size(197, 16);
			this.radioButton12.TabIndex = 4;
			this.radioButton12.TabStop = true;
			this.radioButton12.Tag = "180,90";
			this.radioButton12.Text = "左图旋转180度，右图顺时针90度";
			this.radioButton12.UseVisualStyleBackColor = true;
			// 
			// radioButton11
			// 
			this.radioButton11.AutoSize = true;
			this.radioButton11.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radioButton11.Location = new System.Drawing.Point(44, 15);
			this.radioButton11.Name = "radioButton11";
			this.radioButton11.Size = new System.Drawing.Size(179, 16);
			this.radioButton11.TabIndex = 3;
			this.radioButton11.TabStop = true;
			this.radioButton11.Tag = "0,90";
			this.radioButton11.Text = "左图无操作，右图顺时针90度";
			this.radioButton11.UseVisualStyleBackColor = true;
			// 
			// panelLeft90
			// 
			this.panelLeft90.Controls.Add(this.radioButton7);
			this.panelLeft90.Controls.Add(this.radioButton8);
			this.panelLeft90.Controls.Add(this.radioButton9);
			this.panelLeft90.Controls.Add(this.radioButton10);
			this.panelLeft90.Controls.Add(this.radioButton6);
			this.panelLeft90.Controls.Add(this.radioButton5);
			this.panelLeft90.Controls.Add(this.radioButton3);
			this.panelLeft90.Controls.Add(this.radioButton4);
			this.panelLeft90.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLeft90.Location = new System.Drawing.Point(0, 68);
			this.panelLeft90.Name = "panelLeft90";
			this.panelLeft90.Size = new System.Drawing.Size(243, 243);
			this.panelLeft90.TabIndex = 1;
			this.panelLeft90.Visible = false;
			// 
			// radioButton7
			// 
			this.radioButton7.AutoSize = true;
			this.radioButton7.Location = new System.Drawing.Point(20, 211);
			this.radioButton7.Name = "radioButton7";
			this.radioButton7.Size = new System.Drawing.Size(203, 16);
			this.radioButton7.TabIndex = 9;
			this.radioButton7.TabStop = true;
			this.radioButton7.Tag = "270,270";
			this.radioButton7.Text = "左图逆时针90度，右图逆时针90度";
			this.radioButton7.UseVisualStyleBackColor = true;
			// 
			// radioButton8
			// 
			this.radioButton8.AutoSize = true;
			this.radioButton8.Location = new System.Drawing.Point(20, 183);
			this.radioButton8.Name = "radioButton8";
			this.radioButton8.Size = new System.Drawing.Size(203, 16);
			this.radioButton8.TabIndex = 8;
			this.radioButton8.TabStop = true;
			this.radioButton8.Tag = "270,90";
			this.radioButton8.Text = "左图逆时针90度，右图顺时针90度";
			this.radioButton8.UseVisualStyleBackColor = true;
			// 
			// radioButton9
			// 
			this.radioButton9.AutoSize = true;
			this.radioButton9.Location = new System.Drawing.Point(20, 155);
			this.radioButton9.Name = "radioButton9";
			this.radioButton9.Size = new System.Drawing.Size(197, 16);
			this.radioButton9.TabIndex = 7;
			this.radioButton9.TabStop = true;
			this.radioButton9.Tag = "270,180";
			this.radioButton9.Text = "左图逆时针90度，右图旋转180度";
			this.radioButton9.UseVisualStyleBackColor = true;
			// 
			// radioButton10
			// 
			this.radioButton10.AutoSize = true;
			this.radioButton10.Location = new System.Drawing.Point(20, 127);
			this.radioButton10.Name = "radioButton10";
			this.radioButton10.Size = new System.Drawing.Size(179, 16);
			this.radioButton10.TabIndex = 6;
			this.radioButton10.TabStop = true;
			this.radioButton10.Tag = "270,0";
			this.radioButton10.Text = "左图逆时针90度，右图无操作";
			this.radioButton10.UseVisualStyleBackColor = true;
			// 
			// radioButton6
			// 
			this.radioButton6.AutoSize = true;
			this.radioButton6.Location = new System.Drawing.Point(20, 99);
			this.radioButton6.Name = "radioButton6";
			this.radioButton6.Size = new System.Drawing.Size(203, 16);
			this.radioButton6.TabIndex = 5;
			this.radioButton6.TabStop = true;
			this.radioButton6.Tag = "90,270";
			this.radioButton6.Text = "左图顺时针90度，右图逆时针90度";
			this.radioButton6.UseVisualStyleBackColor = true;
			// 
			// radioButton5
			// 
			this.radioButton5.AutoSize = true;
			this.radioButton5.Location = new System.Drawing.Point(20, 71);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.Size = new System.Drawing.Size(203, 16);
			this.radioButton5.TabIndex = 4;
			this.radioButton5.TabStop = true;
			this.radioButton5.Tag = "90,90";
			this.radioButton5.Text = "左图顺时针90度，右图顺时针90度";
			this.radioButton5.UseVisualStyleBackColor = true;
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(20, 43);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(197, 16);
			this.radioButton3.TabIndex = 3;
			this.radioButton3.TabStop = true;
			this.radioButton3.Tag = "90,180";
			this.radioButton3.Text = "左图顺时针90度，右图旋转180度";
			this.radioButton3.UseVisualStyleBackColor = true;
			// 
			// radioButton4
			// 
			this.radioButton4.AutoSize = true;
			this.radioButton4.Location = new System.Drawing.Point(20, 15);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(179, 16);
			this.radioButton4.TabIndex = 2;
			this.radioButton4.TabStop = true;
			this.radioButton4.Tag = "90,0";
			this.radioButton4.Text = "左图顺时针90度，右图无操作";
			this.radioButton4.UseVisualStyleBackColor = true;
			// 
			// panelTotal90
			// 
			this.panelTotal90.Controls.Add(this.radioButton2);
			this.panelTotal90.Controls.Add(this.radioButton1);
			this.panelTotal90.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTotal90.Location = new System.Drawing.Point(0, 0);
			this.panelTotal90.Name = "panelTotal90";
			this.panelTotal90.Size = new System.Drawing.Size(243, 68);
			this.panelTotal90.TabIndex = 0;
			this.panelTotal90.Visible = false;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(20, 42);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(107, 16);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Tag = "270";
			this.radioButton2.Text = "逆时针旋转90度";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(20, 14);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(107, 16);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Tag = "90";
			this.radioButton1.Text = "顺时针旋转90度";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// panelImage
			// 
			this.panelImage.AutoScroll = true;
			this.panelImage.Controls.Add(this.pictureBoxImage);
			this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelImage.Location = new System.Drawing.Point(0, 0);
			this.panelImage.Name = "panelImage";
			this.panelImage.Size = new System.Drawing.Size(810, 743);
			this.panelImage.TabIndex = 1;
			// 
			// pictureBoxImage
			// 
			this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxImage.Name = "pictureBoxImage";
			this.pictureBoxImage.Size = new System.Drawing.Size(100, 50);
			this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxImage.TabIndex = 0;
			this.pictureBoxImage.TabStop = false;
			// 
			// Rotate90ImageForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1055, 743);
			this.Controls.Add(this.panelImage);
			this.Controls.Add(this.panelRight);
			this.Name = "Rotate90ImageForm";
			this.Text = "对图像做90度旋转";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.Rotate90ImageForm_Load);
			this.panelRight.ResumeLayout(false);
			this.panelOperation.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.panelRight90.ResumeLayout(false);
			this.panelRight90.PerformLayout();
			this.panelLeft90.ResumeLayout(false);
			this.panelLeft90.PerformLayout();
			this.panelTotal90.ResumeLayout(false);
			this.panelTotal90.PerformLayout();
			this.panelImage.ResumeLayout(false);
			this.panelImage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panelRight;
		private KeepScrollPanel panelImage;
		private System.Windows.Forms.PictureBox pictureBoxImage;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Panel panelRight90;
		private System.Windows.Forms.Panel panelLeft90;
		private System.Windows.Forms.Panel panelTotal90;
		private System.Windows.Forms.Panel panelOperation;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnRestorOriginalImage;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.Button btnOperation;
		private System.Windows.Forms.RadioButton radioButton18;
		private System.Windows.Forms.RadioButton radioButton17;
		private System.Windows.Forms.RadioButton radioButton16;
		private System.Windows.Forms.RadioButton radioButton15;
		private System.Windows.Forms.RadioButton radioButton14;
		private System.Windows.Forms.RadioButton radioButton13;
		private System.Windows.Forms.RadioButton radioButton12;
		private System.Windows.Forms.RadioButton radioButton11;
		private System.Windows.Forms.RadioButton radioButton7;
		private System.Windows.Forms.RadioButton radioButton8;
		private System.Windows.Forms.RadioButton radioButton9;
		private System.Windows.Forms.RadioButton radioButton10;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Button btnPreview;
	}
}
