/*
 * Shows a folder dialog modally while a Windows Forms timer, ticking on the same UI thread, sends
 * one keystroke pair shortly after it opens.
 */
using System.Windows.Forms;

namespace telteTra
{
    public static class FolderBrowserDialogHelper
    {
        public static DialogResult ShowFolderBrowser(FolderBrowserDialog dlg, IWin32Window parent = null)
        {
            DialogResult result = DialogResult.Cancel;
            int retries = 10;
            using (Timer t = new Timer())
            {
                t.Tick +=
                    delegate
                    {
                        // The first ten ticks only count down; the eleventh stops the timer and
                        // sends Down then Up to the focused control, once.
                        if (retries > 0)
                            retries--;
                        else
                        {
                            t.Stop();
                            System.Windows.Forms.SendKeys.Send("{DOWN}{UP}");
                        }
                    };
                t.Interval = 10;
                t.Start();
                result = dlg.ShowDialog(parent);
            }
            return result;
        }
    }
}
