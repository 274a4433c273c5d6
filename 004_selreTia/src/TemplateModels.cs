using System;
using System.Collections.Generic;
using System.Drawing;
using MyOA.URIResource;

namespace selreTia
{
    /// <summary>
    /// A region of the exported material (EduMaterialF) in float coordinates; the JSON keys are the
    /// lower-case property names.
    /// </summary>
    public class EMRegionF
    {
        public float left { get; set; }
        public float top { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        /// <summary>
        /// Position is scaled along with size, so the region is scaled about the page origin rather
        /// than its own corner. With ratio 2, a region at (10, 5) moves to (20, 10).
        /// </summary>
        public EMRegionF Scaling(float ratio)
        {
            return new EMRegionF { left = left * ratio, top = top * ratio, width = width * ratio, height = height * ratio };
        }

        /// <summary>
        /// Only the corner moves; width and height carry over unchanged.
        /// </summary>
        public EMRegionF Offset(float x, float y)
        {
            return new EMRegionF { left = left + x, top = top + y, width = width, height = height };
        }

        public JsonData ToJsonData()
        {
            return new JsonData()
            {
                ["left"] = left,
                ["top"] = top,
                ["width"] = width,
                ["height"] = height
            };
        }
    }

    /// <summary>
    /// 考号设置 in float coordinates. The fill grid has ItemCount digits of 10 cells each: with Direction 0 the
    /// digits run rightward and the 10 cells downward, otherwise the other way round (as ImageLoader and
    /// StoneAnswerpaperF draw it). SignBoxPosition 6 marks the Line_* divider box.
    /// </summary>
    public class StudentCodeSettingF
    {
        public int Direction { get; set; }
        public int ItemCount { get; set; }
        public int SignBoxPosition { get; set; }
        public int DigitalDirection { get; set; }
        public int FramelessDirection { get; set; }
        public int PrintedDirection { get; set; }
        public int NameDirection { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float CellWidth { get; set; }
        public float CellHeight { get; set; }
        public float CellHSpace { get; set; }
        public float CellVSpace { get; set; }
        public float Line_Left { get; set; }
        public float Line_Top { get; set; }
        public float Line_Width { get; set; }
        public float Line_Height { get; set; }
        public RectangleF QRCodeRegion { get; set; }
        public RectangleF BarcodeRegion { get; set; }
        public RectangleF FramelessRegion { get; set; }
        public RectangleF PrintedRegion { get; set; }
        public RectangleF NameRegion { get; set; }
        public List<RectangleF> BarcodeRegions { get; set; } = new List<RectangleF>();
        public List<RectangleF> HandDigitalRegions { get; set; } = new List<RectangleF>();
        public List<RectangleF> HandNameRegions { get; set; } = new List<RectangleF>();
        public List<RectangleF> FramelessRegions { get; set; } = new List<RectangleF>();
        public List<RectangleF> PrintedRegions { get; set; } = new List<RectangleF>();

        /// <summary>
        /// The whole fill grid; spacing counts only between cells.
        /// </summary>
        public RectangleF FillingRegion
        {
            get
            {
                // Direction 0 is the only value that lays the digits out across; any other value
                // gives the swapped layout.
                if (Direction == 0)
                    return new RectangleF(Left, Top, ItemCount * (CellWidth + CellHSpace) - CellHSpace, 10 * (CellHeight + CellVSpace) - CellVSpace);
                // The 10 is the fixed cell count per digit; here it spans the width and ItemCount
                // spans the height.
                return new RectangleF(Left, Top, 10 * (CellWidth + CellHSpace) - CellHSpace, ItemCount * (CellHeight + CellVSpace) - CellVSpace);
            }
        }

        /// <summary>
        /// The bounds of all handwritten digit boxes, or Empty when there are none.
        /// </summary>
        public RectangleF DigitalRegion
        {
            get
            {
                // Checked first because the union below is seeded from element 0, which would
                // throw on an empty list.
                if (HandDigitalRegions.Count == 0)
                    return RectangleF.Empty;
                RectangleF region = HandDigitalRegions[0];
                // Element 0 is unioned with itself on the first pass, which leaves the bounds
                // unchanged.
                foreach (RectangleF r in HandDigitalRegions)
                    region = RectangleF.Union(region, r);
                return region;
            }
        }

        /// <summary>
        /// The direction and count fields are copied as they are; every position and length is
        /// multiplied. Scaling and Offset do not commute: Left 10 offset by 5 then scaled by 2
        /// gives 30, but scaled then offset gives 25.
        /// </summary>
        public StudentCodeSettingF Scaling(float ratio)
        {
            return new StudentCodeSettingF()
            {
                Direction = Direction,
                ItemCount = ItemCount,
                SignBoxPosition = SignBoxPosition,
                DigitalDirection = DigitalDirection,
                FramelessDirection = FramelessDirection,
                PrintedDirection = PrintedDirection,
                NameDirection = NameDirection,
                Left = Left * ratio,
                Top = Top * ratio,
                CellWidth = CellWidth * ratio,
                CellHeight = CellHeight * ratio,
                CellHSpace = CellHSpace * ratio,
                CellVSpace = CellVSpace * ratio,
                Line_Left = Line_Left * ratio,
                Line_Top = Line_Top * ratio,
                Line_Width = Line_Width * ratio,
                Line_Height = Line_Height * ratio,
                QRCodeRegion = Utils.ScalingRegion(QRCodeRegion, ratio),
                BarcodeRegion = Utils.ScalingRegion(BarcodeRegion, ratio),
                FramelessRegion = Utils.ScalingRegion(FramelessRegion, ratio),
                PrintedRegion = Utils.ScalingRegion(PrintedRegion, ratio),
                NameRegion = Utils.ScalingRegion(NameRegion, ratio),
                BarcodeRegions = Utils.ScalingRegions(BarcodeRegions, ratio),
                HandDigitalRegions = Utils.ScalingRegions(HandDigitalRegions, ratio),
                HandNameRegions = Utils.ScalingRegions(HandNameRegions, ratio),
                FramelessRegions = Utils.ScalingRegions(FramelessRegions, ratio),
                PrintedRegions = Utils.ScalingRegions(PrintedRegions, ratio)
            };
        }

        /// <summary>
        /// Positions move, sizes stay; a region or divider box that is not set stays at 0.
        /// </summary>
        public StudentCodeSettingF Offset(float x, float y)
        {
            return new StudentCodeSettingF()
            {
                Direction = Direction,
                ItemCount = ItemCount,
                SignBoxPosition = SignBoxPosition,
                DigitalDirection = DigitalDirection,
                FramelessDirection = FramelessDirection,
                PrintedDirection = PrintedDirection,
                NameDirection = NameDirection,
                Left = Left + x,
                Top = Top + y,
                CellWidth = CellWidth,
                CellHeight = CellHeight,
                CellHSpace = CellHSpace,
                CellVSpace = CellVSpace,
                Line_Left = Line_Width > 0 ? Line_Left + x : 0,
                Line_Top = Line_Height > 0 ? Line_Top + y : 0,
                Line_Width = Line_Width,
                Line_Height = Line_Height,
                QRCodeRegion = Utils.OffsetRegion(QRCodeRegion, x, y),
                BarcodeRegion = Utils.OffsetRegion(BarcodeRegion, x, y),
                FramelessRegion = Utils.OffsetRegion(FramelessRegion, x, y),
                PrintedRegion = Utils.OffsetRegion(PrintedRegion, x, y),
                NameRegion = Utils.OffsetRegion(NameRegion, x, y),
                BarcodeRegions = Utils.OffsetRegions(BarcodeRegions, x, y),
                HandDigitalRegions = Utils.OffsetRegions(HandDigitalRegions, x, y),
                HandNameRegions = Utils.OffsetRegions(HandNameRegions, x, y),
                FramelessRegions = Utils.OffsetRegions(FramelessRegions, x, y),
                PrintedRegions = Utils.OffsetRegions(PrintedRegions, x, y)
            };
        }

        /// <summary>
        /// Each float is converted on its own, so a sum of converted fields such as Left +
        /// CellWidth need not equal the converted float sum.
        /// </summary>
        public StudentCodeSetting Transfer()
        {
            return new StudentCodeSetting()
            {
                Direction = Direction,
                ItemCount = ItemCount,
                SignBoxPosition = SignBoxPosition,
                DigitalDirection = DigitalDirection,
                FramelessDirection = FramelessDirection,
                PrintedDirection = PrintedDirection,
                NameDirection = NameDirection,
                Left = Utils.ftoi(Left),
                Top = Utils.ftoi(Top),
                CellWidth = Utils.ftoi(CellWidth),
                CellHeight = Utils.ftoi(CellHeight),
                CellHSpace = Utils.ftoi(CellHSpace),
                CellVSpace = Utils.ftoi(CellVSpace),
                Line_Left = Utils.ftoi(Line_Left),
                Line_Top = Utils.ftoi(Line_Top),
                Line_Width = Utils.ftoi(Line_Width),
                Line_Height = Utils.ftoi(Line_Height),
                QRCodeRegion = Utils.TransferRegion(QRCodeRegion),
                BarcodeRegion = Utils.TransferRegion(BarcodeRegion),
                FramelessRegion = Utils.TransferRegion(FramelessRegion),
                PrintedRegion = Utils.TransferRegion(PrintedRegion),
                NameRegion = Utils.TransferRegion(NameRegion),
                BarcodeRegions = Utils.TransferRegions(BarcodeRegions),
                HandDigitalRegions = Utils.TransferRegions(HandDigitalRegions),
                HandNameRegions = Utils.TransferRegions(HandNameRegions),
                FramelessRegions = Utils.TransferRegions(FramelessRegions),
                PrintedRegions = Utils.TransferRegions(PrintedRegions)
            };
        }
    }

