using System.Drawing;

namespace velmeVik.Properties
{
    /// <summary>
    /// UpdateForm 的图片。原图不在仓库中：空白占位图
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap syvivia_close { get { return new Bitmap(16, 16); } }
        internal static Bitmap update0 { get { return new Bitmap(320, 400); } }
        internal static Bitmap update1 { get { return new Bitmap(320, 400); } }
        internal static Bitmap update2 { get { return new Bitmap(320, 400); } }
        internal static Bitmap update3 { get { return new Bitmap(320, 400); } }
        internal static Bitmap update4 { get { return new Bitmap(320, 400); } }
        internal static Bitmap update5 { get { return new Bitmap(320, 400); } }
    }
}
