using System;
using System.IO;
using System.Windows.Forms;

namespace raldaTec {
    /// <summary>
    /// 修改手写ABCD识别的两个对话框的启动窗体：输入识别的答案、选择答题区域图像，
    /// 用 ModifyHWABCDForm 或对照图像用 ModifyHWABCD2Form 修改，修改后的答案显示回答案框
    /// </summary>
    public partial class Form1 : Form {
        public Form1() {
            InitializeComponent();
        }

        private void btnImage_Click(object sender, EventArgs e) {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
                tbImage.Text = openFileDialog.FileName;
                btnModify2.Enabled = true;
            }
        }

        private void btnModify_Click(object sender, EventArgs e) {
            using (ModifyHWABCDForm form = new ModifyHWABCDForm()) {
                form.TD = tbAnswer.Text;
                if (form.ShowDialog(this) == DialogResult.OK)
                    tbAnswer.Text = form.TD;
            }
        }

        private void btnModify2_Click(object sender, EventArgs e) {
            using (ModifyHWABCD2Form form = new ModifyHWABCD2Form()) {
                form.TD = tbAnswer.Text;
                form.Buf = File.ReadAllBytes(tbImage.Text);
                if (form.ShowDialog(this) == DialogResult.OK)
                    tbAnswer.Text = form.TD;
            }
        }
    }
}
