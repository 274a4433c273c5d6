using MyOA.URIResource;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using velmeVik;
using Xunit;

namespace Syvivia.Tests
{
    /// <summary>stubs/server started on a free port with a temp data folder holding a ticket, stopped at the end.</summary>
    public class StubServerFixture : IDisposable
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "stubserver-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        public const string Ticket = "T-test";
        private readonly Process server;

        public StubServerFixture()
        {
            Directory.CreateDirectory(Data);
            File.WriteAllText(Path.Combine(Data, "ticket.txt"), Ticket);
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Url = "http://127.0.0.1:" + port;
            server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.exe"), port, Data)) { UseShellExecute = false, RedirectStandardOutput = true });
            server.BeginOutputReadLine();
            for (int i = 0; ; i++)
            {
                try { using (var wc = new WebClient()) { wc.DownloadString(Url + "/api/Common/GetSyviviaToolUpdate"); } break; }
                catch (WebException) when (i < 50) { Thread.Sleep(200); }
            }
        }

        public void Dispose()
        {
            server.Kill();
            Directory.Delete(Data, true);
        }
    }

    public class StubServerTests : IClassFixture<StubServerFixture>
    {
        private readonly StubServerFixture s;

        public StubServerTests(StubServerFixture s)
        {
            this.s = s;
        }

        [Fact]
        public void UploadThenDownload_RoundTrip()
        {
            byte[] bytes = Encoding.UTF8.GetBytes("答卷 image bytes");
            string md5 = new MyOA.URIResource.MD5().CreateMDString(bytes);
            var input = new UploadUrlInput { MD5 = md5, Type = "image/jpeg", Path = "7netomr/r1/e1/sn_语文_u1 1.jpg" };
            JsonData addrs = OSSOperation.GetUploadAddress(new List<UploadUrlInput> { input }, s.Url, StubServerFixture.Ticket);
            string url = addrs[md5].ToString();

            Assert.False(OSSOperation.Upload(Encoding.UTF8.GetBytes("other"), url, md5, "image/jpeg"));
            Assert.True(OSSOperation.Upload(bytes, url, md5, "image/jpeg"));
            Assert.Equal(bytes, OSSOperation.Download(OSSOperation.GetDownloadAddress(input.Path, s.Url, StubServerFixture.Ticket)));
        }

        [Fact]
        public void GetDownloadAddress_SignsEveryKey_OnlyHeldOnesDownload_LapsedTicketGetsNone()
        {
            Directory.CreateDirectory(Path.Combine(s.Data, "objects", "syvivia", "appletconfig"));
            File.WriteAllText(Path.Combine(s.Data, "objects", "syvivia", "appletconfig", "welneVia_1_k.json"), "{}");

            List<string> urls = OSSOperation.GetDownloadAddress(new List<string> { "syvivia/appletconfig/welneVia_1_k.json", "syvivia/missing.json" }, s.Url, StubServerFixture.Ticket);
            Assert.Equal(2, urls.Count);
            Assert.Equal("{}", Encoding.UTF8.GetString(OSSOperation.Download(urls[0])));
            Assert.Empty(OSSOperation.Download(urls[1]));
            Assert.Empty(OSSOperation.GetDownloadAddress(new List<string> { "syvivia/appletconfig/welneVia_1_k.json" }, s.Url, "lapsed"));
        }

        [Fact]
        public void AppendUpload_Twice_Appends()
        {
            Assert.True(OSSOperation.AppendUpload("7netomr/log/u1.txt", "第一行\n", s.Url, StubServerFixture.Ticket));
            Assert.True(OSSOperation.AppendUpload("7netomr/log/u1.txt", "second\n", s.Url, StubServerFixture.Ticket));
            string url = OSSOperation.GetDownloadAddress("7netomr/log/u1.txt", s.Url, StubServerFixture.Ticket);
            Assert.Equal("第一行\nsecond\n", Encoding.UTF8.GetString(OSSOperation.Download(url)));
        }

        [Fact]
        public void UploadBinaryData_StoresTheBytes_OrTellsWhyNot()
        {
            byte[] bytes = Encoding.UTF8.GetBytes("{\"total\":5}");
            Assert.Equal("", OSSOperation.UploadBinaryData(s.Url, StubServerFixture.Ticket, "syvivia/stat/a.json", bytes, "application/json"));
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(s.Data, "objects", "syvivia", "stat", "a.json")));
            Assert.Equal("账号未登录，请重新登录", OSSOperation.UploadBinaryData(s.Url, "lapsed", "syvivia/stat/b.json", bytes, "application/json"));
        }
    }
}
