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
        /// 显示的图像。调用方常在 using 中的流上创建图像并随即释放，所以这里先复制一份。
        /// </summary>
        public Image InitialImage { set { pictureBoxImage.Image = new Bitmap(value); } }

        /// <summary>
        /// 显示的图像内容（JPEG 等）
        /// </summary>
        public byte[] ImageContent { set { pictureBoxImage.Image = OMRUtils.BufferToImage(value); } }

        public PreviewForm()
        {
            InitializeComponent();
        }
    }
}