    /// <summary>
    /// 考号设置 in image pixels (the integer twin of StudentCodeSettingF).
    /// </summary>
    public class StudentCodeSetting
    {
        public int Direction { get; set; }
        public int ItemCount { get; set; }
        public int SignBoxPosition { get; set; }
        public int DigitalDirection { get; set; }
        public int FramelessDirection { get; set; }
        public int PrintedDirection { get; set; }
        public int NameDirection { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int CellWidth { get; set; }
        public int CellHeight { get; set; }
        public int CellHSpace { get; set; }
        public int CellVSpace { get; set; }
        public int Line_Left { get; set; }
        public int Line_Top { get; set; }
        public int Line_Width { get; set; }
        public int Line_Height { get; set; }
        public Rectangle QRCodeRegion { get; set; }
        public Rectangle BarcodeRegion { get; set; }
        public Rectangle FramelessRegion { get; set; }
        public Rectangle PrintedRegion { get; set; }
        public Rectangle NameRegion { get; set; }
        public List<Rectangle> BarcodeRegions { get; set; } = new List<Rectangle>();
        public List<Rectangle> HandDigitalRegions { get; set; } = new List<Rectangle>();
        public List<Rectangle> HandNameRegions { get; set; } = new List<Rectangle>();
        public List<Rectangle> FramelessRegions { get; set; } = new List<Rectangle>();
        public List<Rectangle> PrintedRegions { get; set; } = new List<Rectangle>();
    }

