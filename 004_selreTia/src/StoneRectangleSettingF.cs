/*
 * Describes one region of an answer-sheet image in float coordinates. Its Type code decides which
 * of four child-setting lists is serialized and parsed through Args and which children follow
 * CutRegion changes. Scaling and Offset return transformed copies, and Transfer converts to the
 * integer StoneRectangleSetting. The Draw methods paint the child settings onto a Graphics with
 * colored or all-gray pens. CreateImageTypeRegion builds a label centered in the region, shrinking
 * its font to fit, with text taken from the StoneImageTypeInfo name table.
 */
using System.Collections.Generic;
using System.Drawing;
using MyOA.URIResource;
using System;
namespace selreTia
{
    public class StoneRectangleSettingF
    {
        public int Type { get; set; }
        public string TH { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        /// <summary>
        /// Serializes only the list that matches Type: 1 objective items, 9 classify regions, 6
        /// extracted scores, 7 blanks. Any other type gives an empty string. The setter parses into
        /// that same list, turns an empty string into a new empty list and ignores the value for
        /// other types. Type must therefore be assigned before Args, or the text is dropped or
        /// lands in the wrong list.
        /// </summary>
        public string Args
        {
            get
            {
                switch (Type)
                {
                    case 1:
                        return JsonMapper.ConvertToJsonData(ObjectiveItemSettings).ToJson();
                    case 9:
                        return JsonMapper.ConvertToJsonData(ClassfyRegionSettings).ToJson();
                    case 6:
                        return JsonMapper.ConvertToJsonData(ExtractScoreSettings).ToJson();
                    case 7:
                        return JsonMapper.ConvertToJsonData(BlankSettings).ToJson();
                    default:
                        return string.Empty;
                }
            }
            set
            {
                switch (Type)
                {
                    case 1:
                        ObjectiveItemSettings = value.Length > 0 ? JsonMapper.ParseFromJsonData<List<ObjectiveItemSettingF>>(value) : new List<ObjectiveItemSettingF>(); break;
                    case 9:
                        ClassfyRegionSettings = value.Length > 0 ? JsonMapper.ParseFromJsonData<List<ClassfyRegionSettingF>>(value) : new List<ClassfyRegionSettingF>(); break;
                    case 6:
                        ExtractScoreSettings = value.Length > 0 ? JsonMapper.ParseFromJsonData<List<ExtractScoreSettingF>>(value) : new List<ExtractScoreSettingF>(); break;
                    case 7:
                        BlankSettings = value.Length > 0 ? JsonMapper.ParseFromJsonData<List<BlankSettingF>>(value) : new List<BlankSettingF>(); break;
                    default:
                        break;
                }
            }
        }
        public List<ObjectiveItemSettingF> ObjectiveItemSettings { get; set; }
        public List<ClassfyRegionSettingF> ClassfyRegionSettings { get; set; }
        public List<ExtractScoreSettingF> ExtractScoreSettings { get; set; }
        public List<BlankSettingF> BlankSettings { get; set; }
        public StoneRectangleSettingF()
        {
            Type = -2;
            TH = string.Empty;
            X = 0;
            Y = 0;
            Width = 0;
            Height = 0;
            // Type is already -2 here, so this Args assignment matches no case and changes
            // nothing. The four lists are created on the next lines.
            Args = string.Empty;
            ObjectiveItemSettings = new List<ObjectiveItemSettingF>();
            ClassfyRegionSettings = new List<ClassfyRegionSettingF>();
            ExtractScoreSettings = new List<ExtractScoreSettingF>();
            BlankSettings = new List<BlankSettingF>();
        }
        /// <summary>
        /// The setter first copies the new bounds onto every classify-region setting (type 9) or
        /// blank setting (type 7), replacing that list with the converted one. It then stores the
        /// bounds on this region, so its children stay aligned with it.
        /// </summary>
        public RectangleF CutRegion
        {
            get { return new RectangleF(X, Y, Width, Height); }
            set
            {
                if (Type == 9)
                    ClassfyRegionSettings = ClassfyRegionSettings.ConvertAll(setting =>
                    {
                        setting.X = value.X;
                        setting.Y = value.Y;
                        setting.Width = value.Width;
                        setting.Height = value.Height;
                        return setting;
                    });
                else if (Type == 7)
                    BlankSettings = BlankSettings.ConvertAll(setting =>
                    {
                        setting.X = value.X;
                        setting.Y = value.Y;
                        setting.Width = value.Width;
                        setting.Height = value.Height;
                        return setting;
                    });
                X = value.X;
                Y = value.Y;
                Width = value.Width;
                Height = value.Height;
            }
        }
        /// <summary>
        /// Clips the region at the vertical line x = middle. A region wholly on one side, or only
        /// touching it, comes back unchanged. Otherwise the larger part is kept, and a tie goes to
        /// the left part. Example: X 100, Width 300, middle 200 gives left 100 and right 200, so
        /// the result is (200, Y, 200, Height).
        /// </summary>
        public RectangleF getIntersectedRegion(float middle)
        {
            RectangleF region = CutRegion;
            if (region.Right <= middle)
                return region;
            if (region.Left >= middle)
                return region;
            float leftWidth = middle - region.Left;
            float rightWidth = region.Right - middle;
            if (leftWidth >= rightWidth)
            {
                return new RectangleF() { X = region.X, Y = region.Y, Width = leftWidth, Height = region.Height };
            }
            else
            {
                return new RectangleF() { X = middle, Y = region.Y, Width = rightWidth, Height = region.Height };
            }
        }
        /// <summary>
        /// Returns a new setting with its position and size multiplied by ratio, and each child
        /// list mapped through the child's own Scaling. This object's own fields are left
        /// untouched.
        /// </summary>
        public StoneRectangleSettingF Scaling(float ratio)
        {
            return new StoneRectangleSettingF()
            {
                TH = TH,
                Type = Type,
                X = X * ratio,
                Y = Y * ratio,
                Width = Width * ratio,
                Height = Height * ratio,
                BlankSettings = BlankSettings.ConvertAll(setting => setting.Scaling(ratio)),
                ClassfyRegionSettings = ClassfyRegionSettings.ConvertAll(setting => setting.Scaling(ratio)),
                ExtractScoreSettings = ExtractScoreSettings.ConvertAll(setting => setting.Scaling(ratio)),
                ObjectiveItemSettings = ObjectiveItemSettings.ConvertAll(setting => setting.Scaling(ratio)),
            };
        }
        /// <summary>
        /// Returns a copy moved by (x, y) with the same width and height; each child list is
        /// shifted through the child's Offset.
        /// </summary>
        public StoneRectangleSettingF Offset(float x, float y)
        {
            return new StoneRectangleSettingF()
            {
                TH = TH,
                Type = Type,
                X = X + x,
                Y = Y + y,
                Width = Width,
                Height = Height,
                BlankSettings = BlankSettings.ConvertAll(setting => setting.Offset(x, y)),
                ClassfyRegionSettings = ClassfyRegionSettings.ConvertAll(setting => setting.Offset(x, y)),
                ExtractScoreSettings = ExtractScoreSettings.ConvertAll(setting => setting.Offset(x, y)),
                ObjectiveItemSettings = ObjectiveItemSettings.ConvertAll(setting => setting.Offset(x, y)),
            };
        }
        /// <summary>
        /// Converts to integer coordinates. The cast truncates X and Y toward zero, while Width and
        /// Height go through Math.Round, whose default rounds halves to even. Example: X 10.7
        /// becomes 10, Width 20.5 becomes 20 and Width 21.5 becomes 22.
        /// </summary>
        public StoneRectangleSetting Transfer()
        {
            return new StoneRectangleSetting()
            {
                TH = TH,
                Type = Type,
                X = (int)X,
                Y = (int)Y,
                Width = (int)Math.Round(Width, 0),
                Height = (int)Math.Round(Height, 0),
                BlankSettings = BlankSettings.ConvertAll(setting => setting.Transfer()),
                ClassfyRegionSettings = ClassfyRegionSettings.ConvertAll(setting => setting.Transfer()),
                ExtractScoreSettings = ExtractScoreSettings.ConvertAll(setting => setting.Transfer()),
                ObjectiveItemSettings = ObjectiveItemSettings.ConvertAll(setting => setting.Transfer()),
            };
        }
        /// <summary>
        /// Draws each objective item. An item that has cell matrices gets all of its matrix regions
        /// drawn, and nothing else. Any other item gets either a computed answer-cell grid (Type 0)
        /// or its HWABCDBlocks in orange, plus optional guide lines.
        /// </summary>
        public void DrawObjectiveRegion(Graphics graphic, bool grayColor = false)
        {
            Pen penR = grayColor ? new Pen(Color.Gray, 3) : new Pen(Color.Red, 3);
            Pen penO = grayColor ? new Pen(Color.Gray, 2) : new Pen(Color.Orange, 2);
            Pen penB = grayColor ? new Pen(Color.Gray, 1) : new Pen(Color.Blue, 1);
            foreach (ObjectiveItemSettingF item in ObjectiveItemSettings)
            {
                if (item.ItemCellMatrix.Count > 0)
                {
                    foreach(var matrix in item.ItemCellMatrix)
                    {
                        foreach(var r in matrix.Regions)
                        {
                            graphic.DrawRectangle(penB, r.X, r.Y, r.Width, r.Height);
                        }
                    }
                }
                else
                {
                    if (item.Type == 0)
                    {
                        // With RepeatDirection 0, items advance along x and choices along y;
                        // otherwise the roles swap.
                        if (item.RepeatDirection == 0)
                        {
                            for (int i = 0; i < item.ItemCount; i++)
                                for (int j = 0; j < item.ChoiceCount; j++)
                                {
                                    // Each step adds the cell size plus its spacing. Example: Left
                                    // 50, CellWidth 20, CellHSpace 5 and i = 2 give 50 + 2 * 25 =
                                    // 100.
                                    float left = item.Left + (i * item.CellWidth + i * item.CellHSpace);
                                    float top = item.Top + (j * item.CellHeight + j * item.CellVSpace);
                                    graphic.DrawRectangle(penB, left, top, item.CellWidth, item.CellHeight);
                                }
                        }
                        else
                        {
                            for (int i = 0; i < item.ItemCount; i++)
                                for (int j = 0; j < item.ChoiceCount; j++)
                                {
                                    float left = item.Left + (j * item.CellWidth + j * item.CellHSpace);
                                    float top = item.Top + (i * item.CellHeight + i * item.CellVSpace);
                                    graphic.DrawRectangle(penB, left, top, item.CellWidth, item.CellHeight);
                                }
                        }
                    }
                    else
                    {
                        foreach(var region in item.HWABCDBlocks)
                        graphic.DrawRectangle(penO, region.X, region.Y, region.Width, region.Height);
                    }
                    // The guide lines run through Line_Left and Line_Top across this region's full
                    // height and width, then the line box itself is outlined.
                    if(item.Line_Width > 0 && item.Line_Height > 0)
                    {
                        graphic.DrawLine(penB, item.Line_Left, Y, item.Line_Left, Y + Height);
                        graphic.DrawLine(penB, X, item.Line_Top, X + Width, item.Line_Top);
                        graphic.DrawRectangle(penB, item.Line_Left, item.Line_Top, item.Line_Width, item.Line_Height);
                    }
                }
            }
            penB.Dispose();
            penO.Dispose();
            penR.Dispose();
        }
        /// <summary>
        /// Draws FillCount boxes for each classify setting. With FillDirection 1 they run left to
        /// right, each step being FillWidth + FillSpace; otherwise they run top to bottom, each
        /// step being FillHeight + FillSpace. Example: FillX 10, FillWidth 15 and FillSpace 5 place
        /// boxes at x = 10, 30 and 50.
        /// </summary>
        public void DrawClassfyRegion(Graphics graphic, bool grayColor = false)
        {
            Pen penRed = grayColor ? new Pen(Color.Gray, 2) : new Pen(Color.Red, 2);
            Pen penBlue = grayColor ? new Pen(Color.Gray, 2) : new Pen(Color.Blue, 2);
            foreach (ClassfyRegionSettingF setting in ClassfyRegionSettings)
            {
                if (setting.FillDirection == 1)
                {
                    float fill_x = setting.FillX;
                    for (int i = 0; i < setting.FillCount; i++)
                    {
                        graphic.DrawRectangle(penRed, fill_x, setting.FillY, setting.FillWidth, setting.FillHeight);
                        fill_x += (setting.FillWidth + setting.FillSpace);
                    }
                }
                else
                {
                    float fill_y = setting.FillY;
                    for (int i = 0; i < setting.FillCount; i++)
                    {
                        graphic.DrawRectangle(penRed, setting.FillX, fill_y, setting.FillWidth, setting.FillHeight);
                        fill_y += (setting.FillHeight + setting.FillSpace);
                    }
                }
            }
            penBlue.Dispose();
            penRed.Dispose();
        }
        /// <summary>
        /// Outlines every rectangle in each extracted-score setting with the thick orange or gray
        /// pen.
        /// </summary>
        public void DrawAutoScoreRegion(Graphics graphic, bool grayColor = false)
        {
            Pen penO = grayColor ? new Pen(Color.Gray, 3) : new Pen(Color.Orange, 3);
            Pen penB = grayColor ? new Pen(Color.Gray, 1) : new Pen(Color.Blue, 1);
            foreach (ExtractScoreSettingF setting in ExtractScoreSettings)
            {
                foreach (RectangleF rect in setting.Rects)
                {
                    graphic.DrawRectangle(penO, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }
            penB.Dispose();
            penO.Dispose();
        }
        /// <summary>
        /// For each blank it outlines its own box in red and its TH box in green. Each setting's
        /// NonRecogRegions are drawn in violet, or all in gray when grayColor is set.
        /// </summary>
        public void DrawBlankSettingRegion(Graphics graphic, bool grayColor = false)
        {
            Pen penR = grayColor ? new Pen(Color.Gray, 2) : new Pen(Color.Red, 2);
            Pen penB = grayColor ? new Pen(Color.Gray, 2) : new Pen(Color.Green, 2);
            Pen penV = grayColor ? new Pen(Color.Gray, 2) : new Pen(Color.Violet, 2);
            List<BlankSettingF> blanks = BlankSettings;
            foreach (BlankSettingF setting in blanks)
            {
                foreach(BlankF blank in setting.Blanks)
                {
                    graphic.DrawRectangle(penR, blank.X, blank.Y, blank.Width, blank.Height);
                    graphic.DrawRectangle(penB, blank.THX, blank.THY, blank.THWidth, blank.THHeight);
                }
                foreach (RectangleF rect in setting.NonRecogRegions)
                {
                    graphic.DrawRectangle(penV, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }
            penV.Dispose();
            penB.Dispose();
            penR.Dispose();
        }
        /// <summary>
        /// Each pass lowers the font size by 0.5, measures the tip text with
        /// Utils.CalculateTextSize and pads the box by 2 on every side. The loop stops once the box
        /// fits within Width by Height, or once the size reaches 3 even if it still does not fit.
        /// The first size tried is therefore initfontsize - 0.5, e.g. 12 for the default.
        /// </summary>
        public StoneImageTypeDrawing CreateImageTypeRegion(bool initial = false, float initfontsize = 12.5f)
        {
            string tip = CreateImageTypeTip(initial);
            string fontName = "宋体";
            float fontSize = initfontsize;
            bool bold = true;
            RectangleF rect = RectangleF.Empty;
            do
            {
                fontSize = fontSize - 0.5f;
                Font font = new Font(fontName, fontSize, bold ? FontStyle.Bold : FontStyle.Regular);
                Size size = Utils.CalculateTextSize(tip, font);
                rect = new RectangleF(0, 0, size.Width, size.Height);
                rect.Inflate(2, 2);
                font.Dispose();
            } while ((Width < rect.Width || Height < rect.Height) && fontSize > 3);
            // Centers the label box in the region. Example: X 0, Width 100 and a 60-wide box give
            // an X of 20; a box wider than the region gets a smaller X and spills over both sides.
            return new StoneImageTypeDrawing()
            {
                Tip = tip,
                Type = this.Type,
                FontName = fontName,
                FontSize = fontSize,
                IsBold = bold,
                Region = new RectangleF() {
                    X = X + (Width - rect.Width) / 2,
                    Y = Y + (Height - rect.Height) / 2,
                    Width = rect.Width,
                    Height = rect.Height,
                },
            };
        }
        /// <summary>
        /// The type name comes from StoneImageTypeInfo; types missing from that list, such as 7, 9
        /// and -1, get an empty name. Type -2 gets the not-set hint, and -1, 0 and 4 show just the
        /// name. Types 1, 2, 6, 7 and 9 get a two-line text of the name and the TH passed through
        /// Utils.HandleTH. Any other type gets a fixed fallback text.
        /// </summary>
        private string CreateImageTypeTip(bool initial = false)
        {
            string th = Utils.HandleTH(TH);
            List<StoneImageTypeInfo> infoes = StoneImageTypeInfo.GetList();
            StoneImageTypeInfo sitinfo = infoes.Find(t => t.Type == Type);
            string typeName = sitinfo != null ? sitinfo.Name : string.Empty;
            string result = string.Empty;
            switch (Type)
            {
                case -2:
                    result = GetNotSetDesc(CutRegion, initial);
                    break;
                case -1:
                case 0:
                case 4:
                    result = typeName;
                    break;
                case 1:
                case 2:
                case 6:
                case 7:
                case 9:
                    result = "类型：" + typeName + "\r\n题号：" + th;
                    break;
                default:
                    result = "未定义类型";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Returns the mouse-instruction text when initial is true. Otherwise it picks a
        /// line-broken hint by shape: a region more than 10 times taller than wide gets the narrow
        /// column, one more than 7 times wider than tall gets two long lines, and any other gets
        /// four medium lines. Example: 20 by 300 gives 200 &lt; 300, so the narrow form is used.
        /// </summary>
        private string GetNotSetDesc(RectangleF region, bool initial = false)
        {
            string result = string.Empty;
            if (initial)
            {
                result = "双击鼠标左键添加或删除垂直切割线\r\n双击鼠标右键添加或删除水平切割线";
            }
            else
            {
                if (region.Width * 10 < region.Height)
                {
                    result = "点击这\r\n里设置\r\n图像类\r\n型，如\r\n果不设\r\n置，默\r\n认为舍\r\n弃区域";
                }
                else if (region.Height * 7 < region.Width)
                {
                    result = "点击这里设置图像类型，如\r\n果不设置，默认为舍弃区域";
                }
                else
                {
                    result = "点击这里设置\r\n图像类型，如\r\n果不设置，默\r\n认为舍弃区域";
                }
            }
            return result;
        }
    }
    /// <summary>
    /// Maps a type code to its display name for CreateImageTypeTip.
    /// </summary>
    public class StoneImageTypeInfo
    {
        public int Type = 0;
        public string Name = string.Empty;
        /// <summary>
        /// Builds a new list on each call with five entries, for types 4, 0, 1, 6 and 2; Find on it
        /// returns null for any other type.
        /// </summary>
        public static List<StoneImageTypeInfo> GetList()
        {
            List<StoneImageTypeInfo> list = new List<StoneImageTypeInfo>();
            StoneImageTypeInfo info = new StoneImageTypeInfo();
            info.Type = 4;
            info.Name = "舍弃区域";
            list.Add(info);
            info = new StoneImageTypeInfo();
            info.Type = 0;
            info.Name = "考生信息识别区";
            list.Add(info);
            info = new StoneImageTypeInfo();
            info.Type = 1;
            info.Name = "客观题(机器识别)";
            list.Add(info);
            info = new StoneImageTypeInfo();
            info.Type = 6;
            info.Name = "主观题(评分识别)";
            list.Add(info);
            info = new StoneImageTypeInfo();
            info.Type = 2;
            info.Name = "主观题(在线评阅)";
            list.Add(info);
            return list;
        }
    }
    /// <summary>
    /// Carries the result of CreateImageTypeRegion: the label box, the text, the type and the font
    /// choice. The default Type is -2, as in StoneRectangleSettingF.
    /// </summary>
    public class StoneImageTypeDrawing
    {
        public RectangleF Region;
        public string Tip;
        public int Type;
        public string FontName;
        public float FontSize;
        public bool IsBold;
        public StoneImageTypeDrawing()
        {
            Region = RectangleF.Empty;
            Tip = string.Empty;
            Type = -2;
            FontName = string.Empty;
            FontSize = 0;
            IsBold = false;
        }
    }
}
