/*
 * Holds the layout of one scanned answer sheet: its size, DPI and side, the character, page and
 * barcode regions of each side, the student code and absence areas, locator boxes, rectangle
 * settings and grid lines. Each Rectangle, list or setting has a companion string property that
 * converts it to and from JSON through JsonMapper, so it can be stored as text. PageRecogCode,
 * PageRegionString and PageRecogMode are read-only in effect and are worked out from the front and
 * back fields. RepairLines snaps line ends to the sheet edges. The constructor fills every field
 * with a non-null default that these members rely on.
 */
using MyOA.URIResource;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace selreTia
{
    public class StoneAnswerpaper
    {
        public int Index { get; set; }
        public int Left { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Side { get; set; }
        public int DPI { get; set; }
        public string FileName { get; set; }
        public bool IsBackEmpty { get; set; }
        public Rectangle FronCharacterRegion { get; set; }
        /// <summary>
        /// Converts FronCharacterRegion to JSON text through JsonMapper. The setter parses text
        /// back, leaves the region unchanged for an empty string, and throws at value.Length when
        /// given null. Every other string companion below follows this same pattern.
        /// </summary>
        public string FronCharacterRegionString
        {
            get { return JsonMapper.ConvertToJsonData(FronCharacterRegion).ToJson(); }
            set { if (value.Length > 0) FronCharacterRegion = JsonMapper.ParseFromJsonData<Rectangle>(value); }
        }
        public Rectangle BackCharacterRegion { get; set; }
        public string BackCharacterRegionString
        {
            get { return JsonMapper.ConvertToJsonData(BackCharacterRegion).ToJson(); }
            set { if (value.Length > 0) BackCharacterRegion = JsonMapper.ParseFromJsonData<Rectangle>(value); }
        }
        public string FronPageRecogCode { get; set; }
        public Rectangle FronPageRegion { get; set; }
        public Rectangle FronBarcodeRegion { get; set; }
        public string FronPageRegionString
        {
            get { return JsonMapper.ConvertToJsonData(FronPageRegion).ToJson(); }
            set { if (value.Length > 0) FronPageRegion = JsonMapper.ParseFromJsonData<Rectangle>(value); }
        }
        public string FronBarcodeRegionString
        {
            get { return JsonMapper.ConvertToJsonData(FronBarcodeRegion).ToJson(); }
            set { if (value.Length > 0) FronBarcodeRegion = JsonMapper.ParseFromJsonData<Rectangle>(value); }
        }
        public string BackPageRecogCode { get; set; }
        public Rectangle BackPageRegion { get; set; }
        public Rectangle BackBarcodeRegion { get; set; }
        public string BackPageRegionString
        {
            get { return JsonMapper.ConvertToJsonData(BackPageRegion).ToJson(); }
            set { if (value.Length > 0) BackPageRegion = JsonMapper.ParseFromJsonData<Rectangle>(value); }
        }
        public string BackBarcodeRegionString
        {
            get { return JsonMapper.ConvertToJsonData(BackBarcodeRegion).ToJson(); }
            set { if (value.Length > 0) BackBarcodeRegion = JsonMapper.ParseFromJsonData<Rectangle>(value); }
        }
        /// <summary>
        /// Returns the front code whenever it is non-empty, otherwise the back code, which may
        /// itself be empty. Assigning has no effect, so set FronPageRecogCode or BackPageRecogCode
        /// instead.
        /// </summary>
        public string PageRecogCode
        {
            get { return this.FronPageRecogCode.Length > 0 ? this.FronPageRecogCode : this.BackPageRecogCode; }
            set { }
        }
        /// <summary>
        /// Picks a side the same way as PageRecogCode. On that side it returns the page region, or
        /// the barcode region when the page region equals Rectangle.Empty (all four fields zero).
        /// Example: an empty front code and an empty BackPageRegion yield BackBarcodeRegionString.
        /// </summary>
        public string PageRegionString
        {
            get
            {
                return this.FronPageRecogCode.Length > 0
                    ? !this.FronPageRegion.Equals(Rectangle.Empty)
                        ? this.FronPageRegionString
                        : this.FronBarcodeRegionString
                    : !this.BackPageRegion.Equals(Rectangle.Empty)
                        ? this.BackPageRegionString
                        : this.BackBarcodeRegionString;
            }
            set { }
        }
        /// <summary>
        /// Takes the same branches as PageRegionString, so the two always agree. It returns the
        /// printed-digit text when the chosen side's page region is set and the barcode text when
        /// it falls back to the barcode region.
        /// </summary>
        public string PageRecogMode
        {
            get
            {
                return this.FronPageRecogCode.Length > 0
                    ? !this.FronPageRegion.Equals(Rectangle.Empty) ? "印刷数字" : "条码"
                    : !this.BackPageRegion.Equals(Rectangle.Empty) ? "印刷数字" : "条码";
            }
            set { }
        }
        public string StudentCodeMode { get; set; }
        public Rectangle StudentCodeRegion { get; set; }
        public string StudentCodeRegionString
        {
            get { return JsonMapper.ConvertToJsonData(StudentCodeRegion).ToJson(); }
            set { if (value.Length > 0) StudentCodeRegion = JsonMapper.ParseFromJsonData<Rectangle>(value); }
        }
        public StudentCodeSetting StudentCodeSetting { get; set; }
        public string StudentCodeSettingString
        {
            get { return JsonMapper.ConvertToJsonData(StudentCodeSetting).ToJson(); }
            set { if (value.Length > 0) StudentCodeSetting = JsonMapper.ParseFromJsonData<StudentCodeSetting>(value); }
        }
        public Rectangle AbsentRegion { get; set; }
        public string AbsentRegionString
        {
            get { return JsonMapper.ConvertToJsonData(AbsentRegion).ToJson(); }
            set { if (value.Length > 0) AbsentRegion = JsonMapper.ParseFromJsonData<Rectangle>(value); }
        }
        public List<FillingRegionSetting> AbsentFillingSettings { get; set; }
        public string AbsentSettingString
        {
            get { return JsonMapper.ConvertToJsonData(AbsentFillingSettings).ToJson(); }
            set { if (value.Length > 0) AbsentFillingSettings = JsonMapper.ParseFromJsonData<List<FillingRegionSetting>>(value); }
        }
        public List<Rectangle> FronLocators { get; set; }
        public List<Rectangle> BackLocators { get; set; }
        public string FronLocatorString
        {
            get { return JsonMapper.ConvertToJsonData(FronLocators).ToJson(); }
            set { if (value.Length > 0) FronLocators = JsonMapper.ParseFromJsonData<List<Rectangle>>(value); }
        }
        public string BackLocatorString
        {
            get { return JsonMapper.ConvertToJsonData(BackLocators).ToJson(); }
            set { if (value.Length > 0) BackLocators = JsonMapper.ParseFromJsonData<List<Rectangle>>(value); }
        }
        public List<StoneRectangleSetting> RectangleSettings { get; set; }
        public List<Line> HorizontalLines { get; set; }
        public List<Line> VerticalLines { get; set; }
        /// <summary>
        /// Snaps line endpoints to the sheet's far edges, changing the Line objects in place. Any X
        /// equal to the largest horizontal-line X2, or at or beyond Width - 1, becomes Width - 1.
        /// Any Y equal to the largest vertical-line Y2, or at or beyond Height - 1, becomes Height
        /// - 1. Both lists get the same four checks. Example: with Width 1000 and horizontal X2
        /// values 990 and 995, horizontalMax is 995, so an X2 of 995 or an X1 of 1002 becomes 999.
        /// </summary>
        public void RepairLines()
        {
            // An empty list uses 0 as its maximum, because Max throws on an empty sequence.
            var horizontalMax = this.HorizontalLines.Count == 0 ? 0 : this.HorizontalLines.ConvertAll(l => l.X2).Max();
            var verticalMax = this.VerticalLines.Count == 0 ? 0 : this.VerticalLines.ConvertAll(l => l.Y2).Max();
            foreach (var line in this.HorizontalLines)
            {
                if (line.X1 == horizontalMax || line.X1 >= this.Width - 1)
                    line.X1 = this.Width - 1;
                if (line.X2 == horizontalMax || line.X2 >= this.Width - 1)
                    line.X2 = this.Width - 1;
                if (line.Y1 == verticalMax || line.Y1 >= this.Height - 1)
                    line.Y1 = this.Height - 1;
                if (line.Y2 == verticalMax || line.Y2 >= this.Height - 1)
                    line.Y2 = this.Height - 1;
            }
            foreach (var line in this.VerticalLines)
            {
                if (line.X1 == horizontalMax || line.X1 >= this.Width - 1)
                    line.X1 = this.Width - 1;
                if (line.X2 == horizontalMax || line.X2 >= this.Width - 1)
                    line.X2 = this.Width - 1;
                if (line.Y1 == verticalMax || line.Y1 >= this.Height - 1)
                    line.Y1 = this.Height - 1;
                if (line.Y2 == verticalMax || line.Y2 >= this.Height - 1)
                    line.Y2 = this.Height - 1;
            }
        }
        /// <summary>
        /// Sets every string to empty and gives every list and the StudentCodeSetting a new
        /// instance. This way the Length checks in the derived properties and the list access in
        /// RepairLines never start from null.
        /// </summary>
        public StoneAnswerpaper()
        {
            Index = 0;
            Side = 0;
            DPI = 0;
            Left = 0;
            Width = 0;
            Height = 0;
            IsBackEmpty = false;
            FileName = string.Empty;
            FronCharacterRegion = Rectangle.Empty;
            BackCharacterRegion = Rectangle.Empty;
            FronPageRecogCode = string.Empty;
            FronPageRegion = Rectangle.Empty;
            FronBarcodeRegion = Rectangle.Empty;
            BackPageRecogCode = string.Empty;
            BackPageRegion = Rectangle.Empty;
            BackBarcodeRegion = Rectangle.Empty;
            StudentCodeMode = string.Empty;
            StudentCodeRegion = Rectangle.Empty;
            StudentCodeSetting = new StudentCodeSetting();
            AbsentRegion = Rectangle.Empty;
            AbsentFillingSettings = new List<FillingRegionSetting>();
            FronLocators = new List<Rectangle>();
            BackLocators = new List<Rectangle>();
            RectangleSettings = new List<StoneRectangleSetting>();
            HorizontalLines = new List<Line>();
            VerticalLines = new List<Line>();
        }
    }
}
