using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace syvivia
{
    /// <summary>
    /// The few window calls the applets make, written for Mono where there is no user32/shlwapi:
    /// a message goes to the WndProc of this process's control that owns the handle, on its UI thread.
    /// SendMessage waits for it, PostMessage returns at once.
    /// </summary>
    public static class WinAPI
    {
        private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        private static IntPtr Deliver(Control control, IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            object[] args = { Message.Create(hWnd, (int)msg, wParam, lParam) };
            wndProc.Invoke(control, args);
            return ((Message)args[0]).Result;
        }

        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            var control = Control.FromHandle(hWnd);
            if (control == null || control.IsDisposed)
                return IntPtr.Zero;
            if (control.InvokeRequired)
                return (IntPtr)control.Invoke(new Func<IntPtr>(() => Deliver(control, hWnd, msg, wParam, lParam)));
            return Deliver(control, hWnd, msg, wParam, lParam);
        }

        public static bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            var control = Control.FromHandle(hWnd);
            if (control == null || control.IsDisposed)
                return false;
            control.BeginInvoke(new Func<IntPtr>(() => Deliver(control, hWnd, msg, wParam, lParam)));
            return true;
        }

        public static bool ReleaseCapture()
        {
            return true;
        }

        /// <summary>Compares as Explorer sorts names: runs of digits by their value, the rest without case.</summary>
        public static int StrCmpLogicalW(string x, string y)
        {
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
                    int c = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                    if (c != 0) return c;
                }
                else
                {
                    int c = string.Compare(x[i].ToString(), y[j].ToString(), StringComparison.CurrentCultureIgnoreCase);
                    if (c != 0) return c;
                    i++;
                    j++;
                }
            }
            return (x.Length - i).CompareTo(y.Length - j);
        }

        public static int GetScreenDPI()
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                return (int)g.DpiX;
            }
        }
    }
}
