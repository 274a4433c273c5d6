using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using velmeVik;
using Xunit;

namespace Syvivia.Tests
{
    /// <summary>001 velmeVik: the launcher's steps as Form1 joins them, against stubs/server.</summary>
    public class VelmeVikTests : IClassFixture<StubServerFixture>
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own dir and Guid-named
        /// folder.
        /// </summary>
        private readonly StubServerFixture s;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velmevik-" + Guid.NewGuid().ToString("N"));

        public VelmeVikTests(StubServerFixture s)
        {
            this.s = s;
            // The update test copies applets into this folder, and the L2 test puts its fake
            // applet here.
            Directory.CreateDirectory(Path.Combine(dir, "SyviviaApplets"));
        }

        /// <summary>
        /// Passing a Type calls a static method with a null instance. The lookup covers non-public
        /// members only. Exceptions arrive wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(target is Type ? null : target, args);
        }

        [Fact]
        public void HandleArgs_ReadsTheLink_AndGetParamType_DefaultsToConfigFile()
        {
            // Passing the array itself as params makes it the argument list. Invoke writes
            // HandleArgs' ref/out results back into slots 1 to 5, which is why they start empty.
            object[] a = { "syvivia://welneVia/?formidx=3&Key=K1&ticket=T&ossserver=oss.example&type=2", "", "", "", "", "" };
            using (Form1 form = new Form1())  // disposed: its Designer timer would start obleRio from the tests' folder
            {
                Call(form, "HandleArgs", a);
                Assert.Equal(new object[] { "welneVia", "3", "K1", "T", "https://oss.example" }, new[] { a[1], a[2], a[3], a[4], a[5] });
                // The same array is reused. Only slot 5 is checked: a server that already has a
                // scheme is kept as given.
                a[0] = "syvivia://welneVia/?ossserver=http://127.0.0.1:1";
                Call(form, "HandleArgs", a);
                Assert.Equal("http://127.0.0.1:1", a[5]);
            }

            Assert.Equal((ParamTypeEnum)2, Call(typeof(Form1), "GetParamType", "syvivia://welneVia/?formidx=3&type=2"));
            // A type outside the enum and a missing type both fall back to ConfigFile.
            Assert.Equal(ParamTypeEnum.ConfigFile, Call(typeof(Form1), "GetParamType", "syvivia://welneVia/?formidx=3&type=7"));
            Assert.Equal(ParamTypeEnum.ConfigFile, Call(typeof(Form1), "GetParamType", "syvivia://welneVia/?formidx=3"));
        }

        [Fact]
        public void L1_DownloadConfig_WritesWhatTheStoreHolds_UnderEitherKeyOrder()
        {
            // The stub serves files under objects/<bucket>/. This name puts the key before
            // formidx, while the L2 test stores formidx first.
            string config = Path.Combine(s.Data, "objects", "syvivia", "appletconfig");
            Directory.CreateDirectory(config);
            File.WriteAllText(Path.Combine(config, "selreTia_K9_4.json"), "{\"exam\":\"期中\"}");
            using (Form1 form = new Form1())
            {
                // Pointed at the test folder so that config.txt is not written under the user's
                // own path.
                typeof(Form1).GetField("syviviaPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, dir);

                Assert.True((bool)Call(form, "DownloadConfig", "selreTia", "K9", "4", s.Url, StubServerFixture.Ticket));
                Assert.Equal("{\"exam\":\"期中\"}", File.ReadAllText(Path.Combine(dir, "config.txt")));
                // The stub refuses any ticket but StubServerFixture.Ticket, and DownloadConfig
                // then reports false.
                Assert.False((bool)Call(form, "DownloadConfig", "selreTia", "K9", "4", s.Url, "lapsed"));
                // The trailing "/" is dropped and a numeric ct is appended, so a pattern is
                // matched instead of an exact string.
                Assert.Matches("^4 syvivia://selreTia/\\?formidx=4&type=1&ct=\\d+$", (string)Call(form, "GetProcessArguments", "4", "syvivia://selreTia/?formidx=4&type=1/"));
            }
        }

        [Fact]
        public void L3_Update_VersionCompare_Download_Unzip_Copy_VersionTxt()
        {
            string files = Path.Combine(s.Data, "files", "appletSetup");
            Directory.CreateDirectory(files);
            // Each entry holds its own path as content, so a copied file shows which entry it came
            // from.
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(Path.Combine(files, "pkg1.zip"))))
            {
                foreach (string name in new[] { "pkg/bin/welneVia.exe", "pkg/velmeVik.exe", "pkg/syviviaUnstall.bat" })
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    byte[] b = Encoding.UTF8.GetBytes(name);
                    zip.Write(b, 0, b.Length);
                }
            }
            // No version.txt exists yet, so 2.1 counts as newer and CheckUpdate returns 1.
            File.WriteAllText(Path.Combine(s.Data, "update.json"), "{\"version\":\"2.1\",\"content\":\"c\"}");
            var helper = new InstallUpdateHelper(dir, dir, Path.Combine(dir, "SyviviaApplets"), s.Url + "/appletSetup", s.Url + "/api/Common/GetSyviviaToolUpdate", "pkg1");

            Assert.Equal(1, helper.CheckUpdate());
            Assert.Equal(0, helper.DownloadPackage());
            string msg;
            // bin/ goes into the applets folder and the uninstall script into the root.
            // velmeVik.exe does not land among the applets.
            Assert.Equal(0, helper.UndatePackage(out msg));
            Assert.Equal("pkg/bin/welneVia.exe", File.ReadAllText(Path.Combine(dir, "SyviviaApplets", "welneVia.exe")));
            Assert.True(File.Exists(Path.Combine(dir, "syviviaUnstall.bat")));
            Assert.False(File.Exists(Path.Combine(dir, "SyviviaApplets", "velmeVik.exe")));
            // The downloaded zip and its unpacked folder are removed after copying.
            Assert.False(File.Exists(Path.Combine(dir, "pkg1.zip")) || Directory.Exists(Path.Combine(dir, "pkg1")));
            Assert.Equal("2.1", File.ReadAllText(Path.Combine(dir, "version.txt")));
            // Once version.txt holds 2.1, the same check reports no update.
            Assert.Equal(0, helper.CheckUpdate());
            // An update endpoint the stub does not serve yields -1.
            Assert.Equal(-1, new InstallUpdateHelper(dir, dir, dir, s.Url, s.Url + "/api/none", "pkg1").CheckUpdate());
        }

        /// <summary>L2: a second launch hands its link to the running launcher and exits; the running one opens that link.
        /// L5: the running launcher starts obleRio again when it is gone.</summary>
        [Fact]
        public void L2_SecondLaunch_HandsItsLinkToTheRunningLauncher_L5_KeepsObleRioAlive()
        {
            // The launched processes get HOME=home, so host.txt and config.txt are read and
            // written below it.
            string home = Path.Combine(dir, "home"), config = Path.Combine(home, "Syvivia", "config.txt");
            Directory.CreateDirectory(Path.Combine(home, "Syvivia"));
            File.WriteAllText(Path.Combine(home, "Syvivia", "host.txt"), s.Url);
            string store = Path.Combine(s.Data, "objects", "syvivia", "appletconfig");
            Directory.CreateDirectory(store);
            File.WriteAllText(Path.Combine(store, "noapplet_1_K1.json"), "{\"n\":1}");
            File.WriteAllText(Path.Combine(store, "noapplet_2_K2.json"), "{\"n\":2}");
            // The install layout: the launcher and obleRio, and an applet that ends at once.
            foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (f.EndsWith(".dll") || f.EndsWith("velmeVik.exe") || f.EndsWith("obleRio.exe"))
                    File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            // The launcher starts SyviviaApplets/<applet>.exe. This copy ends at once, leaving
            // only the launcher alive.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "installhost.exe"), Path.Combine(dir, "SyviviaApplets", "noapplet.exe"));
            Func<string, Process> launch = link =>
            {
                var psi = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\"", Path.Combine(dir, "velmeVik.exe"), link)) { UseShellExecute = false };
                psi.EnvironmentVariables["HOME"] = home;
                return Process.Start(psi);
            };
            Func<string, bool> waitFor = text =>
            {
                // Polls for up to 100 × 200 ms = 20 s until config.txt holds exactly text.
                for (int i = 0; i < 100; i++, System.Threading.Thread.Sleep(200))
                    if (File.Exists(config) && File.ReadAllText(config) == text) return true;
                return false;
            };
            string link1 = "syvivia://noapplet/?formidx=1&key=K1&ticket=" + StubServerFixture.Ticket + "&ossserver=" + s.Url;
            using (Process first = launch(link1))
            {
                try
                {
                    Assert.True(waitFor("{\"n\":1}"));
                    // Same applet, other formidx and key. The second launcher must exit 0 and the
                    // first must write the second config.
                    using (Process second = launch(link1.Replace("formidx=1&key=K1", "formidx=2&key=K2")))
                    {
                        Assert.True(second.WaitForExit(20000));
                        Assert.Equal(0, second.ExitCode);
                    }
                    Assert.True(waitFor("{\"n\":2}"));
                    Assert.False(first.HasExited);

                    Func<bool> obleRioRuns = () =>
                    {
                        // Up to 50 × 200 ms = 10 s.
                        for (int i = 0; i < 50; i++, System.Threading.Thread.Sleep(200))
                            if (syvivia.Processes.GetProcessesByName("obleRio").Length > 0) return true;
                        return false;
                    };
                    Assert.True(obleRioRuns());
                    foreach (Process p in syvivia.Processes.GetProcessesByName("obleRio")) { p.Kill(); p.WaitForExit(); }
                    // Only the still-running first launcher can restart obleRio after the kill.
                    Assert.True(obleRioRuns());
                }
                finally
                {
                    // The launcher is killed first so that its timer cannot start obleRio again
                    // after the sweep below.
                    first.Kill();
                    first.WaitForExit();
                    // an obleRio that the launcher's timer started just before the kill holds port 7017 for the other tests
                    System.Threading.Thread.Sleep(1000);
                    foreach (Process p in syvivia.Processes.GetProcessesByName("obleRio")) { p.Kill(); p.WaitForExit(); }
                }
            }
        }
    }
}
