using MyOA.URIResource;
using selreTia;
using Form1 = selreTia.Form1;
using System;
using System.Collections.Generic;
using System.Diagnostics;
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
    /// 004 selreTia's Form1 (S1-S5, S11-S13) as Program creates it: config.txt as the launcher writes it, the sheet image,
    /// the other subject's config and the exam list in stubs/server's store; then the rules these jobs rest on.
    /// </summary>
    public class SelreTiaForm1Tests : IClassFixture<StubServerFixture>, IDisposable
    {
        /// <summary>
        /// Under Mono, the Personal folder is HOME, which lets S13 point the started process at its
        /// own config.txt.
        /// </summary>
        private static readonly string SyviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
        private readonly StubServerFixture s;
        private readonly Dictionary<string, string> kept = new Dictionary<string, string>();
        private Form1 form;

        public SelreTiaForm1Tests(StubServerFixture s)
        {
            this.s = s;
            foreach (string name in new[] { "config.txt", "selretia.txt" })
            {
                string path = Path.Combine(SyviviaPath, name);
                // A null value records that the file did not exist, so Dispose deletes it instead
                // of writing it back.
                kept[path] = File.Exists(path) ? File.ReadAllText(path) : null;
            }
            Directory.CreateDirectory(SyviviaPath);
            Directory.CreateDirectory(Path.Combine(s.Data, "objects", "syvivia", "appletconfig"));
            Directory.CreateDirectory(Path.Combine(s.Data, "objects", "7netomr", "r1", "e1"));
            File.WriteAllText(Path.Combine(s.Data, "exams.json"), "[{\"ru\":\"r1\",\"examGuid\":\"e1\",\"examName\":\"期中考试\",\"gradeName\":\"八年级\",\"text\":\"八年级 期中考试\",\"kms\":[\"语文\",\"数学\"],\"autojob\":true}]");
            // This clears posts left by earlier tests, so File.Exists(Posted) shows only what this
            // test saved.
            File.Delete(Path.Combine(s.Data, "posted", "PaperCut_PaperCutSave.jsonl"));
            foreach (string km in new[] { "语文", "数学" })
            {
                string key = "7netomr/r1/e1/sn_" + km + "_u1_1.jpg";
                // The sheet is 100 px wider and 50 px taller than the cropped 1240×1754 sheet, and
                // its boxes are shifted by the same 100 and 50. After cropping, the objective box
                // starts at 60,260 again.
                File.WriteAllBytes(Path.Combine(s.Data, "objects", key), Sheet(1340, 1804, OneColumn(100, 50)));
                File.WriteAllText(Path.Combine(s.Data, "objects", "syvivia", "appletconfig", "selreTia_1_r1_e1_" + km + ".json"), Config(km, key, km == "语文"));
            }
            File.WriteAllText(Path.Combine(SyviviaPath, "config.txt"), Config("语文", "7netomr/r1/e1/sn_语文_u1_1.jpg", true));
            form = new Form1();
            form.Show();
            // Setup waits until the loaded lines have been turned into blocks.
            Pump(() => Get<List<RectangleF>>("splittedRegions").Count > 0);
        }

        public void Dispose()
        {
            form.Dispose();
            foreach (var k in kept)
            {
                if (k.Value == null) File.Delete(k.Key); else File.WriteAllText(k.Key, k.Value);
            }
        }

        /// <summary>The made sheet: an objective box with 5 rows of 4 bubbles, and two answer boxes (13, 14), shifted by the margin the form crops.</summary>
        private static List<Rectangle> OneColumn(int dx, int dy)
        {
            return new List<Rectangle> { new Rectangle(60 + dx, 260 + dy, 1120, 300), new Rectangle(60 + dx, 620 + dy, 1120, 420), new Rectangle(60 + dx, 1100 + dy, 1120, 600) };
        }

        /// <summary>White sheet with the boxes drawn; the first box holds the 5×4 bubbles, the second a question text.</summary>
        private static byte[] Sheet(int width, int height, List<Rectangle> boxes)
        {
            using (var bmp = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bmp))
            using (var pen = new Pen(Color.Black, 2))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;   // a grey halo around each line, as on a scan
                boxes.ForEach(b => g.DrawRectangle(pen, b));
                // With no boxes, nothing is drawn, so the sheet stays blank and automatic cutting
                // finds nothing (-1).
                for (int r = 0; r < 5 && boxes.Count > 0; r++)
                    for (int k = 0; k < 4; k++)
                        g.DrawRectangle(Pens.Black, boxes[0].X + 140 + k * 70, boxes[0].Y + 30 + r * 50, 36, 20);
                if (boxes.Count > 1)
                    g.DrawString("13. 阅读", SystemFonts.DefaultFont, Brushes.Black, boxes[1].X + 30, boxes[1].Y + 20);
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>A config as the store holds it; 语文 with saved lines and block types, 数学 without (cut automatically on load).</summary>
        private string Config(string km, string imageKey, bool lines)
        {
            var c = new JsonData(JsonType.Object);
            c["RU"] = "r1"; c["ExamplanGuid"] = "e1"; c["ExamplanName"] = "八年级 期中考试"; c["KM"] = km;
            c["UserCode"] = "u1"; c["UserName"] = "张老师"; c["ticket"] = StubServerFixture.Ticket;
            c["ossserver"] = s.Url; c["Host"] = s.Url; c["tp"] = 1;
            c["imageUrl"] = OSSOperation.GetDownloadAddress(imageKey, s.Url, StubServerFixture.Ticket);
            c["splitLines"] = JsonMapper.ToObject("[]");
            // lsth, lstx and lsdf are parallel lists with one entry per question, seven each.
            // Index 5 is question 13.
            c["lsth"] = JsonMapper.ToObject("[\"1\",\"2\",\"3\",\"4\",\"5\",\"13\",\"14\"]");
            c["lstx"] = JsonMapper.ToObject("[\"S\",\"S\",\"S\",\"S\",\"S\",\"J\",\"J\"]");
            c["lsdf"] = JsonMapper.ToObject("[2,2,2,2,2,10,20]");
            foreach (string k in new[] { "classfySettings", "regionSetting", "thflscore", "ObjectiveRegions", "ObjectiveSettings" })
                c[k] = JsonMapper.ToObject("[]");
            // col and row hold JSON text inside a string, not arrays. An empty string means no
            // saved lines, which makes the form cut the sheet automatically.
            c["col"] = lines ? "[{\"X1\":0,\"Y1\":0,\"X2\":0,\"Y2\":1753},{\"X1\":1239,\"Y1\":0,\"X2\":1239,\"Y2\":1753}]" : "";
            // Rows are in full-size sheet pixels. At the start zoom of 50 %, rows 230 and 590
            // become 115 and 295, which gives block 1 as (0,115,619,180). The five rows make four
            // blocks, one for each rectSetting entry.
            c["row"] = lines ? "[" + string.Join(",", new[] { 0, 230, 590, 1070, 1753 }.Select(y => "{\"X1\":0,\"Y1\":" + y + ",\"X2\":1239,\"Y2\":" + y + "}")) + "]" : "";
            c["rectSetting"] = JsonMapper.ToObject(lines ? "[{\"Type\":4,\"TH\":\"\"},{\"Type\":1,\"TH\":\"1;2;3;4;5\"},{\"Type\":2,\"TH\":\"13\"},{\"Type\":2,\"TH\":\"14\"}]" : "[]");
            return c.ToJson();
        }

        private T Get<T>(string name, object target = null)
        {
            target = target ?? form;
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private void Set(string name, object value)
        {
            typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
        }

        private object Call(string name, params object[] args)
        {
            try
            {
                return typeof(Form1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
            }
            catch (TargetInvocationException ex)
            {
                // The inner exception is rethrown so assertions and failures see the form's own
                // exception, not the reflection wrapper.
                throw ex.InnerException;
            }
        }

        private void Mouse(string handler, MouseButtons button, int x, int y)
        {
            Call("pictureBoxImage_" + handler, Get<PictureBox>("pictureBoxImage"), new MouseEventArgs(button, 1, x, y, 0));
        }

        private static void Pump(Func<bool> until, int seconds = 30)
        {
            // Messages are pumped on the test thread so the form's deferred work, such as the
            // automatic cutting after a subject switch, can run.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !until(); Thread.Sleep(20))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
            }
        }

        /// <summary>Runs act while a timer answers each modal dialog: FormSwitchKM picks 数学, a message box gets the given button.</summary>
        private static int Answering(string button, Action act)
        {
            int answered = 0;
            // A Forms timer ticks on the UI thread, so it still fires inside the message loop of a
            // modal dialog that act opens.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (o, e) =>
            {
                // The list is copied first because clicking a button closes its form and changes
                // OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (f is FormSwitchKM)
                    {
                        var km = (ComboBox)f.GetType().GetField("cmKM", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        if (km.Items.Contains("数学"))
                        {
                            km.SelectedItem = "数学";
                            ((Button)f.GetType().GetField("btnOK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
                        }
                        // FormSwitchKM is never answered by button text, only through its subject
                        // list.
                        continue;
                    }
                    var b = Buttons(f).FirstOrDefault(c => c.Text == button);
                    if (b != null)
                    {
                        answered++;
                        b.PerformClick();
                    }
                }
            };
            timer.Start();
            // The timer is disposed even when act throws, so it cannot click dialogs in later
            // tests.
            try { act(); } finally { timer.Dispose(); }
            return answered;
        }

        private static IEnumerable<Button> Buttons(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => x is Button b ? new[] { b } : Buttons(x));
        }

        private List<RectangleSetting> Settings => Get<List<RectangleSetting>>("rectangleSettings");
        private List<RectangleF> Regions => Get<List<RectangleF>>("splittedRegions");

        private string Posted => Path.Combine(s.Data, "posted", "PaperCut_PaperCutSave.jsonl");

        [Fact]
        public void S1_Start_ShowsTheSheetWithItsLinesTypesAndLabels()
        {
            Assert.Equal("答卷图像切割", Get<Label>("labelProgramInfo").Text);
            Assert.Equal("八年级 期中考试", Get<Label>("labelExamInfo").Text);
            Assert.Equal("语文", Get<Label>("labelKmInfo").Text);
            Assert.Equal("张老师（u1）", Get<Label>("labelUserInfo").Text);
            // the cropped sheet (1240×1754) at the start zoom of 50 %, cut into the four saved blocks
            var pb = Get<PictureBox>("pictureBoxImage");
            Assert.Equal(new Size(620, 877), pb.Image.Size);
            Assert.Equal(new[] { 4, 1, 2, 2 }, Settings.Select(r => r.Type));
            Assert.Equal(new RectangleF(0, 115, 619, 180), Regions[1]);
            using (var bmp = new Bitmap(pb.Width, pb.Height))
            {
                pb.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                Color line = bmp.GetPixel(5, 115), paper = bmp.GetPixel(600, 60);
                Assert.True(line.R > 200 && line.G < 80, "cut line drawn red");
                Assert.True(paper.R > 200 && paper.G > 200 && paper.B > 200, "sheet drawn");
            }
        }

        [Fact]
        public void S2_SwitchSubject_OffersToSaveEdits_ThenLoadsTheOtherSubjectsConfigAndImage()
        {
            Set("isModified", true);
            // Cancel declines the offer to save: nothing is posted, yet the switch still happens.
            int asked = Answering("Cancel", () => Call("btnSwitchKM_Click", null, EventArgs.Empty));
            Assert.Equal(1, asked);
            Assert.False(File.Exists(Posted));
            Assert.Equal("数学", Get<Label>("labelKmInfo").Text);
            Assert.Contains("\"KM\":\"数学\"", File.ReadAllText(Path.Combine(SyviviaPath, "config.txt")));
            // 数学 has no saved lines: the sheet is cut automatically once the form is idle
            Pump(() => Settings.Count > 1);
            Assert.Equal(1, Settings.Count(r => r.Type == 1));
            Assert.Equal(2, Settings.Count(r => r.Type == 2));
        }

        [Fact]
        public void S3_DoubleClickAddsAndRemovesCutLines_DragMovesThem()
        {
            // A left double-click at x=450 adds a column line inside block 13 (y 295..535). That
            // splits it in two, and the new part gets no number.
            Mouse("MouseDoubleClick", MouseButtons.Left, 450, 470);
            Assert.Equal(3, Get<List<LineF>>("verticalLines").Count);
            Assert.Equal(5, Regions.Count);
            Assert.Equal(new[] { "", "1;2;3;4;5", "13", "", "14" }, Settings.Select(r => r.TH));
            Assert.True(Get<bool>("isModified"));

            Mouse("MouseDown", MouseButtons.Left, 450, 470);
            Mouse("MouseMove", MouseButtons.Left, 500, 470);
            Mouse("MouseUp", MouseButtons.Left, 500, 470);
            // After the drag, the right part runs from 500 to 619, so width 119, and keeps its
            // height of 240.
            Assert.Equal(new RectangleF(500, 295, 119, 240), Regions[3]);

            Mouse("MouseDoubleClick", MouseButtons.Left, 500, 470);
            Assert.Equal(4, Regions.Count);

            // A right double-click adds a row line across the whole width at y=600, inside block
            // 14 (535..876).
            Mouse("MouseDoubleClick", MouseButtons.Right, 200, 600);
            Assert.Contains(Get<List<LineF>>("horizontalLines"), l => l.Y1 == 600 && l.X1 == 0 && l.X2 == 619);
            Assert.Equal(5, Regions.Count);
        }

        [Fact]
        public void S4_ZoomInOutAnd100()
        {
            var pb = Get<PictureBox>("pictureBoxImage");
            Get<Button>("btnZoomIn").PerformClick();
            Assert.Equal("80%", Get<Button>("btnRatio").Text);
            Assert.Equal(992, pb.Image.Width);
            // At 80 %, row 230 is drawn at 184 and the image is 1240 × 0.8 = 992 wide.
            Assert.Equal(184, Get<List<LineF>>("horizontalLines")[1].Y1);
            Get<Button>("btnZoomOut").PerformClick();
            Get<Button>("btnZoomOut").PerformClick();
            Assert.Equal("40%", Get<Button>("btnRatio").Text);
            Get<Button>("btnRatio").PerformClick();
            Assert.Equal("100%", Get<Button>("btnRatio").Text);
            Assert.Equal(1240, pb.Image.Width);
            Assert.Equal(230, Get<List<LineF>>("horizontalLines")[1].Y1);
            Assert.Equal(4, Regions.Count);
        }

        [Fact]
        public void S5_ImageTypeForm_SetsTypeAndNumber_RepliesWith0x7003_AndOpensAgainAfterClosing()
        {
            Set("focusedIndex", 2);
            Call("menuSetImageType_Click", null, EventArgs.Empty);
            var dialog = Get<ImageTypeForm>("imageTypeForm");
            Assert.True(dialog.Visible && !dialog.Modal);
            // The dialog is non-modal, so the zoom can change while it is open. The test zooms
            // first to check that the dialog still writes into the form's current settings.
            Get<Button>("btnZoomIn").PerformClick();   // the zoom scales the settings: the open dialog edits those
            var types = Get<DataGridView>("dgvType", dialog);
            var ths = Get<DataGridView>("dgvTH", dialog);
            types.ClearSelection();
            // Rows[5] of dgvTH is "13", the sixth entry of lsth.
            types.Rows[4].Selected = true;  // 主观题(评分识别)
            ths.ClearSelection();
            ths.Rows[5].Selected = true;    // 13
            Get<Button>("btnOK", dialog).PerformClick();
            Assert.Equal(6, Settings[2].Type);
            Assert.Equal("13", Settings[2].TH);
            Assert.Equal(3, Get<int>("focusedIndex"));   // the dialog went on to the next block and told the form
            Assert.True(Get<bool>("isModified"));

            dialog.Close();
            // Closing the dialog clears the form's reference and its focus, so the next menu click
            // builds a new dialog.
            Assert.Null(Get<ImageTypeForm>("imageTypeForm"));
            Assert.Equal(-1, Get<int>("focusedIndex"));
            Set("focusedIndex", 0);
            Call("menuSetImageType_Click", null, EventArgs.Empty);
            Assert.True(Get<ImageTypeForm>("imageTypeForm").Visible);
            Get<ImageTypeForm>("imageTypeForm").Close();
        }

        [Fact]
        public void S11_ClearLines_ThenAutomaticCutting()
        {
            Answering("OK", () => Call("pictureBoxClear_Click", null, EventArgs.Empty));
            Assert.Single(Regions);
            Assert.Equal(2, Get<List<LineF>>("verticalLines").Count);

            Answering("OK", () => Call("pictureBoxAutoCutting_Click", null, EventArgs.Empty));
            // Blocks are found on the full-size sheet and then scaled. The check waits until they
            // fit the 620-px-wide picture.
            Pump(() => Regions.Count > 1 && Regions.Max(r => r.Right) < 620);   // cut, and scaled to the shown 50 %
            // the objective box (bubbles) and the two answer boxes of the made sheet, at 50 %
            int objective = Regions.FindIndex(r => r.Contains(310, 205));
            Assert.Equal(1, Settings[objective].Type);
            Assert.Equal(2, Settings[Regions.FindIndex(r => r.Contains(310, 415))].Type);
            Assert.Equal(2, Settings[Regions.FindIndex(r => r.Contains(310, 700))].Type);
            // Blocks without a type are -2, so only the three found boxes count.
            Assert.Equal(3, Settings.Count(r => r.Type != -2));
        }

        [Fact]
        public void S12_Save_RefusesABlockWithoutNumber_ThenPostsTheEditedSheet()
        {
            Settings[3].TH = "";
            Answering("OK", () => Call("pictureBoxSave_Click", null, EventArgs.Empty));
            Assert.False(File.Exists(Posted));
            Assert.False(form.IsDisposed);

            Settings[3].TH = "14";
            // y=600 shown at 50 % is saved as row 1200 on the full-size sheet.
            Mouse("MouseDoubleClick", MouseButtons.Right, 200, 600);
            Answering("OK", () => Call("pictureBoxSave_Click", null, EventArgs.Empty));
            JsonData posted = JsonMapper.ToObject(File.ReadAllLines(Posted).Single());
            Assert.Equal("语文", posted["km"].ToString());
            Assert.Equal("e1", posted["examguid"].ToString());
            Assert.Contains("\"Y1\":1200", posted["row"].ToString());
            var saved = posted["rectSetting"].ToString().ParseFromJsonData<List<RectangleSetting>>();
            // The new block below the line at 600 comes after block 14, which keeps its number,
            // and has none.
            Assert.Equal(new[] { "", "1;2;3;4;5", "13", "14", "" }, saved.Select(r => r.TH));
            Assert.True(form.IsDisposed);
            Assert.Equal("1", File.ReadAllText(Path.Combine(SyviviaPath, "selretia.txt")));
        }

        [Fact]
        public void S13_AnUnhandledException_IsWrittenToExceptionFile()
        {
            string home = Path.Combine(Path.GetTempPath(), "selretia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Syvivia"));
            // a config that lacks the question list: the load throws
            File.WriteAllText(Path.Combine(home, "Syvivia", "config.txt"), Config("语文", "7netomr/r1/e1/sn_语文_u1_1.jpg", true).Replace("\"lsth\"", "\"lsthx\""));
            // HOME is redirected, so the process reads the broken config from a temporary folder
            // and leaves the real one untouched.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "selreTia.exe") + "\" 1") { UseShellExecute = false };
            psi.EnvironmentVariables["HOME"] = home;
            using (Process p = Process.Start(psi))
            {
                try
                {
                    Pump(() => Directory.GetFiles(Path.Combine(home, "Syvivia"), "exception_thread_*.txt").Length > 0, 60);
                }
                finally
                {
                    // The process is killed in finally because it does not end by itself once the
                    // exception is written.
                    p.Kill();
                    p.WaitForExit();
                }
            }
            string text = File.ReadAllText(Directory.GetFiles(Path.Combine(home, "Syvivia"), "exception_thread_*.txt").Single());
            // The exception file is JSON, and its Message names the missing key.
            Assert.Contains("lsth", JsonMapper.ToObject(text)["Message"].ToString());
            Directory.Delete(home, true);
        }

        [Fact]
        public void LinesToBlocks_NestedLinesSplitOnlyTheirBlock_AndBlocksKeepTheirSettingsByCorner()
        {
            // a column line inside the 13 block, and a row line inside its left part
            Get<List<LineF>>("verticalLines").Add(new LineF(300, 295, 300, 535));
            // Index 3 keeps the rows sorted by Y: 0, 115, 295, 400, 535, 876.
            Get<List<LineF>>("horizontalLines").Insert(3, new LineF(0, 400, 300, 400));
            Call("UpdateRectangleSettings");
            // The column line splits only 295..535. The row at 400 then splits only its left part,
            // giving heights 105 and 135.
            Assert.Equal(new[] {
                new RectangleF(0, 0, 619, 115), new RectangleF(0, 115, 619, 180),
                new RectangleF(0, 295, 300, 105), new RectangleF(0, 400, 300, 135), new RectangleF(300, 295, 319, 240),
                new RectangleF(0, 535, 619, 341) }, Regions);
            Assert.Equal(new[] { "", "1;2;3;4;5", "13", "", "", "14" }, Settings.Select(r => r.TH));
            // Blocks keep their settings by top-left corner. (0,295) still matches the old 13
            // block; the two new corners get -2 and no number.
            Assert.Equal(new[] { 4, 1, 2, -2, -2, 2 }, Settings.Select(r => r.Type));
        }

        private string SaveMessage()
        {
            // Save runs outside the form's own flow, so the zoom, the fitted lines and the blocks
            // are rebuilt after it, and each call in a row starts from the shown state.
            string msg = (string)Call("Save");
            float[] scalers = Get<float[]>("scalerValues");
            Call("Scaling", scalers[Get<int>("currentScalerIndex")]);
            var pb = Get<PictureBox>("pictureBoxImage");
            Call("RepairLines", pb.Width, pb.Height);
            Call("UpdateRectangleSettings");
            return msg;
        }

        [Fact]
        public void Save_RefusesMissingNumbers_MixedTypes_NumbersInTwoBlocks_AndUncoveredQuestions()
        {
            Settings[2].TH = "";
            Assert.Equal("请设置主观题(在线评阅)题号", SaveMessage());
            Settings[2].TH = "13";
            Settings[3].Type = 6;
            Settings[3].TH = "13";
            Assert.Equal("您设置的13题图像类型不只一个，请重新设置", SaveMessage());
            Settings[3].Type = 2;
            Settings[3].TH = "13;14";
            Assert.Equal("题号设置有错误，两个切割区域都存在题号 13", SaveMessage());
            Settings[3].Type = 4;
            Settings[3].TH = "";
            Assert.Equal("主观题题号 14 未完成设置", SaveMessage());
            Settings[0].Type = 1;
            Settings[0].TH = "1;2;3;4;5";
            Settings[3].Type = 2;
            Settings[3].TH = "14";
            // The same question group set on two objective blocks is refused with the block count.
            Assert.StartsWith("您设置的图像类型为 客观题(机器识别)，题组为 1;2;3;4;5，切块数量为2", SaveMessage());
            Assert.False(File.Exists(Posted));
        }

        [Fact]
        public void AutomaticCutting_TwoColumnSheet_ColumnsBySplitLines_TypesByBubbles()
        {
            // left column: a bubble box over an answer box; right column: one tall answer box
            var boxes = new List<Rectangle> { new Rectangle(60, 100, 500, 300), new Rectangle(60, 450, 500, 350), new Rectangle(680, 100, 500, 700) };
            Set("backupImage", Sheet(1240, 877, boxes));
            Set("splitLines", new List<int> { 620 });
            Assert.True((int)Call("AutoCuttingPaper") > 0);
            // The split at 620 becomes a full-height column line between the two columns' boxes.
            Assert.Contains(Get<List<LineF>>("verticalLines"), l => l.X1 > 560 && l.X1 < 680 && l.Y1 == 0 && l.Y2 == 876);
            int[] expected = { 1, 2, 2 };
            for (int i = 0; i < boxes.Count; i++)
            {
                Point centre = new Point(boxes[i].X + boxes[i].Width / 2, boxes[i].Y + boxes[i].Height / 2);
                int index = Regions.FindIndex(r => r.Contains(centre));
                Assert.True(Regions[index].Contains(boxes[i]));
                Assert.Equal(expected[i], Settings[index].Type);
            }
            Assert.Equal(Regions.Count, Settings.Count);

            Set("backupImage", Sheet(1240, 877, new List<Rectangle>()));
            Assert.Equal(-1, (int)Call("AutoCuttingPaper"));
        }

        [Fact]
        public void AutomaticCutting_AtAZoom_ScalesTheLinesFoundOnTheSheet_KeepsTheClassificationRegions()
        {
            // the left column's right line falls within 2 px of the last column of the sheet shown at 50 %
            Set("backupImage", Sheet(1240, 877, new List<Rectangle> { new Rectangle(60, 100, 546, 300), new Rectangle(700, 100, 480, 300) }));
            Set("splitLines", new List<int> { 650 });
            Call("AutoCuttingPaper");
            // The left box's right edge at 606 plus its anti-aliased stroke yields a line near 620
            // but not on it.
            float near = Get<List<LineF>>("verticalLines").Select(l => l.X1).Single(x => x >= 617 && x <= 621);
            Assert.NotEqual(620, near);
            // This region is given at the shown scale, and cutting again must leave it unchanged.
            Get<List<ClassfyRegionSettingF>>("classfySettings").Add(new ClassfyRegionSettingF { TH = "14", X = 345, Y = 25, Width = 65, Height = 22 });
            Answering("OK", () => Call("pictureBoxAutoCutting_Click", null, EventArgs.Empty));
            Pump(() => Get<List<LineF>>("verticalLines").Max(l => l.X1) < 700);
            // The line found at full size is halved for the 50 % view and rounded to one decimal.
            Assert.Contains(Get<List<LineF>>("verticalLines"), l => l.X1 == (float)Math.Round(near * 0.5, 1));
            Assert.Equal(new RectangleF(345, 25, 65, 22), Get<List<ClassfyRegionSettingF>>("classfySettings").Single().Region);   // drawn at the shown scale: kept
        }
    }
}
