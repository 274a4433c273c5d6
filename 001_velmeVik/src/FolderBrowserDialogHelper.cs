/*
 * Shows a FolderBrowserDialog modally and, on the eleventh 10 ms timer tick after it opens, sends
 * one Down and one Up keystroke to the focused window, then returns the dialog's result.
 */
using System.Windows.Forms;

namespace velmeVik
{
    public static class FolderBrowserDialogHelper
    {
        public static DialogResult ShowFolderBrowser( FolderBrowserDialog dlg,IWin32Window parent = null )
        {
            DialogResult result = DialogResult.Cancel;
            int retries = 10;
            // Ticks fire on the UI thread during ShowDialog because the modal loop keeps pumping
            // messages; if the dialog closes first, no keys are sent.
            using( var t = new Timer() )
            {
                t.Tick += delegate ( object s,System.EventArgs a )
                {
                    if( retries > 0 )
                    {
                        int temp = retries - 1;
                        retries = temp;
                    }
                    else
                    {
                        t.Stop();
                        SendKeys.Send( "{DOWN}{UP}" );
                    }
                };
                t.Interval = 10;
                t.Start();

                result = dlg.ShowDialog( parent );
            }
            return result;
        }
    }
}