    /// <summary>
    /// 填涂区域设置 (absent marks) in float coordinates: the area (X, Y, Width, Height) and FillCount boxes from
    /// (FillX, FillY), FillDirection 1 rightward, otherwise downward, FillSpace apart. Type is a FillColor.
    /// </summary>
    public class FillingRegionSettingF
    {
        public int Type { get; set; }
        public int FillCount { get; set; }
        public int FillDirection { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float FillX { get; set; }
        public float FillY { get; set; }
        public float FillWidth { get; set; }
        public float FillHeight { get; set; }
        public float FillSpace { get; set; }

        /// <summary>
        /// The bounds of the fill boxes.
        /// </summary>
        public RectangleF FillingRegion
        {
            get
            {
                // Only FillDirection 1 runs the boxes sideways; every other value stacks them
                // downward.
                if (FillDirection == 1)
                    return new RectangleF(FillX, FillY, FillCount * (FillWidth + FillSpace) - FillSpace, FillHeight);
                return new RectangleF(FillX, FillY, FillWidth, FillCount * (FillHeight + FillSpace) - FillSpace);
            }
        }

        public FillingRegionSettingF Scaling(float ratio)
        {
            return new FillingRegionSettingF()
            {
                Type = Type,
                FillCount = FillCount,
                FillDirection = FillDirection,
                X = X * ratio,
                Y = Y * ratio,
                Width = Width * ratio,
                Height = Height * ratio,
                FillX = FillX * ratio,
                FillY = FillY * ratio,
                FillWidth = FillWidth * ratio,
                FillHeight = FillHeight * ratio,
                FillSpace = FillSpace * ratio
            };
        }

        /// <summary>
        /// The area and the fill boxes move by the same amount, since FillX and FillY are page
        /// positions rather than positions inside the area.
        /// </summary>
        public FillingRegionSettingF Offset(float x, float y)
        {
            return new FillingRegionSettingF()
            {
                Type = Type,
                FillCount = FillCount,
                FillDirection = FillDirection,
                X = X + x,
                Y = Y + y,
                Width = Width,
                Height = Height,
                FillX = FillX + x,
                FillY = FillY + y,
                FillWidth = FillWidth,
                FillHeight = FillHeight,
                FillSpace = FillSpace
            };
        }

        public FillingRegionSetting Transfer()
        {
            return new FillingRegionSetting()
            {
                Type = Type,
                FillCount = FillCount,
                FillDirection = FillDirection,
                X = Utils.ftoi(X),
                Y = Utils.ftoi(Y),
                Width = Utils.ftoi(Width),
                Height = Utils.ftoi(Height),
                FillX = Utils.ftoi(FillX),
                FillY = Utils.ftoi(FillY),
                FillWidth = Utils.ftoi(FillWidth),
                FillHeight = Utils.ftoi(FillHeight),
                FillSpace = Utils.ftoi(FillSpace)
            };
        }
    }

