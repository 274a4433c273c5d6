using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    /// <summary>
    /// 手写分数识别区域（引擎 1、2、3）：在拼接后的题块图像上拖拽给分框，给分框落在其所在的切块内。
    /// </summary>
    public partial class ScoreRegionImageForm : Form
    {
        /// <summary>
        /// 拼接后的题块图像
        /// </summary>
        public byte[] ImageContent { set { imageContent = value; } }

        /// <summary>
        /// 各切块在拼接图像中的位置，与 RegionString 中的设置一一对应
        /// </summary>
        public List<RectangleF> ParentRegions { set { parentRegions = value; } }

        /// <summary>
        /// 分数识别引擎
        /// </summary>
        public int Engine { set { engine = value; } }

        /// <summary>
        /// 题号
        /// </summary>
        public string Thstring { set { thstring = value; } }

        /// <summary>
        /// 该题各分类的给分点数量
        /// </summary>
        public List<FLCount> FLcounts { set { flcounts = value; } }

        /// <summary>
        /// RectangleSetting 列表的 JSON，加载时读取，保存时写回
        /// </summary>
        public string RegionString { get { return regionString; } set { regionString = value; } }

        private byte[] imageContent = new byte[0];
        private List<RectangleF> parentRegions = new List<RectangleF>();
        private int engine = 1;
        private string thstring = string.Empty;
        private List<FLCount> flcounts = new List<FLCount>();
        private string regionString = string.Empty;
        private List<RectangleSetting> rectangleSettings = new List<RectangleSetting>();
        private bool isDragging = false;
        private Point startPoint;
        private Rectangle selectedRect = Rectangle.Empty;

        public ScoreRegionImageForm()
        {
            InitializeComponent();
        }

        private void ScoreRegionImageForm_Load(object sender, EventArgs e)
        {
            // Settings are kept in stored order. Entry i must belong to the slice at
            // parentRegions[i], because adding, deleting and drawing use the same index for both
            // lists.
            rectangleSettings = JsonMapper.ParseFromJsonData<List<RectangleSetting>>(regionString);
            // Any engine value other than 1 or 2 is shown as the right-or-wrong engine.
            string engineName = engine == 1 ? "手写整型分数" : engine == 2 ? "手写整型和小数分数混合" : "手写对或错";
            List<string> counts = flcounts.ConvertAll(c => string.Format("{0}:{1}", c.fl, c.count));
            tbTH.Text = string.Format("题号:{0}，{1}识别引擎{2}", thstring, engineName, counts.Count > 0 ? "，分类给分点 " + string.Join(" ", counts.ToArray()) : "");
            // 显示 32 位副本：Mono 的 PictureBox 不画 JPEG 解码的图像
            pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(imageContent));
            tbImageSize.Text = string.Format("图像大小：{0}×{1}", pictureBoxImage.Image.Width, pictureBoxImage.Image.Height);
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
                // 在给分框内点击右键可删除该给分框，Tag 为 "切块序号,给分框序号"
                for (int i = 0; i < rectangleSettings.Count; i++)
                {
                    // The first box that contains the click wins, searched slice by slice, so
                    // overlapping boxes resolve to the lower slice and box index.
                    int index = rectangleSettings[i].extractScoreSetting.Rects.FindIndex(r => r.Contains(e.Location));
                    if (index < 0) continue;
                    // These indices stay valid only while no box is added or removed before the
                    // menu item is clicked.
                    menuClearRegion.Tag = string.Format("{0},{1}", i, index);
                    contextMenu.Show(pictureBoxImage, e.Location);
                    return;
                }
            }
        }

        void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
        {
            tbMousePosition.Text = string.Format("鼠标位置：{0},{1}", e.X, e.Y);
            if (isDragging)
            {
                // Min and max keep the rectangle positive whatever the drag direction. A drag from
                // (50,40) to (20,70) gives X 20–50, Y 40–70, a 30×30 box.
                selectedRect = Rectangle.FromLTRB(Math.Min(startPoint.X, e.X), Math.Min(startPoint.Y, e.Y), Math.Max(startPoint.X, e.X), Math.Max(startPoint.Y, e.Y));
                pictureBoxImage.Refresh();
            }
        }

        void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (!isDragging) return;
            isDragging = false;
            // 给分框属于拖拽起点所在的切块，并裁剪到该切块之内
            int index = parentRegions.FindIndex(r => r.Contains(startPoint));
            // Drags under 10 pixels in either direction are dropped as clicks.
            if (index >= 0 && selectedRect.Width >= 10 && selectedRect.Height >= 10)
            {
                RectangleF rect = selectedRect;
                // Clipping can shrink a box below the save limit. Slice (0,0,100,100) and a drag
                // from (80,10) to (130,40) give (80,10,20,30), whose width of 20 fails the over-20
                // check on save.
                rect.Intersect(parentRegions[index]);
                rectangleSettings[index].extractScoreSetting.Rects.Add(rect);
            }
            selectedRect = Rectangle.Empty;
            pictureBoxImage.Refresh();
        }

        void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen parentPen = new Pen(Color.Gray, 1.0f);
            parentPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            foreach (RectangleF rect in parentRegions)
            {
                // Taking one pixel off width and height keeps the dashed outline inside the
                // slice's right and bottom edges.
                g.DrawRectangle(parentPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            Pen pen = new Pen(Color.Blue, 2.0f);
            int n = 1;
            foreach (RectangleSetting setting in rectangleSettings)
            {
                foreach (RectangleF rect in setting.extractScoreSetting.Rects)
                {
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                    // Numbers run across all slices in list order, the same order in which boxes
                    // are gathered on save.
                    g.DrawString((n++).ToString(), Font, Brushes.Red, rect.X + 2, rect.Y + 2);
                }
            }
            parentPen.Color = Color.Red;
            // This is drawn last so the box being dragged shows on top. It is Empty when no drag
            // is active.
            g.DrawRectangle(parentPen, selectedRect);
            parentPen.Dispose();
            pen.Dispose();
        }

        void menuClearRegion_Click(object sender, EventArgs e)
        {
            string[] tags = menuClearRegion.Tag.ToString().Split(',');
            rectangleSettings[int.Parse(tags[0])].extractScoreSetting.Rects.RemoveAt(int.Parse(tags[1]));
            pictureBoxImage.Refresh();
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            // 每个题号（分号分隔）至少一个给分框，给分框的宽和高都要大于20
            string[] ths = thstring.Split(new char[] { ';' });
            List<RectangleF> rects = new List<RectangleF>();
            rectangleSettings.ForEach(s => rects.AddRange(s.extractScoreSetting.Rects));
            // "3;4" names two questions, so at least two boxes are needed in total. The count is
            // not checked per slice.
            if (rects.Count < ths.Length)
            {
                Utils.ShowMessage("未全部完成手写给分区域的设置！");
                return;
            }
            if (rects.Exists(rc => rc.Width <= 20 || rc.Height <= 20))
            {
                Utils.ShowMessage("手写给分框的宽度和高度必须都大于20！");
                return;
            }
            foreach (RectangleSetting setting in rectangleSettings)
            {
                // The dialog's engine replaces whatever engine each loaded setting carried.
                setting.extractScoreSetting.Engine = engine;
            }
            regionString = JsonMapper.ConvertToJsonData<List<RectangleSetting>>(rectangleSettings).ToJson();
            // Setting DialogResult closes the modal form with RegionString holding the new JSON.
            DialogResult = DialogResult.OK;
        }
    }
}
