using MyOA.URIResource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using welneVia;
using Xunit;

namespace Syvivia.Tests
{
    /// <summary>002 welneVia: Form2's own steps (load, folder, download, cancel, after the run, open) against stubs/server.</summary>
    public class WelneViaTests : IClassFixture<StubServerFixture>, IDisposable
    {
        private readonly StubServerFixture s;
        private readonly string dst = Path.Combine(Path.GetTempPath(), "welnevia-" + Guid.NewGuid().ToString("N"));
        private readonly PaperDownloadConfig config = (PaperDownloadConfig)FormatterServices.GetUninitializedObject(typeof(PaperDownloadConfig));
        private Form2 form;

        public WelneViaTests(StubServerFixture s)
        {
            this.s = s;
            Directory.CreateDirectory(dst);
            string objects = Path.Combine(s.Data, "objects", "wv");
            Directory.CreateDirectory(objects);
            Image(Path.Combine(objects, "1.jpg"), 200, 300, ImageFormat.Jpeg);
            Image(Path.Combine(objects, "wm.png"), 50, 50, ImageFormat.Png);
            File.WriteAllText(Path.Combine(objects, "list.xlsx"), "xlsx");
            var rects = new List<Rectangle> { new Rectangle(10, 20, 80, 40), new Rectangle(10, 120, 80, 40) };
            var list = new PaperList { km = "数学", examName = "期末", schoolName = "", imgTypeStr = "原始答卷", checkTypeStr = "全部", DirName = "期末_数学" };
            list.tModel.Add(Paper("一中", "1001", "张三", "", "wv/1.jpg", "wv/wm.png", null, 0));
            list.tModel.Add(Paper("一中", "1002", "李四", "第17题", "wv/1.jpg", "", rects, 1));
            list.tModel.Add(Paper("一中", "1003", "王/五", "第17题", "wv/1.jpg", "", rects, 0));
            list.tModel.Add(Paper("二中", "2001", "赵六", "", "wv/1.jpg", "", null, 0));
            list.tModel.Add(Paper("二中", "2002", "钱七", "", "wv/missing.jpg", "", null, 0));
            File.WriteAllText(Path.Combine(objects, "papers.json"), list.ConvertToJsonData().ToJson());

            config.OssServer = s.Url;
            config.Ticket = StubServerFixture.Ticket;
            config.JsonKey = "wv/papers.json";
            config.ExcelKey = "wv/list.xlsx";
            config.UploadBucket = "syvivia";
            config.RU = "ru";
            config.ExamplanGuid = "eg";
            config.KM = "数学";
            config.UserCode = "u1";
            config.UserName = "王老师";
            NewForm();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dst, true);
        }

        private void NewForm()
        {
            form = new Form2();
            Field("config").SetValue(form, config);
        }

        private static PaperModel Paper(string school, string id, string name, string tz, string key, string wm, List<Rectangle> rects, int merge)
        {
            return new PaperModel { schoolName = school, unitName = "1班", studentID = id, studentName = name, course = "数学", tz = tz, tzScoreSum = 8.5, asiImagKkey = key, watermarkKey = wm, lsRect = rects ?? new List<Rectangle>(), mergeType = merge };
        }

