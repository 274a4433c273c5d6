namespace raldaTec {
    partial class Form1 {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.lblAnswer = new System.Windows.Forms.Label();
            this.tbAnswer = new System.Windows.Forms.TextBox();
            this.btnModify = new System.Windows.Forms.Button();
            this.lblImage = new System.Windows.Forms.Label();
            this.tbImage = new System.Windows.Forms.TextBox();
            this.btnImage = new System.Windows.Forms.Button();
            this.btnModify2 = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // lblAnswer
            // 
            this.lblAnswer.AutoSize = true;
            this.lblAnswer.Location = new System.Drawing.Point(12, 16);
            this.lblAnswer.Name = "lblAnswer";
            this.lblAnswer.Size = new System.Drawing.Size(41, 12);
            this.lblAnswer.TabIndex = 0;
            this.lblAnswer.Text = "答案：";
            // 
            // tbAnswer
            // 
            this.tbAnswer.Location = new System.Drawing.Point(59, 12);
            this.tbAnswer.Name = "tbAnswer";
            this.tbAnswer.Size = new System.Drawing.Size(200, 21);
            this.tbAnswer.TabIndex = 1;
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(265, 10);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(110, 25);
            this.btnModify.TabIndex = 2;
            this.btnModify.Text = "修改";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // lblImage
            // 
            this.lblImage.AutoSize = true;
            this.lblImage.Location = new System.Drawing.Point(12, 47);
            this.lblImage.Name = "lblImage";
            this.lblImage.Size = new System.Drawing.Size(41, 12);
            this.lblImage.TabIndex = 3;
            this.lblImage.Text = "图像：";
            // 
            // tbImage
            // 
            this.tbImage.Location = new System.Drawing.Point(59, 43);
            this.tbImage.Name = "tbImage";
            this.tbImage.ReadOnly = true;
            this.tbImage.Size = new System.Drawing.Size(200, 21);
            this.tbImage.TabIndex = 4;
            // 
            // btnImage
            // 
            this.btnImage.Location = new System.Drawing.Point(265, 41);
            this.btnImage.Name = "btnImage";
            this.btnImage.Size = new System.Drawing.Size(110, 25);
            this.btnImage.TabIndex = 5;
            this.btnImage.Text = "选择图像...";
            this.btnImage.UseVisualStyleBackColor = true;
            this.btnImage.Click += new System.EventHandler(this.btnImage_Click);
            // 
            // btnModify2
            // 
            this.btnModify2.Enabled = false;
            this.btnModify2.Location = new System.Drawing.Point(265, 72);
            this.btnModify2.Name = "btnModify2";
            this.btnModify2.Size = new System.Drawing.Size(110, 25);
            this.btnModify2.TabIndex = 6;
            this.btnModify2.Text = "对照图像修改";
            this.btnModify2.UseVisualStyleBackColor = true;
            this.btnModify2.Click += new System.EventHandler(this.btnModify2_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "图像文件|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff";
            this.openFileDialog.Title = "选择答题区域图像";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 109);
            this.Controls.Add(this.btnModify2);
            this.Controls.Add(this.btnImage);
            this.Controls.Add(this.tbImage);
            this.Controls.Add(this.lblImage);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.tbAnswer);
            this.Controls.Add(this.lblAnswer);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "手写ABCD识别";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblAnswer;
        private System.Windows.Forms.TextBox tbAnswer;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Label lblImage;
        private System.Windows.Forms.TextBox tbImage;
        private System.Windows.Forms.Button btnImage;
        private System.Windows.Forms.Button btnModify2;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
