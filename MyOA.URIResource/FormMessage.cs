using System.Drawing;
using System.Windows.Forms;

namespace MyOA.URIResource
{
    /// <summary>A modeless "please wait" box: the first showMessage shows it, each call repaints the text at once.</summary>
    public class FormMessage : Form
    {
        private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public FormMessage()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 90);
            TopMost = true;
            Controls.Add(label);
        }

        public void showMessage(string message)
        {
            label.Text = message;
            if (!Visible)
                Show();
            Refresh();
        }

        /// <summary>Mono refuses WM_CLOSE to a form while another form is modal: the box is then disposed, which takes it away.</summary>
        public new void Close()
        {
            base.Close();
            if (!IsDisposed)
                Dispose();
        }
    }
}
