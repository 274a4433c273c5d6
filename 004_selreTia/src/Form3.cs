using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyOA.URIResource;
using velmeVik;

namespace selreTia
{
    /// <summary>
    /// 试卷切块：左侧 AssessmentLoader 列出答卷图像及其切块（QuestionItem），中间显示当前图像，单击选择切块；
    /// 切块类型和题号（AssessmentTypeForm）、重新裁切（BigSizeImageForm）、无效区域（EditImageForm）、图像旋转（Rotate90ImageForm）。
    /// </summary>
    public class Form3 : Form
    {
        private const int WM_QUIZ_SHOWCURRENTITEM = 0x7003;
        private const int WM_LOADER_CLICKED = 0x700E;
        private const int WM_LOADER_MOVE = 0x7010;
        private const int WM_LOADER_DELETE = 0x7011;

        private string syviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
        private string km = string.Empty;
        private List<QuestionTHInfo> thInfos = new List<QuestionTHInfo>();
        private List<QuestionImage> pages = new List<QuestionImage>();
        private int currentPage = -1;
        private int currentItem = -1;
        private Image currentImage = null;
        private float ratio = 1;

        #region
        private Panel panelTop;
        private Label labelExamInfo;
        private Label labelQuestions;
        private Button btnType;
        private Button btnBigSize;
        private Button btnUseless;
        private Button btnRotate;
        private FlowLayoutPanel panelLeft;
        private PictureBox pictureBoxImage;
        #endregion

        public Form3()
        {
            InitializeComponent();
        }

        private void Form3_Load(object sender, EventArgs e)
        {
            JsonData json = JsonMapper.ToObject(File.ReadAllText(Path.Combine(syviviaPath, "config.txt")));
            string examplanGuid = json["ExamplanGuid"].ToString();
            km = json["KM"].ToString();
            labelExamInfo.Text = string.Format("{0} {1}：试卷切块", json["ExamplanName"], km);
            List<string> lsth = JsonMapper.ParseFromJsonData<List<string>>(json["lsth"]);
            List<float> lsdf = JsonMapper.ParseFromJsonData<List<float>>(json["lsdf"]);
            for (int i = 0; i < lsth.Count; i++)
            {
                thInfos.Add(new QuestionTHInfo { TH = lsth[i], DF = lsdf[i], KM = km });
            }

            // 答卷图像取自 imageUrl，整张图像作为一个切块
            string folder = Path.Combine(syviviaPath, "assessment", examplanGuid);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, km + "_1.jpg");
            byte[] data = OSSOperation.Download(json["imageUrl"].ToString());
            if (data == null || data.Length == 0)
            {
                Utils.ShowMessage("图像下载失败，链接可能已过期，请从页面上重新打开程序！");
                return;
            }
            File.WriteAllBytes(path, data);
            QuestionImage page = new QuestionImage { ImageFileName = Path.GetFileName(path), ImageFilePath = path };
            ResetItems(page);
            pages.Add(page);
            ShowLoaders();
            SelectPage(0);
        }

        private static void ResetItems(QuestionImage page)
        {
            Image image = OMRUtils.BufferToImage(page.ReadImageFile());
            page.QuestionItems = new List<QuestionItem> { new QuestionItem { Region = new RectangleF(0, 0, image.Width, image.Height) } };
            image.Dispose();
        }

        private void ShowLoaders()
        {
            panelLeft.Controls.Clear();
            for (int i = 0; i < pages.Count; i++)
            {
                AssessmentLoader loader = new AssessmentLoader();
                loader.QuestionImage = pages[i];
                loader.Subject = km;
                loader.PageIndex = i;
                loader.PageCount = pages.Count;
                loader.ParentHandle = Handle;
                panelLeft.Controls.Add(loader);
                // 载入后再定宽度，控件按图像比例定高度
                loader.Width = 200;
            }
        }

        private void SelectPage(int index)
        {
            currentPage = index;
            currentItem = index >= 0 ? 0 : -1;
            foreach (AssessmentLoader loader in panelLeft.Controls)
            {
                loader.IsClicked = loader.PageIndex == index;
                loader.Refresh();
            }
            ShowPage();
        }

