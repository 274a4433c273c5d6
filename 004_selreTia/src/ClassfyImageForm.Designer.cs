namespace selreTia
{
    partial class ClassfyImageForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelRight = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.clbTH = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nudFillCount = new System.Windows.Forms.NumericUpDown();
            this.rbHorizontal = new System.Windows.Forms.RadioButton();
            this.rbVertical = new System.Windows.Forms.RadioButton();
            this.labelTip = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panelImage = new syvivia.KeepScrollPanel();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFillCount)).BeginInit();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panelRight
            // 
            this.panelRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelRight.Controls.Add(this.label1);
            this.panelRight.Controls.Add(this.clbTH);
            this.panelRight.Controls.Add(this.label2);
            this.panelRight.Controls.Add(this.nudFillCount);
            this.panelRight.Controls.Add(this.rbHorizontal);
            this.panelRight.Controls.Add(this.rbVertical);
            this.panelRight.Controls.Add(this.labelTip);
            this.panelRight.Controls.Add(this.btnSave);
            this.panelRight.Controls.Add(this.btnClose);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(764, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(220, 661);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.Text = "题号：";
            // 
            // clbTH
            // 
            this.clbTH.CheckOnClick = true;
            this.clbTH.Location = new System.Drawing.Point(8, 28);
            this.clbTH.Name = "clbTH";
            this.clbTH.Size = new System.Drawing.Size(200, 244);
            this.clbTH.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 286);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.Text = "涂点数量：";
            // 
            // nudFillCount
            // 
            this.nudFillCount.Location = new System.Drawing.Point(90, 282);
            this.nudFillCount.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.nudFillCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudFillCount.Name = "nudFillCount";
            this.nudFillCount.Size = new System.Drawing.Size(118, 21);
            this.nudFillCount.TabIndex = 1;
            this.nudFillCount.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // rbHorizontal
            // 
            this.rbHorizontal.AutoSize = true;
            this.rbHorizontal.Location = new System.Drawing.Point(10, 314);
            this.rbHorizontal.Name = "rbHorizontal";
            this.rbHorizontal.Size = new System.Drawing.Size(71, 16);
            this.rbHorizontal.TabIndex = 2;
            this.rbHorizontal.Text = "横向排列";
            this.rbHorizontal.UseVisualStyleBackColor = true;
            // 
            // rbVertical
            // 
            this.rbVertical.AutoSize = true;
            this.rbVertical.Location = new System.Drawing.Point(110, 314);
            this.rbVertical.Name = "rbVertical";
            this.rbVertical.Size = new System.Drawing.Size(71, 16);
            this.rbVertical.TabIndex = 3;
            this.rbVertical.Text = "纵向排列";
            this.rbVertical.UseVisualStyleBackColor = true;
            // 
            // labelTip
            // 
            this.labelTip.Location = new System.Drawing.Point(8, 342);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(200, 90);
            this.labelTip.Text = "操作提示：选择题号，设置涂点数量和排列方向，从第一个涂点的左上角拖拽鼠标左键到最后一个涂点的右下角。";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(8, 440);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(95, 30);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(113, 440);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 30);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // panelImage
            // 
            this.panelImage.AutoScroll = true;
            this.panelImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelImage.Controls.Add(this.pictureBoxImage);
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImage.Location = new System.Drawing.Point(0, 0);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(764, 661);
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxImage_Paint);
            this.pictureBoxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDown);
            this.pictureBoxImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseMove);
            this.pictureBoxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseUp);
            // 
            // ClassfyImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.panelRight);
            this.MinimizeBox = false;
            this.Name = "ClassfyImageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置分类区域参数";
            this.Load += new System.EventHandler(this.ClassfyImageForm_Load);
            this.panelRight.ResumeLayout(false);
            this.panelRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFillCount)).EndInit();
            this.panelImage.ResumeLayout(false);
            this.panelImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox clbTH;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudFillCount;
        private System.Windows.Forms.RadioButton rbHorizontal;
        private System.Windows.Forms.RadioButton rbVertical;
        private System.Windows.Forms.Label labelTip;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private syvivia.KeepScrollPanel panelImage;
        private System.Windows.Forms.PictureBox pictureBoxImage;
    }
}
