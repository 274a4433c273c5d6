using log4net.Config;
using MyOA.URIResource;
using SyviviaApplet.Common;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

// The tests hand the scanning chain DIBs through Twain's kernel32 Global* imports.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace telteTra
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。启动器以 "SyviviaApplets\telteTra.exe N" 启动：N 为窗体序号（1 为扫描窗口 Form1），
        /// 启动器已把小程序配置下载到 Syvivia\config.txt，作为 AppletInfo.FormData 交给窗体
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            int formidx = 1;
            if (args.Length != 0)
            {
                // No argument opens form 1; an argument that is not an integer throws
                // FormatException.
                formidx = int.Parse(args[0]);
            }
            // Any index other than 1 runs no form, so Main returns and the process exits.
            switch (formidx)
            {
                case 1:
                    Application.Run(new Form1 { AppletInfo = new AppletInfo { FormData = ReadConfig() } });
                    break;
            }
        }

        private static JsonData ReadConfig()
        {
            // A missing or malformed file throws here, after Form1 is constructed but before
            // Application.Run.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia", "config.txt");
            return JsonMapper.ToObject(File.ReadAllText(file, Encoding.UTF8));
        }
    }
}