    /// <summary>
    /// 填涂区域设置 in image pixels; Type is a FillingType.
    /// </summary>
    public class FillingRegionSetting
    {
        public int Type { get; set; }
        public int FillCount { get; set; }
        public int FillDirection { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int FillX { get; set; }
        public int FillY { get; set; }
        public int FillWidth { get; set; }
        public int FillHeight { get; set; }
        public int FillSpace { get; set; }
    }

    /// <summary>
    /// 分类区域设置 in float coordinates: the area of question TH and its FillCount category boxes, laid out as in
    /// FillingRegionSettingF.
    /// </summary>
    public class ClassfyRegionSettingF
    {
        public string TH { get; set; } = string.Empty;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int FillCount { get; set; }
        public int FillDirection { get; set; }
        public float FillX { get; set; }
        public float FillY { get; set; }
        public float FillWidth { get; set; }
        public float FillHeight { get; set; }
        public float FillSpace { get; set; }

        public RectangleF Region
        {
            get { return new RectangleF(X, Y, Width, Height); }
        }

        /// <summary>
        /// The bounds of the category boxes in page coordinates.
        /// </summary>
        public RectangleF getGlobalFillRegion()
        {
            // This is the same formula as FillingRegionSettingF.FillingRegion. FillX and FillY are
            // used as they stand, without adding X or Y, which is why the result is already in
            // page coordinates.
            if (FillDirection == 1)
                return new RectangleF(FillX, FillY, FillCount * (FillWidth + FillSpace) - FillSpace, FillHeight);
            return new RectangleF(FillX, FillY, FillWidth, FillCount * (FillHeight + FillSpace) - FillSpace);
        }

        /// <summary>
        /// TH, FillCount and FillDirection carry over; all geometry, FillSpace included, is
        /// multiplied.
        /// </summary>
        public ClassfyRegionSettingF Scaling(float ratio)
        {
            return new ClassfyRegionSettingF()
            {
                TH = TH,
                FillCount = FillCount,
                FillDirection = FillDirection,
                X = X * ratio,
                Y = Y * ratio,
                Width = Width * ratio,
                Height = Height * ratio,
                FillX = FillX * ratio,
                FillY = FillY * ratio,
                FillWidth = FillWidth * ratio,
                FillHeight = FillHeight * ratio,
                FillSpace = FillSpace * ratio
            };
        }

