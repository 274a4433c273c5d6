using System.Drawing;
using System.Windows.Forms;

namespace syvivia
{
    /// <summary>A panel that keeps its scroll position when a child control gets the focus.</summary>
    public class KeepScrollPanel : Panel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            return DisplayRectangle.Location;
        }
    }
}
