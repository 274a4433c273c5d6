using System;
using System.Drawing;
using System.Windows.Forms;

namespace selreTia
{
    /// <summary>
    /// 扫描或下载的模板图像缩略图。单击选中或取消选中，并把 0x700E（wParam = PageIndex，lParam = 1 选中 / 0 取消）
    /// 发给 ParentHandle 所指的窗口（ScanTemplateImageForm、ChooseScannedImagesForm）。
    /// </summary>
    public class ScannedImageLoader : UserControl
    {
        #region 设计器变量
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelPageInfo;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelPageName;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.ToolTip toolTip;
        #endregion

        /// <summary>
        /// Selection is toggled only by clicks, so every thumbnail starts unselected.
        /// </summary>
        private bool clicked = false;

        private IntPtr handle = IntPtr.Zero;
        public IntPtr ParentHandle { set { handle = value; } }

        private int pageIndex = 0;
        public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }

        private int pageCount = 0;
        /// <summary>
        /// Only this setter refreshes the label, so set PageIndex before PageCount or the label
        /// shows a stale number.
        /// </summary>
        public int PageCount { set { pageCount = value; ShowPageName(); } }

        private string fileName = string.Empty;
        public string FileName { get { return fileName; } set { fileName = value; toolTip.SetToolTip(pictureBoxImage, value); } }

        public Image InitialImage { set { pictureBoxImage.Image = value; } }

        private System.ComponentModel.IContainer components = null;

        public ScannedImageLoader()
        {
            InitializeComponent();
        }

        private void ShowPageName()
        {
            labelPageName.Text = string.Format("第 {0} 张 / 共 {1} 张", pageIndex + 1, pageCount);
            // The label is AutoSize, so its width changes with the text, and it has to be centered
            // again after the text is set.
            labelPageName.Left = (panelPageInfo.Width - labelPageName.Width) / 2;
        }

        private void pictureBoxImage_Click(object sender, EventArgs e)
        {
            clicked = !clicked;
            pictureBoxImage.Refresh();
            // PostMessage only queues the message, so the parent sees the new state after this
            // handler returns.
            syvivia.WinAPI.PostMessage(handle, 0x700Eu, (IntPtr)pageIndex, (IntPtr)(clicked ? 1 : 0));
        }

        private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            if (!clicked) return;
            Pen borderPen = new Pen(Color.Blue, 4);
            // A 4-pixel pen straddles its path. Insetting by 2 and shrinking by 5 keeps the whole
            // stroke inside the box: at width 200 the path runs from 2 to 197 and the stroke
            // covers 0 to 199.
            e.Graphics.DrawRectangle(borderPen, 2, 2, pictureBoxImage.Width - 5, pictureBoxImage.Height - 5);
            borderPen.Dispose();
        }

        #region 安排的内容
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            panel1 = new System.Windows.Forms.Panel();
            panelPageInfo = new System.Windows.Forms.Panel();
            labelPageName = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            panel3 = new System.Windows.Forms.Panel();
            toolTip = new System.Windows.Forms.ToolTip(components);
            pictureBoxImage = new System.Windows.Forms.PictureBox();
            panelPageInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxImage).BeginInit();
            SuspendLayout();
            //
            // panel1
            //
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(200, 10);
            //
            // panelPageInfo
            //
            panelPageInfo.Controls.Add(labelPageName);
            panelPageInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelPageInfo.Name = "panelPageInfo";
            panelPageInfo.Size = new System.Drawing.Size(200, 26);
            //
            // labelPageName
            //
            labelPageName.AutoSize = true;
            labelPageName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            labelPageName.ForeColor = System.Drawing.Color.Black;
            labelPageName.Location = new System.Drawing.Point(70, 7);
            labelPageName.Name = "labelPageName";
            labelPageName.Text = "第 1 张";
            //
            // panel2
            //
            panel2.Dock = System.Windows.Forms.DockStyle.Left;
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(5, 200);
            //
            // panel3
            //
            panel3.Dock = System.Windows.Forms.DockStyle.Right;
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(5, 200);
            //
            // pictureBoxImage
            //
            pictureBoxImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBoxImage.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureBoxImage.Name = "pictureBoxImage";
            pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            pictureBoxImage.TabStop = false;
            pictureBoxImage.Click += new System.EventHandler(pictureBoxImage_Click);
            pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(pictureBoxImage_Paint);
            //
            // ScannedImageLoader
            //
            BackColor = System.Drawing.Color.White;
            Controls.Add(pictureBoxImage);
            Controls.Add(panel3);
            Controls.Add(panel2);
            Controls.Add(panelPageInfo);
            Controls.Add(panel1);
            Name = "ScannedImageLoader";
            Size = new System.Drawing.Size(200, 280);
            panelPageInfo.ResumeLayout(false);
            panelPageInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxImage).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
