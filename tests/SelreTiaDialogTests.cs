using MyOA.URIResource;
using selreTia;
using Form1 = selreTia.Form1;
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
    /// 004 selreTia: Form1's dialogs (S6-S10) opened as Form1 opens them, on a made sheet held by stubs/server; then the
    /// rules they rest on (score boxes back into their blocks, objective grids and cells, classification split/merge).
    /// </summary>
    public class SelreTiaDialogTests : IClassFixture<StubServerFixture>, IDisposable
    {
        /// <summary>
        /// On Mono, Personal is HOME: this is the real config.txt, kept here and put back in
        /// Dispose.
        /// </summary>
        private static readonly string SyviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly StubServerFixture s;
        /// <summary>
        /// Null means there was none, so Dispose deletes the one written.
        /// </summary>
        private readonly string kept;
        private readonly List<string> messages = new List<string>();
        private Form1 form;

        public SelreTiaDialogTests(StubServerFixture s)
        {
            this.s = s;
            string config = Path.Combine(SyviviaPath, "config.txt");
            kept = File.Exists(config) ? File.ReadAllText(config) : null;
            Directory.CreateDirectory(SyviviaPath);
            Directory.CreateDirectory(Path.Combine(s.Data, "objects", "7netomr", "r1", "e1"));
            // Cleared so Save's Single() sees only this test's post.
            File.Delete(Posted);
            File.WriteAllBytes(Path.Combine(s.Data, "objects", "7netomr", "r1", "e1", "sheet.jpg"), Sheet());
            Open("[]");
        }

        public void Dispose()
        {
            form.Dispose();
            string config = Path.Combine(SyviviaPath, "config.txt");
            if (kept == null) File.Delete(config); else File.WriteAllText(config, kept);
        }

        private string Posted => Path.Combine(s.Data, "posted", "PaperCut_PaperCutSave.jsonl");

        /// <summary>
        /// The made sheet (1240×1754, the form crops 100 px left and 50 px top): a header, 5 rows of 4 bubbles (30×20,
        /// 60 px apart across, 50 down, letters inside), question 21 over two blocks, 22 with a score box, 23 with a row
        /// of 11 strike cells, and the choice bubbles of 24/25. Positions below are in the cropped sheet's pixels.
        /// </summary>
        private static byte[] Sheet()
        {
            // Cropping 100 left and 50 top: the first bubble at (200,200) lies at (100,150) in the
            // cropped sheet, (100,50) in its block.
            using (var bmp = new Bitmap(1240, 1754))
            using (var g = Graphics.FromImage(bmp))
            using (var pen = new Pen(Color.Black, 2))
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.White);
                for (int i = 0; i < 5; i++)
                    for (int j = 0; j < 4; j++)
                    {
                        g.DrawRectangle(pen, 200 + 60 * j, 200 + 50 * i, 30, 20);
                        g.DrawString("ABCD".Substring(j, 1), font, Brushes.Black, 208 + 60 * j, 203 + 50 * i);
                    }
                // 22's score box: (900,1030) cropped, (900,30) in the block from y 1000.
                g.DrawRectangle(pen, 1000, 1080, 150, 50);
                // 23's strike row: 11 cells of 40 px, 440 wide, at (400,50) in the block from y
                // 1300.
                g.DrawRectangle(pen, 500, 1400, 440, 40);
                for (int k = 1; k < 11; k++)
                    g.DrawLine(pen, 500 + 40 * k, 1400, 500 + 40 * k, 1440);
                // 24/25's bubbles: (700,40) in the block from y 1550.
                g.DrawRectangle(pen, 800, 1640, 40, 25);
                g.DrawRectangle(pen, 870, 1640, 40, 25);
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>Writes config.txt as the launcher does (cut lines and block types saved) and opens Form1 as Program does.</summary>
        private void Open(string classfySettings)
        {
            var c = new JsonData(JsonType.Object);
            c["RU"] = "r1"; c["ExamplanGuid"] = "e1"; c["ExamplanName"] = "期中考试"; c["KM"] = "语文";
            c["UserCode"] = "u1"; c["UserName"] = "张老师"; c["ticket"] = StubServerFixture.Ticket;
            c["ossserver"] = s.Url; c["Host"] = s.Url; c["tp"] = 1;
            c["imageUrl"] = OSSOperation.GetDownloadAddress("7netomr/r1/e1/sheet.jpg", s.Url, StubServerFixture.Ticket);
            c["splitLines"] = JsonMapper.ToObject("[]");
            // lsth, lstx and lsdf run in step: 22 has full marks 8, 23 has 10.
            c["lsth"] = JsonMapper.ToObject("[\"1\",\"2\",\"3\",\"4\",\"5\",\"21\",\"22\",\"23\",\"24\",\"25\"]");
            c["lstx"] = JsonMapper.ToObject("[\"S\",\"S\",\"S\",\"S\",\"S\",\"J\",\"J\",\"J\",\"J\",\"J\"]");
            c["lsdf"] = JsonMapper.ToObject("[2,2,2,2,2,10,8,10,6,6]");
            c["classfySettings"] = JsonMapper.ToObject(classfySettings);
            c["thflscore"] = JsonMapper.ToObject("[{\"th\":\"22\",\"fl\":[{\"fl\":\"内容\",\"list\":[1,2,3]},{\"fl\":\"表达\",\"list\":[1,2]}]}]");
            foreach (string k in new[] { "regionSetting", "ObjectiveRegions", "ObjectiveSettings" })
                c[k] = JsonMapper.ToObject("[]");
            // col and row stay strings, not JsonData; the lines cut bands y 0–100, 100–400,
            // 400–700, 700–1000, 1000–1300, 1300–1550, 1550–1704.
            c["col"] = "[{\"X1\":0,\"Y1\":0,\"X2\":0,\"Y2\":1704},{\"X1\":1140,\"Y1\":0,\"X2\":1140,\"Y2\":1704}]";
            c["row"] = "[" + string.Join(",", new[] { 0, 100, 400, 700, 1000, 1300, 1550, 1704 }.Select(y => "{\"X1\":0,\"Y1\":" + y + ",\"X2\":1140,\"Y2\":" + y + "}")) + "]";
            // One entry per band in that order: header, objective 1–5, 21 over two blocks, score
            // 22, score 23, 24;25.
            c["rectSetting"] = JsonMapper.ToObject("[{\"Type\":4,\"TH\":\"\"},{\"Type\":1,\"TH\":\"1;2;3;4;5\"},{\"Type\":2,\"TH\":\"21\"},{\"Type\":2,\"TH\":\"21\"},{\"Type\":6,\"TH\":\"22\"},{\"Type\":6,\"TH\":\"23\"},{\"Type\":2,\"TH\":\"24;25\"}]");
            // Form1 reads config.txt as it opens, so it is written first.
            File.WriteAllText(Path.Combine(SyviviaPath, "config.txt"), c.ToJson());
            form?.Dispose();
            form = new Form1();
            form.Show();
            // Ready once the 7 bands are cut; a test before that sees no blocks.
            Pump(() => Get<List<RectangleF>>(form, "splittedRegions").Count == 7);
        }

        /// <summary>
        /// Private fields of base types are not returned through the derived type, so each level is
        /// searched.
        /// </summary>
        private static FieldInfo Field(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) return f;
            }
            throw new MissingFieldException(name);
        }

        private static T Get<T>(object target, string name) => (T)Field(target.GetType(), name).GetValue(target);

        private static object Call(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly searches one level at a time, so the most derived declaration is
                // used.
                MethodInfo m = t.GetMethod(name, Any | BindingFlags.DeclaredOnly);
                if (m == null) continue;
                try { return m.Invoke(target, args); }
                catch (TargetInvocationException ex) { throw ex.InnerException; }
            }
            throw new MissingMethodException(name);
        }

        /// <summary>A drag with the left button on a dialog's picture, in the picture's pixels.</summary>
        private static void Drag(Form f, int x1, int y1, int x2, int y2)
        {
            var pb = Get<PictureBox>(f, "pictureBoxImage");
            // Handlers called directly: coordinates are the picture's pixels, with no real mouse
            // or scaling.
            Call(f, "pictureBoxImage_MouseDown", pb, new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            Call(f, "pictureBoxImage_MouseMove", pb, new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            Call(f, "pictureBoxImage_MouseUp", pb, new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }

        private static void Click(Form f, string button) => Get<Button>(f, button).PerformClick();

        /// <summary>
        /// DoEvents runs the form's messages on the test thread; fails after the given seconds.
        /// </summary>
        private static void Pump(Func<bool> until, int seconds = 30)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !until(); Thread.Sleep(20))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
            }
        }

        private static Func<Form, bool> On<T>(Action<T> step) where T : Form => f =>
        {
            // False lets Run try the next step on other window types.
            if (!(f is T t)) return false;
            step(t);
            return true;
        };

        /// <summary>
        /// Runs act while timers answer each modal window once, as it opens: a message box is noted in messages and
        /// answered OK; a dialog goes to the first step that takes its type. A step may open further windows.
        /// </summary>
        private void Run(Action act, params Func<Form, bool>[] steps)
        {
            // Each modal window is answered once; later ticks skip it.
            var handled = new HashSet<Form>();
            Exception failure = null;
            EventHandler tick = null;
            tick = (o, e) =>
            {
                // The most recent unanswered modal window, so a nested one is taken before its
                // owner.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !handled.Contains(x));
                if (f == null) return;
                handled.Add(f);
                // A step can open a nested modal whose loop keeps this tick from returning; this
                // timer, with the same handler, answers it.
                using (var inner = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    inner.Tick += tick;
                    inner.Start();
                    try
                    {
                        // Message boxes are found by type name and their private text field.
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            messages.Add(Get<string>(f, "msgbox_text"));
                            f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                        }
                        else if (!steps.Any(step => step(f)))
                            throw new InvalidOperationException("unexpected " + f.GetType().Name);
                        // A dialog left with DialogResult None would hold ShowDialog and act
                        // forever.
                        if (!f.IsDisposed && f.DialogResult == DialogResult.None)
                            throw new InvalidOperationException(f.GetType().Name + " left open");
                    }
                    catch (Exception ex)
                    {
                        // The first failure is kept; cancelling lets act return, and the failure
                        // is thrown after.
                        failure = failure ?? ex;
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += tick;
                timer.Start();
                act();
            }
            if (failure != null) throw failure;
        }

        /// <summary>
        /// The form's own lists: edits here change what the form saves.
        /// </summary>
        private List<RectangleSetting> Settings => Get<List<RectangleSetting>>(form, "rectangleSettings");
        private List<ObjectiveItemSettingF> Objectives => Get<List<ObjectiveItemSettingF>>(form, "objectiveSettings");
        private List<ClassfyRegionSettingF> Classfies => Get<List<ClassfyRegionSettingF>>(form, "classfySettings");

        /// <summary>
        /// The block the menus act on, as an index into rectSetting's bands.
        /// </summary>
        private void Focus(int index) => Field(typeof(Form1), "focusedIndex").SetValue(form, index);

        /// <summary>Saves the sheet (answering Save's questions OK) and returns what stubs/server was posted.</summary>
        private JsonData Save()
        {
            // Save closes the form.
            Run(() => Call(form, "pictureBoxSave_Click", null, EventArgs.Empty));
            Assert.True(form.IsDisposed);
            // One line only, since the constructor removed earlier posts.
            return JsonMapper.ToObject(File.ReadAllLines(Posted).Single());
        }

        [Fact]
        public void S6_Preview_OneQuestionsBlocksMergedWithItsNumber_TheWholeSheet()
        {
            Focus(2);
            Call(form, "menuPreviewImage_Click", null, EventArgs.Empty);
            PreviewForm preview = Application.OpenForms.OfType<PreviewForm>().Single();
            Image merged = Get<PictureBox>(preview, "pictureBoxImage").Image;
            Assert.Equal(new Size(569, 300), merged.Size);   // 21's two blocks, as shown (50 %), one above the other
            using (var bmp = new Bitmap(merged))
                Assert.Contains(Enumerable.Range(0, 200).SelectMany(x => Enumerable.Range(140, 60).Select(y => bmp.GetPixel(x, y))), c => c.R > 200 && c.G < 80);
            preview.Close();

            Size shown = Size.Empty;
            Run(() => Call(form, "pictureBoxPreview_Click", null, EventArgs.Empty),
                On<PreviewForm>(f => { shown = Get<PictureBox>(f, "pictureBoxImage").Image.Size; f.DialogResult = DialogResult.Cancel; }));
            // Without a focused question the preview shows the whole sheet at the form's own size.
            Assert.Equal(Get<PictureBox>(form, "pictureBoxImage").Image.Size, shown);

            Settings[1].TH = "1;3;4;5";
            Settings[4].TH = "2";                                   // 21's blocks come first, and 21 holds a 2
            Focus(4);
            Call(form, "menuPreviewImage_Click", null, EventArgs.Empty);
            preview = Application.OpenForms.OfType<PreviewForm>().Single();
            Assert.Equal(new Size(569, 150), Get<PictureBox>(preview, "pictureBoxImage").Image.Size);   // its own block only
            preview.Close();
        }

        [Fact]
        public void S7_Sort_ReordersTheBlocksOfAQuestion_AndSavePostsThemInThatOrder()
        {
            Focus(2);
            Run(() => Call(form, "menuSortRegion_Click", null, EventArgs.Empty), On<SortImageForm>(f =>
            {
                var flow = Get<FlowLayoutPanel>(f, "flowPanel");
                Assert.Equal(FlowDirection.TopDown, flow.FlowDirection);   // wide blocks, one above the other
                Click(f, "btnPrevious");                                    // nothing chosen yet: a message, no move
                // The second block chosen; Previous moves it first.
                Call(f, "pictureBox_Click", flow.Controls[1], EventArgs.Empty);
                Click(f, "btnPrevious");
                Click(f, "btnOK");
            }));
            Assert.Equal(new[] { "请先单击选择一个切块！" }, messages);
            Assert.Equal(new[] { 1, 0 }, Get<Dictionary<string, List<int>>>(form, "modifiedRegions")["21"]);

            var regions = Save()["regionSetting"].ToString().ParseFromJsonData<List<selreTia.Region>>();
            // Sheet coordinates: the block from y 700 now comes before the one from y 400.
            Assert.Equal(new[] { 700, 400 }, regions.Single(r => r.TH == "21").Rects.Select(r => r.Y));
        }

        [Fact]
        public void S8_HandwrittenScore_BoxDrawnInTheBlock_IsCleared_AndPosted()
        {
            Focus(4);
            List<string> info = null;
            Run(() => Call(form, "menuSetScoreRegion_Click", null, EventArgs.Empty),
                On<ScoreEngineForm>(f => Click(f, "btnOK")),     // engine 1, the default
                On<ScoreRegionImageForm>(f =>
                {
                    info = new List<string> { Get<TextBox>(f, "tbTH").Text };
                    Click(f, "btnSave");                         // no box yet
                    Drag(f, 905, 32, 935, 45);                   // 30×13: too low
                    Click(f, "btnSave");
                    // A right click inside the box brings up the menu whose Clear empties it.
                    Call(f, "pictureBoxImage_MouseDown", Get<PictureBox>(f, "pictureBoxImage"), new MouseEventArgs(MouseButtons.Right, 1, 910, 40, 0));
                    // Closed so the open menu does not hold the test.
                    Get<ContextMenuStrip>(f, "contextMenu").Close();
                    Get<ToolStripMenuItem>(f, "menuClearRegion").PerformClick();
                    Drag(f, 905, 32, 1048, 78);
                    Click(f, "btnSave");
                }));
            // From thflscore: 内容 up to 3, 表达 up to 2, the highest of each list.
            Assert.Equal("题号:22，手写整型分数识别引擎，分类给分点 内容:3 表达:2", info[0]);
            Assert.Equal(new[] { "未全部完成手写给分区域的设置！", "手写给分框的宽度和高度必须都大于20！" }, messages);
            var score = Settings[4].extractScoreSetting;
            Assert.Equal(1, score.Engine);
            Assert.Equal(new RectangleF(452.5f, 516, 71.5f, 23), score.Rects.Single());   // the sheet's (905,1032) at 50 %

            string args = Settings[4].Args;
            Focus(4);
            Call(form, "menuClearScoreRegion_Click", null, EventArgs.Empty);
            Assert.Equal("", Settings[4].Args);
            // Put back so the saved sheet still carries the box.
            Settings[4].Args = args;

            var posted = Save()["rectSetting"].ToString().ParseFromJsonData<List<RectangleSetting>>();
            // Posted at full size: 32 px into the block from y 1000 gives 1032.
            Assert.Equal(new RectangleF(905, 1032, 143, 46), posted[4].extractScoreSetting.Rects.Single());
        }

        [Fact]
        public void S8_StrikeLineScore_CellsSetInStrikeScoreSettingForm_ArePosted()
        {
            Focus(5);
            Run(() => Call(form, "menuSetScoreRegion_Click", null, EventArgs.Empty),
                On<ScoreEngineForm>(f =>
                {
                    Get<RadioButton>(f, "rbEngine_5").Checked = true;
                    Click(f, "btnOK");
                }),
                On<StrikeScoreImageForm>(f =>
                {
                    Drag(f, 390, 40, 850, 100);                  // around the row of cells; it clings to their frame
                    Click(f, "btnSave");
                }),
                On<StrikeScoreSettingForm>(f =>
                {
                    // The full marks of 23 from lsdf.
                    Assert.Equal("10", Get<TextBox>(f, "tbScore").Text);
                    Assert.Equal(11, Get<NumericUpDown>(f, "nudCount").Value);   // 0 … 10
                    Get<TextBox>(f, "tbScore").Text = "十";
                    Click(f, "btnOK");                           // not a number: refused
                    Get<TextBox>(f, "tbScore").Text = "10";
                    // 10 whole cells and the half cell.
                    Get<NumericUpDown>(f, "nudCount").Value = 10;
                    Get<CheckBox>(f, "cbHalf").Checked = true;
                    Click(f, "btnOK");
                }));
            Assert.Equal(new[] { "满分分值输入错误，请重新输入！" }, messages);
            var score = Settings[5].extractScoreSetting;
            Assert.Equal(5, score.Engine);
            // Whole cells score 0–9, the half cell 0.5: 11 units in all.
            Assert.Equal(new float[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0.5f }, score.StrikeScoreUnits.Select(u => u.Score));
            Assert.Equal(2, score.StrikeScoreUnits.Last().Type);   // the 0.5 cell

            var posted = Save()["rectSetting"].ToString().ParseFromJsonData<List<RectangleSetting>>();
            RectangleF box = posted[5].extractScoreSetting.Rects.Single();
            // The row is drawn from x 400 to 840 with a 2 px pen, so the frame sits a pixel either
            // side.
            Assert.InRange(box.X, 398, 401);
            Assert.InRange(box.Right, 840, 843);
            Assert.Equal(11, posted[5].extractScoreSetting.StrikeScoreUnits.Count);
        }

        [Fact]
        public void S8_StrikeLineScore_InTheSecondBlockOfAQuestion_TheBoxAndItsMenuBelongToThatBlock()
        {
            Settings[4].TH = "23";                                  // 23 over two blocks, the cells in the second
            Focus(5);
            Run(() => Call(form, "menuSetScoreRegion_Click", null, EventArgs.Empty),
                On<ScoreEngineForm>(f =>
                {
                    Get<RadioButton>(f, "rbEngine_5").Checked = true;
                    Click(f, "btnOK");
                }),
                On<StrikeScoreImageForm>(f =>
                {
                    Drag(f, 390, 340, 850, 400);                // the second block starts at y 300
                    var scores = Get<List<ExtractScoreSettingF>>(f, "extractScoreSettings");
                    // The box goes to the block where the drag began, not the first one.
                    Assert.Empty(scores[0].Rects);
                    // Already 11: the drag opened StrikeScoreSettingForm, answered OK with 23's
                    // defaults.
                    Assert.Equal(11, scores[1].StrikeScoreUnits.Count);
                    var pb = Get<PictureBox>(f, "pictureBoxImage");
                    Call(f, "pictureBoxImage_MouseDown", pb, new MouseEventArgs(MouseButtons.Right, 1, 600, 370, 0));
                    var menu = Get<ContextMenuStrip>(f, "contextMenu");
                    menu.Close();
                    Call(f, "menuClearRegion_Click", menu.Items["menuClearRegion"], EventArgs.Empty);
                    Assert.Empty(scores[1].Rects);
                    // Cancelled so nothing of this is kept.
                    f.DialogResult = DialogResult.Cancel;
                }),
                On<StrikeScoreSettingForm>(f => Click(f, "btnOK")));
        }

        [Fact]
        public void S9_Objective_BubbleGrid_ThenHandwrittenABCD_ThenAutoRecognised_AndCleared()
        {
            Focus(1);
            Run(() => Call(form, "menuSetObjectiveParam_Click", null, EventArgs.Empty),
                On<ObjectiveTypeForm>(f => Click(f, "btnOK")),   // 涂点
                On<ObjectiveImageForm>(f =>
                {
                    // Taken from the block's numbers, 1;2;3;4;5.
                    Assert.Equal(5, Get<NumericUpDown>(f, "nudItems").Value);
                    Click(f, "btnSave");                         // no group yet
                    Drag(f, 100, 50, 310, 270);                  // first bubble's corner to the last's
                    Click(f, "btnSave");
                }));
            Assert.Equal(new[] { "请拖拽鼠标左键选择客观题题组的区域！" }, messages);
            ObjectiveItemSettingF grid = Objectives.Single();
            // Type 0 are bubbles; RepeatDirection 1 puts each question in a row.
            Assert.Equal(new object[] { 0, "1;2;3;4;5", 5, 4, 1 }, new object[] { grid.Type, grid.TH, grid.ItemCount, grid.ChoiceCount, grid.RepeatDirection });
            // Top 75 is (100+50) × 0.5; 210 px = 4 cells and 3 gaps of 30, giving 15; 220 px = 5
            // rows and 4 gaps of 24.44, giving 12.2222.
            Assert.Equal(new[] { 50f, 75, 15, 12.2222f, 15, 12.2222f }, new[] { grid.Left, grid.Top, grid.CellWidth, grid.CellHeight, grid.CellHSpace, grid.CellVSpace }.Select(v => (float)Math.Round(v, 4)));

            Focus(1);
            Call(form, "menuClearObjectiveParam_Click", null, EventArgs.Empty);
            Assert.Empty(Objectives);
            Focus(1);
            Run(() => Call(form, "menuSetObjectiveParam_Click", null, EventArgs.Empty),
                On<ObjectiveTypeForm>(f =>
                {
                    Get<RadioButton>(f, "rbType_1").Checked = true;
                    Click(f, "btnOK");
                }),
                On<ObjectiveABCDImageForm>(f =>
                {
                    Drag(f, 400, 40, 560, 275);
                    Click(f, "btnSave");
                }));
            ObjectiveItemSettingF abcd = Objectives.Single();
            Assert.Equal(1, abcd.Type);
            Assert.Equal(new[] { 70f, 93.5f, 117, 140.5f, 164 }, abcd.HWABCDBlocks.Select(b => b.Y));   // 5 blocks of 47 px from y 140, at 50 %

            Focus(1);
            // Only the bubble type can be auto-recognised; the ABCD setting is refused.
            Run(() => Call(form, "menuAutoRecognizeParam_Click", null, EventArgs.Empty));
            Assert.Equal("此项功能只针对涂点参数！", messages.Last());
            Focus(1);
            Call(form, "menuClearObjectiveParam_Click", null, EventArgs.Empty);
            Focus(1);
            Run(() => Call(form, "menuAutoRecognizeParam_Click", null, EventArgs.Empty), On<ObjectiveCellImageForm>(f =>
            {
                Drag(f, 600, 100, 800, 250);                     // blank paper
                Click(f, "btnAutoRecognize");
                Click(f, "btnSave");
            }));
            Assert.Equal("选定的区域内未识别到客观题涂点！", messages.Last());
            ObjectiveItemSettingF cells = Objectives.Single();
            Assert.Equal(5, cells.ItemCellMatrix.Count);
            Assert.All(cells.ItemCellMatrix, item => Assert.Equal(4, item.Regions.Count));

            JsonData posted = Save();
            var saved = posted["objectiveSetting"].ToString().ParseFromJsonData<List<ObjectiveItemSetting>>().Single();
            // Full size, sheet coordinates: a 30×20 bubble at x 100 with a 2 px pen is 32×22 from
            // x 99; 60 − 32 = 28 between; top is block y 100 + 49.
            Assert.Equal(new[] { 99, 149, 32, 22, 28, 28 }, new[] { saved.Left, saved.Top, saved.CellWidth, saved.CellHeight, saved.CellHSpace, saved.CellVSpace });
            Assert.Equal(20, saved.ItemCellMatrix.Sum(item => item.Regions.Count));   // the cells found are saved with it
        }

        [Fact]
        public void S10_Classification_AllRegions_OneRegion_AndClearing()
        {
            // Tag -1 means all regions at once.
            Run(() => Call(form, "menuSetClassfyParams_Click", new ToolStripMenuItem { Tag = -1 }, EventArgs.Empty),
                On<ClassfyRegionForm>(f =>
                {
                    Drag(f, 50, 1550, 850, 1650);                // the choice line of 24/25: opens the one-region dialog
                    Click(f, "btnSave");
                }),
                On<ClassfyImageForm>(f =>
                {
                    var ths = Get<CheckedListBox>(f, "clbTH");
                    // Index 8 is 24, 9 is 25, both J.
                    Assert.Equal("24（J）", ths.Items[8]);
                    Click(f, "btnSave");                         // no question chosen
                    ths.SetItemChecked(8, true);
                    ths.SetItemChecked(9, true);
                    Get<RadioButton>(f, "rbHorizontal").Checked = true;
                    Drag(f, 650, 40, 760, 65);                   // first bubble's corner to the last's
                    Click(f, "btnSave");
                }));
            Assert.Equal(new[] { "请选择分类区域的题号！" }, messages);
            ClassfyRegionSettingF all = Classfies.Single();
            Assert.Equal("24;25", all.TH);
            // Region (50,1550,800,100) at 50 %.
            Assert.Equal(new[] { 25f, 775, 400, 50 }, new[] { all.X, all.Y, all.Width, all.Height });
            // Fill origin (650+50, 40+1550) halved; 110 px = 2 bubbles and a gap of 36.67 each,
            // halved to 18.3333; 25 px halved to 12.5.
            Assert.Equal(new[] { 2f, 1, 350, 795, 18.3333f, 12.5f, 18.3333f }, new[] { all.FillCount, all.FillDirection, all.FillX, all.FillY, all.FillWidth, all.FillHeight, all.FillSpace }.Select(v => (float)Math.Round(v, 4)));

            // a click inside the region on the sheet opens its menu for that region alone
            Call(form, "pictureBoxImage_MouseClick", Get<PictureBox>(form, "pictureBoxImage"), new MouseEventArgs(MouseButtons.Left, 1, 100, 800, 0));
            // Closed so the open menu does not hold the test.
            var menu = Get<ContextMenuStrip>(form, "classfyMenu");
            menu.Close();
            Run(() => Call(form, "menuSetClassfyParams_Click", menu.Items[0], EventArgs.Empty), On<ClassfyImageForm>(f =>
            {
                var ths = Get<CheckedListBox>(f, "clbTH");
                Assert.Equal(new[] { 8, 9 }, ths.CheckedIndices.Cast<int>());
                ths.SetItemChecked(7, true);                     // one question only here: the others are unchecked
                Assert.Equal(new[] { 7 }, ths.CheckedIndices.Cast<int>());
                Click(f, "btnSave");
            }));
            // Only the question just chosen remains on the region.
            Assert.Equal("23", Classfies.Single().TH);

            // Tag -1 clears every region.
            Run(() => Call(form, "menuClearClassfyParams_Click", new ToolStripMenuItem { Tag = -1 }, EventArgs.Empty));
            Assert.Empty(Classfies);
        }

        [Fact]
        public void HelpForm_OpensFromImageTypeFormWithItsPage()
        {
            Focus(2);
            Call(form, "menuSetImageType_Click", null, EventArgs.Empty);
            string text = null;
            // ImageTypeForm stays open without being modal; only HelpForm is answered by Run.
            Run(() => Call(Get<ImageTypeForm>(form, "imageTypeForm"), "btnHelp_Click", null, EventArgs.Empty),
                On<HelpForm>(f => { text = Get<TextBox>(f, "tbHelp").Text; Click(f, "btnClose"); }));
            Assert.StartsWith("帮助页：CutAnswerpaper", text);
            Get<ImageTypeForm>(form, "imageTypeForm").Close();
        }

        [Fact]
        public void ScoreBoxes_GoBackIntoTheBlockWhereTheDragBegan_OffsetAndScaled()
        {
            // Type 6 on both blocks makes 21 a score question over two blocks.
            Settings[2].Type = 6;                                // 21's two blocks as one score question
            Settings[3].Type = 6;
            Focus(3);
            List<RectangleF> parents = null;
            Run(() => Call(form, "menuSetScoreRegion_Click", null, EventArgs.Empty),
                On<ScoreEngineForm>(f => Click(f, "btnOK")),
                On<ScoreRegionImageForm>(f =>
                {
                    parents = Get<List<RectangleF>>(f, "parentRegions");
                    Drag(f, 100, 320, 300, 380);                 // inside the second block (merged below the first)
                    Drag(f, 500, 250, 700, 350);                 // begun in the first block: clipped to it
                    Drag(f, 1139, 601, 1100, 650);               // below both blocks: dropped
                    Click(f, "btnSave");
                }));
            // The blocks are stacked in the dialog's picture, the second from y 300.
            Assert.Equal(new[] { new RectangleF(0, 0, 1138, 300), new RectangleF(0, 300, 1138, 300) }, parents);
            Assert.Equal(new RectangleF(250, 325, 100, 25), Settings[2].extractScoreSetting.Rects.Single());   // (500,250,200,50) in the block at y 400, at 50 %
            Assert.Equal(new RectangleF(50, 360, 100, 30), Settings[3].extractScoreSetting.Rects.Single());    // (100,20,200,60) in the block at y 700, at 50 %
        }

        [Fact]
        public void ObjectiveGrid_ByColumns_AndTheQuestionCountMustMatch_AutoRecognitionFindsTheCells()
        {
            Focus(1);
            Run(() => Call(form, "menuSetObjectiveParam_Click", null, EventArgs.Empty),
                On<ObjectiveTypeForm>(f => Click(f, "btnOK")),
                On<ObjectiveImageForm>(f =>
                {
                    Get<RadioButton>(f, "rbColumn").Checked = true;   // each question a column, its choices downward
                    Get<NumericUpDown>(f, "nudItems").Value = 3;
                    Drag(f, 100, 50, 300, 120);
                    Click(f, "btnSave");                         // 3 questions for 5 numbers: refused
                    Get<NumericUpDown>(f, "nudItems").Value = 2;
                    Drag(f, 400, 50, 500, 120);
                    Click(f, "btnSave");
                }));
            Assert.Equal(new[] { "题号 1;2;3;4;5 的试题数为 5，各题组的试题数之和为 3，二者不一致！" }, messages);
            var groups = Objectives;
            Assert.Equal(new[] { 3, 2 }, groups.Select(g => g.ItemCount));
            // 0 is by columns, unlike the default 1.
            Assert.All(groups, g => Assert.Equal(0, g.RepeatDirection));
            // 3 columns over 200 px: cells and gaps of 40; 4 choices over 70 px: cells and gaps of 10 (shown at 50 %)
            Assert.Equal(new[] { 20f, 20, 5, 5 }, new[] { groups[0].CellWidth, groups[0].CellHSpace, groups[0].CellHeight, groups[0].CellVSpace });

            Focus(1);
            Call(form, "menuClearObjectiveParam_Click", null, EventArgs.Empty);
            Focus(1);
            Run(() => Call(form, "menuAutoRecognizeParam_Click", null, EventArgs.Empty), On<ObjectiveCellImageForm>(f =>
            {
                Get<RadioButton>(f, "rbColumn").Checked = true;
                Click(f, "btnAutoRecognize");                    // by columns: 4 groups of 5, not 5 questions
                var found = Get<List<ObjectiveItemSettingF>>(f, "settings").Single();
                Assert.Equal(new[] { 4, 5 }, new[] { found.ItemCount, found.ChoiceCount });
                Get<RadioButton>(f, "rbRow").Checked = true;
                Click(f, "btnAutoRecognize");
                found = Get<List<ObjectiveItemSettingF>>(f, "settings").Single();
                // the drawn bubbles (pen 2 px around 30×20 at x 100+60j, y 50+50i of the block), letters left out
                Assert.Equal(new RectangleF(99, 49, 32, 22), found.ItemCellMatrix[0].Regions[0]);
                Assert.Equal(new RectangleF(279, 249, 32, 22), found.ItemCellMatrix[4].Regions[3]);
                // Row by row the bubbles give the same grid as the saved S9 setting: 32×22 cells
                // 28 apart from (99,49).
                Assert.Equal(new[] { 99f, 49, 32, 22, 28, 28 }, new[] { found.Left, found.Top, found.CellWidth, found.CellHeight, found.CellHSpace, found.CellVSpace });
                Click(f, "btnSave");
            }));
            // Five questions, as the block's numbers require.
            Assert.Equal(5, Objectives.Single().ItemCount);
        }

        [Fact]
        public void Classification_SavedPerQuestion_IsMergedOnLoad_AndSplitAgainOnSave()
        {
            // Both questions carry the same region and bubbles, as saved one per question.
            string one = "{\"TH\":\"{0}\",\"X\":50,\"Y\":1550,\"Width\":800,\"Height\":100,\"FillCount\":2,\"FillDirection\":1,\"FillX\":700,\"FillY\":1590,\"FillWidth\":40,\"FillHeight\":25,\"FillSpace\":30}";
            Open("[" + one.Replace("{0}", "24") + "," + one.Replace("{0}", "25") + "]");
            ClassfyRegionSettingF merged = Classfies.Single();
            Assert.Equal("24;25", merged.TH);
            // Merged into one region holding both numbers, shown at 50 %.
            Assert.Equal(new RectangleF(25, 775, 400, 50), merged.Region);

            Run(() => Call(form, "SetClassfyParams", 0), On<ClassfyImageForm>(f =>
            {
                Assert.Equal(new[] { 8, 9 }, Get<CheckedListBox>(f, "clbTH").CheckedIndices.Cast<int>());
                var setting = Get<ClassfyRegionSettingF>(f, "setting");
                // Full size and relative to the region: 700 − 50 and 1590 − 1550.
                Assert.Equal(new[] { 650f, 40 }, new[] { setting.FillX, setting.FillY });   // in the region's picture
                Click(f, "btnSave");
            }));
            var saved = Save()["classfySetting"].ToString().ParseFromJsonData<List<ClassfyRegionSetting>>();
            Assert.Equal(new[] { "24", "25" }, saved.Select(c => c.TH));
            // Split back into one setting per question, at full size in sheet coordinates.
            Assert.All(saved, c => Assert.Equal(new[] { 50, 1550, 800, 100, 700, 1590, 40, 25, 30 }, new[] { c.X, c.Y, c.Width, c.Height, c.FillX, c.FillY, c.FillWidth, c.FillHeight, c.FillSpace }));
        }
    }
}
