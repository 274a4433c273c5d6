using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The installer stops the suite's tools machine-wide (obleRio among them): no test class runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syvivia.Tests
{
    /// <summary>
    /// One stub server for the whole class; the test writes its data files before each host run.
    /// </summary>
    public class DorveRioTests : IClassFixture<StubServerFixture>
    {
        private readonly StubServerFixture s;

        public DorveRioTests(StubServerFixture s)
        {
            this.s = s;
        }

        private static int RunHost(string home, string mode, string dll)
        {
            // Both paths are quoted, so a temp folder with spaces still reaches installhost.exe as
            // one argument.
            var psi = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "installhost.exe"), mode, dll)) { UseShellExecute = false };
            // HOME decides where the host reads Syvivia/host.txt and writes Syvivia/version.txt.
            psi.EnvironmentVariables["HOME"] = home;
            using (var p = Process.Start(psi))
            {
                // No timeout: a host that hangs holds the suite.
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>D1: the host runs before-install (clear the install folder, choose the API from the store's environment) and after-install (version.txt).</summary>
        [Fact]
        public void Install_ClearsNonBinaries_WritesVersionFromTheApi()
        {
            var root = Path.Combine(Path.GetTempPath(), "dorverio-" + Guid.NewGuid().ToString("N"));
            string home = Path.Combine(root, "home"), dir = Path.Combine(root, "Install");  // capitals: the host hands on the path as given
            Directory.CreateDirectory(Path.Combine(home, "Syvivia"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            // host.txt points the host at the stub server.
            File.WriteAllText(Path.Combine(home, "Syvivia", "host.txt"), s.Url);
            Directory.CreateDirectory(Path.Combine(s.Data, "files", "wwwfile", "appletSetup"));
            // The file name is spelt as the store serves it; "uat" selects which API the host
            // calls.
            File.WriteAllText(Path.Combine(s.Data, "files", "wwwfile", "appletSetup", "enviroment.txt"), "uat");
            // After-install writes this version into version.txt.
            File.WriteAllText(Path.Combine(s.Data, "update.json"), "{\"version\":\"2026121401\",\"content\":\"\"}");
            // Clearing must spare these binaries, the .InstallState file and anything in
            // subfolders; only readme.txt goes.
            foreach (var f in new[] { "dorveRio.dll", "velmeVik.exe", "MyOA.URIResource.dll", "syvivia.dll", "Newtonsoft.Json.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(dir, f));
            File.WriteAllText(Path.Combine(dir, "readme.txt"), "x");
            File.WriteAllText(Path.Combine(dir, "dorveRio.InstallState"), "x");
            File.WriteAllText(Path.Combine(dir, "sub", "keep.txt"), "x");

            Assert.Equal(0, RunHost(home, "/i", Path.Combine(dir, "dorveRio.dll")));
            Assert.False(File.Exists(Path.Combine(dir, "readme.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "dorveRio.InstallState")));
            Assert.True(File.Exists(Path.Combine(dir, "sub", "keep.txt")));
            Assert.Equal("2026121401", File.ReadAllText(Path.Combine(home, "Syvivia", "version.txt")));

            // An API that does not answer status 200 leaves version.txt as it was.
            File.Delete(Path.Combine(s.Data, "update.json"));
            Assert.Equal(0, RunHost(home, "/i", Path.Combine(dir, "dorveRio.dll")));
            Assert.Equal("2026121401", File.ReadAllText(Path.Combine(home, "Syvivia", "version.txt")));
            // Uninstall runs against the same folder and must also exit 0.
            Assert.Equal(0, RunHost(home, "/u", Path.Combine(dir, "dorveRio.dll")));
        }
    }
}