        /// <summary>
        /// The area and the category boxes move together, because both are stored in page
        /// coordinates.
        /// </summary>
        public ClassfyRegionSettingF Offset(float x, float y)
        {
            return new ClassfyRegionSettingF()
            {
                TH = TH,
                FillCount = FillCount,
                FillDirection = FillDirection,
                X = X + x,
                Y = Y + y,
                Width = Width,
                Height = Height,
                FillX = FillX + x,
                FillY = FillY + y,
                FillWidth = FillWidth,
                FillHeight = FillHeight,
                FillSpace = FillSpace
            };
        }

        public ClassfyRegionSetting Transfer()
        {
            return new ClassfyRegionSetting()
            {
                TH = TH,
                FillCount = FillCount,
                FillDirection = FillDirection,
                X = Utils.ftoi(X),
                Y = Utils.ftoi(Y),
                Width = Utils.ftoi(Width),
                Height = Utils.ftoi(Height),
                FillX = Utils.ftoi(FillX),
                FillY = Utils.ftoi(FillY),
                FillWidth = Utils.ftoi(FillWidth),
                FillHeight = Utils.ftoi(FillHeight),
                FillSpace = Utils.ftoi(FillSpace)
            };
        }
    }

    /// <summary>
    /// 分类区域设置 in image pixels.
    /// </summary>
    public class ClassfyRegionSetting
    {
        public string TH { get; set; } = string.Empty;
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int FillCount { get; set; }
        public int FillDirection { get; set; }
        public int FillX { get; set; }
        public int FillY { get; set; }
        public int FillWidth { get; set; }
        public int FillHeight { get; set; }
        public int FillSpace { get; set; }
    }

    /// <summary>
    /// 分数识别设置 in float page coordinates: the score boxes (Rects) inside the cut region (Parent, Empty when
    /// the region itself is meant), the engine (ScoreEngine), the question numbers and, for the strike-line
    /// engine, one unit per cell of the first score box.
    /// </summary>
    public class ExtractScoreSettingF
    {
        public int Engine { get; set; }
        public List<string> Ths { get; set; } = new List<string>();
        public RectangleF Parent { get; set; } = RectangleF.Empty;
        public List<RectangleF> Rects { get; set; } = new List<RectangleF>();
        public List<StrikeScoreUnit> StrikeScoreUnits { get; set; } = new List<StrikeScoreUnit>();

        /// <summary>
        /// The strike-line cells, index for index with StrikeScoreUnits: the first score box cut into equal cells
        /// along its longer side, so they follow the box when it is moved or resized.
        /// </summary>
        public List<RectangleF> StrikeScoreRegions
        {
            // The list is rebuilt from Rects and StrikeScoreUnits on every read, so changes made
            // to a returned list are not kept.
            get
            {
                List<RectangleF> regions = new List<RectangleF>();
                // If either list is empty, the result is an empty list; with no Rects, Rects[0]
                // would throw.
                if (Rects.Count == 0 || StrikeScoreUnits.Count == 0)
                    return regions;
                // Only the first score box is cut into cells; any further Rects get no strike
                // cells.
                RectangleF box = Rects[0];
                int n = StrikeScoreUnits.Count;
                for (int i = 0; i < n; i++)
                {
                    // A square box counts as wide and is cut left to right.
                    if (box.Width >= box.Height)
                        regions.Add(new RectangleF(box.X + box.Width * i / n, box.Y, box.Width / n, box.Height));
                    else
                        regions.Add(new RectangleF(box.X, box.Y + box.Height * i / n, box.Width, box.Height / n));
                }
                return regions;
            }
        }

