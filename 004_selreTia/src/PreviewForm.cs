using System.Drawing;
using System.Windows.Forms;

namespace selreTia
{
    /// <summary>
    /// 图像预览（004 的切块、整张答卷，006 的扫描图像共用）
    /// </summary>
    public partial class PreviewForm : Form
    {
        /// <summary>
        /// 显示的图像。显示的是它的 32 位副本：调用方常在 using 中的流上创建图像并随即释放，Mono 的 PictureBox 也不画 JPEG 解码的图像。
        /// </summary>
        public Image InitialImage { set { pictureBoxImage.Image = new Bitmap(value); } }

        /// <summary>
        /// 显示的图像内容（JPEG 等）
        /// </summary>
        public byte[] ImageContent { set { pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(value)); } }

        public PreviewForm()
        {
            InitializeComponent();
        }
    }
}