        /// <summary>
        /// 重新读取当前图像，并按 Question.Merge 汇总各切块所属的题目
        /// </summary>
        private void ShowPage()
        {
            if (currentImage != null) currentImage.Dispose();
            currentImage = currentPage >= 0 ? OMRUtils.BufferToImage(pages[currentPage].ReadImageFile()) : null;
            List<Question> questions = Question.Merge(pages.SelectMany(p => p.QuestionItems).ToList());
            labelQuestions.Text = string.Format("切块数：{0}，题目数：{1}", pages.Sum(p => p.QuestionItems.Count), questions.Count(q => q.Number.Length > 0));
            foreach (AssessmentLoader loader in panelLeft.Controls) loader.Refresh();
            pictureBoxImage.Refresh();
        }

        private void btnType_Click(object sender, EventArgs e)
        {
            if (currentItem < 0) return;
            AssessmentTypeForm form = new AssessmentTypeForm();
            form.ParentHandle = Handle;
            form.THInfos = thInfos;
            form.QItems = pages[currentPage].QuestionItems;
            form.Subjects = new List<string> { km };
            form.CurrentItemIndex = currentItem;
            form.ShowDialog(this);
            ShowPage();
        }

        private void btnBigSize_Click(object sender, EventArgs e)
        {
            if (currentItem < 0) return;
            List<QuestionItem> items = pages[currentPage].QuestionItems;
            QuestionItem item = items[currentItem];
            BigSizeImageForm form = new BigSizeImageForm();
            form.ImageContent = pages[currentPage].ReadImageFile();
            form.QItem = item.Scaling(1);
            form.ParentRectangle = item.Region;
            if (form.ShowDialog(this) != DialogResult.OK) return;
            // 拆分后的切块保留原切块中心落在其中的无效区域（与 Question.Split 的规则相同）
            foreach (QuestionItem piece in form.QItems)
            {
                piece.UselessRegions = item.UselessRegions.FindAll(r => piece.Region.Contains(new PointF(r.X + r.Width / 2, r.Y + r.Height / 2)));
            }
            items.RemoveAt(currentItem);
            items.InsertRange(currentItem, form.QItems);
            ShowPage();
        }

        private void btnUseless_Click(object sender, EventArgs e)
        {
            if (currentItem < 0) return;
            QuestionItem item = pages[currentPage].QuestionItems[currentItem];
            EditImageForm form = new EditImageForm();
            form.InitialImage = OMRUtils.BufferToImage(OMRUtils.cutImage(pages[currentPage].ReadImageFile(), item.Region));
            form.ParentRectangle = item.Region;
            form.TH = item.Number;
            form.UselessRegionString = JsonMapper.ConvertToJsonData(item.UselessRegions).ToJson();
            if (form.ShowDialog(this) != DialogResult.OK) return;
            item.UselessRegions = JsonMapper.ParseFromJsonData<List<RectangleF>>(form.UselessRegionString);
            ShowPage();
        }

        private void btnRotate_Click(object sender, EventArgs e)
        {
            if (currentPage < 0) return;
            Rotate90ImageForm form = new Rotate90ImageForm();
            form.RotateType = 1;
            form.ImageContent = pages[currentPage].ReadImageFile();
            if (form.ShowDialog(this) != DialogResult.OK) return;
            // 旋转后原切块坐标失效，整张图像重新作为一个切块
            File.WriteAllBytes(pages[currentPage].ImageFilePath, form.ImageContent);
            ResetItems(pages[currentPage]);
            ShowLoaders();
            SelectPage(currentPage);
        }

        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_QUIZ_SHOWCURRENTITEM:
                    currentItem = (int)m.WParam;
                    ShowPage();
                    break;
                case WM_LOADER_CLICKED:
                    SelectPage((int)m.WParam);
                    break;
                case WM_LOADER_MOVE:
                    {
                        // lParam 0 上移，1 下移
                        int i = (int)m.WParam, j = (int)m.LParam == 0 ? i - 1 : i + 1;
                        QuestionImage page = pages[i];
                        pages[i] = pages[j];
                        pages[j] = page;
                        ShowLoaders();
                        SelectPage(j);
                        break;
                    }
                case WM_LOADER_DELETE:
                    pages.RemoveAt((int)m.WParam);
                    ShowLoaders();
                    SelectPage(Math.Min(currentPage, pages.Count - 1));
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        private void pictureBoxImage_MouseClick(object sender, MouseEventArgs e)
        {
            if (currentPage < 0) return;
            int index = pages[currentPage].QuestionItems.FindIndex(q => q.Region.Contains(e.X / ratio, e.Y / ratio));
            if (index < 0) return;
            currentItem = index;
            pictureBoxImage.Refresh();
        }

