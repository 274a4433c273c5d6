/*
 * Lets the user mark rectangular regions of an image to be blanked out and returns them as a JSON
 * string. Callers set TH, ParentRectangle, InitialImage and UselessRegionString before the form
 * loads. Load parses the string and shifts each rectangle by the negative ParentRectangle location
 * into image-pixel coordinates. A left drag draws a rubber band in control coordinates; MouseUp
 * converts it to image pixels through the displayed-image area, adds it to uselessRegions, and
 * updateImage repaints the image with every region whitened. Right-click empties the list, and
 * Save shifts the regions back and serializes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    public partial class EditImageForm : Form
    {
        /// <summary>
        /// True only between a left-button MouseDown and the next MouseUp; MouseMove and MouseUp
        /// treat the selection as live only while it is set.
        /// </summary>
        private bool isDragging = false;
        /// <summary>
        /// Drag anchor in PictureBox control coordinates. The width and height below are signed and
        /// go negative when the pointer moves left of or above the anchor.
        /// </summary>
        private int selectedLeft = 0;
        private int selectedTop = 0;
        private int selectedWidth = 0;
        private int selectedHeight = 0;
        private string th = string.Empty;
        /// <summary>
        /// Offset between the stored absolute coordinates and the image's own pixel coordinates:
        /// Load subtracts its location and Save adds it back.
        /// </summary>
        private RectangleF parentRectangle = RectangleF.Empty;
        private Image initialImage = null;
        private string uselessRegionString = string.Empty;
        /// <summary>
        /// Held in pixel coordinates of initialImage, independent of zoom, so updateImage can draw
        /// them at 1:1.
        /// </summary>
        private List<RectangleF> uselessRegions = new List<RectangleF>();

        public EditImageForm()
        {
            InitializeComponent();
        }

        public string TH { set { th = value; } }

        public RectangleF ParentRectangle { set { parentRectangle = value; } }

        public Image InitialImage { set { initialImage = value; } }

        public string UselessRegionString { get { return uselessRegionString; } set { uselessRegionString = value; } }

        /// <summary>
        /// initialImage must be set before the form is shown, since it is read here. When the image
        /// fits inside the control on both axes, it is shown unscaled and centred.
        /// </summary>
        private void EditImageForm_Load(object sender, EventArgs e)
        {
            if (initialImage.Width < pictureBoxImage.Width && initialImage.Height < pictureBoxImage.Height)
            {
                // 如果图像太小，则居中绘制，避免插值缩放变模糊
                pictureBoxImage.SizeMode = PictureBoxSizeMode.CenterImage;
            }
            pictureBoxImage.Image = initialImage;
            List<RectangleF> ur = JsonMapper.ParseFromJsonData<List<RectangleF>>(uselessRegionString);
            // 需将保存的绝对坐标转换相对于图像原始坐标
            uselessRegions = ur.ConvertAll// 全称Converter，主要应用在转换的时候,将A类型的集合成员转换成B类型的集合成员
                (or =>
                    {
                        // RectangleF is a struct, so Offset changes the lambda's copy, which
                        // becomes the new element. Example: stored (350, 220, 50, 40) with
                        // ParentRectangle at (300, 200) becomes (50, 20, 50, 40).
                        or.Offset(-parentRectangle.X, -parentRectangle.Y);
                        return or;
                    }
                );
            // Draws the loaded regions before the first display.
            updateImage();
            labelTH.Text = string.Format("当前题号：{0}", th);
        }

        private Rectangle getActualImageRegion()
        {
            // ImageRectangle (PictureBoxExtensions) gives the area the image actually occupies inside the control. Zoom letterboxes the image, so all scaling
            // must use this area rather than the control size.
            Rectangle ar = pictureBoxImage.ImageRectangle();
            return ar;
        }

        private List<Rectangle> scaleRegions(List<Rectangle> regions)
        {
            // PictureBox设置SizeMode=Zoom显示时，Image被缩放到ActualImage大小，无法取到缩放比，只能分别计算
            Size szOriginal = new Size(pictureBoxImage.Image.Width, pictureBoxImage.Image.Height);
            Rectangle rc = getActualImageRegion();
            List<Rectangle> scaledRegions = new List<Rectangle>();
            foreach (Rectangle region in regions)
            {
                // Maps image pixels to control pixels, rounding by adding 0.5 before truncation.
                // Example: image 2000x1000 in rc (0, 50, 800, 400), region (500, 200, 100, 100):
                // left 800*500/2000+0.5 = 200, top 400*200/1000+50 = 130, size 40x40.
                int nLeft = (int)((1.0 * rc.Width * region.X / szOriginal.Width) + rc.X + 0.5);
                int nTop = (int)((1.0 * rc.Height * region.Y / szOriginal.Height) + rc.Y + 0.5);
                int nWidth = (int)((1.0 * rc.Width * region.Width / szOriginal.Width) + 0.5);
                int nHeight = (int)((1.0 * rc.Height * region.Height / szOriginal.Height) + 0.5);
                Rectangle scaledRegion = new Rectangle(nLeft, nTop, nWidth, nHeight);
                // Clips the result to the displayed-image area, so no part lands in the letterbox
                // borders.
                scaledRegion.Intersect(rc);
                scaledRegions.Add(scaledRegion);
            }
            return scaledRegions;
        }

        private List<Rectangle> descaleRegions(List<Rectangle> cutRegions)
        {
            // PictureBox设置SizeMode=Zoom显示时，Image被缩放到ActualImage大小，需要反算
            Rectangle rcOriginal = new Rectangle(0, 0, pictureBoxImage.Image.Width, pictureBoxImage.Image.Height);
            Rectangle rc = getActualImageRegion();
            List<Rectangle> descaledRegions = new List<Rectangle>();
            foreach (Rectangle region in cutRegions)
            {
                // Inverse of scaleRegions, but it truncates without rounding, so a round trip can
                // lose a pixel. Example with the same rc: (200, 130, 40, 40) gives left
                // 2000*200/800 = 500, top 1000*(130-50)/400 = 200, size 100x100.
                int nLeft = (int)(1.0 * rcOriginal.Width * (region.X - rc.X) / rc.Width);
                int nTop = (int)(1.0 * rcOriginal.Height * (region.Y - rc.Y) / rc.Height);
                int nWidth = (int)(1.0 * rcOriginal.Width * region.Width / rc.Width);
                int nHeight = (int)(1.0 * rcOriginal.Height * region.Height / rc.Height);
                Rectangle descaledRegion = new Rectangle(nLeft, nTop, nWidth, nHeight);
                descaledRegion.Intersect(rcOriginal);
                descaledRegions.Add(descaledRegion);
            }
            return descaledRegions;
        }

        /// <summary>
        /// Same mapping as descaleRegions for a single rectangle; MouseUp uses it for each finished
        /// drag.
        /// </summary>
        private Rectangle descaleRegion(Rectangle region)
        {
            // PictureBox设置SizeMode=Zoom显示时，Image被缩放到ActualImage大小，需要反算
            Rectangle rcOriginal = new Rectangle(0, 0, pictureBoxImage.Image.Width, pictureBoxImage.Image.Height);
            Rectangle rc = getActualImageRegion();
            int nLeft = (int)(1.0 * rcOriginal.Width * (region.X - rc.X) / rc.Width);
            int nTop = (int)(1.0 * rcOriginal.Height * (region.Y - rc.Y) / rc.Height);
            int nWidth = (int)(1.0 * rcOriginal.Width * region.Width / rc.Width);
            int nHeight = (int)(1.0 * rcOriginal.Height * region.Height / rc.Height);
            Rectangle descaledRegion = new Rectangle(nLeft, nTop, nWidth, nHeight);
            descaledRegion.Intersect(rcOriginal);
            return descaledRegion;
        }

        private void pictureBoxImage_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxImage.Cursor = Cursors.Cross;
        }

        private void pictureBoxImage_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxImage.Cursor = Cursors.Arrow;
        }

        private void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                selectedLeft = e.X;
                selectedTop = e.Y;
                isDragging = true;
            }
            if (e.Button == MouseButtons.Right)
            {// 鼠标右键清除当前所有无用区域
                // Discards every region and shows initialImage directly, without going through
                // updateImage.
                uselessRegions.Clear();
                pictureBoxImage.Image = initialImage;
            }
        }

        private void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                // Refresh repaints synchronously, so Paint draws the rubber band at the new size
                // on every move.
                selectedWidth = e.X - selectedLeft;
                selectedHeight = e.Y - selectedTop;
                // 触发绘制动作
                pictureBoxImage.Refresh();
                return;
            }
        }

        private void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
        {
            // The displayed-image area, used below to clip the selection to the visible image.
            Rectangle rc = getActualImageRegion();
            if (isDragging)
            {
                isDragging = false;
                // A drag shorter than 5 pixels on either axis is treated as a click and discarded.
                if (Math.Abs(selectedLeft - e.X) < 5 || Math.Abs(selectedTop - e.Y) < 5)
                {// 高度或宽度太小直接忽略
                    selectedLeft = 0;
                    selectedTop = 0;
                    selectedWidth = 0;
                    selectedHeight = 0;
                    return;
                }
                // Normalizes a drag to the left or upward so the release point becomes the origin.
                // Example: anchor 300, release 200 gives width -100, which becomes width 100 at
                // left 200.
                if (selectedWidth < 0)
                {
                    selectedWidth = -selectedWidth;
                    selectedLeft = e.X;
                }
                if (selectedHeight < 0)
                {
                    selectedHeight = -selectedHeight;
                    selectedTop = e.Y;
                }
                // Clips a release beyond the left edge. Example: anchor 100, release -20
                // normalizes to left -20 and width 120, which becomes left 0 and width 100.
                if (e.X < 0)
                {
                    selectedWidth += e.X;
                    selectedLeft = 0;
                }
                if (e.Y < 0)
                {
                    selectedHeight += e.Y;
                    selectedTop = 0;
                }
                // Clips at the right edge. Example: control width 971, anchor 900, release 1000
                // gives width 100 minus 30, which is 70, ending at pixel 970.
                if (e.X >= pictureBoxImage.Width - 1)
                {
                    selectedWidth -= (e.X - pictureBoxImage.Width + 1);
                }
                if (e.Y >= pictureBoxImage.Height - 1)
                {
                    selectedHeight -= (e.Y - pictureBoxImage.Height + 1);
                }
                // Intersecting with rc before descaling keeps the region inside the image, so
                // descaleRegion never sees letterbox coordinates.
                Rectangle region = new Rectangle(selectedLeft, selectedTop, selectedWidth, selectedHeight);
                region.Intersect(rc);
                // 绘制的坐标平移到缩放后的图片上，pictureBox的绘制约束必须准确
                region = descaleRegion(region);
                uselessRegions.Add(region);
                // 更新显示图片
                updateImage();
            }

            // Runs for every button release, including right clicks, so the rubber band collapses
            // to an empty rectangle and Refresh clears it.
            selectedLeft = 0;
            selectedTop = 0;
            selectedWidth = 0;
            selectedHeight = 0;
            pictureBoxImage.Refresh();
        }

        private void updateImage()
        {
            // Rebuilds from initialImage each time, so regions are drawn on a fresh copy and never
            // stack on a previously edited image.
            int w = initialImage.Width;
            int h = initialImage.Height;
            Bitmap currentImage = new Bitmap(w, h);
            Graphics g = Graphics.FromImage(currentImage);
            // 必须使用原始尺寸，否则图像出了可用区域后开始缩小
            g.DrawImage(initialImage, new Rectangle(0, 0, w, h), 0, 0, initialImage.Width, initialImage.Height, GraphicsUnit.Pixel);
            Pen objPen = new Pen(Color.Pink, 1);
            objPen.DashStyle = DashStyle.Dot;
            // The regions are in image pixels, so on this full-size bitmap they line up with the
            // image whatever the display zoom.
            foreach (RectangleF region in uselessRegions)
            {// 绘制的坐标平移到缩放后的图片上，pictureBox的绘制约束必须准确
                g.FillRectangle(Brushes.White, region);
                g.DrawRectangle(objPen, region.X, region.Y, region.Width, region.Height);
            }

            // The displayed image is built from the encoded JPEG bytes rather than from
            // currentImage, which is why currentImage can be disposed below.
            using (MemoryStream ms = new MemoryStream())
            {
                currentImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                pictureBoxImage.Image = OMRUtils.BufferToImage(ms.ToArray());
            }
            objPen.Dispose();
            g.Dispose();
            currentImage.Dispose();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Offsets copies only, so uselessRegions stays in image coordinates and saving twice
            // does not apply the offset twice.
            List<RectangleF> atRecs = uselessRegions.ConvertAll// 全称Converter，主要应用在转换的时候,将A类型的集合成员转换成B类型的集合成员
                (or =>
                    {
                        or.Offset(parentRectangle.Location);
                        return or;
                    }
                );
            uselessRegionString = JsonMapper.ConvertToJsonData(atRecs).ToJson();

            // When the form is shown modally, setting DialogResult closes it and reports OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Draws the in-progress selection as a dashed outline, flipping negative extents so the
        /// rectangle has positive size. Finished regions are baked into the image by updateImage
        /// instead.
        /// </summary>
        private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen blackPen = new Pen(System.Drawing.Color.Blue, 1);
            blackPen.DashStyle = DashStyle.Dash;
            Rectangle rcSelected = new Rectangle(selectedLeft, selectedTop, selectedWidth, selectedHeight);
            if (rcSelected.Width < 0)
            {
                rcSelected.X = selectedLeft + rcSelected.Width;
                rcSelected.Width = -rcSelected.Width;
            }
            if (rcSelected.Height < 0)
            {
                rcSelected.Y = selectedTop + rcSelected.Height;
                rcSelected.Height = -rcSelected.Height;
            }
            g.DrawRectangle(blackPen, rcSelected);
            blackPen.Dispose();
        }
    }
}
