/*
 * Carries a cell's width, height, horizontal and vertical spacing, and an integer repeat
 * direction.
 */
namespace selreTia
{
    public class CellInfoDto
    {
        public int RepeatDirection { get; set; }
        public float CellWidth { get; set; }
        public float CellHeight { get; set; }
        public float CellHSpace { get; set; }
        public float CellVSpace { get; set; }
    }
}