        private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
        {
            if (currentImage == null) return;
            Graphics g = e.Graphics;
            ratio = Math.Min(1.0f * pictureBoxImage.Width / currentImage.Width, 1.0f * pictureBoxImage.Height / currentImage.Height);
            g.DrawImage(currentImage, 0, 0, currentImage.Width * ratio, currentImage.Height * ratio);
            List<QuestionItem> items = pages[currentPage].Scaling(ratio).QuestionItems;
            List<QuestionItemTypeInfo> types = QuestionItemTypeInfo.GetList();
            for (int i = 0; i < items.Count; i++)
            {
                QuestionItem item = items[i];
                foreach (RectangleF r in item.UselessRegions) g.FillRectangle(Brushes.LightGray, r);
                Pen pen = new Pen(i == currentItem ? Color.Blue : types[item.Type].Color, i == currentItem ? 3 : 2);
                g.DrawRectangle(pen, item.Region.X, item.Region.Y, item.Region.Width, item.Region.Height);
                pen.Dispose();
                string tip = item.Number.Length == 0 ? "未设置题号" : string.Format("题号：{0} {1}", item.Number, types[item.Type].Name);
                g.DrawString(tip, Font, Brushes.Red, item.Region.X + 4, item.Region.Y + 4);
            }
        }

        private void InitializeComponent()
        {
            panelTop = new Panel();
            labelExamInfo = new Label();
            labelQuestions = new Label();
            btnType = new Button();
            btnBigSize = new Button();
            btnUseless = new Button();
            btnRotate = new Button();
            panelLeft = new FlowLayoutPanel();
            pictureBoxImage = new PictureBox();
            panelTop.SuspendLayout();
            SuspendLayout();
            //
            // panelTop
            //
            panelTop.Controls.Add(labelExamInfo);
            panelTop.Controls.Add(labelQuestions);
            panelTop.Controls.Add(btnType);
            panelTop.Controls.Add(btnBigSize);
            panelTop.Controls.Add(btnUseless);
            panelTop.Controls.Add(btnRotate);
            panelTop.Dock = DockStyle.Top;
            panelTop.Size = new Size(1200, 44);
            labelExamInfo.AutoSize = true;
            labelExamInfo.Location = new Point(12, 15);
            labelQuestions.AutoSize = true;
            labelQuestions.Location = new Point(960, 15);
            btnType.Location = new Point(420, 8);
            btnType.Size = new Size(120, 28);
            btnType.Text = "设置切块类型";
            btnType.Click += new EventHandler(btnType_Click);
            btnBigSize.Location = new Point(550, 8);
            btnBigSize.Size = new Size(120, 28);
            btnBigSize.Text = "重新裁切切块";
            btnBigSize.Click += new EventHandler(btnBigSize_Click);
            btnUseless.Location = new Point(680, 8);
            btnUseless.Size = new Size(120, 28);
            btnUseless.Text = "设置无效区域";
            btnUseless.Click += new EventHandler(btnUseless_Click);
            btnRotate.Location = new Point(810, 8);
            btnRotate.Size = new Size(120, 28);
            btnRotate.Text = "旋转图像";
            btnRotate.Click += new EventHandler(btnRotate_Click);
            //
            // panelLeft
            //
            panelLeft.AutoScroll = true;
            panelLeft.BorderStyle = BorderStyle.FixedSingle;
            panelLeft.Dock = DockStyle.Left;
            panelLeft.FlowDirection = FlowDirection.TopDown;
            panelLeft.WrapContents = false;
            panelLeft.Size = new Size(240, 600);
            //
            // pictureBoxImage
            //
            pictureBoxImage.BackColor = Color.White;
            pictureBoxImage.Dock = DockStyle.Fill;
            pictureBoxImage.MouseClick += new MouseEventHandler(pictureBoxImage_MouseClick);
            pictureBoxImage.Paint += new PaintEventHandler(pictureBoxImage_Paint);
            pictureBoxImage.Resize += (s, e) => pictureBoxImage.Refresh();
            //
            // Form3
            //
            ClientSize = new Size(1200, 800);
            Controls.Add(pictureBoxImage);
            Controls.Add(panelLeft);
            Controls.Add(panelTop);
            Font = new Font("宋体", 9F);
            Name = "Form3";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "试卷切块";
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(Form3_Load);
            panelTop.ResumeLayout(false);
            panelTop.PerformLayout();
            ResumeLayout(false);
        }
    }
}
