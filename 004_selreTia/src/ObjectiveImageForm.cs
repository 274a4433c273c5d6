using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    /// <summary>
    /// 客观题涂点识别参数：在客观题切块图像上拖拽一个题组的涂点区域，按题数、选项数和排列方向铺成涂点网格。
    /// 设置和 ParentRectangle 都是整张答卷图像的坐标，窗口内按切块坐标显示和编辑。
    /// </summary>
    public partial class ObjectiveImageForm : Form
    {
        /// <summary>
        /// 客观题切块在答卷图像中的位置
        /// </summary>
        public RectangleF ParentRectangle { get; set; }

        /// <summary>
        /// 客观题切块图像
        /// </summary>
        public byte[] ImageContent { set { imageContent = value; } }

        /// <summary>
        /// 题号（分号分隔）
        /// </summary>
        public string Thstring { get; set; } = string.Empty;

        /// <summary>
        /// ObjectiveItemSettingF 列表的 JSON，加载时读取，保存时写回
        /// </summary>
        public string ObjectiveItemSettingString { get; set; } = string.Empty;

        protected byte[] imageContent = new byte[0];
        protected List<ObjectiveItemSettingF> settings = new List<ObjectiveItemSettingF>();
        private bool isDragging = false;
        private Point startPoint;
        private Rectangle selectedRect = Rectangle.Empty;

        public ObjectiveImageForm()
        {
            InitializeComponent();
        }

        private void ObjectiveImageForm_Load(object sender, EventArgs e)
        {
            // Stored settings use whole answer-sheet coordinates. Shifting them by minus the block
            // position puts them in block-image coordinates, so they line up with the image shown
            // here. Save shifts them back.
            settings = JsonMapper.ParseFromJsonData<List<ObjectiveItemSettingF>>(ObjectiveItemSettingString).ConvertAll(s => s.Offset(-ParentRectangle.X, -ParentRectangle.Y));
            tbTH.Text = string.Format("题号:{0}", Thstring);
            // 显示 32 位副本：Mono 的 PictureBox 不画 JPEG 解码的图像
            pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(imageContent));
            tbImageSize.Text = string.Format("图像大小：{0}×{1}", pictureBoxImage.Image.Width, pictureBoxImage.Image.Height);
            // 新题组的题数默认为尚未设置的题数
            int count = Thstring.Split(';').Length - settings.Sum(s => s.ItemCount);
            // Once every item is assigned the count can be zero or negative, so it is kept between
            // 1 and the control's maximum.
            nudItems.Value = Math.Max(1, Math.Min(count, (int)nudItems.Maximum));
        }

        /// <summary>
        /// 按题数、选项数和排列方向把拖拽的矩形排成涂点网格：每题一行时选项从左到右，每题一列时选项从上到下。
        /// 第一个涂点在矩形的左上角，最后一个在右下角，涂点之间的间距先取涂点的大小，再用“微调题组参数”调整。
        /// </summary>
        protected virtual ObjectiveItemSettingF CreateSetting(RectangleF rect)
        {
            int items = (int)nudItems.Value;
            int choices = (int)nudChoices.Value;
            int direction = rbRow.Checked ? 1 : 0;
            int columns = direction == 1 ? choices : items;
            int rows = direction == 1 ? items : choices;
            // The rectangle holds the cells plus one gap between each pair, each gap the size of a
            // cell, which gives 2n-1 equal widths. For example, width 90 with 5 choices per row
            // gives cell 10 and spacing 10, and the last cell ends at 4*20+10 = 90.
            float width = rect.Width / (2 * columns - 1);
            float height = rect.Height / (2 * rows - 1);
            return new ObjectiveItemSettingF
            {
                Type = 0,
                TH = Thstring,
                ItemCount = items,
                ChoiceCount = choices,
                RepeatDirection = direction,
                Left = rect.X,
                Top = rect.Y,
                CellWidth = width,
                CellHeight = height,
                CellHSpace = columns > 1 ? width : 0,
                CellVSpace = rows > 1 ? height : 0
            };
        }

        /// <summary>
        /// 一个题组的全部涂点（或手写ABCD的书写框），与主窗口的绘制相同
        /// </summary>
        protected static List<RectangleF> GetCells(ObjectiveItemSettingF setting)
        {
            List<RectangleF> cells = new List<RectangleF>();
            // An explicit cell matrix takes precedence over the computed grid. Type 0 without a
            // matrix is computed, and any other type uses the handwriting blocks.
            if (setting.ItemCellMatrix.Count > 0)
            {
                setting.ItemCellMatrix.ForEach(c => cells.AddRange(c.Regions));
            }
            else if (setting.Type == 0)
            {
                for (int i = 0; i < setting.ItemCount; i++)
                {
                    for (int j = 0; j < setting.ChoiceCount; j++)
                    {
                        // Direction 0 gives each item its own column with choices going down.
                        // Direction 1 gives each item a row with choices going right, which
                        // matches rbRow in CreateSetting.
                        int x = setting.RepeatDirection == 0 ? i : j;
                        int y = setting.RepeatDirection == 0 ? j : i;
                        cells.Add(new RectangleF(setting.Left + x * (setting.CellWidth + setting.CellHSpace), setting.Top + y * (setting.CellHeight + setting.CellVSpace), setting.CellWidth, setting.CellHeight));
                    }
                }
            }
            else
            {
                cells.AddRange(setting.HWABCDBlocks);
            }
            return cells;
        }

        private int FindSetting(Point p)
        {
            return settings.FindIndex(s =>
            {
                List<RectangleF> cells = GetCells(s);
                if (cells.Count == 0) return false;
                // The union of all cells is tested, so a click in the gaps still selects the
                // group. Groups without cells can never be picked, and with overlapping groups the
                // first one in the list wins.
                RectangleF bounds = cells.Aggregate(RectangleF.Union);
                return bounds.Contains(p);
            });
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
                int index = FindSetting(e.Location);
                if (index < 0) return;
                // The index is kept in both menu items so each handler acts on the group under the
                // cursor.
                menuAdjust.Tag = index;
                menuDelete.Tag = index;
                contextMenu.Show(pictureBoxImage, e.Location);
            }
        }

        void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
        {
            tbMousePosition.Text = string.Format("鼠标位置：{0},{1}", e.X, e.Y);
            if (isDragging)
            {
                // Using min and max keeps the rectangle valid whatever direction the drag goes.
                selectedRect = Rectangle.FromLTRB(Math.Min(startPoint.X, e.X), Math.Min(startPoint.Y, e.Y), Math.Max(startPoint.X, e.X), Math.Max(startPoint.Y, e.Y));
                pictureBoxImage.Refresh();
            }
        }

        void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (!isDragging) return;
            isDragging = false;
            RectangleF rect = selectedRect;
            // Mouse coordinates can leave the picture box while dragging. A drag entirely outside
            // the image intersects to an empty rectangle, which the size check then rejects.
            rect.Intersect(new RectangleF(0, 0, pictureBoxImage.Image.Width, pictureBoxImage.Image.Height));
            selectedRect = Rectangle.Empty;
            // 移动不足10个像素视为单击
            if (rect.Width >= 10 && rect.Height >= 10)
            {
                ObjectiveItemSettingF setting = CreateSetting(rect);
                // An override of CreateSetting can return null to reject the rectangle.
                if (setting != null) settings.Add(setting);
            }
            pictureBoxImage.Refresh();
        }

        void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen pen = new Pen(Color.Blue, 1.0f);
            int n = 1;
            foreach (ObjectiveItemSettingF setting in settings)
            {
                List<RectangleF> cells = GetCells(setting);
                foreach (RectangleF rect in cells)
                {
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
                if (cells.Count > 0)
                    g.DrawString(string.Format("题组{0}：{1}题", n++, setting.ItemCount), Font, Brushes.Red, cells[0].X, Math.Max(0, cells[0].Y - Font.Height - 2));
            }
            pen.Color = Color.Red;
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawRectangle(pen, selectedRect);
            pen.Dispose();
        }

        void menuAdjust_Click(object sender, EventArgs e)
        {
            // 微调窗口直接修改这一题组的参数，每次修改后重绘；关闭后回到本窗口
            ObjectiveParametersAdjustForm form = new ObjectiveParametersAdjustForm();
            form.ObjectiveItemSettings = new List<ObjectiveItemSettingF> { settings[(int)menuAdjust.Tag] };
            form.CurrentScalar = 1;
            form.ParameterChangedHandle += () => pictureBoxImage.Refresh();
            form.ShowDialog(this);
        }

        void menuDelete_Click(object sender, EventArgs e)
        {
            settings.RemoveAt((int)menuDelete.Tag);
            pictureBoxImage.Refresh();
        }

        void btnClear_Click(object sender, EventArgs e)
        {
            settings.Clear();
            pictureBoxImage.Refresh();
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            if (settings.Count == 0)
            {
                Utils.ShowMessage("请拖拽鼠标左键选择客观题题组的区域！");
                return;
            }
            // 各题组的题数之和必须等于题号的个数
            int countInRect = Thstring.Split(';').Length;
            int countInParams = settings.Sum(s => s.ItemCount);
            if (countInRect != countInParams)
            {
                Utils.ShowMessage(string.Format("题号 {0} 的试题数为 {1}，各题组的试题数之和为 {2}，二者不一致！", Thstring, countInRect, countInParams));
                return;
            }
            // Shifted back to answer-sheet coordinates before serializing, mirroring Load.
            ObjectiveItemSettingString = JsonMapper.ConvertToJsonData<List<ObjectiveItemSettingF>>(settings.ConvertAll(s => s.Offset(ParentRectangle.X, ParentRectangle.Y))).ToJson();
            DialogResult = DialogResult.OK;
        }
    }
}
