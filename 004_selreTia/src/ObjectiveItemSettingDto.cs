/*
 * Groups choice and item counts, a repeat direction, a selected integer rectangle, a float cell
 * size and the extracted regions. Success is false until something sets it.
 */
namespace selreTia
{
    public class ObjectiveItemSettingDto
    {
        public bool Success { get; set; } = false;

        public int ChoiceCount { get; set; }

        public int ItemCount { get; set; }

        public int RepeatDirection { get; set; }

        public int SelectedLeft {  get; set; }
        
        public int SelectedTop { get; set; }

        public int SelectedWidth {  get; set; }

        public int SelectedHeight { get; set; }

        public float CellWidth { get; set; }

        public float CellHeight { get; set; }

        public ExtractFillingRegionsDto ExtractFillingRegions { get; set; }
    }
}
