using MyOA.URIResource;
using selreTia;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OSSOperation = velmeVik.OSSOperation;
using Xunit;

namespace Syvivia.Tests
{
    /// <summary>
    /// 004 selreTia's hosts as Program creates them (S14-S18): Form2 (template sheets: the TWAIN stand-in's feeder, stubs/server's
    /// scanned and stored images, region types, objective parameters) and Form3 (question pieces: types, re-cut, blank regions,
    /// rotation), with config.txt as the launcher writes it; then the rules these rest on.
    /// </summary>
    public class SelreTiaHostsTests : IClassFixture<StubServerFixture>, IDisposable
    {
        private static readonly string SyviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
        private readonly StubServerFixture s;
        private readonly string kept;
        private readonly List<string> made = new List<string>();
        private readonly string temp = Path.Combine(Path.GetTempPath(), "selretia-hosts-" + Guid.NewGuid().ToString("N"));
        private readonly string exam = "e" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private Form host;

        public SelreTiaHostsTests(StubServerFixture s)
        {
            this.s = s;
            string config = Path.Combine(SyviviaPath, "config.txt");
            kept = File.Exists(config) ? File.ReadAllText(config) : null;
            foreach (string dir in new[] { "template", "scan", "choose", "assessment" })
                if (!Directory.Exists(Path.Combine(SyviviaPath, dir))) made.Add(Path.Combine(SyviviaPath, dir));
            Directory.CreateDirectory(temp);
            Directory.CreateDirectory(Path.Combine(s.Data, "objects", "7netomr", "r1", exam));
            File.WriteAllText(Path.Combine(s.Data, "exams.json"), "[{\"ru\":\"r1\",\"examGuid\":\"" + exam + "\",\"examName\":\"期中考试\",\"gradeName\":\"八年级\",\"text\":\"八年级 期中考试\",\"kms\":[\"语文\"],\"autojob\":true}]");
            // the page of Form3: a tall sheet of three questions
            string key = "7netomr/r1/" + exam + "/paper_1.jpg";
            File.WriteAllBytes(Path.Combine(s.Data, "objects", key), Jpeg(Sheet(620, 2600, Color.Red)));
            var c = new JsonData(JsonType.Object);
            c["RU"] = "r1"; c["ExamplanGuid"] = exam; c["ExamplanName"] = "八年级 期中考试"; c["KM"] = "语文";
            c["UserCode"] = "u1"; c["UserName"] = "张老师"; c["ticket"] = StubServerFixture.Ticket;
            c["ossserver"] = s.Url; c["Host"] = s.Url;
            c["imageUrl"] = OSSOperation.GetDownloadAddress(key, s.Url, StubServerFixture.Ticket);
            c["lsth"] = JsonMapper.ToObject("[\"1\",\"2\",\"3\",\"4\"]");
            c["lstx"] = JsonMapper.ToObject("[\"S\",\"S\",\"J\",\"J\"]");
            c["lsdf"] = JsonMapper.ToObject("[2,2,10,10]");
            c["ObjectiveSettings"] = "[{\"IDX\":0,\"Left\":100,\"Top\":120,\"ChoiceCount\":4,\"ItemCount\":2,\"RepeatDirection\":1,\"CellWidth\":20,\"CellHeight\":10,\"CellHSpace\":10,\"CellVSpace\":10,\"TH\":\"1;2\",\"Type\":0,\"HWABCDBlocks\":[],\"InnerTHList\":[],\"ItemCellMatrix\":[]}]";
            Directory.CreateDirectory(SyviviaPath);
            File.WriteAllText(config, c.ToJson());
        }

        public void Dispose()
        {
            if (host != null) host.Dispose();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            string config = Path.Combine(SyviviaPath, "config.txt");
            if (kept == null) File.Delete(config); else File.WriteAllText(config, kept);
            foreach (string dir in made.Where(Directory.Exists)) Directory.Delete(dir, true);
            foreach (string dir in new[] { "template", "assessment" }.Select(d => Path.Combine(SyviviaPath, d, exam)).Where(Directory.Exists)) Directory.Delete(dir, true);
            Directory.Delete(temp, true);
        }

