/*
 * Holds a labelled, indexed rectangle as separate float fields. Location builds a new RectangleF
 * struct on each read, so changing that copy leaves the fields unchanged.
 */
using System.Drawing;

namespace selreTia
{
    public class ImageTypeLinkRegion
    {
        public string Text { get; set; } = string.Empty;
        public int Index { get; set; } = 0;
        public float X { get; set; } = 0;
        public float Y { get; set; } = 0;
        public float Width { get; set; } = 0;
        public float Height { get; set; } = 0;
        public RectangleF Location { get { return new RectangleF(X, Y, Width, Height); } }
    }
}
