using Microsoft.Win32;
using MyOA.URIResource;
using SyviviaApplet.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using telteTra;
using Xunit;
using Form1 = telteTra.Form1;

namespace Syvivia.Tests
{
    /// <summary>
    /// 006 telteTra's start and its own jobs (T1, T5, T7, T10, T16, T17) through Form1 as Program creates it (config.txt as the
    /// launcher writes it, the image folder from the registry Folder) against stubs/server; then the rules they rest on.
    /// </summary>
    public class TelteTraTests : IClassFixture<StubServerFixture>, IDisposable
    {
        private const string RegistryKey = @"HKEY_CURRENT_USER\Software\Syvivia\AppletRunning";
        private static readonly string SyviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
        private static readonly string Desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        private readonly StubServerFixture s;
        private readonly string root = Path.Combine(Path.GetTempPath(), "teltetra-start-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, string> kept = new Dictionary<string, string>();
        private readonly object keptFolder = Registry.GetValue(RegistryKey, "Folder", null);
        private readonly bool desktopMade = !Directory.Exists(Desktop);
        private readonly List<string> seen = new List<string>();
        private Func<Form, bool> modal = f => false;
        private Form1 form;

        public TelteTraTests(StubServerFixture s)
        {
            this.s = s;
            foreach (string name in new[] { "config.txt", "teltetra.txt", "scanner.setting", "setting1.txt", "setting2.txt" })
            {
                string path = Path.Combine(SyviviaPath, name);
                kept[path] = File.Exists(path) ? File.ReadAllText(path) : null;
                File.Delete(path);
            }
            string isr = Path.Combine(Desktop, "ISRSetting.txt");
            kept[isr] = File.Exists(isr) ? File.ReadAllText(isr) : null;
            Directory.CreateDirectory(Desktop);
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(s.Data, "exams.json"), "[{\"ru\":\"r1\",\"examGuid\":\"e1\",\"examName\":\"期中考试\",\"gradeName\":\"八年级\",\"text\":\"八年级 期中考试\",\"kms\":[\"语文\"],\"autojob\":true},"
                + "{\"ru\":\"r1\",\"examGuid\":\"e2\",\"examName\":\"期末考试\",\"gradeName\":\"九年级\",\"text\":\"九年级 期末考试\",\"kms\":[\"英语\"],\"autojob\":false}]");
            Config(Path.Combine(SyviviaPath, "config.txt"), "e1", "期中考试", "八年级", "语文", "双面", "200", "0");
            Registry.SetValue(RegistryKey, "Folder", Convert.ToBase64String(Encoding.UTF8.GetBytes(root)));
        }

        public void Dispose()
        {
            form?.Dispose();
            foreach (var k in kept)
            {
                if (k.Value == null) File.Delete(k.Key); else File.WriteAllText(k.Key, k.Value);
            }
            if (desktopMade) Directory.Delete(Desktop, true);
            Registry.SetValue(RegistryKey, "Folder", keptFolder ?? string.Empty);
            Directory.Delete(root, true);
        }

        #region 会话与帮助

