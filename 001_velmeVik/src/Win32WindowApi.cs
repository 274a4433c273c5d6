using System;
using System.Windows.Forms;

namespace velmeVik
{
    /// <summary>
    /// 窗口显示方式。Mono 下没有 user32：只能改本进程的窗体，别的进程的窗口不动
    /// </summary>
    public static class Win32WindowApi
    {
        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Form form = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd) as Form;
            if (form == null)
            {
                return false;
            }
            form.WindowState = nCmdShow == 2 ? FormWindowState.Minimized : nCmdShow == 3 ? FormWindowState.Maximized : FormWindowState.Normal;
            form.Activate();
            return true;
        }
    }
}
