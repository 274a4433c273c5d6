namespace selreTia
{
    partial class FormSwitchKM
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

        private void InitializeComponent()
        {
            this.labExam = new System.Windows.Forms.Label();
            this.labKM = new System.Windows.Forms.Label();
            this.cbExam = new System.Windows.Forms.ComboBox();
            this.cmKM = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.labelTip = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labExam
            // 
            this.labExam.AutoSize = true;
            this.labExam.Location = new System.Drawing.Point(18, 20);
            this.labExam.Name = "labExam";
            this.labExam.Size = new System.Drawing.Size(29, 12);
            this.labExam.TabIndex = 0;
            this.labExam.Text = "考试";
            // 
            // labKM
            // 
            this.labKM.AutoSize = true;
            this.labKM.Location = new System.Drawing.Point(18, 61);
            this.labKM.Name = "labKM";
            this.labKM.Size = new System.Drawing.Size(29, 12);
            this.labKM.TabIndex = 1;
            this.labKM.Text = "科目";
            // 
            // cbExam
            // 
            this.cbExam.FormattingEnabled = true;
            this.cbExam.Location = new System.Drawing.Point(51, 16);
            this.cbExam.Name = "cbExam";
            this.cbExam.Size = new System.Drawing.Size(318, 20);
            this.cbExam.TabIndex = 2;
            this.cbExam.SelectedIndexChanged += new System.EventHandler(this.cbExam_SelectedIndexChanged);
            this.cbExam.TextUpdate += new System.EventHandler(this.cbExam_TextUpdate);
            // 
            // cmKM
            // 
            this.cmKM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmKM.FormattingEnabled = true;
            this.cmKM.Location = new System.Drawing.Point(51, 57);
            this.cmKM.Name = "cmKM";
            this.cmKM.Size = new System.Drawing.Size(318, 20);
            this.cmKM.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(294, 94);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(209, 94);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // labelTip
            // 
            this.labelTip.AutoSize = true;
            this.labelTip.ForeColor = System.Drawing.Color.Red;
            this.labelTip.Location = new System.Drawing.Point(51, 103);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(41, 12);
            this.labelTip.TabIndex = 7;
            this.labelTip.Text = "label1";
            // 
            // FormSwitchKM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(382, 140);
            this.Controls.Add(this.labelTip);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmKM);
            this.Controls.Add(this.cbExam);
            this.Controls.Add(this.labKM);
            this.Controls.Add(this.labExam);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSwitchKM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "切换科目";
            this.Load += new System.EventHandler(this.FormSwitchKM_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labExam;
        private System.Windows.Forms.Label labKM;
        private System.Windows.Forms.ComboBox cbExam;
        private System.Windows.Forms.ComboBox cmKM;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label labelTip;
    }
}