        /// <summary>A white sheet with a black frame and a coloured block, so the pages tell apart.</summary>
        private static Bitmap Sheet(int width, int height, Color mark)
        {
            var bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bmp))
            using (var brush = new SolidBrush(mark))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Black, 10, 10, width - 20, height - 20);
                g.FillRectangle(brush, width / 2, 40, width / 4, 60);
            }
            return bmp;
        }

        private static byte[] Jpeg(Bitmap bmp)
        {
            using (bmp)
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        private T Start<T>() where T : Form, new()
        {
            var form = new T();
            host = form;
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        private static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        private static void Pump(Func<bool> until, int seconds = 30)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !until(); Thread.Sleep(20))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
            }
        }

        /// <summary>Runs act (which opens a modal dialog) while a timer hands every open dialog to answer, as a user would.</summary>
        private static void Answering(Action<Form> answer, Action act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            DateTime end = DateTime.Now.AddSeconds(60);
            bool late = false;
            timer.Tick += (o, e) =>
            {
                if (late |= DateTime.Now > end) answer = f => f.Close();
                // answered after the tick, since Mono fires no tick while one runs (a dialog opened by an answer waits for the next)
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.BeginInvoke((Action)(() => answer(f)));
            };
            timer.Start();
            try { act(); } finally { timer.Dispose(); }
            Assert.False(late, "a dialog was left unanswered");
        }

        private static List<string> Rows(Form2 form)
        {
            return Get<FlowLayoutPanel>(form, "panelRight").Controls.OfType<RegionDiscriptor>().Select(r => r.RegionInfo).ToList();
        }

        /// <summary>S14: 扫描模板图像 scans two sheets from the stand-in's feeder; both thumbnails are clicked and saved; the host lists them.</summary>
        [Fact]
        public void S14_ScanTemplate_TwoSheetsFromTheFeeder_BecomeTheTemplates()
        {
            string feeder = Directory.CreateDirectory(Path.Combine(temp, "feeder")).FullName;
            Sheet(400, 560, Color.Red).Save(Path.Combine(feeder, "1.bmp"), ImageFormat.Bmp);
            Sheet(400, 560, Color.Blue).Save(Path.Combine(feeder, "2.bmp"), ImageFormat.Bmp);
            Environment.SetEnvironmentVariable("SYVIVIA_SCANNER_FOLDER", feeder);
            string scanned = Directory.CreateDirectory(Path.Combine(SyviviaPath, "scan", exam)).FullName;
            File.WriteAllBytes(Path.Combine(scanned, "sm_语文_20200101000000_0009.jpg"), Jpeg(Sheet(400, 560, Color.Green)));   // cleared when the window opens
            var form = Start<Form2>();
            bool scanning = false;
            Answering(f =>
            {
                if (!(f is ScanTemplateImageForm) || !f.Enabled) return;
                if (!scanning) { scanning = true; Click(f, "btnScanning"); return; }
                var loaders = Get<Panel>(f, "panelLeft").Controls.OfType<ScannedImageLoader>().ToList();
                if (loaders.Count < 2) return;
                if (Get<List<int>>(f, "selectedIndice").Count == 0)
                    foreach (var loader in loaders.OrderBy(l => l.PageIndex)) Call(loader, "pictureBoxImage_Click", null, EventArgs.Empty);
                else if (Get<List<int>>(f, "selectedIndice").Count == 2) Click(f, "btnOK");
            }, () => Click(form, "btnScan"));

            var papers = Get<List<AnswerpaperF>>(form, "answerpapers");
            Assert.Equal(2, papers.Count);
            Assert.All(papers, p => Assert.True(File.Exists(p.FilePath) && p.Width == 400 && p.Height == 560));
            Assert.EndsWith("_0001.jpg", papers[0].FilePath);   // the first sheet scanned comes first
            Assert.Equal(2, Get<FlowLayoutPanel>(form, "panelLeft").Controls.OfType<ImageLoader>().Count());
            // a single-sided sheet: six compulsory and two optional regions, all unset, and one block for the whole sheet
            var right = Get<FlowLayoutPanel>(form, "panelRight").Controls;
            Assert.Equal(6, right.OfType<CompulsoryRegion>().Count());
            Assert.Equal(2, right.OfType<OptionalRegion>().Count());
            Assert.All(right.OfType<CompulsoryRegion>(), r => Assert.Equal(0, Get<int>(r, "score")));
            Assert.Equal(new[] { "切块1：未设置类型  " }, Rows(form));
        }

        /// <summary>S15: 选择已扫描图像 downloads the user's scanned images from the server; a second choice of the stored images
        /// asks 追加或覆盖 and, answered 覆盖, replaces the first.</summary>
        [Fact]
        public void S15_ChooseScannedImages_FromTheServer_AppendOrReplace()
        {
            for (int i = 1; i <= 2; i++)
                File.WriteAllBytes(Path.Combine(s.Data, "objects", "7netomr", "r1", exam, "sn_语文_u1_0101_" + i + ".jpg"), Jpeg(Sheet(300, 420, Color.Green)));
            var form = Start<Form2>();
            Func<string, Action<Form>> choose = download => f =>
            {
                if (f is AppendORReplaceForm)
                {
                    Get<RadioButton>(f, "radioReplace").Checked = true;
                    Click(f, "btnOK");
                }
                if (!(f is ChooseScannedImagesForm)) return;
                var loaders = Get<Panel>(f, "panelLeft").Controls.OfType<ScannedImageLoader>().ToList();
                if (loaders.Count == 0) { Click(f, download); return; }
                if (Get<List<int>>(f, "selectedIndice").Count == 0)
                    foreach (var loader in loaders) Call(loader, "pictureBoxImage_Click", null, EventArgs.Empty);
                else if (f.Enabled && Application.OpenForms.OfType<AppendORReplaceForm>().Count() == 0) Click(f, "btnOK");
            };
            Answering(choose("btnDownloadScanned"), () => Click(form, "btnChoose"));
            Assert.Equal(2, Get<List<AnswerpaperF>>(form, "answerpapers").Count);

            Answering(choose("btnDownloadResponse"), () => Click(form, "btnChoose"));
            var papers = Get<List<AnswerpaperF>>(form, "answerpapers");
            Assert.Equal(2, papers.Count);
            Assert.Equal(new[] { 0, 1 }, papers.Select(p => p.Index));
            Assert.All(papers, p => Assert.Equal(Path.Combine(SyviviaPath, "template", exam), Path.GetDirectoryName(p.FilePath)));
        }

        private Form2 TwoBlockTemplate()
        {
            string file = Path.Combine(temp, "sm_语文_1.jpg");
            File.WriteAllBytes(file, Jpeg(Sheet(400, 560, Color.Red)));
            var form = Start<Form2>();
            form.AddTemplates(new List<string> { file }, 0);
            // the picture between the side panels (220, 300) and under the buttons (44) is then 400×560: the sheet at 1:1
            form.WindowState = FormWindowState.Normal;
            form.ClientSize = new Size(920, 604);
            Application.DoEvents();
            var pb = Get<PictureBox>(form, "pictureBoxImage");
            pb.Refresh();
            Assert.Equal(1f, Get<float>(form, "ratio"));
            // a right double-click across the sheet at y 200 splits it into two blocks
            Call(form, "pictureBoxImage_MouseDoubleClick", pb, new MouseEventArgs(MouseButtons.Right, 2, 100, 200, 0));
            return form;
        }

        /// <summary>S17: 设置切块类型 over StoneAnswerpaperF's blocks; the block rows follow its 0x7003, and a row's × (0x7017) clears it.</summary>
        [Fact]
        public void S17_RegionTypes_RowsFollowTheDialog_AndTheirDelete()
        {
            var form = TwoBlockTemplate();
            Assert.Equal(new[] { "切块1：未设置类型  ", "切块2：未设置类型  " }, Rows(form));

            Click(form, "btnImageType");
            var dialog = Application.OpenForms.OfType<StoneImageTypeForm>().Single();
            Application.DoEvents();
            var types = Get<DataGridView>(dialog, "dgvType");
            var ths = Get<DataGridView>(dialog, "dgvTH");
            types.ClearSelection();
            types.Rows[2].Selected = true;   // 客观题(机器识别)
            ths.ClearSelection();
            ths.Rows[0].Selected = ths.Rows[1].Selected = true;
            Click(dialog, "btnOK");
            Assert.Equal("切块1：客观题(机器识别) 1;2 参数已设置", Rows(form)[0]);
            // the objective block takes config.txt's objective settings of its questions
            var template = Get<List<StoneAnswerpaperF>>(form, "templates")[0];
            Assert.Equal(100, template.RectangleSettings[0].ObjectiveItemSettings.Single().Left);

            Click(dialog, "btnClose");
            Assert.Null(Get<StoneImageTypeForm>(form, "imageTypeForm"));
            var row = Get<FlowLayoutPanel>(form, "panelRight").Controls.OfType<RegionDiscriptor>().First();
            Call(row, "btnDeleteRegion_Click", null, EventArgs.Empty);
            Assert.Equal("切块1：未设置类型  ", Rows(form)[0]);
            Assert.Equal(new RectangleF(0, 0, 399, 200), template.RectangleSettings[0].CutRegion);
        }

        /// <summary>S18: ObjectiveParametersAdjustForm nudges the objective block's settings while a button is held, and the host redraws.</summary>
        [Fact]
        public void S18_ObjectiveParameters_HeldButtonNudgesAndRedraws()
        {
            var form = TwoBlockTemplate();
            var setting = Get<List<StoneAnswerpaperF>>(form, "templates")[0].RectangleSettings[0];
            setting.Type = 1;
            setting.TH = "1;2";
            syvivia.WinAPI.SendMessage(form.Handle, 0x7003, (IntPtr)(-1), (IntPtr)1);
            int paints = 0;
            Get<PictureBox>(form, "pictureBoxImage").Paint += (o, e) => paints++;

            Click(form, "btnObjective");
            var adjust = Application.OpenForms.OfType<ObjectiveParametersAdjustForm>().Single();
            var plus = adjust.Controls.Find("btm_X_Inc", true).Single();
            Call(adjust, "btn_MouseDown", plus, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Pump(() => setting.ObjectiveItemSettings[0].Left >= 103);
            Call(adjust, "btn_MouseUp", plus, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Application.DoEvents();
            float left = setting.ObjectiveItemSettings[0].Left;
            Application.DoEvents();
            Thread.Sleep(200);
            Application.DoEvents();
            // one step a tick, one screen pixel (the sheet is shown 1:1); nothing moves once the button is up; the cells are laid out anew
            Assert.Equal(left, setting.ObjectiveItemSettings[0].Left);
            Assert.Equal(120, setting.ObjectiveItemSettings[0].Top);
            Assert.Empty(setting.ObjectiveItemSettings[0].ItemCellMatrix);
            Assert.True(paints > 0);
        }

        private Form3 Pieces()
        {
            var form = Start<Form3>();
            Pump(() => Get<List<QuestionImage>>(form, "pages").Count == 1);
            return form;
        }

        private static List<QuestionItem> Items(Form3 form) => Get<List<QuestionImage>>(form, "pages")[0].QuestionItems;

        /// <summary>S16 (re-cut): BigSizeImageForm cuts the whole-page piece by two horizontal lines into three pieces in page coordinates.</summary>
        [Fact]
        public void S16_ReCutTallPiece_GivesThreePiecesInPageCoordinates()
        {
            var form = Pieces();
            Assert.Equal(new RectangleF(0, 0, 620, 2600), Items(form).Single().Region);
            Answering(f =>
            {
                if (!(f is BigSizeImageForm)) return;
                // lines at page y 800 and 1700, shown at the dialog's 50 %
                Get<List<float>>(f, "hSplitLines").AddRange(new[] { 400f, 850f });
                Click(f, "btnSave");
            }, () => Click(form, "btnBigSize"));
            Assert.Equal(new[] { new RectangleF(0, 0, 620, 800), new RectangleF(0, 800, 620, 900), new RectangleF(0, 1700, 620, 900) }, Items(form).Select(q => q.Region));
            Assert.Equal("切块数：3，题目数：0", Get<Label>(form, "labelQuestions").Text);
        }

        /// <summary>S16 (types): AssessmentTypeForm steps through the pieces; each 0x7003 moves the host's current piece; the numbers
        /// set make the host's questions (Question.Merge).</summary>
        [Fact]
        public void S16_PieceTypes_SetNumbersAndTypes_HostFollowsAndCountsQuestions()
        {
            var form = Pieces();
            Items(form).Add(new QuestionItem { Region = new RectangleF(0, 1300, 620, 1300) });
            Items(form)[0] = new QuestionItem { Region = new RectangleF(0, 0, 620, 1300) };
            int step = -1;
            string message = null;
            Answering(f =>
            {
                if (f.GetType().Name == "MessageBoxForm") { message = Get<string>(f, "msgbox_text"); f.Close(); return; }
                if (!(f is AssessmentTypeForm)) return;
                var grid = Get<DataGridView>(f, "dgvTHDADF");
                grid.ClearSelection();
                if (step == -1) { step++; Click(f, "btnNext"); }   // no number chosen: a message, and the piece stays
                else if (step == 0 && message != null) { grid.Rows[2].Selected = true; step++; Click(f, "btnNext"); }
                else if (step == 1 && Get<int>(form, "currentItem") == 1)
                {
                    grid.Rows[2].Selected = true;
                    Get<RadioButton>(f, "rbAnswer").Checked = true;
                    step++;
                    Click(f, "btnNext");
                }
            }, () => Click(form, "btnType"));
            Assert.StartsWith("请选择题号", message);
            Assert.Equal(new[] { "3", "3" }, Items(form).Select(q => q.Number));
            Assert.Equal(new[] { 0, 1 }, Items(form).Select(q => q.Type));
            Assert.Equal(1, Get<int>(form, "currentItem"));
            Assert.Equal("切块数：2，题目数：1", Get<Label>(form, "labelQuestions").Text);
        }

        /// <summary>S16 (blank): a drag in EditImageForm blanks a region of the piece; it comes back in page coordinates.</summary>
        [Fact]
        public void S16_BlankRegion_DragGivesAUselessRegionInPageCoordinates()
        {
            var form = Pieces();
            Items(form)[0] = new QuestionItem { Region = new RectangleF(0, 1300, 620, 1300), Number = "3" };
            Answering(f =>
            {
                if (!(f is EditImageForm)) return;
                var pb = Get<PictureBox>(f, "pictureBoxImage");
                Rectangle shown = pb.ImageRectangle();
                float r = shown.Width / 620f;
                // drag over image pixels (100,200)-(300,400) of the piece
                Func<int, int, MouseEventArgs> at = (x, y) => new MouseEventArgs(MouseButtons.Left, 1, (int)(shown.X + x * r + 0.5), (int)(shown.Y + y * r + 0.5), 0);
                Call(f, "pictureBoxImage_MouseDown", pb, at(100, 200));
                Call(f, "pictureBoxImage_MouseMove", pb, at(300, 400));
                Call(f, "pictureBoxImage_MouseUp", pb, at(300, 400));
                Click(f, "btnSave");
            }, () => Click(form, "btnUseless"));
            RectangleF blank = Items(form)[0].UselessRegions.Single();
            Assert.InRange(blank.X, 97, 103);
            Assert.InRange(blank.Y, 1497, 1503);
            Assert.InRange(blank.Width, 196, 204);
            Assert.InRange(blank.Height, 196, 204);
        }

        /// <summary>S16 (rotate): Rotate90ImageForm turns the page clockwise; the host writes it and starts again from one whole-page piece.</summary>
        [Fact]
        public void S16_RotatePage_TurnsTheFileAndResetsThePieces()
        {
            var form = Pieces();
            Items(form).Add(new QuestionItem { Region = new RectangleF(0, 1300, 620, 1300) });
            Answering(f =>
            {
                if (!(f is Rotate90ImageForm)) return;
                Click(f, "btnOperation");
                Click(f, "btnSave");
            }, () => Click(form, "btnRotate"));
            var page = Get<List<QuestionImage>>(form, "pages")[0];
            using (var turned = (Bitmap)OMRUtils.BufferToImage(page.ReadImageFile()))
            {
                Assert.Equal(new Size(2600, 620), turned.Size);
                // the red block near the top of the page (x 310-465, y 40-100) is now at the right edge
                Color c = turned.GetPixel(2600 - 70, 387);
                Assert.True(c.R > 200 && c.G < 80, c.ToString());
            }
            Assert.Equal(new RectangleF(0, 0, 2600, 620), Items(form).Single().Region);
        }

        /// <summary>Template verification: StoneAnswerpaperF's region checks and which regions a single- or double-sided sheet needs.</summary>
        [Fact]
        public void TemplateVerification_RegionChecks_AndRequiredRegionsBySide()
        {
            var paper = new StoneAnswerpaperF { Side = 2, Width = 2000, Height = 1400 };
            Assert.Equal(11, paper.GetCompulsoryRegionIndice().Count);
            Assert.Equal(new[] { 2, 8, 13 }, paper.GetOptionalRegionIndice());
            paper.Side = 1;
            Assert.Equal(new[] { 0, 1, 3, 4, 5, 6 }, paper.GetCompulsoryRegionIndice());
            paper.Side = 2;

            Func<int> studentCode = () => paper.GetRegionVerification("考号识别区域", 0, 1).RegionScore;
            Assert.Equal(0, studentCode());
            paper.StudentCodeRegion = new RectangleF(100, 100, 20, 200);
            Assert.Equal(50, studentCode());                            // too narrow
            paper.StudentCodeRegion = new RectangleF(900, 100, 300, 200);
            Assert.Equal(50, studentCode());                            // across the middle of a two-sided image
            paper.StudentCodeRegion = new RectangleF(1100, 100, 300, 200);
            Assert.Contains("背面特征区域必须设置", paper.GetRegionVerification("考号识别区域", 0, 1).RegionState);
            paper.StudentCodeRegion = new RectangleF(100, 100, 300, 200);
            Assert.Equal(80, studentCode());                            // mode not set
        }

        /// <summary>Piece split and merge: pieces of one question merge with their blank regions pooled in page coordinates; splitting
        /// gives each piece back the blank regions centred in it, and drops a region centred in none.</summary>
        [Fact]
        public void PieceMergeAndSplit_PoolsAndRedistributesBlankRegions()
        {
            var items = new List<QuestionItem>
            {
                new QuestionItem { Number = "3", Type = 0, Region = new RectangleF(0, 0, 600, 800), UselessRegions = { new RectangleF(10, 20, 100, 40) } },
                new QuestionItem { Number = "3", Type = 1, Region = new RectangleF(0, 800, 600, 800), UselessRegions = { new RectangleF(50, 900, 80, 30), new RectangleF(590, 1590, 40, 40) } },
                new QuestionItem { Number = "4", Type = 0, Region = new RectangleF(0, 1600, 600, 700) },
            };
            List<Question> questions = Question.Merge(items);
            Assert.Equal(new[] { "3", "4" }, questions.Select(q => q.Number));
            Assert.Equal(new[] { "0-0-600-800" }, questions[0].ContentImgs);
            Assert.Equal(new[] { "0-800-600-800" }, questions[0].AnswerImgs);
            Assert.Equal(new[] { "10-20-100-40", "50-900-80-30", "590-1590-40-40" }, questions[0].UselessRegions);

            List<QuestionItem> back = Question.Split(questions);
            Assert.Equal(new[] { new RectangleF(10, 20, 100, 40) }, back[0].UselessRegions);
            // (590,1590,40,40) is centred at (610,1610), outside both pieces: dropped
            Assert.Equal(new[] { new RectangleF(50, 900, 80, 30) }, back[1].UselessRegions);
            Assert.Empty(back[2].UselessRegions);
        }

        /// <summary>Rotation: the left half of a two-page spread turned on its own keeps the right half; both halves turned make a new spread.</summary>
        [Fact]
        public void Rotation_HalvesOfASpread()
        {
            byte[] spread;
            using (var bmp = Sheet(800, 400, Color.White))
            {
                using (var g = Graphics.FromImage(bmp)) { g.FillRectangle(Brushes.Red, 0, 0, 400, 100); g.FillRectangle(Brushes.Blue, 400, 300, 400, 100); }
                spread = Jpeg(new Bitmap(bmp));
            }
            Func<int, string, byte[]> turn = (type, tag) =>
            {
                var f = new Rotate90ImageForm { RotateType = type, ImageContent = spread };
                f.Show();
                var panel = Get<Panel>(f, type == 2 ? "panelLeft90" : "panelRight90");
                foreach (RadioButton rb in panel.Controls.OfType<RadioButton>()) rb.Checked = rb.Tag.ToString() == tag;
                Click(f, "btnOperation");
                Click(f, "btnSave");
                byte[] content = f.ImageContent;
                f.Dispose();
                return content;
            };
            using (var both = (Bitmap)OMRUtils.BufferToImage(turn(2, "90,90")))
            {
                // each 400×400 half turned clockwise and put side by side: red top band now on the left page's right edge
                Assert.Equal(new Size(800, 400), both.Size);
                Assert.True(both.GetPixel(350, 200).R > 200 && both.GetPixel(350, 200).G < 80);
                Assert.True(both.GetPixel(450, 200).B > 200 && both.GetPixel(450, 200).R < 80);
            }
        }

        /// <summary>Blank-region coordinates: EditImageForm keeps the saved page-coordinate regions of a piece through an edit
        /// without a drag, and Question gives them relative to their piece ("0-0-0-0" for a piece without any).</summary>
        [Fact]
        public void BlankRegionCoordinates_PageToPieceAndBack()
        {
            var f = new EditImageForm
            {
                InitialImage = Sheet(300, 200, Color.White),
                ParentRectangle = new RectangleF(100, 1000, 300, 200),
                TH = "3",
                UselessRegionString = "[{\"X\":150,\"Y\":1050,\"Width\":40,\"Height\":20}]",
            };
            f.Show();
            Assert.Equal(new RectangleF(50, 50, 40, 20), Get<List<RectangleF>>(f, "uselessRegions").Single());
            Click(f, "btnSave");
            Assert.Equal(new RectangleF(150, 1050, 40, 20), JsonMapper.ParseFromJsonData<List<RectangleF>>(f.UselessRegionString).Single());
            f.Dispose();

            var q = new Question { ContentImgs = { "100-1000-300-200", "0-0-50-50" }, UselessRegions = { "150-1050-40-20" } };
            Assert.Equal(new[] { "50-50-40-20", "0-0-0-0" }, q.GetContentUselessRegions());
        }
    }
}
