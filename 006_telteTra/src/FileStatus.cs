/*
 * Pairs a file path with an integer State, defaulting to empty and 0.
 */
namespace telteTra
{
    public class FileStatus
    {
        public string FilePath { get; set; } = string.Empty;
        public int State { get; set; } = 0;
    }
}
