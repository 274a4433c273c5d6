namespace raldaTec {
    partial class ModifyHWABCDForm {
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
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tbTD = new System.Windows.Forms.TextBox();
            this.cbA = new System.Windows.Forms.CheckBox();
            this.cbB = new System.Windows.Forms.CheckBox();
            this.cbC = new System.Windows.Forms.CheckBox();
            this.cbD = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cbMultiFilling = new System.Windows.Forms.CheckBox();
            this.cbNoFilling = new System.Windows.Forms.CheckBox();
            this.cbH = new System.Windows.Forms.CheckBox();
            this.cbG = new System.Windows.Forms.CheckBox();
            this.cbF = new System.Windows.Forms.CheckBox();
            this.cbE = new System.Windows.Forms.CheckBox();
            this.cbJ = new System.Windows.Forms.CheckBox();
            this.cbI = new System.Windows.Forms.CheckBox();
            this.cbK = new System.Windows.Forms.CheckBox();
            this.cbL = new System.Windows.Forms.CheckBox();
            this.cbM = new System.Windows.Forms.CheckBox();
            this.cbN = new System.Windows.Forms.CheckBox();
            this.cbO = new System.Windows.Forms.CheckBox();
            this.cbP = new System.Windows.Forms.CheckBox();
            this.cbQ = new System.Windows.Forms.CheckBox();
            this.cbR = new System.Windows.Forms.CheckBox();
            this.cbS = new System.Windows.Forms.CheckBox();
            this.cbT = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(110, 185);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(31, 185);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tbTD
            // 
            this.tbTD.Location = new System.Drawing.Point(7, 5);
            this.tbTD.Name = "tbTD";
            this.tbTD.Size = new System.Drawing.Size(179, 21);
            this.tbTD.TabIndex = 0;
            this.tbTD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbTD_KeyDown);
            // 
            // cbA
            // 
            this.cbA.AutoSize = true;
            this.cbA.Location = new System.Drawing.Point(7, 32);
            this.cbA.Name = "cbA";
            this.cbA.Size = new System.Drawing.Size(30, 16);
            this.cbA.TabIndex = 13;
            this.cbA.Text = "A";
            this.cbA.UseVisualStyleBackColor = true;
            this.cbA.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbB
            // 
            this.cbB.AutoSize = true;
            this.cbB.Location = new System.Drawing.Point(56, 32);
            this.cbB.Name = "cbB";
            this.cbB.Size = new System.Drawing.Size(30, 16);
            this.cbB.TabIndex = 14;
            this.cbB.Text = "B";
            this.cbB.UseVisualStyleBackColor = true;
            this.cbB.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbC
            // 
            this.cbC.AutoSize = true;
            this.cbC.Location = new System.Drawing.Point(105, 32);
            this.cbC.Name = "cbC";
            this.cbC.Size = new System.Drawing.Size(30, 16);
            this.cbC.TabIndex = 15;
            this.cbC.Text = "C";
            this.cbC.UseVisualStyleBackColor = true;
            this.cbC.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbD
            // 
            this.cbD.AutoSize = true;
            this.cbD.Location = new System.Drawing.Point(154, 32);
            this.cbD.Name = "cbD";
            this.cbD.Size = new System.Drawing.Size(30, 16);
            this.cbD.TabIndex = 16;
            this.cbD.Text = "D";
            this.cbD.UseVisualStyleBackColor = true;
            this.cbD.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbMultiFilling
            // 
            this.cbMultiFilling.AutoSize = true;
            this.cbMultiFilling.Location = new System.Drawing.Point(56, 148);
            this.cbMultiFilling.Name = "cbMultiFilling";
            this.cbMultiFilling.Size = new System.Drawing.Size(30, 16);
            this.cbMultiFilling.TabIndex = 27;
            this.cbMultiFilling.Text = "*";
            this.toolTip.SetToolTip(this.cbMultiFilling, "多填");
            this.cbMultiFilling.UseVisualStyleBackColor = true;
            this.cbMultiFilling.Visible = false;
            this.cbMultiFilling.CheckedChanged += new System.EventHandler(this.cbMultiFilling_CheckedChanged);
            // 
            // cbNoFilling
            // 
            this.cbNoFilling.AutoSize = true;
            this.cbNoFilling.Location = new System.Drawing.Point(7, 148);
            this.cbNoFilling.Name = "cbNoFilling";
            this.cbNoFilling.Size = new System.Drawing.Size(30, 16);
            this.cbNoFilling.TabIndex = 26;
            this.cbNoFilling.Text = "-";
            this.toolTip.SetToolTip(this.cbNoFilling, "未填");
            this.cbNoFilling.UseVisualStyleBackColor = true;
            this.cbNoFilling.CheckedChanged += new System.EventHandler(this.cbNoFilling_CheckedChanged);
            // 
            // cbH
            // 
            this.cbH.AutoSize = true;
            this.cbH.Location = new System.Drawing.Point(154, 55);
            this.cbH.Name = "cbH";
            this.cbH.Size = new System.Drawing.Size(30, 16);
            this.cbH.TabIndex = 25;
            this.cbH.Text = "H";
            this.cbH.UseVisualStyleBackColor = true;
            this.cbH.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbG
            // 
            this.cbG.AutoSize = true;
            this.cbG.Location = new System.Drawing.Point(105, 55);
            this.cbG.Name = "cbG";
            this.cbG.Size = new System.Drawing.Size(30, 16);
            this.cbG.TabIndex = 24;
            this.cbG.Text = "G";
            this.cbG.UseVisualStyleBackColor = true;
            this.cbG.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbF
            // 
            this.cbF.AutoSize = true;
            this.cbF.Location = new System.Drawing.Point(56, 55);
            this.cbF.Name = "cbF";
            this.cbF.Size = new System.Drawing.Size(30, 16);
            this.cbF.TabIndex = 23;
            this.cbF.Text = "F";
            this.cbF.UseVisualStyleBackColor = true;
            this.cbF.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbE
            // 
            this.cbE.AutoSize = true;
            this.cbE.Location = new System.Drawing.Point(7, 55);
            this.cbE.Name = "cbE";
            this.cbE.Size = new System.Drawing.Size(30, 16);
            this.cbE.TabIndex = 22;
            this.cbE.Text = "E";
            this.cbE.UseVisualStyleBackColor = true;
            this.cbE.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbJ
            // 
            this.cbJ.AutoSize = true;
            this.cbJ.Location = new System.Drawing.Point(56, 78);
            this.cbJ.Name = "cbJ";
            this.cbJ.Size = new System.Drawing.Size(30, 16);
            this.cbJ.TabIndex = 29;
            this.cbJ.Text = "J";
            this.cbJ.UseVisualStyleBackColor = true;
            this.cbJ.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbI
            // 
            this.cbI.AutoSize = true;
            this.cbI.Location = new System.Drawing.Point(7, 78);
            this.cbI.Name = "cbI";
            this.cbI.Size = new System.Drawing.Size(30, 16);
            this.cbI.TabIndex = 28;
            this.cbI.Text = "I";
            this.cbI.UseVisualStyleBackColor = true;
            this.cbI.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbK
            // 
            this.cbK.AutoSize = true;
            this.cbK.Location = new System.Drawing.Point(105, 78);
            this.cbK.Name = "cbK";
            this.cbK.Size = new System.Drawing.Size(30, 16);
            this.cbK.TabIndex = 30;
            this.cbK.Text = "K";
            this.cbK.UseVisualStyleBackColor = true;
            this.cbK.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbL
            // 
            this.cbL.AutoSize = true;
            this.cbL.Location = new System.Drawing.Point(154, 78);
            this.cbL.Name = "cbL";
            this.cbL.Size = new System.Drawing.Size(30, 16);
            this.cbL.TabIndex = 31;
            this.cbL.Text = "L";
            this.cbL.UseVisualStyleBackColor = true;
            this.cbL.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbM
            // 
            this.cbM.AutoSize = true;
            this.cbM.Location = new System.Drawing.Point(7, 101);
            this.cbM.Name = "cbM";
            this.cbM.Size = new System.Drawing.Size(30, 16);
            this.cbM.TabIndex = 32;
            this.cbM.Text = "M";
            this.cbM.UseVisualStyleBackColor = true;
            this.cbM.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbN
            // 
            this.cbN.AutoSize = true;
            this.cbN.Location = new System.Drawing.Point(56, 101);
            this.cbN.Name = "cbN";
            this.cbN.Size = new System.Drawing.Size(30, 16);
            this.cbN.TabIndex = 33;
            this.cbN.Text = "N";
            this.cbN.UseVisualStyleBackColor = true;
            this.cbN.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbO
            // 
            this.cbO.AutoSize = true;
            this.cbO.Location = new System.Drawing.Point(105, 101);
            this.cbO.Name = "cbO";
            this.cbO.Size = new System.Drawing.Size(30, 16);
            this.cbO.TabIndex = 34;
            this.cbO.Text = "O";
            this.cbO.UseVisualStyleBackColor = true;
            this.cbO.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbP
            // 
            this.cbP.AutoSize = true;
            this.cbP.Location = new System.Drawing.Point(154, 101);
            this.cbP.Name = "cbP";
            this.cbP.Size = new System.Drawing.Size(30, 16);
            this.cbP.TabIndex = 35;
            this.cbP.Text = "P";
            this.cbP.UseVisualStyleBackColor = true;
            this.cbP.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbQ
            // 
            this.cbQ.AutoSize = true;
            this.cbQ.Location = new System.Drawing.Point(7, 125);
            this.cbQ.Name = "cbQ";
            this.cbQ.Size = new System.Drawing.Size(30, 16);
            this.cbQ.TabIndex = 36;
            this.cbQ.Text = "Q";
            this.cbQ.UseVisualStyleBackColor = true;
            this.cbQ.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbR
            // 
            this.cbR.AutoSize = true;
            this.cbR.Location = new System.Drawing.Point(56, 125);
            this.cbR.Name = "cbR";
            this.cbR.Size = new System.Drawing.Size(30, 16);
            this.cbR.TabIndex = 37;
            this.cbR.Text = "R";
            this.cbR.UseVisualStyleBackColor = true;
            this.cbR.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbS
            // 
            this.cbS.AutoSize = true;
            this.cbS.Location = new System.Drawing.Point(105, 125);
            this.cbS.Name = "cbS";
            this.cbS.Size = new System.Drawing.Size(30, 16);
            this.cbS.TabIndex = 38;
            this.cbS.Text = "S";
            this.cbS.UseVisualStyleBackColor = true;
            this.cbS.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbT
            // 
            this.cbT.AutoSize = true;
            this.cbT.Location = new System.Drawing.Point(154, 125);
            this.cbT.Name = "cbT";
            this.cbT.Size = new System.Drawing.Size(30, 16);
            this.cbT.TabIndex = 39;
            this.cbT.Text = "T";
            this.cbT.UseVisualStyleBackColor = true;
            this.cbT.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // ModifyHWABCDForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(192, 214);
            this.Controls.Add(this.cbT);
            this.Controls.Add(this.cbS);
            this.Controls.Add(this.cbR);
            this.Controls.Add(this.cbQ);
            this.Controls.Add(this.cbP);
            this.Controls.Add(this.cbO);
            this.Controls.Add(this.cbN);
            this.Controls.Add(this.cbM);
            this.Controls.Add(this.cbL);
            this.Controls.Add(this.cbK);
            this.Controls.Add(this.cbJ);
            this.Controls.Add(this.cbI);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cbMultiFilling);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbNoFilling);
            this.Controls.Add(this.cbG);
            this.Controls.Add(this.cbB);
            this.Controls.Add(this.cbD);
            this.Controls.Add(this.cbH);
            this.Controls.Add(this.cbE);
            this.Controls.Add(this.tbTD);
            this.Controls.Add(this.cbC);
            this.Controls.Add(this.cbF);
            this.Controls.Add(this.cbA);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyHWABCDForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "修改手写ABCD识别";
            this.Load += new System.EventHandler(this.ModifyHWABCDForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox tbTD;
        private System.Windows.Forms.CheckBox cbA;
        private System.Windows.Forms.CheckBox cbB;
        private System.Windows.Forms.CheckBox cbC;
        private System.Windows.Forms.CheckBox cbD;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox cbH;
        private System.Windows.Forms.CheckBox cbG;
        private System.Windows.Forms.CheckBox cbF;
        private System.Windows.Forms.CheckBox cbE;
        private System.Windows.Forms.CheckBox cbNoFilling;
        private System.Windows.Forms.CheckBox cbMultiFilling;
        private System.Windows.Forms.CheckBox cbJ;
        private System.Windows.Forms.CheckBox cbI;
        private System.Windows.Forms.CheckBox cbK;
        private System.Windows.Forms.CheckBox cbL;
        private System.Windows.Forms.CheckBox cbM;
        private System.Windows.Forms.CheckBox cbN;
        private System.Windows.Forms.CheckBox cbO;
        private System.Windows.Forms.CheckBox cbP;
        private System.Windows.Forms.CheckBox cbQ;
        private System.Windows.Forms.CheckBox cbR;
        private System.Windows.Forms.CheckBox cbS;
        private System.Windows.Forms.CheckBox cbT;
    }
}
