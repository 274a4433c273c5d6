using System.Drawing;
using System.Windows.Forms;

namespace selreTia
{
    /// <summary>
    /// .NET 的 PictureBox 有非公开属性 ImageRectangle（图像在控件中实际显示的区域），Mono 的 PictureBox 没有，
    /// 反射取不到。这里按 .NET 相同的规则计算它。
    /// </summary>
    public static class PictureBoxExtensions
    {
        public static Rectangle ImageRectangle(this PictureBox pictureBox)
        {
            Rectangle client = pictureBox.ClientRectangle;
            Image image = pictureBox.Image;
            // Without an image the whole client area is returned.
            if (image == null) return client;
            switch (pictureBox.SizeMode)
            {
                case PictureBoxSizeMode.StretchImage:
                    return client;
                case PictureBoxSizeMode.CenterImage:
                    return new Rectangle(client.X + (client.Width - image.Width) / 2, client.Y + (client.Height - image.Height) / 2, image.Width, image.Height);
                case PictureBoxSizeMode.Zoom:
                    // Zoom keeps the aspect ratio by using the smaller scale, then centers the
                    // result. For example, an 800×400 image in a 400×300 client gets ratio 0.5, so
                    // it is 400×200 at y offset 50.
                    float ratio = System.Math.Min(1.0f * client.Width / image.Width, 1.0f * client.Height / image.Height);
                    int w = (int)(image.Width * ratio);
                    int h = (int)(image.Height * ratio);
                    return new Rectangle(client.X + (client.Width - w) / 2, client.Y + (client.Height - h) / 2, w, h);
                default:
                    // Normal and AutoSize draw the image unscaled at the top-left.
                    return new Rectangle(client.Location, image.Size);
            }
        }
    }
}