        private static void Image(string path, int w, int h, ImageFormat format)
        {
            using (var bmp = new Bitmap(w, h))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(Color.LightGray);
                bmp.Save(path, format);
            }
        }

        private static FieldInfo Field(string name)
        {
            return typeof(Form2).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        private object Call(string name, params object[] args)
        {
            try
            {
                return typeof(Form2).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>Runs act while a timer answers the modal dialog it opens by clicking the button with the given text.</summary>
        private static void Answering(string button, Action act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (o, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    var b = Buttons(f).FirstOrDefault(c => c.Text == button);
                    if (b != null)
                        b.PerformClick();
                }
            };
            timer.Start();
            try { act(); } finally { timer.Dispose(); }
        }

        private static IEnumerable<Button> Buttons(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => x is Button b ? new[] { b } : Buttons(x));
        }

        private PaperList Load()
        {
            var list = (PaperList)Call("GetPaperList");
            Field("paperList").SetValue(form, list);
            return list;
        }

        private DoWorkEventArgs Download(double freeSpaceMb)
        {
            var args = new DoWorkEventArgs(new DownloadStarting { ResponseCount = 5, FreeSpace = freeSpaceMb, DstDir = dst, ThreadCount = 2, StartTime = DateTime.Now.ToString() });
            Call("backgroundDownload_DoWork", null, args);
            return args;
        }

        private string Label(string name)
        {
            return ((Control)Field(name).GetValue(form)).Text;
        }

        [Fact]
        public void W1_Load_FetchesThePaperList_AndShowsIt()
        {
            Load();
            Call("InitText");
            Assert.Equal("全部学校（共2个）", Label("labelSchoolNameValue"));
            Assert.Equal("5", Label("labelWaitDownNumValue"));
            Assert.Equal("期末", Label("labelExamInfo"));
            Assert.Equal("王老师（u1）", Label("labelUserInfo"));
        }

        [Fact]
        public void W2_ChooseFolder_AppendsDirName_AndShowsFreeSpace()
        {
            Load();
            ((TextBox)Field("tbExportFolder").GetValue(form)).Text = dst;
            Answering("OK", () => Call("buttonChangeDir_Click", null, EventArgs.Empty));
            Assert.Equal(Path.Combine(dst, "期末_数学"), Label("tbExportFolder"));
            Assert.True(Directory.Exists(Path.Combine(dst, "期末_数学")));
            Assert.Matches(@"^[\d.]+ [MG]B$", Label("labelFreeSpace"));
        }

        [Fact]
        public void W3_Download_NamesCutsMergesWatermarks_SchoolBySchool_UntilTheMissingImage()
        {
            var list = Load();
            var ex = Assert.Throws<Exception>(() => Download(100000));
            Assert.Equal("图像不存在", ex.Message);
            Assert.Equal(new[] { 1, 1, 1, 2 }, list.tModel.Where(m => m.studentID != "2001").Select(m => m.state).ToArray());
            using (var whole = new Bitmap(Path.Combine(dst, "一中", "1001_张三_整卷_8.5分.jpg")))
            using (var vertical = new Bitmap(Path.Combine(dst, "一中", "1002_李四_第17题_8.5分.jpg")))
            using (var horizontal = new Bitmap(Path.Combine(dst, "一中", "1003_王_五_第17题_8.5分.jpg")))
            {
                Assert.Equal(new Size(200, 300), whole.Size);
                Assert.Equal(new Size(80, 80), vertical.Size);
                Assert.Equal(new Size(160, 40), horizontal.Size);
            }
        }

        [Fact]
        public void W3_Start_EmptiesTheFolderWithItsNestedFolders()
        {
            Load();
            Directory.CreateDirectory(Path.Combine(dst, "一中", "旧", "更旧"));
            File.WriteAllText(Path.Combine(dst, "一中", "旧", "1001.jpg"), "");
            ((TextBox)Field("tbExportFolder").GetValue(form)).Text = dst;
            Answering("Cancel", () => Call("pictureStartDownload_Click", null, EventArgs.Empty));
            Assert.Empty(Directory.GetFileSystemEntries(dst));
        }

        [Fact]
        public void W4_Cancel_StopsBeforeAnyPaper()
        {
            Load();
            ((BackgroundWorker)Field("backgroundDownload").GetValue(form)).CancelAsync();
            Assert.True(Download(100000).Cancel);
            Assert.Empty(Directory.GetFiles(dst, "*.jpg", SearchOption.AllDirectories));
        }

        [Fact]
        public void ErrorCodes_LapsedTicket_AndDiskSpaceGuard()
        {
            Load();
            Assert.Equal("磁盘剩余空间不足", Assert.Throws<Exception>(() => Download(50.0001)).Message);

            // A new run: BackgroundWorker clears the cancel request only in RunWorkerAsync.
            NewForm();
            Load();
            config.Ticket = "lapsed";
            Assert.Equal("登录凭据失效或下载出错", Assert.Throws<Exception>(() => Download(100000)).Message);
        }

        [Fact]
        public void W5_AfterTheRun_SavesTheCandidateList_AndUploadsTheStatistics()
        {
            Load();
            ((TextBox)Field("tbExportFolder").GetValue(form)).Text = dst;
            Answering("OK", () => Call("backgroundDownload_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(null, null, false)));
            Assert.Equal("xlsx", File.ReadAllText(Path.Combine(dst, "考生名单.xlsx")));
            string stats = Directory.GetFiles(Path.Combine(s.Data, "objects", "syvivia", "scanninginfo2021"), "*_normal.json", SearchOption.AllDirectories).Single();
            Assert.Contains("ru_eg_数学_u1", stats);
            Assert.Contains("\"status\":\"下载正常结束\"", File.ReadAllText(stats));
        }

        [Fact]
        public void W6_ViewImages_OpensTheFolderThroughXdgOpen()
        {
            string bin = Path.Combine(dst, "bin"), log = Path.Combine(dst, "opened.txt");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + log + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            ((TextBox)Field("tbExportFolder").GetValue(form)).Text = dst;
            Call("buttonViewImage_Click", null, EventArgs.Empty);
            for (int i = 0; i < 50 && !File.Exists(log); i++)
                Thread.Sleep(100);
            Assert.Equal(dst, File.ReadAllText(log).Trim());
        }
    }
}
