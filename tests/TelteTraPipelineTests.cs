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
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using telteTra;
using velmeVik;
using Xunit;
using Form1 = telteTra.Form1;

namespace Syvivia.Tests
{
    /// <summary>
    /// 006 telteTra's pipeline (T2-T4, T6, T8, T9, T11-T15) through Form1 as Program creates it (config.txt as the launcher
    /// writes it, the image folder from the registry) against stubs/server and the TWAIN stand-in; then the rules the jobs rest on.
    /// </summary>
    public class TelteTraPipelineTests : IClassFixture<StubServerFixture>, IDisposable
    {
        private const string RegistryKey = @"HKEY_CURRENT_USER\Software\Syvivia\AppletRunning";
        private static readonly string SyviviaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
        private readonly StubServerFixture s;
        private readonly string root = Path.Combine(Path.GetTempPath(), "teltetra-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, string> kept = new Dictionary<string, string>();
        private readonly object keptFolder = Registry.GetValue(RegistryKey, "Folder", null);
        private readonly Queue<string> answers = new Queue<string>();
        private Func<Form, bool> modal = f => false;
        private Form1 form;

        public TelteTraPipelineTests(StubServerFixture s)
        {
            this.s = s;
            foreach (string name in new[] { "config.txt", "teltetra.txt", "host.txt" })
            {
                string path = Path.Combine(SyviviaPath, name);
                kept[path] = File.Exists(path) ? File.ReadAllText(path) : null;
            }
            Directory.CreateDirectory(SyviviaPath);
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(s.Data, "exams.json"), "[{\"ru\":\"r1\",\"examGuid\":\"e1\",\"examName\":\"期中考试\",\"gradeName\":\"八年级\",\"text\":\"八年级 期中考试\",\"kms\":[\"语文\"],\"autojob\":true}]");
            File.WriteAllText(Path.Combine(SyviviaPath, "config.txt"), "{\"RU\":\"r1\",\"ExamplanGuid\":\"e1\",\"ExamplanName\":\"期中考试\",\"UserCode\":\"u1\",\"UserName\":\"王老师\",\"KM\":\"语文\","
                + "\"Page\":\"双面\",\"DPI\":\"200\",\"Color\":\"0\",\"PaperCount\":\"1\",\"ticket\":\"" + StubServerFixture.Ticket + "\",\"GradeName\":\"八年级\",\"IP\":\"127.0.0.1\","
                + "\"Host\":\"" + s.Url + "\",\"ossserver\":\"" + s.Url + "\",\"ShowAutoLabel\":\"true\"}");
            File.WriteAllText(Path.Combine(SyviviaPath, "host.txt"), s.Url);
            Registry.SetValue(RegistryKey, "Folder", Convert.ToBase64String(Encoding.UTF8.GetBytes(root + "/")));
        }

        public void Dispose()
        {
            form?.Dispose();
            foreach (var k in kept)
            {
                if (k.Value == null) File.Delete(k.Key); else File.WriteAllText(k.Key, k.Value);
            }
            Registry.SetValue(RegistryKey, "Folder", keptFolder ?? string.Empty);
            Directory.Delete(root, true);
        }

        #region 会话与帮助