        /// <summary>
        /// Ths is assigned by reference, so the scaled copy and the source share one list.
        /// StrikeScoreUnits gets a new list holding the same elements. Engine is not geometry and
        /// is copied as is.
        /// </summary>
        public ExtractScoreSettingF Scaling(float ratio)
        {
            return new ExtractScoreSettingF()
            {
                Engine = Engine,
                Ths = Ths,
                Parent = Utils.ScalingRegion(Parent, ratio),
                Rects = Utils.ScalingRegions(Rects, ratio),
                StrikeScoreUnits = new List<StrikeScoreUnit>(StrikeScoreUnits)
            };
        }

        /// <summary>
        /// Moves the boxes; an empty Parent stays empty.
        /// </summary>
        public ExtractScoreSettingF Offset(float x, float y)
        {
            // As in Scaling, Ths is shared with the source and StrikeScoreUnits is a new list of
            // the same elements.
            return new ExtractScoreSettingF()
            {
                Engine = Engine,
                Ths = Ths,
                Parent = Utils.OffsetRegion(Parent, x, y),
                Rects = Utils.OffsetRegions(Rects, x, y),
                StrikeScoreUnits = new List<StrikeScoreUnit>(StrikeScoreUnits)
            };
        }

        /// <summary>
        /// Ths and StrikeScoreUnits are both handed over by reference, so the pixel setting shares
        /// those lists with this one.
        /// </summary>
        public ExtractScoreSetting Transfer()
        {
            return new ExtractScoreSetting()
            {
                Engine = Engine,
                Ths = Ths,
                Parent = Utils.TransferRegion(Parent),
                Rects = Utils.TransferRegions(Rects),
                StrikeScoreUnits = StrikeScoreUnits
            };
        }
    }

    /// <summary>
    /// 分数识别设置 in image pixels.
    /// </summary>
    public class ExtractScoreSetting
    {
        public int Engine { get; set; }
        public List<string> Ths { get; set; } = new List<string>();
        public Rectangle Parent { get; set; } = Rectangle.Empty;
        public List<Rectangle> Rects { get; set; } = new List<Rectangle>();
        public List<StrikeScoreUnit> StrikeScoreUnits { get; set; } = new List<StrikeScoreUnit>();
    }

    /// <summary>
    /// The measured bubbles of one objective item (ObjectiveItemSettingF.ItemCellMatrix), float coordinates.
    /// </summary>
    public class ObjectiveItemCellsF
    {
        public List<RectangleF> Regions { get; set; } = new List<RectangleF>();

        public ObjectiveItemCellsF Scaling(float ratio)
        {
            return new ObjectiveItemCellsF() { Regions = Utils.ScalingRegions(Regions, ratio) };
        }

        public ObjectiveItemCellsF Offset(float x, float y)
        {
            return new ObjectiveItemCellsF() { Regions = Utils.OffsetRegions(Regions, x, y) };
        }

        public ObjectiveItemCells Transfer()
        {
            return new ObjectiveItemCells() { Regions = Utils.TransferRegions(Regions) };
        }
    }

    public class ObjectiveItemCells
    {
        public List<Rectangle> Regions { get; set; } = new List<Rectangle>();
    }

    /// <summary>
    /// 客观题设置 in image pixels (the integer twin of ObjectiveItemSettingF).
    /// </summary>
    public class ObjectiveItemSetting
    {
        public int IDX { get; set; }
        public int Type { get; set; }
        public string TH { get; set; } = string.Empty;
        public int ItemCount { get; set; }
        public int RepeatDirection { get; set; }
        public int ChoiceCount { get; set; }
        public int SignBoxPosition { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int CellWidth { get; set; }
        public int CellHeight { get; set; }
        public int CellHSpace { get; set; }
        public int CellVSpace { get; set; }
        public int Line_Left { get; set; }
        public int Line_Top { get; set; }
        public int Line_Width { get; set; }
        public int Line_Height { get; set; }
        public List<ObjectiveItemCells> ItemCellMatrix { get; set; } = new List<ObjectiveItemCells>();
        public List<Rectangle> HWABCDBlocks { get; set; } = new List<Rectangle>();
    }

