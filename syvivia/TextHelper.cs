using System.IO;
using System.Text;

namespace SyviviaApplet.Common
{
    public static class TextHelper
    {
        /// <summary>The reason that the image processing wrote into an image's .err file; "" when there is none.</summary>
        public static string GetErrorDesc(string errFilePath)
        {
            if (!File.Exists(errFilePath))
                return string.Empty;
            return File.ReadAllText(errFilePath, Encoding.UTF8).Trim();
        }
    }
}
