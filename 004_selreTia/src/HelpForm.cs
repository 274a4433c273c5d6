using System;
using System.Windows.Forms;

namespace selreTia
{
    /// <summary>
    /// 帮助：按 HelpName 显示帮助页。程序没有附带帮助内容，只显示一页说明。
    /// </summary>
    public partial class HelpForm : Form
    {
        /// <summary>
        /// 帮助页名称，如 CutAnswerpaper
        /// </summary>
        public string HelpName { get; set; } = string.Empty;

        public HelpForm()
        {
            InitializeComponent();
        }

        private void HelpForm_Load(object sender, EventArgs e)
        {
            Text = string.Format("帮助 - {0}", HelpName);
            tbHelp.Text = string.Format("帮助页：{0}{1}{1}本程序没有附带这一页的帮助内容。", HelpName, Environment.NewLine);
        }
    }
}
