/*
 * Holds one paper item's TH, objective flag, Lx and score, defaulting to empty or zero.
 */
namespace selreTia
{
    public class StonePaperItem
    {
        public string TH { get; set; } = string.Empty;
        public int IsObjective { get; set; } = 0;
        public string Lx { get; set; } = string.Empty;
        public float Score { get; set; } = 0;
    }
}
