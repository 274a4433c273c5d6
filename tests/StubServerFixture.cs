using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Syvivia.Tests
{
    /// <summary>stubs/server started on a free port with a temp data folder holding a ticket, stopped at the end.</summary>
    public class StubServerFixture : IDisposable
    {
        /// <summary>
        /// Each fixture gets its own folder, so separate runs never share server data.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "stubserver-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        public const string Ticket = "T-test";
        private readonly Process server;

        public StubServerFixture()
        {
            Directory.CreateDirectory(Data);
            File.WriteAllText(Path.Combine(Data, "ticket.txt"), Ticket);
            // Port 0 lets the OS pick a free port. The listener is stopped again so server.exe can
            // bind that port itself.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Url = "http://127.0.0.1:" + port;
            server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.exe"), port, Data)) { UseShellExecute = false, RedirectStandardOutput = true });
            // Standard output is drained asynchronously so the server never blocks writing to a
            // full pipe.
            server.BeginOutputReadLine();
            // Retries every 200 ms. After 50 failed tries the filter no longer matches and the
            // WebException escapes the constructor.
            for (int i = 0; ; i++)
            {
                try { using (var wc = new WebClient()) { wc.DownloadString(Url + "/api/Common/GetSyviviaToolUpdate"); } break; }
                catch (WebException) when (i < 50) { Thread.Sleep(200); }
            }
        }

        public void Dispose()
        {
            // The server is stopped before its data folder is removed.
            server.Kill();
            Directory.Delete(Data, true);
        }
    }
}
