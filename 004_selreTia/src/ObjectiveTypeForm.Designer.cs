namespace selreTia
{
    partial class ObjectiveTypeForm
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.rbType_0 = new System.Windows.Forms.RadioButton();
            this.rbType_1 = new System.Windows.Forms.RadioButton();
            this.panelType = new System.Windows.Forms.Panel();
            this.panelType.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(162, 86);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(80, 86);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rbType_0
            // 
            this.rbType_0.AutoSize = true;
            this.rbType_0.Location = new System.Drawing.Point(14, 15);
            this.rbType_0.Name = "rbType_0";
            this.rbType_0.Size = new System.Drawing.Size(131, 16);
            this.rbType_0.TabIndex = 6;
            this.rbType_0.TabStop = true;
            this.rbType_0.Tag = "0";
            this.rbType_0.Text = "涂点识别";
            this.rbType_0.UseVisualStyleBackColor = true;
            // 
            // rbType_1
            // 
            this.rbType_1.AutoSize = true;
            this.rbType_1.Location = new System.Drawing.Point(14, 41);
            this.rbType_1.Name = "rbType_1";
            this.rbType_1.Size = new System.Drawing.Size(131, 16);
            this.rbType_1.TabIndex = 7;
            this.rbType_1.TabStop = true;
            this.rbType_1.Tag = "1";
            this.rbType_1.Text = "手写ABCD识别";
            this.rbType_1.UseVisualStyleBackColor = true;
            // 
            // panelType
            // 
            this.panelType.Controls.Add(this.rbType_0);
            this.panelType.Controls.Add(this.rbType_1);
            this.panelType.Location = new System.Drawing.Point(11, 6);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(229, 72);
            this.panelType.TabIndex = 10;
            // 
            // ObjectiveTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(255, 127);
            this.Controls.Add(this.panelType);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectiveTypeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置客观题识别方式";
            this.Load += new System.EventHandler(this.ObjectiveTypeForm_Load);
            this.panelType.ResumeLayout(false);
            this.panelType.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RadioButton rbType_0;
        private System.Windows.Forms.RadioButton rbType_1;
        private System.Windows.Forms.Panel panelType;
    }
}
