using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    /// <summary>
    /// 一个分类区域的参数：题号，以及区域内分类涂点的数量、位置和排列方向。
    /// SettingString 与 ParentRegion 为整张答卷图像的坐标，窗口内按区域图像的坐标显示。
    /// </summary>
    public partial class ClassfyImageForm : Form
    {
        /// <summary>
        /// 分类区域在答卷图像中的位置
        /// </summary>
        public RectangleF ParentRegion { set { parentRegion = value; } }

        /// <summary>
        /// 分类区域图像
        /// </summary>
        public byte[] ImageContent { set { imageContent = value; } }

        /// <summary>
        /// ClassfyRegionSettingF 的 JSON
        /// </summary>
        public string SettingString { get { return settingString; } set { settingString = value; } }

        /// <summary>
        /// 试卷的题号和题型
        /// </summary>
        public List<string> THS { set { ths = value; } }
        public List<string> TXS { set { txs = value; } }

        /// <summary>
        /// 是否允许选择多个题号组合成一个分类区域
        /// </summary>
        public bool AllowComboTH { set { allowComboTH = value; } }

        private RectangleF parentRegion = RectangleF.Empty;
        private byte[] imageContent = new byte[0];
        private string settingString = string.Empty;
        private List<string> ths = new List<string>();
        private List<string> txs = new List<string>();
        private bool allowComboTH = true;
        private ClassfyRegionSettingF setting = new ClassfyRegionSettingF();
        private bool isDragging = false;
        private Point startPoint;
        private Rectangle selectedRect = Rectangle.Empty;

        public ClassfyImageForm()
        {
            InitializeComponent();
        }

        private void ClassfyImageForm_Load(object sender, EventArgs e)
        {
            // 窗口内的坐标相对于分类区域
            setting = JsonMapper.ParseFromJsonData<ClassfyRegionSettingF>(settingString).Offset(-parentRegion.X, -parentRegion.Y);
            pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(imageContent));  // 32 位副本：Mono 的 PictureBox 不画 JPEG 解码的图像
            List<string> selected = new List<string>(setting.TH.Split(';'));
            for (int i = 0; i < ths.Count; i++)
            {
                clbTH.Items.Add(i < txs.Count ? string.Format("{0}（{1}）", ths[i], txs[i]) : ths[i], selected.Contains(ths[i]));
            }
            // 题号的已有勾选加载完后才限制勾选（Mono 在添加已勾选的项时也引发 ItemCheck）
            clbTH.ItemCheck += clbTH_ItemCheck;
            // The box shows at least 2, so a loaded FillCount of 0 or 1 still shows as 2.
            nudFillCount.Value = Math.Max(setting.FillCount, 2);
            rbHorizontal.Checked = setting.FillDirection == 1;
            rbVertical.Checked = setting.FillDirection != 1;
        }

        private void clbTH_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // 不允许组合题号时只能选一个题号
            if (allowComboTH || e.NewValue != CheckState.Checked) return;
            // The checked indices are copied first because SetItemChecked changes CheckedIndices
            // during the loop. Each uncheck raises ItemCheck again with NewValue Unchecked, which
            // returns at once.
            foreach (int index in clbTH.CheckedIndices.Cast<int>().ToList())
            {
                if (index != e.Index) clbTH.SetItemChecked(index, false);
            }
        }

        void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            isDragging = true;
            startPoint = e.Location;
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
            // The selection is clipped to the image, so dots never extend past the region image.
            rect.Intersect(new RectangleF(0, 0, pictureBoxImage.Image.Width, pictureBoxImage.Image.Height));
            selectedRect = Rectangle.Empty;
            // 拖拽的区域从第一个涂点的左上角到最后一个涂点的右下角，涂点之间的间距取涂点的大小
            if (rect.Width >= 5 && rect.Height >= 5)
            {
                // Count and direction are read only when a drag ends. Changing them afterwards has
                // no effect on the saved setting until the area is dragged again.
                setting.FillCount = (int)nudFillCount.Value;
                setting.FillDirection = rbHorizontal.Checked ? 1 : 0;
                setting.FillX = rect.X;
                setting.FillY = rect.Y;
                // Worked example: 4 dots laid out horizontally over a 140-pixel drag give 2*4-1 =
                // 7 equal slots, so FillWidth = 20 and FillSpace = 20. The dots then start at X,
                // X+40, X+80 and X+120, and the last one ends at X+140.
                setting.FillWidth = setting.FillDirection == 1 ? rect.Width / (2 * setting.FillCount - 1) : rect.Width;
                setting.FillHeight = setting.FillDirection == 1 ? rect.Height : rect.Height / (2 * setting.FillCount - 1);
                setting.FillSpace = setting.FillCount > 1 ? (setting.FillDirection == 1 ? setting.FillWidth : setting.FillHeight) : 0;
            }
            pictureBoxImage.Refresh();
        }

        void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen pen = new Pen(Color.Magenta, 1.0f);
            for (int i = 0; i < setting.FillCount; i++)
            {
                float x = setting.FillDirection == 1 ? setting.FillX + i * (setting.FillWidth + setting.FillSpace) : setting.FillX;
                float y = setting.FillDirection == 1 ? setting.FillY : setting.FillY + i * (setting.FillHeight + setting.FillSpace);
                g.DrawRectangle(pen, x, y, setting.FillWidth, setting.FillHeight);
            }
            pen.Color = Color.Red;
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawRectangle(pen, selectedRect);
            pen.Dispose();
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            List<string> selected = new List<string>();
            foreach (int index in clbTH.CheckedIndices)
            {
                selected.Add(ths[index]);
            }
            if (selected.Count == 0)
            {
                Utils.ShowMessage("请选择分类区域的题号！");
                return;
            }
            // FillCount stays at its loaded value until a drag of at least 5x5 pixels. Editing the
            // count box alone never changes it, so a new region cannot be saved until its dots
            // have been dragged.
            if (setting.FillCount == 0)
            {
                Utils.ShowMessage("请拖拽鼠标左键选择分类涂点所在的区域！");
                return;
            }
            setting.TH = string.Join(";", selected.ToArray());
            // After shifting back by ParentRegion, the saved region equals ParentRegion in
            // answer-sheet coordinates.
            setting.X = 0;
            setting.Y = 0;
            setting.Width = parentRegion.Width;
            setting.Height = parentRegion.Height;
            // The offset here is the inverse of the one in Load, so the returned JSON is back in
            // whole-image coordinates.
            settingString = setting.Offset(parentRegion.X, parentRegion.Y).ConvertToJsonData().ToJson();
            DialogResult = DialogResult.OK;
        }
    }
}
