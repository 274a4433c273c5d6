using System;
using System.Windows.Forms;

namespace selreTia
{
    /// <summary>
    /// 已有模板图像时，询问新选的图像是追加（SelectedOption 0）还是覆盖（SelectedOption 1）原有模板。
    /// </summary>
    public class AppendORReplaceForm : Form
    {
        private RadioButton radioAppend;
        private RadioButton radioReplace;
        private Button btnOK;
        private Button btnCancel;
        private Label labelTip;

        public int SelectedOption { get { return radioReplace.Checked ? 1 : 0; } }

        public AppendORReplaceForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelTip = new Label();
            radioAppend = new RadioButton();
            radioReplace = new RadioButton();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            //
            // labelTip
            //
            labelTip.AutoSize = true;
            labelTip.Location = new System.Drawing.Point(20, 18);
            labelTip.Name = "labelTip";
            labelTip.Text = "已有模板图像，新选择的图像：";
            //
            // radioAppend
            //
            radioAppend.AutoSize = true;
            radioAppend.Checked = true;
            radioAppend.Location = new System.Drawing.Point(40, 48);
            radioAppend.Name = "radioAppend";
            radioAppend.Text = "追加到原有模板之后";
            //
            // radioReplace
            //
            radioReplace.AutoSize = true;
            radioReplace.Location = new System.Drawing.Point(40, 76);
            radioReplace.Name = "radioReplace";
            radioReplace.Text = "覆盖原有模板";
            //
            // btnOK
            //
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(90, 112);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(80, 28);
            btnOK.Text = "确定";
            //
            // btnCancel
            //
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(180, 112);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(80, 28);
            btnCancel.Text = "取消";
            //
            // AppendORReplaceForm
            //
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(280, 156);
            Controls.Add(labelTip);
            Controls.Add(radioAppend);
            Controls.Add(radioReplace);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AppendORReplaceForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "追加或覆盖模板";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
