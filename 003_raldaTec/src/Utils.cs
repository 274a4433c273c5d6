using System.Drawing;

namespace raldaTec
{
    /// <summary>
    /// ModifyHWABCD2Form 用它把答题区域图像的字节变成图像，与 selreTia/telteTra 的 OMRUtils.BufferToImage 是同一件事
    /// </summary>
    static class Utils
    {
        public static Image Buffer2Image(byte[] buf)
        {
            return OMRUtils.BufferToImage(buf);
        }
    }
}
