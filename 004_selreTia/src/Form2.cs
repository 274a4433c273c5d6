using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    /// <summary>
    /// 制作答卷模板：模板图像来自扫描（ScanTemplateImageForm）或已扫描/已入库/本地图像（ChooseScannedImagesForm），
    /// 左侧 ImageLoader 列出模板图像，右侧列出当前图像的特征区域状态（CompulsoryRegion/OptionalRegion）和切块（RegionDiscriptor）。
    /// </summary>
    public class Form2 : Form
    {
        private const int WM_RESHOWIMAGETYPE = 0x7003;
        private const int WM_LOADER_CLICKED = 0x700E;
        private const int WM_LOADER_DELETE = 0x7011;
        private const int WM_REGION_DELETE = 0x7017;

        private string syviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
        private string host = string.Empty;
        private string ticket = string.Empty;
        private string ru = string.Empty;
        private string examplanGuid = string.Empty;
        private string km = string.Empty;
        private string userCode = string.Empty;
        private string templateFolder = string.Empty;
        private int side = 1;

        private List<string> lsth = new List<string>();
        private List<string> lstx = new List<string>();
        private List<float> lsdf = new List<float>();
        private List<ObjectiveItemSettingF> objectiveSettings = new List<ObjectiveItemSettingF>();

        private List<AnswerpaperF> answerpapers = new List<AnswerpaperF>();
        private List<StoneAnswerpaperF> templates = new List<StoneAnswerpaperF>();
        private int currentIndex = -1;
        private Image currentImage = null;
        private float ratio = 1;
        private StoneImageTypeForm imageTypeForm = null;

        #region
        private Panel panelTop;
        private Label labelExamInfo;
        private Button btnScan;
        private Button btnChoose;
        private Button btnImageType;
        private Button btnObjective;
        private FlowLayoutPanel panelLeft;
        private FlowLayoutPanel panelRight;
        private PictureBox pictureBoxImage;
        #endregion

        public Form2()
        {
            InitializeComponent();
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            // config.txt must exist under Personal\Syvivia and must contain every key read below.
            JsonData json = JsonMapper.ToObject(File.ReadAllText(Path.Combine(syviviaPath, "config.txt")));
            ru = json["RU"].ToString();
            examplanGuid = json["ExamplanGuid"].ToString();
            km = json["KM"].ToString();
            userCode = json["UserCode"].ToString();
            ticket = json["ticket"].ToString();
            host = json["Host"].ToString().Trim('/');
            if (!host.StartsWith("http")) host = string.Concat("https://", host);
            lsth = JsonMapper.ParseFromJsonData<List<string>>(json["lsth"]);
            lstx = JsonMapper.ParseFromJsonData<List<string>>(json["lstx"]);
            lsdf = JsonMapper.ParseFromJsonData<List<float>>(json["lsdf"]);
            // ObjectiveSettings is optional in config.txt; without it, the list stays empty and
            // objective cuts are never filled.
            if (json.inst_object.ContainsKey("ObjectiveSettings"))
                objectiveSettings = JsonMapper.ParseFromJsonData<List<ObjectiveItemSettingF>>(json["ObjectiveSettings"].ToString());
            labelExamInfo.Text = string.Format("{0} {1}：制作答卷模板", json["ExamplanName"], km);

            // 扫描和选择窗口关闭时会删除各自文件夹中未选的 sm_ 图像，选中的图像复制到模板文件夹
            templateFolder = Path.Combine(syviviaPath, "template", examplanGuid);
            Directory.CreateDirectory(templateFolder);
            Directory.CreateDirectory(Path.Combine(syviviaPath, "choose"));
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            ScanTemplateImageForm form = new ScanTemplateImageForm();
            form.KM = km;
            form.ImageFolder = Path.Combine(syviviaPath, "scan");
            form.ExamImageFolder = Path.Combine(syviviaPath, "scan", examplanGuid);
            form.ExamGuid = examplanGuid;
            form.Ticket = ticket;
            form.Host = host;
            form.Side = side;
            form.CurrentCount = answerpapers.Count;
            if (form.ShowDialog() == DialogResult.OK)
                AddTemplates(form.SelectedFiles, form.SelectedOption);
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            ChooseScannedImagesForm form = new ChooseScannedImagesForm();
            form.Host = host;
            form.RU = ru;
            form.ExamGuid = examplanGuid;
            form.KM = km;
            form.UserCode = userCode;
            form.Side = side;
            form.ImageFolder = Path.Combine(syviviaPath, "choose");
            form.Ticket = ticket;
            form.CurrentCount = answerpapers.Count;
            if (form.ShowDialog() == DialogResult.OK)
                AddTemplates(form.SelectedFiles, form.SelectedOption);
        }

        /// <summary>
        /// option 0 追加，1 覆盖原有模板
        /// </summary>
        public void AddTemplates(List<string> files, int option)
        {
            // answerpapers and templates are parallel lists, so both are always cleared together.
            if (option == 1)
            {
                answerpapers.Clear();
                templates.Clear();
            }
            foreach (string file in files)
            {
                // A file with the same name overwrites the earlier copy, but a new entry is still
                // appended.
                string path = Path.Combine(templateFolder, Path.GetFileName(file));
                File.Copy(file, path, true);
                // Index continues after any existing pages when appending.
                AnswerpaperF answerpaper = new AnswerpaperF { Km = km, Index = answerpapers.Count, Side = side, FileName = Path.GetFileName(path), FilePath = path };
                // The image is opened only for its size and disposed at once.
                Image image = answerpaper.ReadImageFile();
                answerpaper.Width = image.Width;
                answerpaper.Height = image.Height;
                image.Dispose();
                StoneAnswerpaperF template = new StoneAnswerpaperF { Index = answerpaper.Index, Side = side, Width = answerpaper.Width, Height = answerpaper.Height, FileName = answerpaper.FileName, FilePath = path };
                template.CreateInitialLines();
                template.LinesToRectangleSettings();
                answerpapers.Add(answerpaper);
                templates.Add(template);
            }
            ShowLoaders();
            // After any add, the first page is selected, or nothing when the list is empty.
            SelectPage(answerpapers.Count > 0 ? 0 : -1);
        }

        private void ShowLoaders()
        {
            panelLeft.Controls.Clear();
            for (int i = 0; i < answerpapers.Count; i++)
            {
                // Indices are renumbered after every rebuild, so PageIndex and the WParam of
                // loader messages match list positions.
                answerpapers[i].Index = templates[i].Index = i;
                ImageLoader loader = new ImageLoader();
                loader.Attachment = answerpapers[i];
                loader.PageIndex = i;
                loader.PageCount = answerpapers.Count;
                loader.ParentHandle = Handle;
                panelLeft.Controls.Add(loader);
                // 载入后再定宽度，控件按图像比例定高度
                loader.Width = 200;
            }
        }

        private void SelectPage(int index)
        {
            currentIndex = index;
            foreach (ImageLoader loader in panelLeft.Controls)
            {
                loader.IsClicked = loader.PageIndex == index;
                loader.Refresh();
            }
            // The previous image is released before loading the next one. With index -1, painting
            // draws nothing.
            if (currentImage != null) currentImage.Dispose();
            currentImage = index >= 0 ? answerpapers[index].ReadImageFile() : null;
            ShowRegions();
            pictureBoxImage.Refresh();
        }

        /// <summary>
        /// 右侧：当前图像各特征区域的验证状态，及每个切块的类型、题号和验证状态
        /// </summary>
        private void ShowRegions()
        {
            panelRight.Controls.Clear();
            if (currentIndex < 0) return;
            StoneAnswerpaperF template = templates[currentIndex];
            foreach (int idx in template.GetCompulsoryRegionIndice())
            {
                RegionVerification v = template.GetRegionVerification(RegionName(idx), idx, 1);
                CompulsoryRegion row = new CompulsoryRegion { RegionName = v.RegionName, RegionState = v.RegionState, RegionScore = v.RegionScore, Width = 280 };
                row.ShowToolTip();
                panelRight.Controls.Add(row);
            }
            foreach (int idx in template.GetOptionalRegionIndice())
            {
                RegionVerification v = template.GetRegionVerification(RegionName(idx), idx, 1);
                OptionalRegion row = new OptionalRegion { RegionName = v.RegionName, RegionState = v.RegionState, RegionScore = v.RegionScore, Width = 280 };
                row.ShowToolTip();
                panelRight.Controls.Add(row);
            }
            List<StoneImageTypeInfo> types = StoneImageTypeInfo.GetList();
            for (int i = 0; i < template.RectangleSettings.Count; i++)
            {
                StoneRectangleSettingF setting = template.RectangleSettings[i];
                StoneImageTypeInfo type = types.Find(t => t.Type == setting.Type);
                RegionVerification v = template.GetCutRegionVerification(template.RectangleSettings, i);
                RegionDiscriptor row = new RegionDiscriptor { ParentHandle = Handle, ImageIndex = currentIndex, RegionIndex = i, Width = 280 };
                // A cut whose Type has no entry in the type list shows "未设置类型".
                row.RegionInfo = string.Format("切块{0}：{1} {2} {3}", i + 1, type == null ? "未设置类型" : type.Name, setting.TH, v.RegionState);
                panelRight.Controls.Add(row);
            }
        }

        private static string RegionName(int idx)
        {
            // Each enumStoneRegion member must carry an EnumDescription as its first attribute.
            return ((EnumDescription)typeof(enumStoneRegion).GetField(((enumStoneRegion)idx).ToString()).GetCustomAttributes(false)[0]).Description;
        }

        /// <summary>
        /// 客观题切块没有参数时，取 config.txt 中题号相同的客观题参数（ObjectiveSettings）
        /// </summary>
        private void SetObjectiveSettings()
        {
            foreach (StoneRectangleSettingF setting in templates.SelectMany(t => t.RectangleSettings))
            {
                // Only objective cuts (Type 1) that have no parameters yet are filled. Cuts that
                // already have parameters are left unchanged.
                if (setting.Type != 1 || setting.ObjectiveItemSettings.Count > 0) continue;
                string[] ths = setting.TH.Split(';');
                // An entry matches if any question number is shared. For example, cut TH "1;2;3"
                // matches config TH "3;4". Every matching entry is taken.
                setting.ObjectiveItemSettings = objectiveSettings.FindAll(o => o.TH.Split(';').Intersect(ths).Any());
            }
        }

        private void btnImageType_Click(object sender, EventArgs e)
        {
            ShowImageTypeForm(0);
        }

        /// <summary>
        /// 单击切块中的提示文字，设置该切块的类型和题号
        /// </summary>
        private void pictureBoxImage_MouseClick(object sender, MouseEventArgs e)
        {
            if (currentIndex < 0) return;
            // Uses the scaled template, so the tip regions are in screen coordinates like
            // e.Location.
            int index = templates[currentIndex].Scaling(ratio).GetImageTypeDrawings().FindIndex(d => d.Region.Contains(e.Location));
            if (index >= 0) ShowImageTypeForm(index);
        }

        private void ShowImageTypeForm(int index)
        {
            if (currentIndex < 0) return;
            // Only one type form exists at a time; a second request just brings it to the front.
            if (imageTypeForm != null)
            {
                imageTypeForm.Activate();
                return;
            }
            imageTypeForm = new StoneImageTypeForm();
            imageTypeForm.ParentHandle = Handle;
            imageTypeForm.THS = lsth;
            imageTypeForm.TXS = lstx;
            imageTypeForm.DFS = lsdf;
            imageTypeForm.RectangleSettings = templates[currentIndex].RectangleSettings;
            imageTypeForm.SelectIndex = index;
            imageTypeForm.Show(this);
        }

        private void btnObjective_Click(object sender, EventArgs e)
        {
            if (currentIndex < 0) return;
            List<ObjectiveItemSettingF> settings = templates[currentIndex].RectangleSettings.FindAll(s => s.Type == 1).SelectMany(s => s.ObjectiveItemSettings).ToList();
            if (settings.Count == 0)
            {
                Utils.ShowMessage("当前模板图像中没有设置了参数的客观题切块！");
                return;
            }
            ObjectiveParametersAdjustForm form = new ObjectiveParametersAdjustForm();
            form.ObjectiveItemSettings = settings;
            // Converts parameters back to image scale. For example, ratio 0.25 gives 4.
            form.CurrentScalar = 1 / ratio;
            form.ParameterChangedHandle += () => pictureBoxImage.Refresh();
            form.Show(this);
        }

        /// <summary>
        /// Handles the custom messages that child controls send to ParentHandle. WParam is the
        /// image index, and for region delete LParam is the cut index.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_LOADER_CLICKED:
                    SelectPage((int)m.WParam);
                    break;
                case WM_LOADER_DELETE:
                    answerpapers.RemoveAt((int)m.WParam);
                    templates.RemoveAt((int)m.WParam);
                    ShowLoaders();
                    // Keeps the selection in range after a delete, and drops it to -1 when the
                    // last page is removed.
                    SelectPage(Math.Min(currentIndex, answerpapers.Count - 1));
                    break;
                case WM_REGION_DELETE:
                    {
                        // 清除切块的类型、题号及相关参数，保留切块位置
                        StoneRectangleSettingF setting = templates[(int)m.WParam].RectangleSettings[(int)m.LParam];
                        // Replaces the cut with a new setting that keeps only CutRegion.
                        templates[(int)m.WParam].RectangleSettings[(int)m.LParam] = new StoneRectangleSettingF { CutRegion = setting.CutRegion };
                        ShowRegions();
                        pictureBoxImage.Refresh();
                        break;
                    }
                case WM_RESHOWIMAGETYPE:
                    // A negative WParam clears the reference, so the next request opens a new type
                    // form. Otherwise the existing form is left alone and only the display
                    // refreshes.
                    if ((int)m.WParam < 0) imageTypeForm = null;
                    // Newly typed objective cuts pick up parameters from config before the redraw.
                    SetObjectiveSettings();
                    ShowRegions();
                    pictureBoxImage.Refresh();
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// 按切块提示：双击鼠标左键添加或删除垂直切割线，右键添加或删除水平切割线（水平线在所在列内），再由切割线生成切块
        /// </summary>
        private void pictureBoxImage_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (currentIndex < 0) return;
            StoneAnswerpaperF template = templates[currentIndex];
            // Converts screen coordinates to image coordinates. At ratio 0.171, a click at (100,
            // 50) becomes about (585, 292).
            float x = e.X / ratio, y = e.Y / ratio;
            // Clicks on the last column or row, or past the image when the box is wider than the
            // scaled image, are ignored.
            if (x >= template.Width - 1 || y >= template.Height - 1) return;
            if (e.Button == MouseButtons.Left)
            {
                // The 5-pixel screen tolerance is converted to image pixels (5 / 0.171 ≈ 29).
                // Lines at 0 and Width-1 are excluded, so a double-click never removes the
                // borders.
                LineF line = template.VerticalLines.Find(l => l.X1 > 0 && l.X1 < template.Width - 1 && Math.Abs(l.X1 - x) < 5 / ratio);
                if (line != null) template.VerticalLines.Remove(line);
                else template.VerticalLines.Add(new LineF(x, 0, x, template.Height - 1));
                // Vertical lines stay ordered by X after each add or remove.
                template.VerticalLines.Sort((a, b) => a.X1.CompareTo(b.X1));
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Only a line within the tolerance in y whose span covers x is removed, so lines
                // in other columns stay.
                LineF line = template.HorizontalLines.Find(l => l.Y1 > 0 && l.Y1 < template.Height - 1 && Math.Abs(l.Y1 - y) < 5 / ratio && l.X1 <= x && x <= l.X2);
                if (line != null) template.HorizontalLines.Remove(line);
                else template.HorizontalLines.Add(new LineF(template.VerticalLines.Where(l => l.X1 <= x).Max(l => l.X1), y, template.VerticalLines.Where(l => l.X1 > x).Min(l => l.X1), y));
                // Horizontal lines stay ordered by Y after each add or remove.
                template.HorizontalLines.Sort((a, b) => a.Y1.CompareTo(b.Y1));
            }
            template.LinesToRectangleSettings();
            ShowRegions();
            pictureBoxImage.Refresh();
        }

        private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            if (currentImage == null) return;
            Graphics g = e.Graphics;
            // Recomputed on every paint so the image fits the box at its aspect ratio. The mouse
            // handlers and btnObjective use this value; before the first paint it is 1. Example:
            // box 800x600, image 2480x3508 gives min(0.323, 0.171) = 0.171.
            ratio = Math.Min(1.0f * pictureBoxImage.Width / currentImage.Width, 1.0f * pictureBoxImage.Height / currentImage.Height);
            g.DrawImage(currentImage, 0, 0, currentImage.Width * ratio, currentImage.Height * ratio);
            // The template is scaled by the same ratio as the image, so the outlines sit on the
            // drawn image.
            StoneAnswerpaperF template = templates[currentIndex].Scaling(ratio);
            Pen pen = new Pen(Color.Red, 2);
            foreach (StoneRectangleSettingF setting in template.RectangleSettings)
            {
                g.DrawRectangle(pen, setting.X, setting.Y, setting.Width, setting.Height);
                setting.DrawObjectiveRegion(g);
            }
            pen.Dispose();
            // The semi-transparent white behind each tip keeps the red text readable over the
            // scan.
            SolidBrush fill = new SolidBrush(Color.FromArgb(180, 255, 255, 255));
            foreach (StoneImageTypeDrawing drawing in template.GetImageTypeDrawings())
            {
                Font font = new Font(drawing.FontName, drawing.FontSize, drawing.IsBold ? FontStyle.Bold : FontStyle.Regular);
                g.FillRectangle(fill, drawing.Region);
                g.DrawString(drawing.Tip, font, Brushes.Red, drawing.Region);
                font.Dispose();
            }
            fill.Dispose();
        }

        private void InitializeComponent()
        {
            panelTop = new Panel();
            labelExamInfo = new Label();
            btnScan = new Button();
            btnChoose = new Button();
            btnImageType = new Button();
            btnObjective = new Button();
            panelLeft = new FlowLayoutPanel();
            panelRight = new FlowLayoutPanel();
            pictureBoxImage = new PictureBox();
            panelTop.SuspendLayout();
            SuspendLayout();
            //
            // panelTop
            //
            panelTop.Controls.Add(labelExamInfo);
            panelTop.Controls.Add(btnScan);
            panelTop.Controls.Add(btnChoose);
            panelTop.Controls.Add(btnImageType);
            panelTop.Controls.Add(btnObjective);
            panelTop.Dock = DockStyle.Top;
            panelTop.Size = new Size(1200, 44);
            labelExamInfo.AutoSize = true;
            labelExamInfo.Location = new Point(12, 15);
            btnScan.Location = new Point(420, 8);
            btnScan.Size = new Size(120, 28);
            btnScan.Text = "扫描模板图像";
            btnScan.Click += new EventHandler(btnScan_Click);
            btnChoose.Location = new Point(550, 8);
            btnChoose.Size = new Size(120, 28);
            btnChoose.Text = "选择已扫描图像";
            btnChoose.Click += new EventHandler(btnChoose_Click);
            btnImageType.Location = new Point(680, 8);
            btnImageType.Size = new Size(120, 28);
            btnImageType.Text = "设置切块类型";
            btnImageType.Click += new EventHandler(btnImageType_Click);
            btnObjective.Location = new Point(810, 8);
            btnObjective.Size = new Size(120, 28);
            btnObjective.Text = "调整客观题参数";
            btnObjective.Click += new EventHandler(btnObjective_Click);
            //
            // panelLeft
            //
            panelLeft.AutoScroll = true;
            panelLeft.BorderStyle = BorderStyle.FixedSingle;
            panelLeft.Dock = DockStyle.Left;
            panelLeft.FlowDirection = FlowDirection.TopDown;
            panelLeft.WrapContents = false;
            panelLeft.Size = new Size(220, 600);
            //
            // panelRight
            //
            panelRight.AutoScroll = true;
            panelRight.BorderStyle = BorderStyle.FixedSingle;
            panelRight.Dock = DockStyle.Right;
            panelRight.FlowDirection = FlowDirection.TopDown;
            panelRight.Size = new Size(300, 600);
            panelRight.WrapContents = false;
            //
            // pictureBoxImage
            //
            pictureBoxImage.BackColor = Color.White;
            pictureBoxImage.Dock = DockStyle.Fill;
            pictureBoxImage.MouseClick += new MouseEventHandler(pictureBoxImage_MouseClick);
            pictureBoxImage.MouseDoubleClick += new MouseEventHandler(pictureBoxImage_MouseDoubleClick);
            pictureBoxImage.Paint += new PaintEventHandler(pictureBoxImage_Paint);
            pictureBoxImage.Resize += (s, e) => pictureBoxImage.Refresh();
            //
            // Form2
            //
            ClientSize = new Size(1200, 800);
            Controls.Add(pictureBoxImage);
            Controls.Add(panelRight);
            Controls.Add(panelLeft);
            Controls.Add(panelTop);
            Font = new Font("宋体", 9F);
            Name = "Form2";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "制作答卷模板";
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(Form2_Load);
            panelTop.ResumeLayout(false);
            panelTop.PerformLayout();
            ResumeLayout(false);
        }
    }
}
