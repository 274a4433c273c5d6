/*
 * Shows an image decoded from a byte buffer beside a text box and a grid of lettered check boxes,
 * so the user can correct a letter answer. The caller sets Buf and TD before showing the form, and
 * the Load handler puts both on screen. Checking or unchecking boxes rebuilds the text box from
 * the checked captions through HandleText. OK or Enter runs the typed text through HandleText
 * again and stores it in TD, which the caller reads after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace raldaTec
{
    public class ModifyHWABCD2Form : Form
    {
        private Button btnCancel;
        private Button btnOK;
        private TextBox tbTD;
        private CheckBox cbA;
        private CheckBox cbB;
        private CheckBox cbC;
        private CheckBox cbD;
        private ToolTip toolTip;
        private CheckBox cbH;
        private CheckBox cbG;
        private CheckBox cbF;
        private CheckBox cbE;
        private CheckBox cbNoFilling;
        private CheckBox cbMultiFilling;
        private CheckBox cbJ;
        private CheckBox cbI;
        private CheckBox cbK;
        private CheckBox cbL;
        private CheckBox cbM;
        private CheckBox cbN;
        private CheckBox cbO;
        private CheckBox cbP;
        private CheckBox cbQ;
        private CheckBox cbR;
        private CheckBox cbS;
        private CheckBox cbT;
        private Panel panelButtons;
        private Panel panelCheckboxs;
        private Panel panelImage;
        private PictureBox pictureBoxImage;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Read only once, in the Load handler, so Buf has to be set before the form is shown.
        /// </summary>
        private byte[] buf = new byte[0];
        /// <summary>
        /// Holds the preset value going in and the normalized answer after OK or Enter.
        /// </summary>
        private string td = string.Empty;
        public string TD
        {
            get { return td; }
            set { td = value; }
        }

        public byte[] Buf
        {
            set { this.buf = value; }
        }

        public ModifyHWABCD2Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The image is centred only when it is smaller than the picture box in both width and
        /// height; otherwise the Zoom mode set in InitializeComponent stays. Selecting all the text
        /// lets the first keystroke replace it.
        /// </summary>
        private void ModifyHWABCDForm_Load(object sender, EventArgs e)
        {
            Image img = Utils.Buffer2Image(buf);
            if (img.Width < pictureBoxImage.Width && img.Height < pictureBoxImage.Height)
            {
                pictureBoxImage.SizeMode = PictureBoxSizeMode.CenterImage;
            }
            this.pictureBoxImage.Image = img;
            tbTD.Text = td;
            tbTD.Focus();
            tbTD.SelectAll();
        }

        /// <summary>
        /// Keeps only letters, '*' and '-'. For "cab,a" this gives "caba", which becomes "CABA" and
        /// then the sorted distinct "ABC". Empty input returns an empty string.
        /// </summary>
        private string HandleText(string text)
        {
            Char[] chs = text.ToCharArray();
            text = string.Empty;

            foreach(char ch in chs)
            {
                if ((char.IsLetter(ch) || ch == '*') || ch == '-')
                    text += ch.ToString();
            }

            // '-' is checked before '*', so "-*" returns "-".
            if (text.IndexOf('-') >= 0)
                return "-";

            if (text.IndexOf('*') >= 0)
                return "*";
            
            text = text.ToUpper();
            
            
            List<char> chlist = new List<char>();
            for (int i = 0; i < text.Length; i++)
            {
                if (!chlist.Contains(text[i]))
                    chlist.Add(text[i]);
            }
            // Letters are ordered by character code, so the order of ticking or typing does not
            // matter.
            chlist.Sort();
            text = string.Empty;
            foreach (char ch in chlist)
            {
                text += ch.ToString();
            }
            return text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            td = HandleText(tbTD.Text);
            // An empty result is stored as "-".
            if (td.Length == 0) td = "-";
            DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// Unchecking each other box fires cb_CheckedChanged, which sees this box's "-" caption and
        /// writes "-". The clear below runs after those events, so the text box ends up empty, and
        /// OK then turns that into "-".
        /// </summary>
        private void cbNoFilling_CheckedChanged(object sender, EventArgs e)
        {
            if (cbNoFilling.Checked)
            {
                foreach (Control ctrl in this.panelCheckboxs.Controls)
                {
                    if (ctrl is CheckBox)
                    {
                        CheckBox cb = ctrl as CheckBox;
                        if (!cb.Name.Equals("cbNoFilling"))
                        {
                            cb.Checked = false;
                        }
                    }
                }
                tbTD.Text = "";
            }
            tbTD.Focus();
            tbTD.SelectAll();
        }

        /// <summary>
        /// Clears the other boxes the same way, then rebuilds the text, which leaves "*" when only
        /// this box is checked.
        /// </summary>
        private void cbMultiFilling_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMultiFilling.Checked)
            {
                foreach (Control ctrl in this.panelCheckboxs.Controls)
                {
                    if (ctrl is CheckBox)
                    {
                        CheckBox cb = ctrl as CheckBox;
                        if (!cb.Name.Equals("cbMultiFilling"))
                        {
                            cb.Checked = false;
                        }
                    }
                }
            }

            string text = string.Empty;
            foreach(Control ctrl in this.panelCheckboxs.Controls)
            {
                if (ctrl is CheckBox)
                {
                    CheckBox cb = ctrl as CheckBox;
                    if (cb.Checked)
                    {
                        text += cb.Text;
                    }
                }
            }

            tbTD.Text = HandleText(text);

            tbTD.Focus();
            tbTD.SelectAll();
        }

        /// <summary>
        /// Enter applies the same normalization as btnOK_Click, and Escape closes the form with
        /// Cancel.
        /// </summary>
        private void tbTD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                td = HandleText(tbTD.Text);
                if (td.Length == 0) td = "-";
                DialogResult = DialogResult.OK;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }

        }

        /// <summary>
        /// Captions are gathered in panel order, not alphabetical order, and HandleText sorts them.
        /// If the "-" box is still checked, any letters are overridden and the result is "-".
        /// </summary>
        private void cb_CheckedChanged(object sender, EventArgs e)
        {
            string text = string.Empty;
            foreach (Control ctrl in this.panelCheckboxs.Controls)
            {
                if (ctrl is CheckBox)
                {
                    CheckBox cb = ctrl as CheckBox;
                    if (cb.Checked)
                    {
                        text += cb.Text;
                    }
                }
            }

            tbTD.Text = HandleText(text);

            tbTD.Focus();
            tbTD.SelectAll();
        }

        /// <summary>
        /// components owns the tool tip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnCancel closes through its DialogResult property, while btnOK sets DialogResult only
        /// after normalizing in btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.tbTD = new TextBox();
            this.cbA = new CheckBox();
            this.cbB = new CheckBox();
            this.cbC = new CheckBox();
            this.cbD = new CheckBox();
            this.toolTip = new ToolTip(this.components);
            this.cbMultiFilling = new CheckBox();
            this.cbNoFilling = new CheckBox();
            this.cbH = new CheckBox();
            this.cbG = new CheckBox();
            this.cbF = new CheckBox();
            this.cbE = new CheckBox();
            this.cbJ = new CheckBox();
            this.cbI = new CheckBox();
            this.cbK = new CheckBox();
            this.cbL = new CheckBox();
            this.cbM = new CheckBox();
            this.cbN = new CheckBox();
            this.cbO = new CheckBox();
            this.cbP = new CheckBox();
            this.cbQ = new CheckBox();
            this.cbR = new CheckBox();
            this.cbS = new CheckBox();
            this.cbT = new CheckBox();
            this.panelButtons = new Panel();
            this.panelCheckboxs = new Panel();
            this.panelImage = new Panel();
            this.pictureBoxImage = new PictureBox();
            this.panelButtons.SuspendLayout();
            this.panelCheckboxs.SuspendLayout();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(327, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(248, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // tbTD
            // 
            this.tbTD.Location = new Point(10, 10);
            this.tbTD.Name = "tbTD";
            this.tbTD.Size = new Size(179, 21);
            this.tbTD.TabIndex = 0;
            this.tbTD.KeyDown += new KeyEventHandler(this.tbTD_KeyDown);
            // 
            // cbA
            // 
            this.cbA.AutoSize = true;
            this.cbA.Location = new Point(11, 37);
            this.cbA.Name = "cbA";
            this.cbA.Size = new Size(30, 16);
            this.cbA.TabIndex = 13;
            this.cbA.Text = "A";
            this.cbA.UseVisualStyleBackColor = true;
            this.cbA.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbB
            // 
            this.cbB.AutoSize = true;
            this.cbB.Location = new Point(60, 37);
            this.cbB.Name = "cbB";
            this.cbB.Size = new Size(30, 16);
            this.cbB.TabIndex = 14;
            this.cbB.Text = "B";
            this.cbB.UseVisualStyleBackColor = true;
            this.cbB.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbC
            // 
            this.cbC.AutoSize = true;
            this.cbC.Location = new Point(109, 37);
            this.cbC.Name = "cbC";
            this.cbC.Size = new Size(30, 16);
            this.cbC.TabIndex = 15;
            this.cbC.Text = "C";
            this.cbC.UseVisualStyleBackColor = true;
            this.cbC.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbD
            // 
            this.cbD.AutoSize = true;
            this.cbD.Location = new Point(158, 37);
            this.cbD.Name = "cbD";
            this.cbD.Size = new Size(30, 16);
            this.cbD.TabIndex = 16;
            this.cbD.Text = "D";
            this.cbD.UseVisualStyleBackColor = true;
            this.cbD.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbMultiFilling
            // 
            this.cbMultiFilling.AutoSize = true;
            this.cbMultiFilling.Location = new Point(60, 153);
            this.cbMultiFilling.Name = "cbMultiFilling";
            this.cbMultiFilling.Size = new Size(30, 16);
            this.cbMultiFilling.TabIndex = 27;
            this.cbMultiFilling.Text = "*";
            this.toolTip.SetToolTip(this.cbMultiFilling, "多填");
            this.cbMultiFilling.UseVisualStyleBackColor = true;
            this.cbMultiFilling.Visible = false;
            this.cbMultiFilling.CheckedChanged += new EventHandler(this.cbMultiFilling_CheckedChanged);
            // 
            // cbNoFilling
            // 
            this.cbNoFilling.AutoSize = true;
            this.cbNoFilling.Location = new Point(11, 153);
            this.cbNoFilling.Name = "cbNoFilling";
            this.cbNoFilling.Size = new Size(30, 16);
            this.cbNoFilling.TabIndex = 26;
            this.cbNoFilling.Text = "-";
            this.toolTip.SetToolTip(this.cbNoFilling, "未填");
            this.cbNoFilling.UseVisualStyleBackColor = true;
            this.cbNoFilling.CheckedChanged += new EventHandler(this.cbNoFilling_CheckedChanged);
            // 
            // cbH
            // 
            this.cbH.AutoSize = true;
            this.cbH.Location = new Point(158, 60);
            this.cbH.Name = "cbH";
            this.cbH.Size = new Size(30, 16);
            this.cbH.TabIndex = 25;
            this.cbH.Text = "H";
            this.cbH.UseVisualStyleBackColor = true;
            this.cbH.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbG
            // 
            this.cbG.AutoSize = true;
            this.cbG.Location = new Point(109, 60);
            this.cbG.Name = "cbG";
            this.cbG.Size = new Size(30, 16);
            this.cbG.TabIndex = 24;
            this.cbG.Text = "G";
            this.cbG.UseVisualStyleBackColor = true;
            this.cbG.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbF
            // 
            this.cbF.AutoSize = true;
            this.cbF.Location = new Point(60, 60);
            this.cbF.Name = "cbF";
            this.cbF.Size = new Size(30, 16);
            this.cbF.TabIndex = 23;
            this.cbF.Text = "F";
            this.cbF.UseVisualStyleBackColor = true;
            this.cbF.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbE
            // 
            this.cbE.AutoSize = true;
            this.cbE.Location = new Point(11, 60);
            this.cbE.Name = "cbE";
            this.cbE.Size = new Size(30, 16);
            this.cbE.TabIndex = 22;
            this.cbE.Text = "E";
            this.cbE.UseVisualStyleBackColor = true;
            this.cbE.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbJ
            // 
            this.cbJ.AutoSize = true;
            this.cbJ.Location = new Point(60, 83);
            this.cbJ.Name = "cbJ";
            this.cbJ.Size = new Size(30, 16);
            this.cbJ.TabIndex = 29;
            this.cbJ.Text = "J";
            this.cbJ.UseVisualStyleBackColor = true;
            this.cbJ.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbI
            // 
            this.cbI.AutoSize = true;
            this.cbI.Location = new Point(11, 83);
            this.cbI.Name = "cbI";
            this.cbI.Size = new Size(30, 16);
            this.cbI.TabIndex = 28;
            this.cbI.Text = "I";
            this.cbI.UseVisualStyleBackColor = true;
            this.cbI.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbK
            // 
            this.cbK.AutoSize = true;
            this.cbK.Location = new Point(109, 83);
            this.cbK.Name = "cbK";
            this.cbK.Size = new Size(30, 16);
            this.cbK.TabIndex = 30;
            this.cbK.Text = "K";
            this.cbK.UseVisualStyleBackColor = true;
            this.cbK.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbL
            // 
            this.cbL.AutoSize = true;
            this.cbL.Location = new Point(158, 83);
            this.cbL.Name = "cbL";
            this.cbL.Size = new Size(30, 16);
            this.cbL.TabIndex = 31;
            this.cbL.Text = "L";
            this.cbL.UseVisualStyleBackColor = true;
            this.cbL.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbM
            // 
            this.cbM.AutoSize = true;
            this.cbM.Location = new Point(11, 106);
            this.cbM.Name = "cbM";
            this.cbM.Size = new Size(30, 16);
            this.cbM.TabIndex = 32;
            this.cbM.Text = "M";
            this.cbM.UseVisualStyleBackColor = true;
            this.cbM.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbN
            // 
            this.cbN.AutoSize = true;
            this.cbN.Location = new Point(60, 106);
            this.cbN.Name = "cbN";
            this.cbN.Size = new Size(30, 16);
            this.cbN.TabIndex = 33;
            this.cbN.Text = "N";
            this.cbN.UseVisualStyleBackColor = true;
            this.cbN.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbO
            // 
            this.cbO.AutoSize = true;
            this.cbO.Location = new Point(109, 106);
            this.cbO.Name = "cbO";
            this.cbO.Size = new Size(30, 16);
            this.cbO.TabIndex = 34;
            this.cbO.Text = "O";
            this.cbO.UseVisualStyleBackColor = true;
            this.cbO.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbP
            // 
            this.cbP.AutoSize = true;
            this.cbP.Location = new Point(158, 106);
            this.cbP.Name = "cbP";
            this.cbP.Size = new Size(30, 16);
            this.cbP.TabIndex = 35;
            this.cbP.Text = "P";
            this.cbP.UseVisualStyleBackColor = true;
            this.cbP.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbQ
            // 
            this.cbQ.AutoSize = true;
            this.cbQ.Location = new Point(11, 130);
            this.cbQ.Name = "cbQ";
            this.cbQ.Size = new Size(30, 16);
            this.cbQ.TabIndex = 36;
            this.cbQ.Text = "Q";
            this.cbQ.UseVisualStyleBackColor = true;
            this.cbQ.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbR
            // 
            this.cbR.AutoSize = true;
            this.cbR.Location = new Point(60, 130);
            this.cbR.Name = "cbR";
            this.cbR.Size = new Size(30, 16);
            this.cbR.TabIndex = 37;
            this.cbR.Text = "R";
            this.cbR.UseVisualStyleBackColor = true;
            this.cbR.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbS
            // 
            this.cbS.AutoSize = true;
            this.cbS.Location = new Point(109, 130);
            this.cbS.Name = "cbS";
            this.cbS.Size = new Size(30, 16);
            this.cbS.TabIndex = 38;
            this.cbS.Text = "S";
            this.cbS.UseVisualStyleBackColor = true;
            this.cbS.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // cbT
            // 
            this.cbT.AutoSize = true;
            this.cbT.Location = new Point(158, 130);
            this.cbT.Name = "cbT";
            this.cbT.Size = new Size(30, 16);
            this.cbT.TabIndex = 39;
            this.cbT.Text = "T";
            this.cbT.UseVisualStyleBackColor = true;
            this.cbT.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new Point(0, 178);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(413, 45);
            this.panelButtons.TabIndex = 40;
            // 
            // panelCheckboxs
            // 
            this.panelCheckboxs.BorderStyle = BorderStyle.FixedSingle;
            this.panelCheckboxs.Controls.Add(this.tbTD);
            this.panelCheckboxs.Controls.Add(this.cbA);
            this.panelCheckboxs.Controls.Add(this.cbT);
            this.panelCheckboxs.Controls.Add(this.cbF);
            this.panelCheckboxs.Controls.Add(this.cbS);
            this.panelCheckboxs.Controls.Add(this.cbC);
            this.panelCheckboxs.Controls.Add(this.cbR);
            this.panelCheckboxs.Controls.Add(this.cbE);
            this.panelCheckboxs.Controls.Add(this.cbQ);
            this.panelCheckboxs.Controls.Add(this.cbH);
            this.panelCheckboxs.Controls.Add(this.cbP);
            this.panelCheckboxs.Controls.Add(this.cbD);
            this.panelCheckboxs.Controls.Add(this.cbO);
            this.panelCheckboxs.Controls.Add(this.cbB);
            this.panelCheckboxs.Controls.Add(this.cbN);
            this.panelCheckboxs.Controls.Add(this.cbG);
            this.panelCheckboxs.Controls.Add(this.cbM);
            this.panelCheckboxs.Controls.Add(this.cbNoFilling);
            this.panelCheckboxs.Controls.Add(this.cbL);
            this.panelCheckboxs.Controls.Add(this.cbMultiFilling);
            this.panelCheckboxs.Controls.Add(this.cbK);
            this.panelCheckboxs.Controls.Add(this.cbI);
            this.panelCheckboxs.Controls.Add(this.cbJ);
            this.panelCheckboxs.Dock = DockStyle.Right;
            this.panelCheckboxs.Location = new Point(213, 0);
            this.panelCheckboxs.Name = "panelCheckboxs";
            this.panelCheckboxs.Size = new Size(200, 178);
            this.panelCheckboxs.TabIndex = 0;
            // 
            // panelImage
            // 
            this.panelImage.BorderStyle = BorderStyle.FixedSingle;
            this.panelImage.Controls.Add(this.pictureBoxImage);
            this.panelImage.Dock = DockStyle.Fill;
            this.panelImage.Location = new Point(0, 0);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new Size(213, 178);
            this.panelImage.TabIndex = 42;
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Dock = DockStyle.Fill;
            this.pictureBoxImage.Location = new Point(0, 0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new Size(211, 176);
            this.pictureBoxImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            // 
            // ModifyHWABCD2Form
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(413, 223);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.panelCheckboxs);
            this.Controls.Add(this.panelButtons);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyHWABCD2Form";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改手写ABCD识别";
            this.Load += new EventHandler(this.ModifyHWABCDForm_Load);
            this.panelButtons.ResumeLayout(false);
            this.panelCheckboxs.ResumeLayout(false);
            this.panelCheckboxs.PerformLayout();
            this.panelImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
