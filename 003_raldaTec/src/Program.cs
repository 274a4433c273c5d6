/*
 * Starts the Windows Forms app: it sets visual styles, picks certificate or TLS settings by
 * runtime version, then shows Form1 only when the first argument is "1". Without arguments, an
 * arg.txt file beside the executable decides instead.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace raldaTec
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both rendering settings must be applied before Application.Run creates the first
            // window.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Reads only the version string's first character, so "4.0.30319" gives 4.
            int y = int.Parse(Environment.Version.ToString().Substring(0, 1));

            if (y < 4)
            {
                // The handler accepts a server certificate only when validation reported no
                // errors.
                System.Net.ServicePointManager.ServerCertificateValidationCallback += bypassAllCertificateStuff;
            }
            else
            {
                // Assigning replaces the protocol set, leaving TLS 1.2 as the only one allowed.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            }
            // An argument other than "1" opens no window and the program exits. Form2 and Form3 are
            // held by no part, so their cases are left out.
            if (args.Length > 0)
            {
                if (args[0].Equals("1"))
                {
                    Application.Run(new Form1());
                }
            }
            else
            {
                string path = System.IO.Path.Combine(Application.StartupPath, "arg.txt");
                // A missing file opens Form1, as the "1" argument does.
                if (!System.IO.File.Exists(path))
                {
                    Application.Run(new Form1());
                    return;
                }
                string t = System.IO.File.ReadAllText(path);
                // The text must be exactly "1"; a trailing newline or space keeps the window
                // closed.
                if (t == "1")
                {
                    Application.Run(new Form1());
                }
            }
        }

        private static bool bypassAllCertificateStuff(
           object sender,
           X509Certificate certificate,
           X509Chain chain,
           SslPolicyErrors sslPolicyErrors
           )
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