        private void Config(string path, string exam, string examName, string grade, string km, string page, string dpi, string color)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "{\"RU\":\"r1\",\"ExamplanGuid\":\"" + exam + "\",\"ExamplanName\":\"" + examName + "\",\"UserCode\":\"u1\",\"UserName\":\"王老师\",\"KM\":\"" + km + "\","
                + "\"Page\":\"" + page + "\",\"DPI\":\"" + dpi + "\",\"Color\":\"" + color + "\",\"PaperCount\":\"1\",\"ticket\":\"" + StubServerFixture.Ticket + "\",\"GradeName\":\"" + grade + "\","
                + "\"IP\":\"127.0.0.1\",\"Host\":\"" + s.Url + "\",\"ossserver\":\"" + s.Url + "\",\"ShowAutoLabel\":\"true\"}");
        }

        /// <summary>
        /// Form1 created as Program creates it, in its own message loop; the script runs once the form is shown, then the
        /// form is closed. Message boxes are recorded and answered OK/Yes; other modal forms go to the modal hook.
        /// </summary>
        private void Session(Func<Task> script)
        {
            var config = (JsonData)typeof(Program).GetMethod("ReadConfig", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            form = new Form1 { AppletInfo = new AppletInfo { FormData = config } };
            Exception error = null;
            var watcher = new System.Windows.Forms.Timer { Interval = 200 };
            watcher.Tick += (o, e) => Answer();
            watcher.Start();
            form.Shown += async (o, e) =>
            {
                if (SynchronizationContext.Current == null)
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try { await script(); }
                catch (Exception ex) { error = ex; }
                form.Close();
            };
            // a modal loop ends when the form closes; Mono's Application.Run waits for a WM_QUIT that is at times lost once the form is destroyed
            form.ShowDialog();
            watcher.Dispose();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != form).ToList())
            {
                if (modal(f))
                    continue;
                var buttons = Buttons(f).ToList();
                var button = buttons.FirstOrDefault(b => b.Text == "OK") ?? buttons.FirstOrDefault(b => b.Text == "Yes");
                if (button == null)
                    continue;
                // Mono's message box draws its text itself (msgbox_text)
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
                button.PerformClick();
            }
        }

        private static IEnumerable<Button> Buttons(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => x is Button b ? new[] { b } : Buttons(x));
        }

        private static async Task Until(Func<bool> condition, string what, int seconds = 30)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !condition(); await Task.Delay(100))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException(what);
            }
        }

        private T Get<T>(string name, object target = null)
        {
            target = target ?? form;
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        private object Call(string name, params object[] args)
        {
            try
            {
                return form.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                    .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(form, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private string[] Posted(string action)
        {
            string file = Path.Combine(s.Data, "posted", action + ".jsonl");
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        private static void Jpeg(string path, Color color)
        {
            using (var bmp = new Bitmap(120, 160))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(color);
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }

        /// <summary>Three sheets and one error sheet (its .err holding the reason) of this session in the exam folder; uploading paused.</summary>
        private void Sheets()
        {
            Call("linkStartUpload_LinkClicked", null, null);
            Assert.False(Get<bool>("isUploading"));
            string exam = Get<string>("examImageFolder");
            foreach (int i in new[] { 3, 1, 2 })
                Jpeg(Path.Combine(exam, "sn_语文_u1_20260101080000_000" + i + ".jpg"), Color.White);
            Jpeg(Path.Combine(exam, "sn_语文_u1_20260101080000_0009.jpg"), Color.Red);
            File.WriteAllText(Path.Combine(Get<string>("errorFolder"), "sn_语文_u1_20260101080000_0009.err"), "图像无法读取：测试原因");
            Call("btnViewAllImages_Click");
        }

        #endregion

        #region 各项工作

        [Fact]
        public void T1_StartReadsTheSettingsMakesTheDataFoldersUnderTheImageFolderStartsTheWorkersAndFillsTheLabels()
        {
            File.WriteAllText(Path.Combine(SyviviaPath, "scanner.setting"), "{\"brightness\":100,\"contrast\":500,\"doubleFeedDetection\":false}");
            File.WriteAllText(Path.Combine(SyviviaPath, "setting2.txt"), "{\"a\":2,\"b\":0,\"c\":1,\"d\":15,\"r\":0}");
            Session(async () =>
            {
                foreach (string folder in new[] { "twain", "error", "log", "backup", Path.Combine("exam", "e1", "语文") })
                    Assert.True(Directory.Exists(Path.Combine(root, folder)), folder);
                Assert.Equal(Path.Combine(root, "exam", "e1", "语文"), Get<string>("examImageFolder"));
                Assert.Equal(new[] { 100, 500, 2, 0, 1, 15, 0 }, new[] { "brightness", "contrast", "detectA4Direction", "deskew", "scratch", "corner", "removeBlackFrame" }.Select(n => Get<int>(n)));
                Assert.False(Get<bool>("doubleFeedDetection"));
                Assert.True(new[] { "createImageThread", "mergeImageThread", "uploadImageThread" }.All(t => Get<Thread>(t).IsAlive));
                Assert.Equal("0", File.ReadAllText(Path.Combine(SyviviaPath, "teltetra.txt")));
                // IsMQScanInfo: autojob of e1 is true, so MQScanInfo is sent and the counters are shown
                Assert.True(Get<bool>("needSendToMQ"));
                Assert.True(Get<Panel>("panelExceptionState").Visible);
                Assert.Contains(Posted("Common_MQScanInfo"), l => l.Contains("\"examguid\":\"e1\""));
                Assert.Equal("语文", Get<Label>("labelKmInfo").Text);
                Assert.Equal("期中考试-【八年级】", Get<Label>("labelExamInfo").Text);
                Assert.Equal("王老师（u1）", Get<Label>("labelUserInfo").Text);
                Assert.Equal("双面灰度扫描 200DPI", Get<Label>("labelScanningSetting").Text);
                await Until(() => Get<TextBox>("textBoxMessage").Lines.Length == 3, "worker threads logged");
            });
        }

        [Fact]
        public void T5_ProgressShowsTheSheetsInNameOrderNavigatesSwitchesViewsAndPreviewsOnDoubleClick()
        {
            var previews = new List<Color>();
            modal = f =>
            {
                if (f.GetType().Name != "PreviewForm") return false;
                previews.Add(((Bitmap)((PictureBox)f.Controls.Find("pictureBoxImage", true)[0]).Image).GetPixel(60, 80));
                f.Close();
                return true;
            };
            Session(async () =>
            {
                Sheets();
                Label label = Get<Label>("labelPictureBox2"), error = Get<Label>("labelPictureBox1");
                Assert.StartsWith("当前图像：1 / 3，sn_语文_u1_20260101080000_0001.jpg", label.Text);
                Click("btnPictureBox2Next");
                Assert.StartsWith("当前图像：2 / 3，sn_语文_u1_20260101080000_0002.jpg", label.Text);
                Click("btnPictureBox2Last");
                Click("btnPictureBox2Next");
                Assert.StartsWith("当前图像：3 / 3，", label.Text);
                Click("btnPictureBox2Previous");
                Assert.StartsWith("当前图像：2 / 3，", label.Text);
                Click("btnPictureBox2First");
                Click("btnPictureBox2Previous");
                Assert.StartsWith("当前图像：1 / 3，", label.Text);

                Click("btnViewErrorImages");
                Assert.True(Get<Panel>("panelViewErrorImages").Visible && !Get<Panel>("panelViewAllImages").Visible);
                Assert.StartsWith("当前图像：1 / 1，sn_语文_u1_20260101080000_0009.jpg", error.Text);
                Assert.EndsWith("图像无法读取：测试原因", error.Text);
                Click("btnViewUploadMessages");
                Assert.True(Get<Panel>("panelViewMessages").Visible && !Get<Panel>("panelViewErrorImages").Visible);

                // the timer shows the counts: 0 BMPs to make, 4 JPEGs to upload, 3 sheets and 1 error sheet
                await Until(() => Get<Label>("labelNumUploading").Text == "0 / 4", "progress");
                Assert.Equal("图像预览(3)", Get<Button>("btnViewAllImages").Text);
                Assert.Equal("异常图像(1)", Get<Button>("btnViewErrorImages").Text);

                Call("pictureBoxErrorImage_DoubleClick", null, EventArgs.Empty);
                Call("pictureBoxImage_DoubleClick", null, EventArgs.Empty);
                Assert.Equal(2, previews.Count);
                Assert.True(previews[0].R > 200 && previews[0].G < 50, "the error sheet (red)");
                Assert.True(previews[1].R > 200 && previews[1].G > 200, "the current sheet (white)");
            });
        }

        [Fact]
        public void T7_MessageLogKeepsTheLastTenLinesAndClearingEmptiesIt()
        {
            Session(async () =>
            {
                for (int i = 0; i < 12; i++)
                    Call("Loging", "消息" + i);
                Call("btnViewUploadMessages_Click", null, EventArgs.Empty);
                await Until(() => Get<TextBox>("textBoxMessage").Lines.Length == 10, "ten lines");
                Assert.EndsWith("消息11", Get<TextBox>("textBoxMessage").Lines.Last());
                Assert.EndsWith("消息2", Get<TextBox>("textBoxMessage").Lines.First());
                Call("linkClearMessage_LinkClicked", null, null);
                Assert.Empty(Get<TextBox>("textBoxMessage").Lines);
                Call("Loging", "新消息");
                await Until(() => Get<TextBox>("textBoxMessage").Lines.Length == 1, "one line after clearing");

                // the three worker threads log while the timer shows the lines
                await Task.WhenAll(Enumerable.Range(0, 3).Select(n => Task.Run(() =>
                {
                    for (int i = 0; i < 20000; i++)
                        Call("Loging", "线程" + n);
                })));
                Assert.Equal(10, Get<List<string>>("loglines").Count);
            });
        }

        [Fact]
        public void T10_SwitchSubjectTakesTheAppletConfigFromTheLaunchersBucketIntoConfigTxtAndResetsTheSession()
        {
            // the config of e2/英语 is where the launcher keeps applet configs: syvivia/appletconfig/...
            Config(Path.Combine(s.Data, "objects", "syvivia", "appletconfig", "telteTra_1_r1_e2_英语_u1.json"), "e2", "期末考试", "九年级", "英语", "单面", "300", "1");
            modal = f =>
            {
                if (f.GetType().Name != "FormSwitchKM") return false;
                var exam = (ComboBox)f.Controls.Find("cbExam", true)[0];
                var km = (ComboBox)f.Controls.Find("cmKM", true)[0];
                if (exam.Items.Count < 2) return true;
                if (exam.SelectedIndex != 1) { exam.SelectedIndex = 1; return true; }
                if (km.SelectedIndex < 0) { if (km.Items.Count > 0) km.SelectedIndex = 0; return true; }
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                return true;
            };
            Session(async () =>
            {
                Call("btnSwitchKM_Click", null, EventArgs.Empty);
                Assert.Contains("\"ExamplanGuid\":\"e2\"", File.ReadAllText(Path.Combine(SyviviaPath, "config.txt")));
                Assert.Equal(Path.Combine(root, "exam", "e2", "英语"), Get<string>("examImageFolder"));
                Assert.True(Directory.Exists(Get<string>("examImageFolder")));
                Assert.Equal("sn_英语_u1", Get<string>("fileTag"));
                Assert.Equal(new[] { 1, 300, 1 }, new[] { "side", "dpi", "color" }.Select(n => Get<int>(n)));
                Assert.Equal("英语", Get<Label>("labelKmInfo").Text);
                Assert.Equal("期末考试-【九年级】", Get<Label>("labelExamInfo").Text);
                Assert.Equal("单面彩色扫描 300DPI", Get<Label>("labelScanningSetting").Text);
                // e2 has no autojob: MQ reporting off and the counters hidden
                Assert.False(Get<bool>("needSendToMQ"));
                Assert.False(Get<Panel>("panelExceptionState").Visible);
                Assert.Empty(seen);
                await Until(() => Posted("Examinee_ScanAutoJob").Any(l => l.Contains("\"examguid\":\"e1\"")), "ScanAutoJob of the subject left");
            });
        }

        [Fact]
        public void T16_IsrHelpIsWrittenToTheDesktopAndAnIsrScanEndingWithSheetsStillToMakeIsQuestioned()
        {
            Session(async () =>
            {
                IntPtr handle = form.Handle;
                syvivia.WinAPI.SendMessage(handle, 0x7017, IntPtr.Zero, IntPtr.Zero);
                string text = File.ReadAllText(Path.Combine(Desktop, "ISRSetting.txt"));
                Assert.Contains("【扫描模式：单层扫描】，【扫描DPI：200 DPI】", text);
                Assert.Contains("【扫描页面：双面扫描】", text);
                Assert.Single(seen);

                syvivia.WinAPI.SendMessage(handle, 0x7013, (IntPtr)1, IntPtr.Zero);
                Assert.Single(seen);
                File.WriteAllText(Path.Combine(Get<string>("twainFolder"), "sn_语文_u1_20260101080000_0001_A.bmp"), "");
                syvivia.WinAPI.SendMessage(handle, 0x7013, (IntPtr)1, IntPtr.Zero);
                Assert.Equal(2, seen.Count);
                Assert.Contains("请确认待生成图像数为0再关闭此窗体", seen[1]);
                File.Delete(Path.Combine(Get<string>("twainFolder"), "sn_语文_u1_20260101080000_0001_A.bmp"));
                await Task.Yield();
            });
        }

        [Fact]
        public void T17_ImageSettingsAreSavedPerSideOrRestoredOnCancelAndTheScannersOwnDialogLeadsToThem()
        {
            var dialogs = new List<string>();
            bool cancel = false;
            modal = f =>
            {
                if (f.GetType().Name != "ImageSettingForm") return false;
                var deskew = (CheckBox)f.Controls.Find("cbDeskew", true)[0];
                dialogs.Add(deskew.Checked ? "deskew" : "no deskew");
                deskew.Checked = !deskew.Checked;
                ((Button)f.Controls.Find(cancel ? "btnCancel" : "btnOK", true)[0]).PerformClick();
                return true;
            };
            Session(async () =>
            {
                Call("menuImageSetting_Click", null, EventArgs.Empty);
                JsonData saved = JsonMapper.ToObject(File.ReadAllText(Path.Combine(SyviviaPath, "setting2.txt")));
                Assert.Equal("0", saved["b"].ToString());
                Assert.Equal(0, Get<int>("deskew"));
                Assert.False(File.Exists(Path.Combine(SyviviaPath, "setting1.txt")));

                cancel = true;
                Call("menuImageSetting_Click", null, EventArgs.Empty);
                Assert.Equal(0, Get<int>("deskew"));
                Assert.Equal(saved.ToJson(), File.ReadAllText(Path.Combine(SyviviaPath, "setting2.txt")));

                // the scanner's own dialog (the TWAIN stand-in confirms it at once, CloseDSOK) is followed by the imaging settings
                Call("menuScannerSetting_Click", null, EventArgs.Empty);
                await Until(() => dialogs.Count == 3, "imaging settings after the scanner's dialog");
                Assert.Equal(new[] { "deskew", "no deskew", "no deskew" }, dialogs);
            });
        }

        #endregion

        #region 规则

        [Fact]
        public void ScannerSettingIsClampedAndABrokenImagingSettingFileIsDeletedKeepingTheDefaults()
        {
            File.WriteAllText(Path.Combine(SyviviaPath, "scanner.setting"), "{\"brightness\":5000,\"contrast\":-3000}");
            File.WriteAllText(Path.Combine(SyviviaPath, "setting2.txt"), "{\"a\":2}");
            File.WriteAllText(Path.Combine(SyviviaPath, "setting1.txt"), "{\"a\":4,\"b\":0,\"c\":1,\"d\":12,\"r\":0}");
            Session(async () =>
            {
                Assert.Equal(new[] { 1000, -1000 }, new[] { "brightness", "contrast" }.Select(n => Get<int>(n)));
                Assert.True(Get<bool>("doubleFeedDetection"));
                // double-sided reads setting2.txt only: it is broken, so it goes and the defaults stay
                Assert.False(File.Exists(Path.Combine(SyviviaPath, "setting2.txt")));
                Assert.Equal(new[] { 3, 1, 0, 63, 1 }, new[] { "detectA4Direction", "deskew", "scratch", "corner", "removeBlackFrame" }.Select(n => Get<int>(n)));
                await Task.Yield();
            });
        }

        [Fact]
        public void ADpiOfZeroIsReplacedBy150AndSentBackToTheServer()
        {
            Config(Path.Combine(SyviviaPath, "config.txt"), "e1", "期中考试", "八年级", "语文", "单面", "0", "2");
            Session(async () =>
            {
                Assert.Equal(150, Get<int>("dpi"));
                Assert.Equal("单面黑白扫描 150DPI", Get<Label>("labelScanningSetting").Text);
                string posted = Posted("PaperScan_SaveScannerSetting").Single();
                Assert.Contains("\"DPI\":150", posted);
                Assert.Contains("\"ASIPage\":\"单面\"", posted);
                await Task.Yield();
            });
        }

        [Fact]
        public void AnImageFolderOnADriveThisComputerLacksIsRefusedWithAMessage()
        {
            Registry.SetValue(RegistryKey, "Folder", Convert.ToBase64String(Encoding.UTF8.GetBytes(@"Q:\jaldedorOMR")));
            Session(async () => await Task.Yield());
            Assert.Contains(seen, m => m.Contains("您的电脑无Q盘"));
            Assert.Equal(string.Empty, Get<string>("twainFolder"));
        }

        [Fact]
        public void SwitchingToASubjectWhoseConfigTheStoreLacksKeepsTheSession()
        {
            modal = f =>
            {
                if (f.GetType().Name != "FormSwitchKM") return false;
                var exam = (ComboBox)f.Controls.Find("cbExam", true)[0];
                if (exam.Items.Count < 2) return true;
                if (exam.SelectedIndex != 1) { exam.SelectedIndex = 1; return true; }
                if (((ComboBox)f.Controls.Find("cmKM", true)[0]).SelectedIndex < 0) return true;
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                return true;
            };
            // under the name the code once used (septnet/...) the launcher's store holds nothing
            Config(Path.Combine(s.Data, "objects", "septnet", "appletconfig", "telteTra_1_r1_e2_英语_u1.json"), "e2", "期末考试", "九年级", "英语", "单面", "300", "1");
            File.Delete(Path.Combine(s.Data, "objects", "syvivia", "appletconfig", "telteTra_1_r1_e2_英语_u1.json"));
            Session(async () =>
            {
                Call("btnSwitchKM_Click", null, EventArgs.Empty);
                Assert.Contains(seen, m => m.Contains("切换科目下载数据失败"));
                Assert.Equal("sn_语文_u1", Get<string>("fileTag"));
                Assert.Contains("\"ExamplanGuid\":\"e1\"", File.ReadAllText(Path.Combine(SyviviaPath, "config.txt")));
                await Task.Yield();
            });
        }

        #endregion
    }
}
