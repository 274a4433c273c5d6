namespace selreTia
{
    partial class ScoreEngineForm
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
            this.rbEngine_3 = new System.Windows.Forms.RadioButton();
            this.rbEngine_2 = new System.Windows.Forms.RadioButton();
            this.rbEngine_1 = new System.Windows.Forms.RadioButton();
            this.rbEngine_5 = new System.Windows.Forms.RadioButton();
            this.panelEngine = new System.Windows.Forms.Panel();
            this.panelEngine.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(162, 138);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(80, 138);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rbEngine_3
            // 
            this.rbEngine_3.AutoSize = true;
            this.rbEngine_3.Location = new System.Drawing.Point(14, 67);
            this.rbEngine_3.Name = "rbEngine_3";
            this.rbEngine_3.Size = new System.Drawing.Size(131, 16);
            this.rbEngine_3.TabIndex = 8;
            this.rbEngine_3.TabStop = true;
            this.rbEngine_3.Tag = "3";
            this.rbEngine_3.Text = "手写对或错识别引擎";
            this.rbEngine_3.UseVisualStyleBackColor = true;
            // 
            // rbEngine_2
            // 
            this.rbEngine_2.AutoSize = true;
            this.rbEngine_2.Location = new System.Drawing.Point(14, 41);
            this.rbEngine_2.Name = "rbEngine_2";
            this.rbEngine_2.Size = new System.Drawing.Size(203, 16);
            this.rbEngine_2.TabIndex = 7;
            this.rbEngine_2.TabStop = true;
            this.rbEngine_2.Tag = "2";
            this.rbEngine_2.Text = "手写整型和小数分数混合识别引擎";
            this.rbEngine_2.UseVisualStyleBackColor = true;
            // 
            // rbEngine_1
            // 
            this.rbEngine_1.AutoSize = true;
            this.rbEngine_1.Location = new System.Drawing.Point(14, 15);
            this.rbEngine_1.Name = "rbEngine_1";
            this.rbEngine_1.Size = new System.Drawing.Size(143, 16);
            this.rbEngine_1.TabIndex = 6;
            this.rbEngine_1.TabStop = true;
            this.rbEngine_1.Tag = "1";
            this.rbEngine_1.Text = "手写整型分数识别引擎";
            this.rbEngine_1.UseVisualStyleBackColor = true;
            // 
            // rbEngine_5
            // 
            this.rbEngine_5.AutoSize = true;
            this.rbEngine_5.Location = new System.Drawing.Point(14, 93);
            this.rbEngine_5.Name = "rbEngine_5";
            this.rbEngine_5.Size = new System.Drawing.Size(119, 16);
            this.rbEngine_5.TabIndex = 9;
            this.rbEngine_5.TabStop = true;
            this.rbEngine_5.Tag = "5";
            this.rbEngine_5.Text = "划线分数识别引擎";
            this.rbEngine_5.UseVisualStyleBackColor = true;
            // 
            // panelEngine
            // 
            this.panelEngine.Controls.Add(this.rbEngine_1);
            this.panelEngine.Controls.Add(this.rbEngine_2);
            this.panelEngine.Controls.Add(this.rbEngine_3);
            this.panelEngine.Controls.Add(this.rbEngine_5);
            this.panelEngine.Location = new System.Drawing.Point(11, 6);
            this.panelEngine.Name = "panelEngine";
            this.panelEngine.Size = new System.Drawing.Size(229, 124);
            this.panelEngine.TabIndex = 10;
            // 
            // ScoreEngineForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(255, 183);
            this.Controls.Add(this.panelEngine);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScoreEngineForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置分数识别引擎";
            this.Load += new System.EventHandler(this.ScoreEngineForm_Load);
            this.panelEngine.ResumeLayout(false);
            this.panelEngine.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RadioButton rbEngine_3;
        private System.Windows.Forms.RadioButton rbEngine_2;
        private System.Windows.Forms.RadioButton rbEngine_1;
        private System.Windows.Forms.RadioButton rbEngine_5;
        private System.Windows.Forms.Panel panelEngine;
    }
}
