/*
 * A Windows Forms tile that shows one scanned answer-sheet page scaled to fit, with a labelled box
 * over each question item, and reports clicks, deletes and moves to a parent window as custom
 * messages. The host sets the page data, subject, page index, page count and parent handle through
 * write-only properties, and the Load handler (or Reload) then reads the image and updates the
 * page label and buttons. Painting and resizing both depend on the image size that ReloadImageFile
 * records, and painting maps item regions from source pixels to screen with the same zoom ratio
 * the picture box uses.
 */
using syvivia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace selreTia
{
    public class AssessmentLoader: System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Private window message ids in the WM_USER range; wParam always carries pageIndex, so the
        /// parent window's handler must decode them the same way.
        /// </summary>
        private const uint WM_LOADER_CLICKED = 0x700E;
        private const uint WM_LOADER_MOVE = 0x7010;
        private const uint WM_LOADER_DELETE = 0x7011;

        private Panel panel1;
        private Panel panelPageInfo;
        private Panel panel2;
        private Panel panel3;
        private Panel panelLoader;
        private Label labelPageName;
        private PictureBox pictureBoxImage;
        /// <summary>
        /// While null, Paint, SizeChanged and ReloadImageFile all return early and do nothing.
        /// </summary>
        private QuestionImage questionImage = null;
        private string subject = String.Empty;
        private bool clicked = false;
        private IntPtr handle = IntPtr.Zero;
        private int pageIndex = 0;
        private int pageCount = 0;
        /// <summary>
        /// Width and height of everything around the picture box (margins and the page-info bar),
        /// captured at Load so SizeChanged can keep the image's aspect ratio.
        /// </summary>
        private int dw = 0;
        private int dh = 0;
        private int imageWidth = 0;
        private int imageHeight = 0;
        /// <summary>
        /// Indexed directly by QuestionItem.Type, so each item's Type must be a valid index into
        /// this list.
        /// </summary>
        private List<QuestionItemTypeInfo> itemTypeInfos = QuestionItemTypeInfo.GetList();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;

        /// <summary>
        /// These setters only store values; Load reads them, so the host sets them before the
        /// control loads or calls Reload afterwards.
        /// </summary>
        public QuestionImage QuestionImage
        {
            set { questionImage = value; }
        }

        public string Subject
        {
            set { subject = value; }
        }

        public IntPtr ParentHandle
        {
            set { handle = value; }
        }

        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }

        public int PageCount
        {
            set { pageCount = value; }
        }

        public Size ImageSize
        {
            get { return new Size(imageWidth, imageHeight); }
        }

        public bool IsClicked
        {
            set { clicked = value; }
        }

        public AssessmentLoader()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Sets the layout deltas first, then loads the image, then refreshes the page label and
        /// the move buttons.
        /// </summary>
        private void AssessmentLoader_Load(object sender, EventArgs e)
        {
            dw = this.Width - pictureBoxImage.Width;
            dh = this.Height - pictureBoxImage.Height;

            ReloadImageFile();
            // For example, pageIndex 0 and pageCount 3 show "第 1 张 / 共 3 张" (page 1 of 3).
            labelPageName.Text = string.Format("第 {0} 张 / 共 {1} 张", pageIndex + 1, pageCount);
            btnMoveUp.Enabled = pageIndex != 0;
            // With pageCount 1 both move buttons are disabled, since index 0 is both first and
            // last.
            btnMoveDown.Enabled = pageIndex != pageCount - 1;
        }

        /// <summary>
        /// Re-runs the Load handler so new property values and a new image file take effect.
        /// </summary>
        public void Reload()
        {
            AssessmentLoader_Load(null, null);
        }

        private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            if (questionImage == null) return;

            Graphics g = e.Graphics;
            Font font = new Font("宋体", 12, FontStyle.Regular);
            SolidBrush bFill = new SolidBrush(Color.FromArgb(180, 255, 255, 255));
            SolidBrush bText = new SolidBrush(Color.Red);
            Pen penBorder = new Pen(Color.Red, 2.0f);
            Pen penTip = new Pen(Color.Red, 1.0f);

            float ratio = CalculateZoomRatio();
            // Item regions are stored in source-image pixels; scaling by the displayed ratio puts
            // the boxes over the zoomed picture.
            QuestionImage qimage = questionImage.Scaling(ratio);
            List<QuestionItem> qitems = qimage.QuestionItems;
            foreach (QuestionItem qitem in qitems)
            {
                penBorder.Color = itemTypeInfos[qitem.Type].Color;
                bText.Color = itemTypeInfos[qitem.Type].Color;
                penTip.Color = itemTypeInfos[qitem.Type].Color;
                g.DrawRectangle(penBorder, qitem.Region.X, qitem.Region.Y, qitem.Region.Width, qitem.Region.Height);

                string tip;
                float tipFontSize;
                RectangleF tipRegion;
                GenerateQItemTipRegion(qitem, out tip, out tipFontSize, out tipRegion);

                Font f = new Font(font.Name, tipFontSize, font.Style);
                g.FillRectangle(bFill, tipRegion.X, tipRegion.Y, tipRegion.Width, tipRegion.Height);
                g.DrawString(tip, f, bText, tipRegion.X + 2, tipRegion.Y + 2);
                g.DrawRectangle(penTip, tipRegion.X, tipRegion.Y, tipRegion.Width, tipRegion.Height);
                f.Dispose();
            }

            bText.Dispose();
            bFill.Dispose();
            penTip.Dispose();
            penBorder.Dispose();
            font.Dispose();

            // A blue frame marks the page the parent has flagged as selected via IsClicked.
            if (clicked)
            {
                int lineWidth = 2;
                Pen clickedPen = new Pen(Color.Blue, lineWidth);
                int x = 1;
                int y = 1;
                // Keeps the 2 px pen inside the box: a 290 px wide box gives x 1 and width 286.
                int width = pictureBoxImage.Width - 2 * x - lineWidth;
                int height = pictureBoxImage.Height - 2 * y - lineWidth;
                g.DrawRectangle(clickedPen, x, y, width, height);
            }

        }

        /// <summary>
        /// Picks the largest font that lets the tip text fit inside the item's region and centres
        /// the tip box on that region.
        /// </summary>
        private void GenerateQItemTipRegion(QuestionItem qitem, out string tip, out float tipFontSize, out RectangleF tipRegion)
        {
            float fontSize = 10.5f;
            RectangleF size = RectangleF.Empty;
            string txt = GenerateQItemTip(qitem);
            // Starts at 10 pt and shrinks by 0.5 pt until the measured text, padded by 2 px on
            // each side, fits the region; it stops at 5 pt even if the text still does not fit.
            do
            {
                fontSize -= 0.5f;
                Font f = new Font("宋体", fontSize, FontStyle.Bold);
                Size textSize = Utils.CalculateTextSize(txt, f);
                size = new RectangleF(0, 0, textSize.Width, textSize.Height);
                size.Inflate(2, 2);
                f.Dispose();
            } while ((qitem.Region.Width < size.Width || qitem.Region.Height < size.Height) && fontSize > 5);

            tipFontSize = fontSize;

            RectangleF region = new RectangleF();
            // A 100 px wide region with a 60 px wide tip puts the tip 20 px in from the left; a
            // tip wider than the region sticks out on both sides.
            region.X = qitem.Region.X + (qitem.Region.Width - size.Width) / 2;
            region.Y = qitem.Region.Y + (qitem.Region.Height - size.Height) / 2;
            region.Width = size.Width;
            region.Height = size.Height;
            tipRegion = region;

            tip = txt;
        }

        /// <summary>
        /// Builds the tip text: a prompt to set the block type when the item has no number,
        /// otherwise the numbers and type name, plus the item's subject when it differs from the
        /// page's.
        /// </summary>
        private string GenerateQItemTip(QuestionItem qitem)
        {
            string txt = string.Empty;
            if (qitem.Number.Length == 0)
            {
                txt = string.Format("提示：请设置切块类型");
            }
            else
            {
                string number = qitem.Number;
                string[] QNos = qitem.Number.Split(';');
                // 放置文本长度溢出的问题，现在限定只一次显示4个题号。
                if (QNos.Length > 4)
                {
                    // Six numbers "1;2;3;4;5;6" become "1;2;…;6".
                    string[] arr = new string[] { QNos[0], QNos[1], "…", QNos[QNos.Length - 1] };
                    number = String.Join(";", arr);
                }
                txt = string.Format("题号：{0}\r\n类型：{1}", number, itemTypeInfos[qitem.Type].Name);
                // Items with the control's own subject, or none, get no subject line.
                if (qitem.Subject.Length > 0 && !qitem.Subject.Equals(subject))
                {
                    txt += "\r\n";
                    txt += string.Format("科目：{0}", qitem.Subject);
                }
            }
            return txt;
        }

        private void AssessmentLoader_SizeChanged(object sender, EventArgs e)
        {
            if (questionImage == null) return;

            double r = 1.0 * imageHeight / imageWidth;
            // Example: a 2480×3508 image, width 300, dw 10 and dh 40 gives 1.4145 × 290 + 40 ≈ 450
            // px high.
            this.Height = (int)Math.Round(r * (this.Width - dw) + dh, 0);
            // Re-centres the page label, because the bottom bar is docked and its width follows
            // the control.
            labelPageName.Left = (panelPageInfo.Width - labelPageName.Width) / 2;
        }

        private void pictureBoxImage_Click(object sender, EventArgs e)
        {
            // Sends the click to the parent window, with this page's index as wParam.
            WinAPI.SendMessage(handle, WM_LOADER_CLICKED, (IntPtr)pageIndex, IntPtr.Zero);

        }

        private void pictureBoxDelete_Click(object sender, EventArgs e)
        {
            WinAPI.SendMessage(handle, WM_LOADER_DELETE, (IntPtr)pageIndex, IntPtr.Zero);
        }

        private float CalculateZoomRatio()
        {
            // PictureBox has no public way to get the rectangle the zoomed image occupies, so
            // PictureBoxExtensions.ImageRectangle computes it. Ratio = shown width /
            // source width; a 2480 px wide page shown 290 px wide gives about 0.117. It relies on
            // imageWidth having been set by ReloadImageFile.
            Rectangle rect = pictureBoxImage.ImageRectangle();
            float ratio = 1.0f * rect.Width / imageWidth;
            return ratio;
        }

        /// <summary>
        /// Replaces the shown image with the one read from the question image and records its pixel
        /// size for zooming and resizing.
        /// </summary>
        public void ReloadImageFile()
        {
            if (questionImage == null) return;

            // The old image is disposed before it is replaced.
            if (pictureBoxImage.Image != null) pictureBoxImage.Image.Dispose();
            byte[] buffer = questionImage.ReadImageFile();
            Image image = OMRUtils.BufferToImage(buffer);
            imageWidth = image.Width;
            imageHeight = image.Height;
            pictureBoxImage.Image = image;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            WinAPI.SendMessage(handle, WM_LOADER_DELETE, (IntPtr)pageIndex, IntPtr.Zero);
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // lParam 0 means move up.
            WinAPI.SendMessage(handle, WM_LOADER_MOVE, (IntPtr)pageIndex, (IntPtr)0);
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            // lParam 1 means move down.
            WinAPI.SendMessage(handle, WM_LOADER_MOVE, (IntPtr)pageIndex, (IntPtr)1);
        }

        /// <summary>
        /// Disposes the designer container (which owns the tooltip) before the base control tears
        /// down its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelPageInfo = new System.Windows.Forms.Panel();
            this.labelPageName = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelLoader = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelPageInfo.SuspendLayout();
            this.panelLoader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 10);
            this.panel1.TabIndex = 0;
            // 
            // panelPageInfo
            // 
            this.panelPageInfo.Controls.Add(this.labelPageName);
            this.panelPageInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPageInfo.Location = new System.Drawing.Point(0, 330);
            this.panelPageInfo.Name = "panelPageInfo";
            this.panelPageInfo.Size = new System.Drawing.Size(300, 30);
            this.panelPageInfo.TabIndex = 2;
            // 
            // labelPageName
            // 
            this.labelPageName.AutoSize = true;
            this.labelPageName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelPageName.ForeColor = System.Drawing.Color.Black;
            this.labelPageName.Location = new System.Drawing.Point(124, 9);
            this.labelPageName.Name = "labelPageName";
            this.labelPageName.Size = new System.Drawing.Size(52, 12);
            this.labelPageName.TabIndex = 0;
            this.labelPageName.Text = "第 1 张";
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 10);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(5, 320);
            this.panel2.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(295, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(5, 320);
            this.panel3.TabIndex = 6;
            // 
            // panelLoader
            // 
            this.panelLoader.Controls.Add(this.btnDelete);
            this.panelLoader.Controls.Add(this.btnMoveDown);
            this.panelLoader.Controls.Add(this.btnMoveUp);
            this.panelLoader.Controls.Add(this.pictureBoxImage);
            this.panelLoader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoader.Location = new System.Drawing.Point(5, 10);
            this.panelLoader.Name = "panelLoader";
            this.panelLoader.Size = new System.Drawing.Size(290, 320);
            this.panelLoader.TabIndex = 8;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(4, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(25, 25);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "×";
            this.toolTip.SetToolTip(this.btnDelete, "删除当前图像");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new System.Drawing.Point(56, 4);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(25, 25);
            this.btnMoveDown.TabIndex = 4;
            this.btnMoveDown.Text = "↓";
            this.toolTip.SetToolTip(this.btnMoveDown, "下移");
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Visible = false;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new System.Drawing.Point(30, 4);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(25, 25);
            this.btnMoveUp.TabIndex = 3;
            this.btnMoveUp.Text = "↑";
            this.toolTip.SetToolTip(this.btnMoveUp, "上移");
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Visible = false;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(290, 320);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.Click += new System.EventHandler(this.pictureBoxImage_Click);
            this.pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxImage_Paint);
            // 
            // AssessmentLoader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelLoader);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelPageInfo);
            this.Controls.Add(this.panel1);
            this.Name = "AssessmentLoader";
            this.Size = new System.Drawing.Size(300, 360);
            this.Load += new System.EventHandler(this.AssessmentLoader_Load);
            this.SizeChanged += new System.EventHandler(this.AssessmentLoader_SizeChanged);
            this.panelPageInfo.ResumeLayout(false);
            this.panelPageInfo.PerformLayout();
            this.panelLoader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
