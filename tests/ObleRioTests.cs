using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace Syvivia.Tests
{
    public class ObleRioTests
    {
        [Fact]
        public void AnswersTheStatusFileOf_Type()
        {
            // A fresh HOME per run; the server answers from HOME/Syvivia/<type>.txt.
            var home = Path.Combine(Path.GetTempPath(), "oblerio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Syvivia"));
            File.WriteAllText(Path.Combine(home, "Syvivia", "selretia.txt"), "0");
            File.WriteAllText(Path.Combine(home, "Syvivia", "bad.txt"), "x");
            var psi = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "obleRio.exe")) { UseShellExecute = false };
            psi.EnvironmentVariables["HOME"] = home;
            using (var server = Process.Start(psi))
            {
                try
                {
                    Func<string, string> get = type =>
                    {
                        // Up to 51 tries, 200 ms apart, while the server starts listening; the
                        // last failure propagates.
                        for (int i = 0; ; i++)
                        {
                            try { using (var wc = new WebClient()) return wc.DownloadString("http://127.0.0.1:7017/Syvivia/?type=" + type); }
                            catch (WebException) when (i < 50) { Thread.Sleep(200); }
                        }
                    };
                    Assert.Equal("100", get("invoke"));
                    // The type matches selretia.txt whatever its case; invoke answers 100 without
                    // a file; unreadable or missing files answer -1.
                    Assert.Equal("0", get("SelreTia"));
                    Assert.Equal("-1", get("bad"));
                    Assert.Equal("-1", get("unknown"));
                }
                finally
                {
                    // Killed in finally so port 7017 is free for later tests.
                    server.Kill();
                }
            }
        }
    }
}
