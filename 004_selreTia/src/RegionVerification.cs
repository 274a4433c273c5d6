/*
 * Result record filled by AnswerpaperF.GetRegionVerification. Its defaults of an empty state and
 * score 0 remain when no rule sets them.
 */
using System.Drawing;

namespace selreTia
{
    public class RegionVerification
    {
        public int ImageIndex { get; set; } = 0;
        public RectangleF Region { get; set; } = RectangleF.Empty;
        public int RegionIndex { get; set; } = 0;
        public string RegionName { get; set; } = string.Empty;
        public string RegionState { get; set; } = string.Empty;
        public int RegionScore { get; set; } = 0;
    }
}
