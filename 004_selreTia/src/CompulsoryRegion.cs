/*
 * Shows one required template region as a status icon plus its name, and gives the region's text
 * on click or hover. Setting the score swaps the icon at once, but the tooltips change only on
 * Load or through ShowToolTip, so callers must call it after setting name, state or score.
 */
using System;
using System.Windows.Forms;

namespace selreTia
{
    public partial class CompulsoryRegion : UserControl
    {
        public CompulsoryRegion()
        {
            InitializeComponent();
        }

        private void pictureBoxState_Click(object sender, EventArgs e)
        {
            Utils.ShowMessage(Tip);
        }

        private void labelRegionName_Click(object sender, EventArgs e)
        {
            Utils.ShowMessage(Tip);
        }

        /// <summary>
        /// A score of 0 means the region is not set yet, so the text adds a prompt to drag the
        /// mouse over the image.
        /// </summary>
        private string Tip
        {
            get
            {
                string s = string.Empty;
                if (this.score == 0)
                {
                    s = string.Format("{0} {1}，请在图像中拖拽鼠标进行设置！", this.name, this.state);
                }
                else
                {
                    s = string.Format("{0} {1}", this.name, this.state);
                }
                return s;
            }
        }

        private void CompulsoryRegion_Load(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.pictureBoxState, Tip);
            toolTip.SetToolTip(this.labelRegionName, Tip);
        }

        public void ShowToolTip()
        {
            toolTip.SetToolTip(this.pictureBoxState, Tip);
            toolTip.SetToolTip(this.labelRegionName, Tip);
        }
    }
}
