/*
 * Shows one optional template region as a status icon plus its name, and gives the region's text
 * on click or hover. The icon and label change as soon as the score or name is set, but the
 * tooltips are rebuilt only on Load or through ShowToolTip, which callers need after each change.
 */
using System;
using System.Windows.Forms;

namespace selreTia
{
    public partial class OptionalRegion : UserControl
    {
       
        public OptionalRegion()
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
        /// Only a score of 0 adds the drag-to-set prompt; 50 and every other nonzero score show
        /// just the name and state.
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

        private void OptionalRegion_Load(object sender, EventArgs e)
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
