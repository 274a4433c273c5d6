/*
 * Configures HTTPS handling and exception logging, then runs one of three forms chosen by a mode
 * number. The mode comes from the first command-line argument, or else from arg.txt beside the
 * executable. Exceptions reaching either handler are written as JSON with message, source and
 * stack trace to a timestamped file in a Syvivia folder under the user's documents folder.
 */
using System;
using System.Threading;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net;
using System.Windows.Forms;
using MyOA.URIResource;

// 002 welneVia crops through ImageHelper (internal).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("welneVia")]

namespace selreTia
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Reads only the first character of the runtime version string, so "4.0.30319.42000"
            // yields 4.
            int la = int.Parse(Environment.Version.ToString().Substring(0, 1));
            // On runtimes below 4 a certificate callback is added; otherwise the allowed protocols
            // are set explicitly instead.
            if (la < 4) ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(validateServerCertificate);
            else
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Routes UI-thread exceptions to ThreadException instead of the domain handler; this
            // must run before any form is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // If there is neither an argument nor arg.txt, mode stays 0, no switch case matches,
            // and Main returns without showing a form.
            int mode = 0;
            if (args.Length != 0)
            {
                // A non-numeric first argument throws here; the domain handler registered above
                // then logs it.
                mode = int.Parse(args[0]);
            }
            else
            {
                string mpath = Path.Combine(Application.StartupPath, "arg.txt");
                if (File.Exists(mpath))
                {
                    string mf = File.ReadAllText(mpath).Trim();
                    bool success = int.TryParse(mf, out mode);
                    // Unparseable file content falls back to mode 1, whereas a number outside 1 to
                    // 3 matches no case and runs nothing.
                    if (!success) mode = 1;
                }
            }
            switch (mode)
            {
                case 1:
                    Application.Run(new Form1());
                    break;
                case 2:
                    Application.Run(new Form2());
                    break;
                case 3:
                    Application.Run(new Form3());
                    break;
            }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            var ex = e.Exception;
            var json = new JsonData(JsonType.Object);
            json["Message"] = ex.Message;
            json["Source"] = ex.Source;
            json["StackTrace"] = ex.StackTrace;
            var directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Syvivia");
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            // Names are unique only to the second, so two exceptions in the same second share a
            // file and WriteAllText replaces the earlier one.
            var filePath = Path.Combine(directoryPath, string.Format(@"exception_thread_{0}.txt", DateTime.Now.ToString("yyyyMMdd_HHmmss")));
            File.WriteAllText(filePath, json.ToJson());
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject as Exception;
            var json = new JsonData(JsonType.Object);
            json["Message"] = ex.Message;
            json["Source"] = ex.Source;
            json["StackTrace"] = ex.StackTrace;
            var directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Syvivia");
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            var filePath = Path.Combine(directoryPath, string.Format(@"exception_unhandled_{0}.txt", DateTime.Now.ToString("yyyyMMdd_HHmmss")));
            File.WriteAllText(filePath, json.ToJson());
        }
        /// <summary>
        /// Accepts a certificate only when there are no policy errors, so any chain or name error
        /// rejects the connection.
        /// </summary>
        private static bool validateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