    /// <summary>
    /// One blank (填空题) in float coordinates: answer area, question-number area and the optional score area.
    /// </summary>
    public class BlankF
    {
        public string TH { get; set; } = string.Empty;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float THX { get; set; }
        public float THY { get; set; }
        public float THWidth { get; set; }
        public float THHeight { get; set; }
        public float ScoreX { get; set; }
        public float ScoreY { get; set; }
        public float ScoreWidth { get; set; }
        public float ScoreHeight { get; set; }
        public float Score { get; set; }

        /// <summary>
        /// Score is carried over unscaled; only the answer, question-number and score areas are
        /// multiplied.
        /// </summary>
        public BlankF Scaling(float ratio)
        {
            return new BlankF()
            {
                TH = TH,
                Score = Score,
                X = X * ratio,
                Y = Y * ratio,
                Width = Width * ratio,
                Height = Height * ratio,
                THX = THX * ratio,
                THY = THY * ratio,
                THWidth = THWidth * ratio,
                THHeight = THHeight * ratio,
                ScoreX = ScoreX * ratio,
                ScoreY = ScoreY * ratio,
                ScoreWidth = ScoreWidth * ratio,
                ScoreHeight = ScoreHeight * ratio
            };
        }

        public BlankF Offset(float x, float y)
        {
            return new BlankF()
            {
                TH = TH,
                Score = Score,
                X = X + x,
                Y = Y + y,
                Width = Width,
                Height = Height,
                THX = THX + x,
                THY = THY + y,
                THWidth = THWidth,
                THHeight = THHeight,
                ScoreX = ScoreWidth > 0 ? ScoreX + x : 0,
                ScoreY = ScoreHeight > 0 ? ScoreY + y : 0,
                ScoreWidth = ScoreWidth,
                ScoreHeight = ScoreHeight
            };
        }

        /// <summary>
        /// Score is passed through without Utils.ftoi; only positions and sizes are converted.
        /// </summary>
        public Blank Transfer()
        {
            return new Blank()
            {
                TH = TH,
                Score = Score,
                X = Utils.ftoi(X),
                Y = Utils.ftoi(Y),
                Width = Utils.ftoi(Width),
                Height = Utils.ftoi(Height),
                THX = Utils.ftoi(THX),
                THY = Utils.ftoi(THY),
                THWidth = Utils.ftoi(THWidth),
                THHeight = Utils.ftoi(THHeight),
                ScoreX = Utils.ftoi(ScoreX),
                ScoreY = Utils.ftoi(ScoreY),
                ScoreWidth = Utils.ftoi(ScoreWidth),
                ScoreHeight = Utils.ftoi(ScoreHeight)
            };
        }
    }

    /// <summary>
    /// 填空题设置 in float coordinates (the float twin of BlankSetting).
    /// </summary>
    public class BlankSettingF
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public List<RectangleF> NonRecogRegions { get; set; } = new List<RectangleF>();
        public List<BlankF> Blanks { get; set; } = new List<BlankF>();

        public BlankSettingF Scaling(float ratio)
        {
            return new BlankSettingF()
            {
                X = X * ratio,
                Y = Y * ratio,
                Width = Width * ratio,
                Height = Height * ratio,
                NonRecogRegions = Utils.ScalingRegions(NonRecogRegions, ratio),
                Blanks = Blanks.ConvertAll(b => b.Scaling(ratio))
            };
        }

        public BlankSettingF Offset(float x, float y)
        {
            return new BlankSettingF()
            {
                X = X + x,
                Y = Y + y,
                Width = Width,
                Height = Height,
                NonRecogRegions = Utils.OffsetRegions(NonRecogRegions, x, y),
                Blanks = Blanks.ConvertAll(b => b.Offset(x, y))
            };
        }

        public BlankSetting Transfer()
        {
            return new BlankSetting()
            {
                X = Utils.ftoi(X),
                Y = Utils.ftoi(Y),
                Width = Utils.ftoi(Width),
                Height = Utils.ftoi(Height),
                NonRecogRegions = Utils.TransferRegions(NonRecogRegions),
                Blanks = Blanks.ConvertAll(b => b.Transfer())
            };
        }
    }
}
