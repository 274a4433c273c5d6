using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    /// <summary>
    /// 全部分类区域：在整张答卷图像上拖拽新增分类区域，右键设置或删除已有的分类区域。
    /// 每个区域的题号和涂点在 ClassfyImageForm 中设置。
    /// </summary>
    public partial class ClassfyRegionForm : Form
    {
        /// <summary>
        /// ClassfyRegionSettingF 列表的 JSON（答卷图像坐标），加载时读取，保存时写回
        /// </summary>
        public string ClassfySettingString { get { return classfySettingString; } set { classfySettingString = value; } }

        /// <summary>
        /// 试卷的题号和题型
        /// </summary>
        public List<string> LSTH { set { lsth = value; } }
        public List<string> LSTX { set { lstx = value; } }

        /// <summary>
        /// 答卷图像
        /// </summary>
        public byte[] ImageContent { set { imageContent = value; } }

        private string classfySettingString = string.Empty;
        private List<string> lsth = new List<string>();
        private List<string> lstx = new List<string>();
        private byte[] imageContent = new byte[0];
        private List<ClassfyRegionSettingF> settings = new List<ClassfyRegionSettingF>();
        private bool isDragging = false;
        private Point startPoint;
        private Rectangle selectedRect = Rectangle.Empty;

        public ClassfyRegionForm()
        {
            InitializeComponent();
        }

        private void ClassfyRegionForm_Load(object sender, EventArgs e)
        {
            // The window fills the working area of the primary screen, as the child window does.
            Size = Screen.PrimaryScreen.WorkingArea.Size;
            settings = JsonMapper.ParseFromJsonData<List<ClassfyRegionSettingF>>(classfySettingString);
            pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(imageContent));  // 32 位副本：Mono 的 PictureBox 不画 JPEG 解码的图像
        }

        /// <summary>
        /// 打开一个分类区域的参数窗口，确定后返回新的设置，取消返回 null
        /// </summary>
        private ClassfyRegionSettingF SetupRegion(ClassfyRegionSettingF setting)
        {
            ClassfyImageForm frm = new ClassfyImageForm();
            frm.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            frm.ParentRegion = setting.Region;
            // The child gets only the cropped region image together with the region. It works
            // relative to the region and converts back itself.
            frm.ImageContent = OMRUtils.cutImage(imageContent, setting.Region);
            frm.SettingString = setting.ConvertToJsonData().ToJson();
            frm.THS = lsth;
            frm.TXS = lstx;
            frm.AllowComboTH = true;
            // On cancel nothing is returned. A dragged region only joins the list once its
            // parameters are saved.
            if (frm.ShowDialog() != DialogResult.OK) return null;
            // ClassfyImageForm returns its JSON in answer-sheet coordinates, so the result can
            // replace or join the list directly.
            return frm.SettingString.ParseFromJsonData<ClassfyRegionSettingF>();
        }

        void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isDragging = true;
                startPoint = e.Location;
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Where regions overlap, the first one in the list that contains the point is
                // chosen.
                int index = settings.FindIndex(s => s.Region.Contains(e.Location));
                if (index < 0) return;
                // The index travels in Tag because the menu click handlers run later, after the
                // menu has closed. Menu items are only shown when a region was hit.
                menuSetParams.Tag = index;
                menuDelete.Tag = index;
                contextMenu.Show(pictureBoxImage, e.Location);
            }
        }

        void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragging) return;
            selectedRect = Rectangle.FromLTRB(Math.Min(startPoint.X, e.X), Math.Min(startPoint.Y, e.Y), Math.Max(startPoint.X, e.X), Math.Max(startPoint.Y, e.Y));
            pictureBoxImage.Refresh();
        }

        void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (!isDragging) return;
            isDragging = false;
            RectangleF rect = selectedRect;
            // The selection is clipped to the image so the region cannot extend past the answer
            // sheet.
            rect.Intersect(new RectangleF(0, 0, pictureBoxImage.Image.Width, pictureBoxImage.Image.Height));
            selectedRect = Rectangle.Empty;
            pictureBoxImage.Refresh();
            // 移动不足20个像素视为单击
            if (rect.Width < 20 || rect.Height < 20) return;
            ClassfyRegionSettingF setting = SetupRegion(new ClassfyRegionSettingF { X = rect.X, Y = rect.Y, Width = rect.Width, Height = rect.Height });
            if (setting != null) settings.Add(setting);
            pictureBoxImage.Refresh();
        }

        void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen pen = new Pen(Color.Magenta, 2.0f);
            Pen fillPen = new Pen(Color.Magenta, 1.0f);
            int idx = 1;
            foreach (ClassfyRegionSettingF setting in settings)
            {
                g.DrawRectangle(pen, setting.X, setting.Y, setting.Width, setting.Height);
                // The label sits Font.Height+2 pixels above the rectangle. Numbering follows list
                // order, so deleting a region renumbers the ones after it.
                g.DrawString(string.Format("分类区域{0}:{1}", idx++, Utils.HandleTH(setting.TH)), Font, Brushes.Magenta, setting.X, setting.Y - Font.Height - 2);
                for (int i = 0; i < setting.FillCount; i++)
                {
                    float x = setting.FillDirection == 1 ? setting.FillX + i * (setting.FillWidth + setting.FillSpace) : setting.FillX;
                    float y = setting.FillDirection == 1 ? setting.FillY : setting.FillY + i * (setting.FillHeight + setting.FillSpace);
                    g.DrawRectangle(fillPen, x, y, setting.FillWidth, setting.FillHeight);
                }
            }
            pen.Color = Color.Red;
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawRectangle(pen, selectedRect);
            pen.Dispose();
            fillPen.Dispose();
        }

        void menuSetParams_Click(object sender, EventArgs e)
        {
            int index = (int)menuSetParams.Tag;
            ClassfyRegionSettingF setting = SetupRegion(settings[index]);
            if (setting != null) settings[index] = setting;
            pictureBoxImage.Refresh();
        }

        void menuDelete_Click(object sender, EventArgs e)
        {
            settings.RemoveAt((int)menuDelete.Tag);
            pictureBoxImage.Refresh();
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            // 一个题号只能属于一个分类区域
            List<string> used = new List<string>();
            foreach (ClassfyRegionSettingF setting in settings)
            {
                // The ';' split matches how ClassfyImageForm joins the question numbers.
                foreach (string th in setting.TH.Split(';'))
                {
                    if (used.Contains(th))
                    {
                        Utils.ShowMessage(string.Format("题号 {0} 设置在多个分类区域中，请重新设置！", th));
                        return;
                    }
                    used.Add(th);
                }
            }
            // The JSON is written back only here. Closing without saving leaves
            // ClassfySettingString as it was loaded.
            classfySettingString = settings.ConvertToJsonData().ToJson();
            DialogResult = DialogResult.OK;
        }
    }
}
