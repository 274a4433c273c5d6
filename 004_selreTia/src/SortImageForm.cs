using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace selreTia
{
    /// <summary>
    /// 同一题号的多个切块排序。Orders 为排序后各切块在 Images 中的序号。
    /// </summary>
    public partial class SortImageForm : Form
    {
        /// <summary>
        /// 切块的排列方向：1 上下排列（切块宽大于高），0 左右排列
        /// </summary>
        public int Direction { set { direction = value; } }
        /// <summary>
        /// 切块图像，按切块的原有顺序
        /// </summary>
        public List<Image> Images { set { images = value; } }
        /// <summary>
        /// 排序结果
        /// </summary>
        public List<int> Orders { get { return orders; } }

        private int direction = 0;
        private List<Image> images = new List<Image>();
        private List<int> orders = new List<int>();
        private PictureBox selectedBox = null;

        public SortImageForm()
        {
            InitializeComponent();
        }

        private void SortImageForm_Load(object sender, EventArgs e)
        {
            // Direction 1 stacks the slices vertically; any other value lays them out left to
            // right.
            flowPanel.FlowDirection = direction == 1 ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            for (int i = 0; i < images.Count; i++)
            {
                // 切块按面板的宽（上下排列）或高（左右排列）缩放显示，Tag 记录原序号
                Image image = images[i];
                // The scale fits the panel width (vertical) or height (horizontal) less 40 pixels.
                // A 1000-pixel-wide slice in a 540-wide panel gets ratio 0.5 and a 500-wide box.
                float ratio = direction == 1 ? (flowPanel.ClientSize.Width - 40f) / image.Width : (flowPanel.ClientSize.Height - 40f) / image.Height;
                // Capped at 1 so small slices are never enlarged.
                ratio = Math.Min(ratio, 1.0f);
                PictureBox box = new PictureBox();
                box.Image = new Bitmap(image);
                box.SizeMode = PictureBoxSizeMode.Zoom;
                box.Size = new Size((int)(image.Width * ratio), (int)(image.Height * ratio));
                box.Padding = new Padding(4);
                box.Margin = new Padding(6);
                box.BackColor = Color.White;
                // Tag keeps the original index in Images; moving boxes never changes it.
                box.Tag = i;
                box.Click += pictureBox_Click;
                flowPanel.Controls.Add(box);
            }
        }

        private void pictureBox_Click(object sender, EventArgs e)
        {
            if (selectedBox != null) selectedBox.BackColor = Color.White;
            selectedBox = sender as PictureBox;
            // The red back colour shows through the 4-pixel padding as a selection frame.
            selectedBox.BackColor = Color.Red;
        }

        private void btnMove_Click(object sender, EventArgs e)
        {
            if (selectedBox == null)
            {
                Utils.ShowMessage("请先单击选择一个切块！");
                return;
            }
            // 按钮的 Tag 为移动的步长：-1 前移，1 后移
            int index = flowPanel.Controls.GetChildIndex(selectedBox) + int.Parse((sender as Button).Tag.ToString());
            // Moves past the first or last position are ignored.
            if (index < 0 || index >= flowPanel.Controls.Count) return;
            flowPanel.Controls.SetChildIndex(selectedBox, index);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            orders = new List<int>();
            foreach (Control control in flowPanel.Controls)
            {
                // Orders[k] is the original index of the k-th box as now arranged. Swapping the
                // first two of three gives 1,0,2.
                orders.Add((int)control.Tag);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
