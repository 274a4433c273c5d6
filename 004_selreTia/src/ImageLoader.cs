/*
 * A Windows Forms user control that shows one page image, scaled to fit, with its page number
 * below, and paints the outlines of configured regions over it. The host sets Attachment,
 * PageIndex, PageCount and ParentHandle before the control loads. Load reads the image from the
 * attachment and measures the space around the picture box. Each paint scales the attachment by
 * the ratio of drawn image width to attachment width, so region coordinates land on the zoomed
 * image. Clicks on the image or on the delete icon go to the parent window as messages carrying
 * the page index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace selreTia
{
    public class ImageLoader : UserControl
    {
        #region 设计器变量
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelPageInfo;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panelLoader;
        private System.Windows.Forms.Label labelPageName;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pictureBoxDelete;
        #endregion

        /// <summary>
        /// Supplies the image and every region setting drawn over it; while it is null, Paint and
        /// the resize handler do nothing.
        /// </summary>
        private AnswerpaperF attachment = null;
        public AnswerpaperF Attachment { set { attachment = value; } }

        /// <summary>
        /// Chooses the highlight colours and the extra blue frame in Paint, with gray used when
        /// false; setting it does not repaint by itself.
        /// </summary>
        private bool clicked = false;
        public bool IsClicked { set { clicked = value; } }

        private IntPtr handle = IntPtr.Zero;
        public IntPtr ParentHandle { set { handle = value; } }

        /// <summary>
        /// Zero-based: shown plus one in the label and sent as wParam of both messages.
        /// </summary>
        private int pageIndex = 0;
        public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }

        private int pageCount = 0;
        public int PageCount { set { pageCount = value; } }

        /// <summary>
        /// Space taken by everything except the picture box, measured at load; the default 300x360
        /// control with a 290x320 picture box gives dw 10 and dh 40.
        /// </summary>
        private int dw = 0;
        private int dh = 0;

        private System.ComponentModel.IContainer components = null;

        public ImageLoader()
        {
            InitializeComponent();
        }

        private void ImageLoader_Load(object sender, EventArgs e)
        {
            pictureBoxDelete.Visible = true;
            dw = Width - pictureBoxImage.Width;
            dh = Height - pictureBoxImage.Height;
            if (attachment != null)
            {
                // Unlike ReloadImageFile, this path leaves the attachment's Width and Height as
                // they are.
                pictureBoxImage.Image = attachment.ReadImageFile();
            }
            // For pageIndex 0 and pageCount 3 the label reads "第 1 张 / 共 3 张".
            labelPageName.Text = string.Format("第 {0} 张 / 共 {1} 张", pageIndex + 1, pageCount);
        }

        public void Reload()
        {
            // Runs the whole load again, so the margins are re-measured and the image is read
            // again.
            ImageLoader_Load(null, null);
        }

        private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            if (attachment == null) return;
            float ZoomRatio = CalculateZoomRatio();
            // Every coordinate below comes from this scaled result, not from the attachment
            // itself, so outlines follow the zoom.
            AnswerpaperF answerpaper = attachment.Scaling(ZoomRatio);
            Graphics g = e.Graphics;
            Pen pen = new Pen(clicked ? Color.Red : Color.Gray, 2);
            foreach (RectangleF rectangle in answerpaper.SelectedRegions)
            {
                g.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
            pen.Dispose();
            StudentCodeSettingF scs = answerpaper.StudentCodeSetting;
            Pen pen1 = new Pen(clicked ? Color.Red : Color.Gray, 1);
            // Direction 0 lays out ItemCount columns of 10 cells; any other value gives ItemCount
            // rows of 10. With Left 100, CellWidth 20 and CellHSpace 5, column 2 starts at x 150.
            if (scs.Direction == 0)
            {
                for (int i = 0; i < scs.ItemCount; i++)
                {
                    for (int k = 0; k < 10; k++)
                    {
                        float x = scs.Left + i * (scs.CellWidth + scs.CellHSpace);
                        float y = scs.Top + k * (scs.CellHeight + scs.CellVSpace);
                        g.DrawRectangle(pen1, x, y, scs.CellWidth, scs.CellHeight);
                    }
                }
            }
            else
            {
                for (int k = 0; k < 10; k++)
                {
                    for (int i = 0; i < scs.ItemCount; i++)
                    {
                        float x = scs.Left + k * (scs.CellWidth + scs.CellHSpace);
                        float y = scs.Top + i * (scs.CellHeight + scs.CellVSpace);
                        g.DrawRectangle(pen1, x, y, scs.CellWidth, scs.CellHeight);
                    }
                }
            }
            pen1.Dispose();
            // One pen outlines all five region lists in the same style.
            Pen pen2 = new Pen(clicked ? Color.Red : Color.Gray, 1);
            foreach (RectangleF rectangle in scs.BarcodeRegions)
            {
                g.DrawRectangle(pen2, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
            foreach (RectangleF rectangle in scs.HandDigitalRegions)
            {
                g.DrawRectangle(pen2, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
            foreach (RectangleF rectangle in scs.HandNameRegions)
            {
                g.DrawRectangle(pen2, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
            foreach (RectangleF rectangle in scs.FramelessRegions)
            {
                g.DrawRectangle(pen2, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
            foreach (RectangleF rectangle in scs.PrintedRegions)
            {
                g.DrawRectangle(pen2, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            }
            pen2.Dispose();
            Pen pen3 = new Pen(clicked ? Color.Cyan : Color.Gray, 1);
            // The line rectangle is drawn only when SignBoxPosition is 6.
            if (scs.SignBoxPosition == 6)
            {
                g.DrawRectangle(pen3, scs.Line_Left, scs.Line_Top, scs.Line_Width, scs.Line_Height);
            }
            pen3.Dispose();
            Pen pen4 = new Pen(clicked ? Color.Red : Color.Gray, 2);
            Pen pen5 = new Pen(clicked ? Color.Blue : Color.Gray, 2);
            List<FillingRegionSettingF> templates = answerpaper.AbsentFillingSettings;
            foreach (FillingRegionSettingF template in templates)
            {
                // Type 1 uses pen4, red when clicked; any other type uses pen5, blue when clicked.
                Pen fillPen = template.Type == 1 ? pen4 : pen5;
                // FillDirection 1 steps right and any other value steps down, each step adding
                // size plus FillSpace. With FillX 10, FillWidth 8 and FillSpace 4, the boxes start
                // at 10, 22 and 34.
                if (template.FillDirection == 1)
                {
                    float x = template.FillX;
                    for (int i = 0; i < template.FillCount; i++)
                    {
                        g.DrawRectangle(fillPen, x, template.FillY, template.FillWidth, template.FillHeight);
                        x = x + template.FillWidth + template.FillSpace;
                    }
                }
                else
                {
                    float y = template.FillY;
                    for (int i = 0; i < template.FillCount; i++)
                    {
                        g.DrawRectangle(fillPen, template.FillX, y, template.FillWidth, template.FillHeight);
                        y = y + template.FillHeight + template.FillSpace;
                    }
                }
            }
            pen5.Dispose();
            pen4.Dispose();
            if (clicked)
            {
                // The inset and pen width are taken off both sides so the 2-pixel frame stays
                // inside the box: a 290-wide box gives a frame width of 286. These locals hide the
                // dw and dh fields.
                int w = 2, x = 1, y = 1;
                Pen borderPen = new Pen(Color.Blue, w);
                int dw = pictureBoxImage.Width - (x * 2) - w;
                int dh = pictureBoxImage.Height - (y * 2) - w;
                g.DrawRectangle(borderPen, x, y, dw, dh);
            }
        }

        private void ImageLoader_SizeChanged(object sender, EventArgs e)
        {
            if (attachment != null)
            {
                // Keeps the picture area at the attachment's aspect ratio: a 1000x1400 attachment,
                // Width 300, dw 10 and dh 40 give 1.4 × 290 + 40 = 446. The label is then centred
                // again.
                double ratio = 1.0 * attachment.Height / attachment.Width;
                Height = (int)Math.Round(ratio * (Width - dw) + dh, 0);
                labelPageName.Left = (panelPageInfo.Width - labelPageName.Width) / 2;
            }
        }

        private void pictureBoxImage_Click(object sender, EventArgs e)
        {
            // SendMessage blocks until the parent window has handled the message; lParam is unused
            // here and set to zero.
            syvivia.WinAPI.SendMessage(handle, 0x700Eu, (IntPtr)pageIndex, IntPtr.Zero);
        }

        private void pictureBoxDelete_Click(object sender, EventArgs e)
        {
            // Same pattern as the image click, with a different message code.
            syvivia.WinAPI.SendMessage(handle, 0x7011u, (IntPtr)pageIndex, IntPtr.Zero);
        }

        private float CalculateZoomRatio()
        {
            // The rectangle the zoomed image is drawn in (PictureBoxExtensions.ImageRectangle).
            // attachment.Width must be non-zero.
            Rectangle r1 = pictureBoxImage.ImageRectangle();
            // An image drawn 290 wide from a 1160-wide attachment gives 0.25.
            float ZoomRatio = 1.0f * r1.Width / attachment.Width;
            return ZoomRatio;
        }

        /// <summary>
        /// 利用attachment文件重载图像文件
        /// </summary>
        public void ReloadImageFile()
        {
            // The old image is released before it is replaced. The attachment's size is then
            // updated from the new image so the zoom ratio and the resize handler use real
            // dimensions. Attachment must be set first.
            if (pictureBoxImage.Image != null) pictureBoxImage.Image.Dispose();
            Image image = attachment.ReadImageFile();
            attachment.Width = image.Width;
            attachment.Height = image.Height;
            pictureBoxImage.Image = image;
        }

        #region 安排的内容
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelLoader is added first, so it is docked last and fills what the top, bottom, left
        /// and right panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            panel1 = new System.Windows.Forms.Panel();
            panelPageInfo = new System.Windows.Forms.Panel();
            labelPageName = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            panel3 = new System.Windows.Forms.Panel();
            panelLoader = new System.Windows.Forms.Panel();
            toolTip = new System.Windows.Forms.ToolTip(components);
            pictureBoxDelete = new System.Windows.Forms.PictureBox();
            pictureBoxImage = new System.Windows.Forms.PictureBox();
            panelPageInfo.SuspendLayout();
            panelLoader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxDelete).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxImage).BeginInit();
            SuspendLayout();
            //
            // panel1
            //
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(300, 10);
            panel1.TabIndex = 0;
            //
            // panelPageInfo
            //
            panelPageInfo.Controls.Add(labelPageName);
            panelPageInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelPageInfo.Location = new System.Drawing.Point(0, 330);
            panelPageInfo.Name = "panelPageInfo";
            panelPageInfo.Size = new System.Drawing.Size(300, 30);
            panelPageInfo.TabIndex = 2;
            //
            // labelPageName
            //
            labelPageName.AutoSize = true;
            labelPageName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            labelPageName.ForeColor = System.Drawing.Color.Black;
            labelPageName.Location = new System.Drawing.Point(124, 9);
            labelPageName.Name = "labelPageName";
            labelPageName.Size = new System.Drawing.Size(52, 12);
            labelPageName.TabIndex = 0;
            labelPageName.Text = "第 1 张";
            //
            // panel2
            //
            panel2.Dock = System.Windows.Forms.DockStyle.Left;
            panel2.Location = new System.Drawing.Point(0, 10);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(5, 320);
            panel2.TabIndex = 4;
            //
            // panel3
            //
            panel3.Dock = System.Windows.Forms.DockStyle.Right;
            panel3.Location = new System.Drawing.Point(295, 10);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(5, 320);
            panel3.TabIndex = 6;
            //
            // panelLoader
            //
            panelLoader.Controls.Add(pictureBoxDelete);
            panelLoader.Controls.Add(pictureBoxImage);
            panelLoader.Dock = System.Windows.Forms.DockStyle.Fill;
            panelLoader.Location = new System.Drawing.Point(5, 10);
            panelLoader.Name = "panelLoader";
            panelLoader.Size = new System.Drawing.Size(290, 320);
            panelLoader.TabIndex = 8;
            //
            // pictureBoxDelete
            //
            pictureBoxDelete.BackColor = System.Drawing.Color.White;
            pictureBoxDelete.Image = Properties.Resources.templ_loader_delete;
            pictureBoxDelete.Location = new System.Drawing.Point(4, 4);
            pictureBoxDelete.Name = "pictureBoxDelete";
            pictureBoxDelete.Size = new System.Drawing.Size(20, 20);
            pictureBoxDelete.TabIndex = 1;
            pictureBoxDelete.TabStop = false;
            toolTip.SetToolTip(pictureBoxDelete, "删除当前图像");
            pictureBoxDelete.Click += new System.EventHandler(pictureBoxDelete_Click);
            //
            // pictureBoxImage
            //
            pictureBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureBoxImage.Location = new System.Drawing.Point(0, 0);
            pictureBoxImage.Name = "pictureBoxImage";
            pictureBoxImage.Size = new System.Drawing.Size(290, 320);
            pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            pictureBoxImage.TabIndex = 0;
            pictureBoxImage.TabStop = false;
            pictureBoxImage.Click += new System.EventHandler(pictureBoxImage_Click);
            pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(pictureBoxImage_Paint);
            //
            // ImageLoader
            //
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.White;
            Controls.Add(panelLoader);
            Controls.Add(panel3);
            Controls.Add(panel2);
            Controls.Add(panelPageInfo);
            Controls.Add(panel1);
            Name = "ImageLoader";
            Size = new System.Drawing.Size(300, 360);
            Load += new System.EventHandler(ImageLoader_Load);
            SizeChanged += new System.EventHandler(ImageLoader_SizeChanged);
            panelPageInfo.ResumeLayout(false);
            panelPageInfo.PerformLayout();
            panelLoader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBoxDelete).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxImage).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
