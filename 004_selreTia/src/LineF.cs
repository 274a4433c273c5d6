namespace selreTia
{
    /// <summary>
    /// A cut line in float (display) coordinates; the float twin of Line. It is a class, so a line
    /// can be moved in place while it is dragged.
    /// </summary>
    public class LineF
    {
        public float X1 { get; set; }
        public float Y1 { get; set; }
        public float X2 { get; set; }
        public float Y2 { get; set; }

        public LineF()
        {
            X1 = 0;
            Y1 = 0;
            X2 = 0;
            Y2 = 0;
        }

        public LineF(float x1, float y1, float x2, float y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }
    }
}
