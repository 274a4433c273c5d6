using System;
using System.Windows.Forms;

namespace welneVia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。启动器以 "SyviviaApplets\welneVia.exe N" 启动，本程序只有 Form2 一个窗体
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form2());
        }
    }
}
