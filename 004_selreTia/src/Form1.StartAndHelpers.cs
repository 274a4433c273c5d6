using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// ImageTypeForm tells the form with this message which block it shows (wParam, -1 when it
        /// closed) and whether anything was changed (lParam 1).
        /// </summary>
        private const int WM_RESHOWIMAGETYPE = 0x7003;

        private ImageTypeForm imageTypeForm = null;
        private int focusedIndex = -1;
        private List<LineF> verticalLines = new List<LineF>();
        private List<LineF> horizontalLines = new List<LineF>();
        private List<RectangleSetting> rectangleSettings = new List<RectangleSetting>();
        private int currentScalerIndex = 5;
        private float[] scalerValues = new float[] { 0.1f, 0.2f, 0.4f, 0.5f, 0.8f, 1.0f, 1.5f, 2.0f };
        private List<RectangleF> splittedRegions = new List<RectangleF>();
        private List<RectangleF> objectiveRegions = new List<RectangleF>();
        private List<RectangleF> imageTypeRegions = new List<RectangleF>();
        private List<ImageTypeLinkRegion> imageTypeLinkRegions = new List<ImageTypeLinkRegion>();
        private List<ClassfyRegionSettingF> classfySettings = new List<ClassfyRegionSettingF>();
        private List<ObjectiveItemSettingF> objectiveSettings = new List<ObjectiveItemSettingF>();
        private bool isModified = false;
        private List<StonePaperItem> paperItems = new List<StonePaperItem>();
        private Dictionary<string, List<int>> modifiedRegions = new Dictionary<string, List<int>>();
        private string host = string.Empty;
        private string ossserver = string.Empty;
        private string ticket = string.Empty;
        private string km = string.Empty;
        private string ru = string.Empty;
        private string examplanGuid = string.Empty;
        private string examplanName = string.Empty;
        private string userName = string.Empty;
        private string userCode = string.Empty;
        private string syviviaPath = string.Empty;
        private byte[] backupImage = new byte[0];
        private LineF selectedVLine = null;
        private LineF selectedHLine = null;
        private RectangleF limitRectangle = RectangleF.Empty;
        private List<LineF> selectedTopVLines = new List<LineF>();
        private List<LineF> selectedBottomVLines = new List<LineF>();
        private List<LineF> selectedLeftHLines = new List<LineF>();
        private List<LineF> selectedRightHLines = new List<LineF>();
        private List<Region> regionSettings = new List<Region>();
        private List<THFLCount> thflcounts = new List<THFLCount>();
        private List<int> splitLines = new List<int>();
        private List<EnumAttachment> enumAttachments = new List<EnumAttachment>();

        public Form1()
        {
            InitializeComponent();
            syviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
            enumAttachments = StrikeScoreUnit.getStrikeScoreUnitDecs();
        }

        /// <summary>
        /// Opens the exam and subject that the launcher wrote into config.txt.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            LoadConfig(File.ReadAllText(Path.Combine(syviviaPath, "config.txt"), Encoding.UTF8));
        }

        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_RESHOWIMAGETYPE:
                    // ImageTypeForm edits rectangleSettings in place; the form shows the block it is on.
                    int index = (int)m.WParam;
                    if (m.LParam != IntPtr.Zero) isModified = true;
                    if (index < 0) imageTypeForm = null;
                    focusedIndex = index;
                    ShowRegionTip();
                    pictureBoxImage.Refresh();
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds splittedRegions from the lines. With as many regions as settings, the settings
        /// stay paired by position; otherwise a region keeps the setting of the old region with the
        /// same top-left corner, and a new region gets an empty setting. Settings that were never
        /// paired with regions (just loaded) are left as they are, so the caller can compare counts.
        /// </summary>
        private void UpdateRectangleSettings()
        {
            List<RectangleF> oldRegions = new List<RectangleF>(splittedRegions);
            List<RectangleSetting> oldSettings = new List<RectangleSetting>(rectangleSettings);
            LinesToRectangles();
            if (oldSettings.Count == splittedRegions.Count || oldRegions.Count == 0)
                return;
            List<RectangleSetting> settings = splittedRegions.ConvertAll(region =>
            {
                int index = oldRegions.FindIndex(r => r.Location.Equals(region.Location));
                return index >= 0 && oldRegions.Count == oldSettings.Count ? oldSettings[index] : new RectangleSetting();
            });
            // In place: an open ImageTypeForm edits this same list.
            rectangleSettings.Clear();
            rectangleSettings.AddRange(settings);
        }

        /// <summary>
        /// Shows in the status bar what is left to set: blocks without a type, objective blocks
        /// without bubble parameters and score blocks without score parameters.
        /// </summary>
        private void ShowRegionTip()
        {
            List<string> tips = new List<string>();
            int notSet = rectangleSettings.Count(s => s.Type == -2);
            if (notSet > 0)
                tips.Add(string.Format("{0}个切块未设置图像类型", notSet));
            List<string> ths = rectangleSettings.FindAll(s => s.Type == 1 && s.TH.Length > 0 &&
                !objectiveSettings.Exists(o => SortObjectiveThstring(o.TH) == s.TH)).ConvertAll(s => Utils.HandleTH(s.TH));
            if (ths.Count > 0)
                tips.Add("客观题 " + string.Join(",", ths.Distinct().ToArray()) + " 未设置涂点识别参数");
            ths = rectangleSettings.FindAll(s => s.Type == 6 && s.TH.Length > 0 && s.Args.Length == 0).ConvertAll(s => Utils.HandleTH(s.TH));
            if (ths.Count > 0)
                tips.Add("评分识别 " + string.Join(",", ths.Distinct().ToArray()) + " 未设置分数识别参数");
            labelRegionTip.Text = string.Join("；", tips.ToArray());
        }

        /// <summary>
        /// Horizontal lines from top to bottom, and from left to right on one height.
        /// </summary>
        private int CompareHLine(LineF line1, LineF line2)
        {
            return line1.Y1 != line2.Y1 ? line1.Y1.CompareTo(line2.Y1) : line1.X1.CompareTo(line2.X1);
        }

        /// <summary>
        /// Vertical lines from left to right, and from top to bottom on one column.
        /// </summary>
        private int CompareVLine(LineF line1, LineF line2)
        {
            return line1.X1 != line2.X1 ? line1.X1.CompareTo(line2.X1) : line1.Y1.CompareTo(line2.Y1);
        }

        /// <summary>
        /// Replaces all lines with the four border lines of the shown image, so the sheet is one block.
        /// </summary>
        private void CreateInitialLines()
        {
            float width = pictureBoxImage.Image.Width;
            float height = pictureBoxImage.Image.Height;
            verticalLines.Clear();
            horizontalLines.Clear();
            verticalLines.Add(new LineF(0, 0, 0, height - 1));
            verticalLines.Add(new LineF(width - 1, 0, width - 1, height - 1));
            horizontalLines.Add(new LineF(0, 0, width - 1, 0));
            horizontalLines.Add(new LineF(0, height - 1, width - 1, height - 1));
        }

        /// <summary>
        /// The area a dragged line may move in: up to the nearest lines on either side of the point
        /// that cross it, the dragged line itself left out, else the image border.
        /// </summary>
        private RectangleF CalculateLimitRectangle(Point point)
        {
            List<LineF> hLines = horizontalLines.FindAll(v => v.X1 < point.X && v.X2 > point.X);
            List<LineF> vLines = verticalLines.FindAll(v => v.Y1 < point.Y && v.Y2 > point.Y);
            hLines = hLines.FindAll(v => selectedHLine != null && v.Y1 != selectedHLine.Y1);
            vLines = vLines.FindAll(v => selectedVLine != null && v.X1 != selectedVLine.X1);
            float left = 0, top = 0, right = pictureBoxImage.Image.Width - 1, bottom = pictureBoxImage.Image.Height - 1;
            foreach (var hline in hLines)
            {
                if (hline.Y1 < point.Y) top = Math.Max(top, hline.Y1);
                if (hline.Y1 > point.Y) bottom = Math.Min(bottom, hline.Y1);
            }
            foreach (var vline in vLines)
            {
                if (vline.X1 < point.X) left = Math.Max(left, vline.X1);
                if (vline.X1 > point.X) right = Math.Min(right, vline.X1);
            }
            return new RectangleF(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Cuts the sheet from the boxes printed on it: every closed frame of dark lines is a question
        /// box; a box holding four or more small frames (bubbles) is objective, else subjective. The
        /// boxes go into columns by splitLines (x positions of the column gaps), and PaperCutting.Convert
        /// makes the lines, blocks and block types. Runs on a pool thread; the result is handed to the
        /// form on its own thread. Returns the number of blocks, or -1 when no box was found.
        /// </summary>
        private int AutoCuttingPaper()
        {
            List<Rectangle> frames = FindFrames(backupImage, out int width, out int height);
            List<Rectangle> boxes = frames.FindAll(f => f.Width >= 100 && f.Height >= 40);
            boxes.RemoveAll(b => boxes.Exists(o => o != b && o.Contains(b)));
            List<RectangleColumn> columns = new List<RectangleColumn>();
            foreach (Rectangle box in boxes)
            {
                int col = splitLines.Count(x => x < box.X + box.Width / 2);
                RectangleColumn column = columns.Find(c => c.col == col);
                if (column == null)
                {
                    column = new RectangleColumn { col = col };
                    columns.Add(column);
                }
                int bubbles = frames.Count(f => f != box && box.Contains(f) && f.Width < 100 && f.Height < 40);
                column.regions.Add(new RectangleType
                {
                    regionType = bubbles >= 4 ? 1 : 0,
                    rectList = new List<RectangleDto> { new RectangleDto { x = box.X, y = box.Y, width = box.Width, height = box.Height } }
                });
            }
            if (columns.Count == 0)
                return -1;
            columns.Sort((c1, c2) => c1.col.CompareTo(c2.col));
            List<LineF> hLines = new List<LineF>();
            List<LineF> vLines = new List<LineF>();
            List<RectangleF> regions = new List<RectangleF>();
            List<RectangleSetting> settings = new List<RectangleSetting>();
            PaperCutting.Convert(width, height, columns, hLines, vLines, regions, settings);
            Invoke((Action)(() =>
            {
                horizontalLines = hLines;
                verticalLines = vLines;
                rectangleSettings = settings;
                splittedRegions = regions;
            }));
            return regions.Count;
        }

        /// <summary>
        /// Bounding boxes of the closed rectangular frames of an image: connected dark pixels whose
        /// bounding box has at least 90% dark pixels along each of its four edges (or one pixel inside).
        /// </summary>
        private static List<Rectangle> FindFrames(byte[] content, out int width, out int height)
        {
            bool[] dark;
            using (Bitmap bitmap = new Bitmap(OMRUtils.BufferToImage(content)))
            {
                width = bitmap.Width;
                height = bitmap.Height;
                System.Drawing.Imaging.BitmapData bd = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                byte[] bytes = new byte[bd.Stride * height];
                System.Runtime.InteropServices.Marshal.Copy(bd.Scan0, bytes, 0, bytes.Length);
                bitmap.UnlockBits(bd);
                dark = new bool[width * height];
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int p = y * bd.Stride + x * 3;
                        dark[y * width + x] = bytes[p] + bytes[p + 1] + bytes[p + 2] < 384;
                    }
            }
            int w = width, h = height;
            List<Rectangle> frames = new List<Rectangle>();
            bool[] seen = new bool[w * h];
            Stack<int> stack = new Stack<int>();
            for (int start = 0; start < dark.Length; start++)
            {
                if (!dark[start] || seen[start]) continue;
                int left = w, top = h, right = 0, bottom = 0;
                seen[start] = true;
                stack.Push(start);
                while (stack.Count > 0)
                {
                    int p = stack.Pop();
                    int x = p % w, y = p / w;
                    left = Math.Min(left, x); right = Math.Max(right, x);
                    top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    foreach (int q in new[] { x > 0 ? p - 1 : -1, x < w - 1 ? p + 1 : -1, y > 0 ? p - w : -1, y < h - 1 ? p + w : -1 })
                    {
                        if (q >= 0 && dark[q] && !seen[q])
                        {
                            seen[q] = true;
                            stack.Push(q);
                        }
                    }
                }
                int fw = right - left + 1, fh = bottom - top + 1;
                if (fw < 8 || fh < 6) continue;
                // A thin line on a JPEG has a grey halo: an edge pixel counts when it or its neighbour inside is dark.
                Func<int, int, int, int, int, int> count = (x0, y0, dx, n, inside) => Enumerable.Range(0, n).Select(i => (y0 + (dx == 0 ? i : 0)) * w + x0 + dx * i).Count(p => dark[p] || dark[p + inside]);
                if (count(left, top, 1, fw, w) >= fw * 0.9 && count(left, bottom, 1, fw, -w) >= fw * 0.9 &&
                    count(left, top, 0, fh, 1) >= fh * 0.9 && count(right, top, 0, fh, -1) >= fh * 0.9)
                    frames.Add(new Rectangle(left, top, fw, fh));
            }
            return frames;
        }

        /// <summary>
        /// Before saving: a classification setting for several questions ("1;2") becomes one setting
        /// per question, as the server keeps them.
        /// </summary>
        private void SplitClassfySettings(List<ClassfyRegionSettingF> settings)
        {
            List<ClassfyRegionSettingF> list = new List<ClassfyRegionSettingF>();
            foreach (ClassfyRegionSettingF setting in settings)
            {
                foreach (string th in setting.TH.Split(';'))
                {
                    ClassfyRegionSettingF one = JsonMapper.ParseFromJsonData<ClassfyRegionSettingF>(setting.ConvertToJsonData().ToJson());
                    one.TH = th;
                    list.Add(one);
                }
            }
            settings.Clear();
            settings.AddRange(list);
        }

        /// <summary>
        /// After loading: the saved settings of one region become one setting with its questions
        /// joined by ';', the reverse of SplitClassfySettings.
        /// </summary>
        private void MergeClassfySettings(List<ClassfyRegionSettingF> settings)
        {
            List<ClassfyRegionSettingF> list = new List<ClassfyRegionSettingF>();
            foreach (ClassfyRegionSettingF setting in settings)
            {
                ClassfyRegionSettingF same = list.Find(s => s.Region.Equals(setting.Region));
                if (same == null)
                    list.Add(setting);
                else if (Array.IndexOf(same.TH.Split(';'), setting.TH) < 0)
                    same.TH += ";" + setting.TH;
            }
            settings.Clear();
            settings.AddRange(list);
        }

        /// <summary>
        /// True when a vertical line lies strictly inside the rectangle and spans its full height
        /// within 2 px; values rounded to one decimal first.
        /// </summary>
        private bool HasVerticalLines(RectangleF surroundedRectangle)
        {
            float left = Convert.ToSingle(Math.Round(surroundedRectangle.Left, 1));
            float top = Convert.ToSingle(Math.Round(surroundedRectangle.Top, 1));
            float right = Convert.ToSingle(Math.Round(surroundedRectangle.Right, 1));
            float bottom = Convert.ToSingle(Math.Round(surroundedRectangle.Bottom, 1));
            foreach (var line in verticalLines)
            {
                float x = Convert.ToSingle(Math.Round(line.X1, 1));
                float y1 = Convert.ToSingle(Math.Round(line.Y1, 1));
                float y2 = Convert.ToSingle(Math.Round(line.Y2, 1));
                if (x > left && x < right && Math.Abs(y1 - top) <= 2 && Math.Abs(y2 - bottom) <= 2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Horizontal counterpart of HasVerticalLines.
        /// </summary>
        private bool HasHorizontalLines(RectangleF surroundedRectangle)
        {
            float left = Convert.ToSingle(Math.Round(surroundedRectangle.Left, 1));
            float top = Convert.ToSingle(Math.Round(surroundedRectangle.Top, 1));
            float right = Convert.ToSingle(Math.Round(surroundedRectangle.Right, 1));
            float bottom = Convert.ToSingle(Math.Round(surroundedRectangle.Bottom, 1));
            foreach (var line in horizontalLines)
            {
                float y = Convert.ToSingle(Math.Round(line.Y1, 1));
                float x1 = Convert.ToSingle(Math.Round(line.X1, 1));
                float x2 = Convert.ToSingle(Math.Round(line.X2, 1));
                if (y > top && y < bottom && Math.Abs(x1 - left) <= 2 && Math.Abs(x2 - right) <= 2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The sheet as shown, with its cut lines, blocks and their types.
        /// </summary>
        private byte[] DrawPreviewImage()
        {
            using (Bitmap bitmap = new Bitmap(pictureBoxImage.Width, pictureBoxImage.Height))
            {
                pictureBoxImage.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                return OMRUtils.ImageToBuffer(bitmap);
            }
        }

        /// <summary>
        /// The label of a block: its type and question number; for a block without a type, how to
        /// set one (on a sheet that is still one block, how to add lines).
        /// </summary>
        private string CreateImageTypeTip(int index)
        {
            RectangleSetting setting = rectangleSettings[index];
            RectangleF region = splittedRegions[index];
            ImageTypeInfo info = ImageTypeInfo.GetList().Find(t => t.Type == setting.Type);
            switch (setting.Type)
            {
                case -2:
                    if (splittedRegions.Count == 1)
                        return "双击鼠标左键添加或删除垂直切割线\r\n双击鼠标右键添加或删除水平切割线";
                    if (region.Width * 10 < region.Height)
                        return "点击这\r\n里设置\r\n图像类\r\n型，如\r\n果不设\r\n置，默\r\n认为舍\r\n弃区域";
                    if (region.Height * 7 < region.Width)
                        return "点击这里设置图像类型，如\r\n果不设置，默认为舍弃区域";
                    return "点击这里设置\r\n图像类型，如\r\n果不设置，默\r\n认为舍弃区域";
                case 1:
                case 2:
                case 6:
                    return "类型：" + info.Name + "\r\n题号：" + Utils.HandleTH(setting.TH);
                default:
                    return info != null ? info.Name : "未定义类型";
            }
        }

        /// <summary>
        /// The links under a block's label: objective and score blocks open their parameter settings.
        /// </summary>
        private List<string> CreateLinkText(int index)
        {
            List<string> links = new List<string>();
            switch (rectangleSettings[index].Type)
            {
                case 1:
                    links.Add("设置客观题识别参数");
                    break;
                case 6:
                    links.Add("设置评分识别参数");
                    break;
            }
            return links;
        }

        /// <summary>
        /// The label box of a block, centred in it: the font shrinks by 0.5 from the given size until
        /// the text plus a 2 px margin fits the block, down to size 3.
        /// </summary>
        private void CreateImageTypeRegion(int index, Font font, out float fontSize, out RectangleF rect, string text)
        {
            RectangleF region = splittedRegions[index];
            fontSize = font.Size;
            do
            {
                fontSize = fontSize - 0.5f;
                using (Font ft = new Font(font.Name, fontSize, font.Style))
                {
                    Size size = Utils.CalculateTextSize(text, ft);
                    rect = new RectangleF(0, 0, size.Width, size.Height);
                }
                rect.Inflate(2, 2);
            } while ((region.Width < rect.Width || region.Height < rect.Height) && fontSize > 3);
            rect = new RectangleF(region.X + (region.Width - rect.Width) / 2, region.Y + (region.Height - rect.Height) / 2, rect.Width, rect.Height);
        }

        /// <summary>
        /// A question group ("3;1;2") in the order of the paper's questions ("1;2;3").
        /// </summary>
        private string SortObjectiveThstring(string th)
        {
            List<string> ths = th.Split(';').ToList();
            ths.Sort((t1, t2) => paperItems.FindIndex(p => p.TH == t1).CompareTo(paperItems.FindIndex(p => p.TH == t2)));
            return string.Join(";", ths.ToArray());
        }
    }
}
