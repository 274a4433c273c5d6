/*
 * Shows a FolderBrowserDialog modally while a 10 ms timer counts down ten ticks. On the next tick
 * it stops and sends one Down then Up keystroke to the focused window, then returns the dialog's
 * result.
 */
using System.Windows.Forms;

namespace selreTia
{
    public static class FolderBrowserDialogHelper
    {
        public static DialogResult ShowFolderBrowser(FolderBrowserDialog dlg, IWin32Window parent = null)
        {
            DialogResult result = DialogResult.Cancel;

            int retries = 10;
            // A WinForms timer ticks on the UI thread, and ShowDialog keeps pumping messages, so
            // ticks arrive while the dialog is open. The using block disposes the timer once the
            // dialog closes.
            using (var t = new Timer())
            {
                t.Tick += (s, a) =>
                {

                    if (retries > 0)
                        --retries;
                    else
                    {
                        t.Stop();
                        SendKeys.Send("{DOWN}{UP}");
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