        /// <summary>
        /// Form1 created as Program creates it and run in its own message loop (the TWAIN stand-in's events come through the
        /// form's message filter there); the script runs once the form is shown, then the form is closed. Message boxes get the
        /// queued answers (else OK/Yes); other modal forms go to the modal hook.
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
                // Mono's Application.Run at times misses the WM_QUIT of a destroyed form: ask its loop to end again
                Application.ExitThread();
            };
            Application.Run(form);
            watcher.Dispose();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                if (modal(f))
                    continue;
                var buttons = Buttons(f).ToList();
                string text = answers.Count > 0 ? answers.Peek() : buttons.Any(b => b.Text == "OK") ? "OK" : "Yes";
                var button = buttons.FirstOrDefault(b => b.Text == text);
                if (button == null)
                    continue;
                if (answers.Count > 0)
                    answers.Dequeue();
                button.PerformClick();
            }
        }

        private static IEnumerable<Button> Buttons(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => x is Button b ? new[] { b } : Buttons(x));
        }

        private static async Task Until(Func<bool> condition, string what, int seconds = 60)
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

        private object Call(string name, params object[] args)
        {
            return CallOn(form, name, args);
        }

        private static object CallOn(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                    .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private string Folder(string name)
        {
            return Get<string>(name);
        }

        private string Stored(string key)
        {
            return Path.Combine(s.Data, "objects", key);
        }

        private string[] Posted(string action)
        {
            string file = Path.Combine(s.Data, "posted", action + ".jsonl");
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        private void PauseUpload()
        {
            Call("linkStartUpload_LinkClicked", null, null);
            Assert.False(Get<bool>("isUploading"));
        }

        private static void Old(string file, int seconds = 60)
        {
            File.SetLastWriteTime(file, DateTime.Now.AddSeconds(-seconds));
        }

        private static void Image(string path, int width, int height, Color color, ImageFormat format, int dpi = 200)
        {
            using (var bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                bmp.SetResolution(dpi, dpi);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(new SolidBrush(color), width / 4, height / 4, width / 2, height / 2);
                }
                bmp.Save(path, format);
            }
        }

        /// <summary>A BMP with a sound file header and a bit depth no decoder takes (7 bits per pixel).</summary>
        private static void Unreadable(string path)
        {
            var data = new byte[30000 + 512];
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write((byte)'B'); w.Write((byte)'M'); w.Write(54 + data.Length); w.Write(0); w.Write(54);
                w.Write(40); w.Write(100); w.Write(100); w.Write((short)1); w.Write((short)7); w.Write(0); w.Write(30000); w.Write(7874); w.Write(7874); w.Write(0); w.Write(0);
                w.Write(data);
            }
        }

        private static Color Centre(string jpeg, int x)
        {
            using (var image = new Bitmap(jpeg))
                return image.GetPixel(x, image.Height / 2);
        }

        #endregion

        #region 各项工作

        [Fact]
        public void T2_ScanPanelHandsTheFeederSheetsOverAsBmpsNamedForTheSession()
        {
            string feeder = Directory.CreateDirectory(Path.Combine(root, "feeder")).FullName;
            Image(Path.Combine(feeder, "1.bmp"), 300, 400, Color.Red, ImageFormat.Bmp);
            Image(Path.Combine(feeder, "2.bmp"), 300, 400, Color.Blue, ImageFormat.Bmp);
            Environment.SetEnvironmentVariable("SYVIVIA_SCANNER_FOLDER", feeder);
            try
            {
                Session(async () =>
                {
                    PauseUpload();
                    Call("panelScanning_Click", null, EventArgs.Empty);
                    string twain = Folder("twainFolder");
                    await Until(() => Directory.GetFiles(twain, "*.bmp").Length == 2, "two BMPs");
                    var names = Directory.GetFiles(twain).Select(Path.GetFileName).OrderBy(n => n).ToList();
                    Assert.Matches(@"^sn_语文_u1_\d{14}_0001_A\.bmp$", names[0]);
                    Assert.Equal(names[0].Replace("_A.bmp", "_B.bmp"), names[1]);
                    Assert.Equal("TWAIN stand-in scanner", Get<string>("scannerName"));
                    // the merge thread then turns the pair into one JPEG
                    string jpeg = Path.Combine(Folder("examImageFolder"), names[0].Replace("_A.bmp", ".jpg"));
                    await Until(() => File.Exists(jpeg) && Directory.GetFiles(twain).Length == 0, "merged JPEG");
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("SYVIVIA_SCANNER_FOLDER", null);
            }
        }

        [Fact]
        public void T3_MergeThreadMakesAJpegOfEachPairBacksUpTheSidesAndReportsAnUnreadableSheet()
        {
            Session(async () =>
            {
                PauseUpload();
                string twain = Folder("twainFolder"), tag = "sn_语文_u1_20260101010101";
                Image(Path.Combine(twain, tag + "_0001_A.bmp"), 300, 400, Color.Black, ImageFormat.Bmp);
                Image(Path.Combine(twain, tag + "_0001_B.bmp"), 300, 400, Color.White, ImageFormat.Bmp);
                Unreadable(Path.Combine(twain, tag + "_0002_A.bmp"));
                Image(Path.Combine(twain, tag + "_0002_B.bmp"), 300, 400, Color.Green, ImageFormat.Bmp);
                Image(Path.Combine(twain, tag + "_0003_A.bmp"), 300, 400, Color.Green, ImageFormat.Bmp);
                foreach (string f in Directory.GetFiles(twain))
                    Old(f);
                File.SetLastAccessTime(Path.Combine(twain, tag + "_0003_A.bmp"), DateTime.Now.AddSeconds(-60));

                string jpeg = Path.Combine(Folder("examImageFolder"), tag + "_0001.jpg");
                string report = Stored("7netomr/scanninginfo2021/ks/fileerror/" + DateTime.Now.ToString("yyyy-MM-dd") + "/1/r1_e1/" + tag + "_0002_A.json");
                // the last step for each sheet: the sides deleted (after the JPEG and the backups), the report, the time refreshed
                await Until(() => File.Exists(report) && Directory.GetFiles(twain).Length == 2
                    && File.GetLastAccessTime(Path.Combine(twain, tag + "_0003_A.bmp")) > DateTime.Now.AddSeconds(-30), "the three sheets handled");

                using (var image = System.Drawing.Image.FromFile(jpeg))
                    Assert.Equal(new Size(600, 400), image.Size);
                // the front left, the back right, greyed (colour 0)
                Assert.True(Centre(jpeg, 150).R < 60 && Centre(jpeg, 450).R > 200);
                string backup = Path.Combine(Folder("backupFolder"), "e1", "20260101010101");
                Assert.True(File.Exists(Path.Combine(backup, tag + "_0001_A.jpg")) && File.Exists(Path.Combine(backup, tag + "_0001_B.jpg")));
                Assert.False(File.Exists(Path.Combine(twain, tag + "_0001_A.bmp")) || File.Exists(Path.Combine(twain, tag + "_0001_B.bmp")));
                // the unreadable side is dropped, the readable one kept for another try; both are reported
                Assert.False(File.Exists(Path.Combine(twain, tag + "_0002_A.bmp")));
                Assert.True(File.Exists(Path.Combine(twain, tag + "_0002_B.bmp")));
                JsonData json = JsonMapper.ToObject(File.ReadAllText(report));
                Assert.Equal("1", json["errord"].ToString());
                Assert.Equal("True", json["validate"].ToString(), true);
                Assert.True(File.Exists(Path.Combine(Folder("errorFolder"), tag + "_0002.err")));
                // a side without its pair waits, its time refreshed; its write time stays, so a day later it is dropped
                Assert.True(File.Exists(Path.Combine(twain, tag + "_0003_A.bmp")));
                Assert.True(File.GetLastWriteTime(Path.Combine(twain, tag + "_0003_A.bmp")) < DateTime.Now.AddSeconds(-30));
            });
        }

        [Fact]
        public void T4_PausedUploadKeepsTheJpegs_ResumedItPutsThemIntoTheStoreAndSavesTheScanInfoOncePerBatch()
        {
            Session(async () =>
            {
                PauseUpload();
                string exam = Folder("examImageFolder"), tag = "sn_语文_u1_20260101020202";
                // two different images: the upload addresses come back keyed by content MD5
                foreach (string n in new[] { "_0001", "_0002" })
                {
                    Image(Path.Combine(exam, tag + n + ".jpg"), 300, 200, n == "_0001" ? Color.Red : Color.Blue, ImageFormat.Jpeg);
                    Old(Path.Combine(exam, tag + n + ".jpg"));
                }
                byte[] first = File.ReadAllBytes(Path.Combine(exam, tag + "_0001.jpg"));
                await Task.Delay(3000);
                Assert.Equal(2, Directory.GetFiles(exam).Length);
                Assert.False(File.Exists(Stored("7netomr/r1/e1/" + tag + "_0001.jpg")));

                Call("linkStartUpload_LinkClicked", null, null);
                await Until(() => Directory.GetFiles(exam).Length == 0, "uploaded");
                Assert.Equal(first, File.ReadAllBytes(Stored("7netomr/r1/e1/" + tag + "_0001.jpg")));
                Assert.True(File.Exists(Stored("7netomr/r1/e1/" + tag + "_0002.jpg")));
                string[] saved = Posted("PaperScan_SaveScanInfo").Where(l => l.Contains(tag)).ToArray();
                Assert.Single(saved);
                Assert.Equal(tag, JsonMapper.ToObject(saved[0])["filePrefix"].ToString());
            });
        }

        [Fact]
        public void T6_DeleteLinksRemoveTheShownErrorImageWithItsMarkerAndTheShownImage()
        {
            Session(async () =>
            {
                PauseUpload();
                string exam = Folder("examImageFolder"), tag = "sn_语文_u1_20260101030303";
                Image(Path.Combine(exam, tag + "_0001.jpg"), 300, 200, Color.Red, ImageFormat.Jpeg);
                File.WriteAllText(Path.Combine(Folder("errorFolder"), tag + "_0001.err"), "角标识别出错");
                Image(Path.Combine(exam, tag + "_0002.jpg"), 300, 200, Color.Blue, ImageFormat.Jpeg);

                Call("btnViewErrorImages_Click", null, EventArgs.Empty);
                Assert.NotNull(Get<PictureBox>("pictureBoxErrorImage").Image);
                Assert.Contains("角标识别出错", Get<Label>("labelPictureBox1").Text);
                answers.Enqueue("Yes");
                Call("linkDeleteCurrentErrorImage_LinkClicked", null, null);
                Assert.False(File.Exists(Path.Combine(exam, tag + "_0001.jpg")));
                Assert.False(File.Exists(Path.Combine(Folder("errorFolder"), tag + "_0001.err")));
                Assert.Null(Get<PictureBox>("pictureBoxErrorImage").Image);

                Call("btnViewAllImages_Click", null, EventArgs.Empty);
                Assert.NotNull(Get<PictureBox>("pictureBoxImage").Image);
                answers.Enqueue("No");
                Call("linkDeleteCurrentImage_LinkClicked", null, null);
                Assert.True(File.Exists(Path.Combine(exam, tag + "_0002.jpg")));
                answers.Enqueue("Yes");
                Call("linkDeleteCurrentImage_LinkClicked", null, null);
                Assert.Empty(Directory.GetFiles(exam));
                await Task.CompletedTask;
            });
        }

        [Fact]
        public void T8_UploadLocalImagesTurnsAFolderIntoJpegsInNaturalOrderAndFilesTheSummary()
        {
            string third = Directory.CreateDirectory(Path.Combine(root, "third")).FullName;
            Image(Path.Combine(third, "p1.png"), 300, 400, Color.Red, ImageFormat.Png);
            Image(Path.Combine(third, "p2.png"), 300, 400, Color.Red, ImageFormat.Png);
            Image(Path.Combine(third, "p10.jpg"), 300, 400, Color.Blue, ImageFormat.Jpeg);
            Image(Path.Combine(third, "p11.jpg"), 300, 400, Color.Blue, ImageFormat.Jpeg);
            bool started = false;
            modal = f =>
            {
                if (!(f is FileConvertingForm))
                    return false;
                if (Application.OpenForms.Cast<Form>().Any(x => x.Modal && x != f))
                    return true;
                if (!started)
                {
                    started = true;
                    typeof(FileConvertingForm).GetField("srcFolder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, third);
                    CallOn(f, "UpdateFileList");
                    Get<RadioButton>("rbPortrait", f).Checked = true;
                    // after this tick: the click opens message boxes that the next ticks answer
                    f.BeginInvoke((Action)(() => CallOn(f, "btnStartConvert_Click", null, EventArgs.Empty)));
                }
                else if (((FileConvertingForm)f).FileCount > 0)
                    f.Close();
                return true;
            };
            Session(async () =>
            {
                PauseUpload();
                Call("menuUploadLocal_Click", null, EventArgs.Empty);
                string[] jpegs = Directory.GetFiles(Folder("examImageFolder")).OrderBy(n => n).ToArray();
                Assert.Equal(2, jpegs.Length);
                Assert.Matches(@"sn_语文_u1_\d{14}_UP_0001\.jpg$", jpegs[0]);
                // duplex, not merged by the scanner: p1+p2 and p10+p11, side by side
                Assert.True(Centre(jpegs[0], 150).R > 200 && Centre(jpegs[0], 450).R > 200);
                Assert.True(Centre(jpegs[1], 150).B > 200 && Centre(jpegs[1], 450).B > 200);
                JsonData summary = JsonMapper.ToObject(File.ReadAllText(Stored("7netomr/scanninginfo2021/ks/thirdpartimage/" + DateTime.Now.ToString("yyyy-MM-dd") + "/r1_e1_语文_u1.json")));
                Assert.Equal("4", summary["filecount"].ToString());
                Assert.Equal(third, summary["srcfolder"].ToString());
                await Task.CompletedTask;
            });
        }

        [Fact]
        public void T9_UploadBackupPutsTheBackedUpSidesBackUnderThisUserAndTheyAreProcessedAgain()
        {
            Session(async () =>
            {
                PauseUpload();
                string batch = Path.Combine(Folder("backupFolder"), "e1", "20260101040404");
                Directory.CreateDirectory(batch);
                Image(Path.Combine(batch, "sn_语文_u9_20260101040404_0001_A.jpg"), 300, 400, Color.Black, ImageFormat.Jpeg);
                Image(Path.Combine(batch, "sn_语文_u9_20260101040404_0001_B.jpg"), 300, 400, Color.White, ImageFormat.Jpeg);
                answers.Enqueue("OK");
                answers.Enqueue("OK");
                Call("menuUploadBackup_Click", null, EventArgs.Empty);
                Assert.Empty(Directory.GetFiles(batch, "*_u9_*"));
                Assert.True(File.Exists(Path.Combine(Folder("twainFolder"), "sn_语文_u1_20260101040404_0001_A.bmp")));
                string jpeg = Path.Combine(Folder("examImageFolder"), "sn_语文_u1_20260101040404_0001.jpg");
                await Until(() => File.Exists(jpeg), "regenerated JPEG");
                Assert.True(Centre(jpeg, 150).R < 60 && Centre(jpeg, 450).R > 200);
            });
        }

        [Fact]
        public void T11_OtherUsersScansYesRenamesThemForThisUser_NoDeletesThem_OutdatedOnesGoUnasked()
        {
            Session(async () =>
            {
                PauseUpload();
                string exam = Folder("examImageFolder");
                string recent = DateTime.Now.AddDays(-2).ToString("yyyyMMddHHmmss");
                Image(Path.Combine(exam, "sn_语文_u9_" + recent + "_0001.jpg"), 30, 20, Color.Red, ImageFormat.Jpeg);
                Image(Path.Combine(exam, "sn_语文_u8_" + recent + "_0007.jpg"), 30, 20, Color.Red, ImageFormat.Jpeg);
                Image(Path.Combine(exam, "sn_语文_u9_20200101000000_0002.jpg"), 30, 20, Color.Red, ImageFormat.Jpeg);
                Image(Path.Combine(exam, "sn_语文_u9.jpg"), 30, 20, Color.Red, ImageFormat.Jpeg);

                answers.Enqueue("Yes");
                Assert.True((bool)Call("CheckOtherUserScannedImages", 1));
                var names = Directory.GetFiles(exam).Select(Path.GetFileName).OrderBy(n => n).ToList();
                Assert.Equal(2, names.Count);
                string now = Get<DateTime>("serverTime").AddSeconds(Get<long>("secondsElapsed")).ToString("yyyyMMdd");
                // one time for all, the other account after R, a page number each
                Assert.All(names, n => Assert.Matches("^sn_语文_u1_" + now + @"\d{6}_Ru[89]P000[12]\.jpg$", n));
                Assert.Equal(names[0].Substring(0, 23), names[1].Substring(0, 23));
                Assert.Equal(new[] { "Ru8P0001.jpg", "Ru9P0002.jpg" }, names.Select(n => n.Substring(24)));   // numbered in name order

                Image(Path.Combine(exam, "sn_语文_u9_" + recent + "_0003.jpg"), 30, 20, Color.Red, ImageFormat.Jpeg);
                answers.Enqueue("No");
                answers.Enqueue("OK");
                Assert.False((bool)Call("CheckOtherUserScannedImages", 1));
                Assert.Equal(2, Directory.GetFiles(exam).Length);
                await Task.CompletedTask;
            });
        }

        [Fact]
        public void T12_ClosingFlushesTheLogsWritesTheStatusFileAndSendsTheNotices()
        {
            string log = null;
            int mq = Posted("Common_MQScanInfo").Length, jobs = Posted("Examinee_ScanAutoJob").Length;
            Session(async () =>
            {
                Assert.Equal("0", File.ReadAllText(Path.Combine(SyviviaPath, "teltetra.txt")));
                log = Path.Combine(Folder("logFolder"), "info_2020-01-01_10_00.txt");
                File.WriteAllText(log, "扫描记录");
                await Task.CompletedTask;
            });
            Assert.Equal("1", File.ReadAllText(Path.Combine(SyviviaPath, "teltetra.txt")));
            Assert.False(File.Exists(log));
            Assert.Contains("扫描记录", File.ReadAllText(Stored("7netomr/scanninginfo2021/ks/log/" + DateTime.Now.ToString("yyyy-MM-dd") + "/r1_e1_语文_u1/info_2020-01-01_10.txt")));
            Assert.Equal(mq + 2, Posted("Common_MQScanInfo").Length);  // on load and on close
            for (int i = 0; i < 100 && Posted("Examinee_ScanAutoJob").Length == jobs; i++)
                Thread.Sleep(100);
            Assert.Equal("{\"examguid\":\"e1\",\"km\":\"语文\"}", Posted("Examinee_ScanAutoJob").Last());
        }

        [Fact]
        public void T13_TimerSendsTheMQNoticeEverySixtySecondsAndFetchesTheCountsEveryThirty()
        {
            Session(async () =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Stored("7netomr/r1/e1/x")));
                File.WriteAllText(Stored("7netomr/r1/e1/sn_语文_u1_20260101050505_0001.jpg"), "jpg");
                Directory.CreateDirectory(Path.GetDirectoryName(Stored("7netomr/scanninginfo2021/ks/fileerror/2026-01-01/1/r1_e1/x")));
                File.WriteAllText(Stored("7netomr/scanninginfo2021/ks/fileerror/2026-01-01/1/r1_e1/sn_语文_u1_20260101050505_0002_A.json"), "{}");
                int mq = Posted("Common_MQScanInfo").Length;
                var secondsElapsed = typeof(Form1).GetField("secondsElapsed", BindingFlags.Instance | BindingFlags.NonPublic);

                secondsElapsed.SetValue(form, 59L);
                Call("timer_Tick", null, EventArgs.Empty);
                Assert.Equal(mq + 1, Posted("Common_MQScanInfo").Length);
                secondsElapsed.SetValue(form, 89L);
                Call("timer_Tick", null, EventArgs.Empty);
                Assert.Equal(mq + 1, Posted("Common_MQScanInfo").Length);
                // what the store holds for this exam and subject: uploaded images, error reports
                string[] keys = Directory.GetFiles(Path.Combine(s.Data, "objects"), "*", SearchOption.AllDirectories).Select(k => k.Replace('\\', '/')).ToArray();
                Assert.Equal("未识别：" + keys.Count(k => Regex.IsMatch(k, "/e1/sn_语文_[^/]*\\.jpg$")), Get<Label>("labelFresh").Text);
                Assert.Equal("异常数：" + keys.Count(k => Regex.IsMatch(k, "/fileerror/[^/]+/[^/]+/r1_e1/sn_语文_")), Get<Label>("labelException").Text);
                Assert.NotEqual("异常数：0", Get<Label>("labelException").Text);
                await Task.CompletedTask;
            });
        }

        [Fact]
        public void T14_LogFilesGoToOneObjectAnHourInFileOrder_TheCurrentMinuteWaitsUntilClosing_OldFilesExpire()
        {
            string logs = Directory.CreateDirectory(Path.Combine(root, "log")).FullName;
            string prefix = "7netomr/scanninginfo2021/ks/log/2026-01-01/r1_e1_语文_u1";
            var files = new[] { "info_2020-01-01_10_00.txt", "info_2020-01-01_10_30.txt", "error_2020-01-01_11_05.txt", "info_2020-01-01_12_00.txt" };
            for (int i = 0; i < files.Length; i++)
            {
                File.WriteAllText(Path.Combine(logs, files[i]), i == 3 ? "" : "<" + i + ">\n");
                File.SetLastWriteTime(Path.Combine(logs, files[i]), DateTime.Now.AddHours(i - 10));
            }
            string current = "debug_" + DateTime.Now.ToString("yyyy-MM-dd_HH_mm") + ".txt";
            File.WriteAllText(Path.Combine(logs, current), "now");
            var logFile = new LogFile(logs, 2, 1);

            logFile.TimingUpload(s.Url, StubServerFixture.Ticket, prefix, "*.txt", false);
            Assert.Equal("《0》\n《1》\n", File.ReadAllText(Stored(prefix + "/info_2020-01-01_10.txt")));
            Assert.Equal("《2》\n", File.ReadAllText(Stored(prefix + "/error_2020-01-01_11.txt")));
            Assert.False(File.Exists(Stored(prefix + "/info_2020-01-01_12.txt")));
            Assert.Equal(new[] { current }, Directory.GetFiles(logs).Select(Path.GetFileName));

            logFile.TimingUpload(s.Url, StubServerFixture.Ticket, prefix, "*.txt", true);
            Assert.Empty(Directory.GetFiles(logs));
            Assert.Equal("now", File.ReadAllText(Stored(prefix + "/" + current.Substring(0, current.LastIndexOf('_')) + ".txt")));

            File.WriteAllText(Path.Combine(logs, "a.txt"), "a");
            File.WriteAllText(Path.Combine(logs, "b.txt"), "b");
            File.SetLastWriteTime(Path.Combine(logs, "a.txt"), DateTime.Now.AddDays(-3));
            logFile.ClearExpiredLogFiles();
            Assert.Equal(new[] { "b.txt" }, Directory.GetFiles(logs).Select(Path.GetFileName));
        }

        [Fact]
        public void T15_BackupHousekeepingDropsEmptyOldExamsOldBatchesAndTheOldSiblingFolders()
        {
            string backup = Directory.CreateDirectory(Path.Combine(root, "backup")).FullName;
            string oldExam = Directory.CreateDirectory(Path.Combine(backup, "eold")).FullName;
            string keptExam = Directory.CreateDirectory(Path.Combine(backup, "ekept")).FullName;
            string oldBatch = Directory.CreateDirectory(Path.Combine(backup, "e1", "20260101000000")).FullName;
            string newBatch = Directory.CreateDirectory(Path.Combine(keptExam, "20260102000000")).FullName;
            Directory.CreateDirectory(Path.Combine(root, "backupdes", "x"));
            Directory.CreateDirectory(Path.Combine(root, "backupsrc"));
            Directory.SetLastWriteTime(oldExam, DateTime.Now.AddDays(-16));
            Directory.SetLastWriteTime(keptExam, DateTime.Now.AddDays(-16));
            Directory.SetLastWriteTime(oldBatch, DateTime.Now.AddDays(-11));
            Directory.SetLastWriteTime(newBatch, DateTime.Now.AddDays(-9));

            var manager = new BackupManager(backup, "e1", "20260103000000");
            Assert.False(Directory.Exists(Path.Combine(root, "backupdes")) || Directory.Exists(Path.Combine(root, "backupsrc")));
            manager.Start();
            for (int i = 0; i < 100 && Directory.Exists(oldBatch); i++)
                Thread.Sleep(100);
            Assert.False(Directory.Exists(oldExam));
            Assert.False(Directory.Exists(oldBatch));
            Assert.True(Directory.Exists(newBatch));
            Assert.Equal(Path.Combine(backup, "e1", "20260104000000"), manager.GetBackupBatchDir("sn_语文_u1_20260104000000_0001_A.bmp"));
            Assert.True(Directory.Exists(Path.Combine(backup, "e1", "20260104000000")));
            Assert.Equal("", manager.GetBackupBatchDir("sn_语文.bmp"));
        }

        #endregion

        #region 规则

        /// <summary>A JPEG on disk and its upload request; the signed address is for another key, so the object's place tells the route.</summary>
        private UploadUrlInput Input(string name, out string url)
        {
            string file = Path.Combine(root, name);
            Image(file, 30, 20, Color.Red, ImageFormat.Jpeg);
            byte[] buffer = File.ReadAllBytes(file);
            var input = new UploadUrlInput { File = file, Name = name, MD5 = new MyOA.URIResource.MD5().CreateMDString(buffer), Meta = "{\"name\":\"" + name + "\"}", Path = "7netomr/r1/e1/" + name, Type = "image/jpeg", Buffer = buffer };
            var signing = new UploadUrlInput { MD5 = input.MD5, Path = "oss/" + name, Type = input.Type };
            url = OSSOperation.GetUploadAddress(new List<UploadUrlInput> { signing }, s.Url, StubServerFixture.Ticket)[input.MD5].ToString();
            return input;
        }

        private string Route(string name)
        {
            return File.Exists(Stored("oss/" + name)) ? "oss" : File.Exists(Stored("7netomr/r1/e1/" + name)) ? "www" : "none";
        }

        [Fact]
        public void UploadFallsBackFromTheStoreToTheProxyToTheWebApi_ARouteFailingTenTimesIsSkipped()
        {
            var manager = new UploadManager("h", s.Url, StubServerFixture.Ticket, "7netomr", "r1", "e1", 200, 2);
            string url;

            var input = Input("a.jpg", out url);
            UploadResult result = manager.Upload(input, url);
            Assert.True(result.Result);
            Assert.Empty(result.LocalLogs);
            Assert.Equal("oss", Route("a.jpg"));

            // the store unreachable: the proxy (host.txt) takes the same signed path
            for (int i = 0; i < 10; i++)
            {
                input = Input("b" + i + ".jpg", out url);
                result = manager.Upload(input, url.Replace(s.Url, "http://127.0.0.1:1"));
                Assert.True(result.Result);
                Assert.Single(result.LocalLogs);
                Assert.StartsWith("上传图像出错=>TransferFileToOSS@", result.LocalLogs[0]);
                Assert.Equal("oss", Route("b" + i + ".jpg"));
            }
            // ten store failures: the store is no longer tried, the proxy is
            input = Input("c.jpg", out url);
            result = manager.Upload(input, url.Replace(s.Url, "http://127.0.0.1:1"));
            Assert.True(result.Result);
            Assert.Empty(result.LocalLogs);

            // a refused signature: store and proxy fail, the web API takes it under the exam's key
            for (int i = 0; i < 10; i++)
            {
                input = Input("d" + i + ".jpg", out url);
                result = manager.Upload(input, url.Replace("Signature=", "Signature=0"));
                Assert.True(result.Result);
                Assert.Equal("www", Route("d" + i + ".jpg"));
            }
            // ten proxy failures: straight to the web API, even with a good address
            input = Input("e.jpg", out url);
            result = manager.Upload(input, url);
            Assert.True(result.Result);
            Assert.Empty(result.LocalLogs);
            Assert.Equal("www", Route("e.jpg"));

            // no address at all: the web API
            var manager2 = new UploadManager("h", s.Url, StubServerFixture.Ticket, "7netomr", "r1", "e1", 200, 2);
            input = Input("f.jpg", out url);
            Assert.True(manager2.Upload(input, "").Result);
            Assert.Equal("www", Route("f.jpg"));
        }

        [Fact]
        public void FileAgesAndPairs_UploadWaitsEightSeconds_SidesPairAByAndBByA()
        {
            Session(async () =>
            {
                string file = Path.Combine(root, "sn_语文_u1_20260101060606_0001.jpg");
                File.WriteAllText(file, "x");
                Assert.False((bool)Call("FileIsExpired", file));
                Old(file, 9);
                Assert.True((bool)Call("FileIsExpired", file));
                Assert.False((bool)Call("FileIsExpired", file + ".missing"));

                Assert.Equal("/t/x_0005_B.bmp", Call("GetPairFile", "/t/x_0005_A.bmp"));
                Assert.Equal("/t/x_0005_A.bmp", Call("GetPairFile", "/t/x_0005_B.bmp"));
                Assert.Equal("", Call("GetPairFile", "/t/x_0005.bmp"));

                Assert.Equal("sn_语文_u1_20260101060606", Call("GetFilePreffix", "sn_语文_u1_20260101060606_0001.jpg"));
                Assert.Equal("sn_语文_u1_20260101060606_UP", Call("GetFilePreffix", "sn_语文_u1_20260101060606_UP_0001.jpg"));
                Assert.Equal(Path.Combine(Folder("errorFolder"), "sn_语文_u1_20260101060606_0001.err"), Call("GetErrorFilename", file));
                await Task.CompletedTask;
            });
        }

        #endregion
    }
}
