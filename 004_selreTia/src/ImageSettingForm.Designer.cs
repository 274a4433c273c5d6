namespace selreTia
{
    partial class ImageSettingForm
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbLT = new System.Windows.Forms.CheckBox();
            this.cbLB = new System.Windows.Forms.CheckBox();
            this.cbRT = new System.Windows.Forms.CheckBox();
            this.cbRB = new System.Windows.Forms.CheckBox();
            this.gbCheckFolding = new System.Windows.Forms.GroupBox();
            this.panelFolder2 = new System.Windows.Forms.Panel();
            this.pbCorner = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbLandscape1 = new System.Windows.Forms.RadioButton();
            this.pbLandscape1 = new System.Windows.Forms.PictureBox();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbAuto = new System.Windows.Forms.RadioButton();
            this.pbProtrait = new System.Windows.Forms.PictureBox();
            this.pbLandscape = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbDeskew = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbScratch = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbRemoveBlack = new System.Windows.Forms.CheckBox();
            this.gbCheckFolding.SuspendLayout();
            this.panelFolder2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCorner)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLandscape1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProtrait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLandscape)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbLT
            // 
            this.cbLT.AutoSize = true;
            this.cbLT.Location = new System.Drawing.Point(7, 5);
            this.cbLT.Name = "cbLT";
            this.cbLT.Size = new System.Drawing.Size(108, 16);
            this.cbLT.TabIndex = 0;
            this.cbLT.Text = "检测左上角折角";
            this.cbLT.UseVisualStyleBackColor = true;
            // 
            // cbLB
            // 
            this.cbLB.AutoSize = true;
            this.cbLB.Location = new System.Drawing.Point(7, 221);
            this.cbLB.Name = "cbLB";
            this.cbLB.Size = new System.Drawing.Size(108, 16);
            this.cbLB.TabIndex = 1;
            this.cbLB.Text = "检测左下角折角";
            this.cbLB.UseVisualStyleBackColor = true;
            // 
            // cbRT
            // 
            this.cbRT.AutoSize = true;
            this.cbRT.Location = new System.Drawing.Point(181, 5);
            this.cbRT.Name = "cbRT";
            this.cbRT.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cbRT.Size = new System.Drawing.Size(108, 16);
            this.cbRT.TabIndex = 4;
            this.cbRT.Text = "检测右上角折角";
            this.cbRT.UseVisualStyleBackColor = true;
            // 
            // cbRB
            // 
            this.cbRB.AutoSize = true;
            this.cbRB.Location = new System.Drawing.Point(181, 221);
            this.cbRB.Name = "cbRB";
            this.cbRB.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cbRB.Size = new System.Drawing.Size(108, 16);
            this.cbRB.TabIndex = 5;
            this.cbRB.Text = "检测右下角折角";
            this.cbRB.UseVisualStyleBackColor = true;
            // 
            // gbCheckFolding
            // 
            this.gbCheckFolding.Controls.Add(this.panelFolder2);
            this.gbCheckFolding.Location = new System.Drawing.Point(688, 12);
            this.gbCheckFolding.Name = "gbCheckFolding";
            this.gbCheckFolding.Size = new System.Drawing.Size(318, 283);
            this.gbCheckFolding.TabIndex = 2;
            this.gbCheckFolding.TabStop = false;
            this.gbCheckFolding.Text = "折角检测：";
            // 
            // panelFolder2
            // 
            this.panelFolder2.Controls.Add(this.pbCorner);
            this.panelFolder2.Controls.Add(this.cbRB);
            this.panelFolder2.Controls.Add(this.cbLB);
            this.panelFolder2.Controls.Add(this.cbLT);
            this.panelFolder2.Controls.Add(this.cbRT);
            this.panelFolder2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelFolder2.Location = new System.Drawing.Point(10, 20);
            this.panelFolder2.Name = "panelFolder2";
            this.panelFolder2.Size = new System.Drawing.Size(298, 243);
            this.panelFolder2.TabIndex = 7;
            // 
            // pbCorner
            // 
            this.pbCorner.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbCorner.Image = global::selreTia.Properties.Resources.corner;
            this.pbCorner.Location = new System.Drawing.Point(7, 20);
            this.pbCorner.Name = "pbCorner";
            this.pbCorner.Size = new System.Drawing.Size(282, 200);
            this.pbCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbCorner.TabIndex = 6;
            this.pbCorner.TabStop = false;
            this.pbCorner.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbCorner_MouseClick);
            // 
            // btnOK
            // 
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(849, 485);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(931, 485);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbLandscape1);
            this.groupBox1.Controls.Add(this.pbLandscape1);
            this.groupBox1.Controls.Add(this.rbPortrait);
            this.groupBox1.Controls.Add(this.rbLandscape);
            this.groupBox1.Controls.Add(this.rbAuto);
            this.groupBox1.Controls.Add(this.pbProtrait);
            this.groupBox1.Controls.Add(this.pbLandscape);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(663, 503);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "扫描进纸方向：";
            // 
            // rbLandscape1
            // 
            this.rbLandscape1.AutoSize = true;
            this.rbLandscape1.Location = new System.Drawing.Point(338, 264);
            this.rbLandscape1.Name = "rbLandscape1";
            this.rbLandscape1.Size = new System.Drawing.Size(14, 13);
            this.rbLandscape1.TabIndex = 8;
            this.rbLandscape1.TabStop = true;
            this.toolTip1.SetToolTip(this.rbLandscape1, "文字排列方向与扫描进纸方向平行");
            this.rbLandscape1.UseVisualStyleBackColor = true;
            // 
            // pbLandscape1
            // 
            this.pbLandscape1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbLandscape1.Image = global::selreTia.Properties.Resources.landscape1;
            this.pbLandscape1.Location = new System.Drawing.Point(356, 49);
            this.pbLandscape1.Name = "pbLandscape1";
            this.pbLandscape1.Size = new System.Drawing.Size(296, 443);
            this.pbLandscape1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLandscape1.TabIndex = 7;
            this.pbLandscape1.TabStop = false;
            this.pbLandscape1.Click += new System.EventHandler(this.pbLandscape1_Click);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Location = new System.Drawing.Point(11, 370);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(14, 13);
            this.rbPortrait.TabIndex = 6;
            this.rbPortrait.TabStop = true;
            this.toolTip1.SetToolTip(this.rbPortrait, "文字排列方向与扫描进纸方向垂直");
            this.rbPortrait.UseVisualStyleBackColor = true;
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(11, 145);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(14, 13);
            this.rbLandscape.TabIndex = 5;
            this.rbLandscape.TabStop = true;
            this.toolTip1.SetToolTip(this.rbLandscape, "文字排列方向与扫描进纸方向平行");
            this.rbLandscape.UseVisualStyleBackColor = true;
            // 
            // rbAuto
            // 
            this.rbAuto.AutoSize = true;
            this.rbAuto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbAuto.Location = new System.Drawing.Point(11, 25);
            this.rbAuto.Name = "rbAuto";
            this.rbAuto.Size = new System.Drawing.Size(119, 16);
            this.rbAuto.TabIndex = 4;
            this.rbAuto.TabStop = true;
            this.rbAuto.Text = "自动检测进纸方向";
            this.toolTip1.SetToolTip(this.rbAuto, "文字排列方向与扫描进纸方向无论平行还是垂直，都能得到正确的图像");
            this.rbAuto.UseVisualStyleBackColor = true;
            // 
            // pbProtrait
            // 
            this.pbProtrait.BackColor = System.Drawing.SystemColors.Control;
            this.pbProtrait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbProtrait.Image = global::selreTia.Properties.Resources.portrait;
            this.pbProtrait.Location = new System.Drawing.Point(30, 260);
            this.pbProtrait.Name = "pbProtrait";
            this.pbProtrait.Size = new System.Drawing.Size(164, 232);
            this.pbProtrait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbProtrait.TabIndex = 3;
            this.pbProtrait.TabStop = false;
            this.toolTip1.SetToolTip(this.pbProtrait, "文字排列方向与扫描进纸方向垂直");
            this.pbProtrait.Click += new System.EventHandler(this.pbPortrait_Click);
            // 
            // pbLandscape
            // 
            this.pbLandscape.BackColor = System.Drawing.SystemColors.Control;
            this.pbLandscape.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbLandscape.Image = global::selreTia.Properties.Resources.landscape;
            this.pbLandscape.Location = new System.Drawing.Point(30, 49);
            this.pbLandscape.Name = "pbLandscape";
            this.pbLandscape.Size = new System.Drawing.Size(289, 204);
            this.pbLandscape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLandscape.TabIndex = 2;
            this.pbLandscape.TabStop = false;
            this.toolTip1.SetToolTip(this.pbLandscape, "文字排列方向与扫描进纸方向平行");
            this.pbLandscape.Click += new System.EventHandler(this.pbLandscape_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbDeskew);
            this.groupBox2.Location = new System.Drawing.Point(688, 301);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(318, 52);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "歪斜校正：";
            // 
            // cbDeskew
            // 
            this.cbDeskew.AutoSize = true;
            this.cbDeskew.Location = new System.Drawing.Point(201, 23);
            this.cbDeskew.Name = "cbDeskew";
            this.cbDeskew.Size = new System.Drawing.Size(96, 16);
            this.cbDeskew.TabIndex = 0;
            this.cbDeskew.Text = "启用歪斜校正";
            this.cbDeskew.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbScratch);
            this.groupBox3.Location = new System.Drawing.Point(688, 359);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(318, 52);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "刮痕检测：";
            // 
            // cbScratch
            // 
            this.cbScratch.AutoSize = true;
            this.cbScratch.Location = new System.Drawing.Point(201, 23);
            this.cbScratch.Name = "cbScratch";
            this.cbScratch.Size = new System.Drawing.Size(96, 16);
            this.cbScratch.TabIndex = 0;
            this.cbScratch.Text = "启用刮痕检测";
            this.cbScratch.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbRemoveBlack);
            this.groupBox4.Location = new System.Drawing.Point(688, 417);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(318, 52);
            this.groupBox4.TabIndex = 8;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "消除黑框：";
            // 
            // cbRemoveBlack
            // 
            this.cbRemoveBlack.AutoSize = true;
            this.cbRemoveBlack.Location = new System.Drawing.Point(201, 23);
            this.cbRemoveBlack.Name = "cbRemoveBlack";
            this.cbRemoveBlack.Size = new System.Drawing.Size(96, 16);
            this.cbRemoveBlack.TabIndex = 0;
            this.cbRemoveBlack.Text = "启用消除黑框";
            this.cbRemoveBlack.UseVisualStyleBackColor = true;
            // 
            // ImageSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1021, 526);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbCheckFolding);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "扫描成像设置";
            this.Load += new System.EventHandler(this.ImageSettingForm_Load);
            this.gbCheckFolding.ResumeLayout(false);
            this.panelFolder2.ResumeLayout(false);
            this.panelFolder2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCorner)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLandscape1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProtrait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLandscape)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox cbLT;
        private System.Windows.Forms.CheckBox cbLB;
        private System.Windows.Forms.CheckBox cbRT;
        private System.Windows.Forms.CheckBox cbRB;
        private System.Windows.Forms.GroupBox gbCheckFolding;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pbLandscape;
        private System.Windows.Forms.PictureBox pbProtrait;
        private System.Windows.Forms.PictureBox pbCorner;
        private System.Windows.Forms.Panel panelFolder2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbDeskew;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cbScratch;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RadioButton rbPortrait;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.RadioButton rbAuto;
        private System.Windows.Forms.RadioButton rbLandscape1;
        private System.Windows.Forms.PictureBox pbLandscape1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox cbRemoveBlack;
    }
}
