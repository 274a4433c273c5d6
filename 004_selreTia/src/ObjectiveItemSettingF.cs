/*
 * Models, in floating-point coordinates, an objective-answer grid on a scanned page and the image
 * and question regions that go with it. ObjectiveItemSettingF keeps the grid's origin, cell size,
 * gaps and counts. Its ItemRegion gives the bounding box, either from its cell list or from the
 * grid formula. Scaling and Offset return new instances with the geometry changed, and Transfer
 * turns the values into the integer-based ObjectiveItemSetting through Utils. QuestionImage groups
 * QuestionItem regions under one image region and scales them together, and QuestionInfo is a
 * plain record of a question's number, answer, subject, score and style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web;

namespace selreTia
{

    /// <summary>
    /// Orientation follows RepeatDirection: with 0, items run along the horizontal axis and choices
    /// down the vertical one. Any other value swaps the two, as ItemRegion, getRight and getBottom
    /// show.
    /// </summary>
    public class ObjectiveItemSettingF
    {

        public int IDX { get; set; }
        /// <summary>
        /// The parameterless constructor sets this to 5. Scaling, Offset and Transfer pass it
        /// through unchanged.
        /// </summary>
        public int SignBoxPosition { get; set; }

        /// <summary>
        /// These four values form a separate rectangle. Offset treats a zero or negative width or
        /// height as "no rectangle" and resets the matching coordinate to 0 instead of shifting it.
        /// </summary>
        public float Line_Left { get; set; }
        public float Line_Top { get; set; }
        public float Line_Width { get; set; }
        public float Line_Height { get; set; }

        public float Left { get; set; }
        public float Top { get; set; }
        public int ChoiceCount { get; set; }
        public int ItemCount { get; set; }
        public int RepeatDirection { get; set; }
        public float CellWidth { get; set; }
        public float CellHeight { get; set; }
        public float CellHSpace { get; set; }
        public float CellVSpace { get; set; }
        public string TH { get; set; }

        /// <summary>
        /// These rectangles are scaled, offset and converted along with the rest of the geometry,
        /// through the Utils region helpers.
        /// </summary>
        public List<RectangleF> HWABCDBlocks { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// Scaling and Offset pass this list on by reference. Transfer sets no InnerTHList on its
        /// result.
        /// </summary>
        public List<String> InnerTHList { get; set; }
        /// <summary>
        /// Each entry is cut down to the text after its last dot, and numeric text loses its
        /// leading zeros. For example, "3.012" becomes "12", "1.2.3" becomes "3", "007" becomes
        /// "7", "A.b" becomes "b", and "4." becomes the empty string, because the key after the dot
        /// is empty and fails to parse.
        /// </summary>
        public List<String> SimpleInnerTHList
        {
            get
            {
                return InnerTHList.ConvertAll(th =>
                {
                    int index = th.LastIndexOf('.');
                    if (index < 0)
                    {
                        int number;
                        if (int.TryParse(th, out number))
                            return number.ToString();
                        return th;
                    }
                    var key = th.Substring(index + 1);
                    int n;
                    if (int.TryParse(key, out n))
                        return n.ToString();
                    return key;
                });
            }
        }


        /// <summary>
        /// The bounding box comes from the actual cell regions when any exist. Otherwise it is
        /// computed from the grid parameters.
        /// </summary>
        public RectangleF ItemRegion
        {
            get
            {
                // With no cells, one gap is taken off each side because there is no gap after the
                // last cell. For example, with RepeatDirection 0, ItemCount 3, CellWidth 20 and
                // CellHSpace 5, the width is 3*25-5=70. With ChoiceCount 4, CellHeight 10 and
                // CellVSpace 2, the height is 4*12-2=46.
                if (ItemCellMatrix.Count == 0)
                {
                    if (RepeatDirection == 0)
                    {
                        float width = ItemCount * (CellWidth + CellHSpace) - CellHSpace;
                        float height = ChoiceCount * (CellHeight + CellVSpace) - CellVSpace;
                        return new RectangleF(Left, Top, width, height);
                    }
                    else
                    {
                        float width = ChoiceCount * (CellWidth + CellHSpace) - CellHSpace;
                        float height = ItemCount * (CellHeight + CellVSpace) - CellVSpace;
                        return new RectangleF(Left, Top, width, height);
                    }
                }
                // These integer limits act as start values for the min/max scan. If the cells hold
                // no regions at all, they stay in place and the result has a hugely negative width
                // and height.
                float top = int.MaxValue, left = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
                foreach (var cells in ItemCellMatrix)
                {
                    foreach (var region in cells.Regions)
                    {
                        left = Math.Min(left, region.Left);
                        top = Math.Min(top, region.Top);
                        right = Math.Max(right, region.Right);
                        bottom = Math.Max(bottom, region.Bottom);
                    }
                }
                // The scanned edges are turned into a width and a height so the box matches
                // RectangleF's (x, y, width, height) form.
                return new RectangleF(left, top, right - left, bottom - top);
            }
        }

        /// <summary>
        /// Both constructors assign this again, so the initializer only matters to object
        /// initializers that set no value.
        /// </summary>
        public List<ObjectiveItemCellsF> ItemCellMatrix { get; set; } = new List<ObjectiveItemCellsF>();

        public ObjectiveItemSettingF()
        {
            TH = string.Empty;
            SignBoxPosition = 5;
            Type = 0;           
            RepeatDirection = 1;
            ChoiceCount = 1;
            ItemCount = 1;
            ItemCellMatrix = new List<ObjectiveItemCellsF>();
            HWABCDBlocks = new List<RectangleF>();
            InnerTHList = new List<string>();
        }

        /// <summary>
        /// Copies the source's values field by field. Cell entries and InnerTHList remain shared
        /// with the source, so changes made through either object show in both.
        /// </summary>
        public ObjectiveItemSettingF(ObjectiveItemSettingF source)
        {
            CellHeight = source.CellHeight;
            CellHSpace = source.CellHSpace;
            CellVSpace = source.CellVSpace;
            CellWidth = source.CellWidth;
            ChoiceCount = source.ChoiceCount;
            IDX = source.IDX;
            ItemCount = source.ItemCount;
            Left = source.Left;
            Top = source.Top;
            Line_Height = source.Line_Height;
            Line_Left = source.Line_Left;
            Line_Top = source.Line_Top;
            Line_Width = source.Line_Width;
            RepeatDirection = source.RepeatDirection;
            SignBoxPosition = source.SignBoxPosition;
            TH = source.TH;
            Type = source.Type;
            // InnerTHList is shared by reference with the source, not copied. HWABCDBlocks is
            // copied element by element. ItemCellMatrix is copied into a new list holding the
            // same cell entries as the source.
            InnerTHList = source.InnerTHList;
            ItemCellMatrix = new List<ObjectiveItemCellsF>(source.ItemCellMatrix);
            HWABCDBlocks = new List<RectangleF>();
            foreach (var r in source.HWABCDBlocks)
                HWABCDBlocks.Add(r);
        }

        /// <summary>
        /// Multiplies every position and size by ratio, while counts, TH and type values are kept.
        /// Cells scale through their own Scaling. For example, with ratio 0.5, a Left of 200
        /// becomes 100 and a CellWidth of 30 becomes 15.
        /// </summary>
        public ObjectiveItemSettingF Scaling(float ratio)
        {
            return new ObjectiveItemSettingF()
            {
                IDX = this.IDX,
                Type = this.Type,
                TH = this.TH,
                ItemCount = this.ItemCount,
                RepeatDirection = this.RepeatDirection,
                ChoiceCount = this.ChoiceCount,
                SignBoxPosition = this.SignBoxPosition,
                Left = this.Left * ratio,
                Top = this.Top * ratio,
                CellWidth = this.CellWidth * ratio,
                CellHeight = this.CellHeight * ratio,
                CellHSpace = this.CellHSpace * ratio,
                CellVSpace = CellVSpace * ratio,
                Line_Left = this.Line_Left * ratio,
                Line_Top = this.Line_Top * ratio,
                Line_Width = this.Line_Width * ratio,
                Line_Height = this.Line_Height * ratio,
                ItemCellMatrix = ItemCellMatrix.ConvertAll(cell => cell.Scaling(ratio)),
                HWABCDBlocks = Utils.ScalingRegions(HWABCDBlocks, ratio),
                InnerTHList = InnerTHList
            };
        }

        /// <summary>
        /// Moves positions by (x, y) and keeps sizes. Cells and the HWABCDBlocks regions are
        /// shifted the same way. The Line rectangle shifts only when its width (for x) or height
        /// (for y) is positive.
        /// </summary>
        public ObjectiveItemSettingF Offset(float x,float y)
        {
            return new ObjectiveItemSettingF()
            {
                IDX = this.IDX,
                Type = this.Type,
                TH = this.TH,
                ItemCount = this.ItemCount,
                RepeatDirection = this.RepeatDirection,
                ChoiceCount = this.ChoiceCount,
                SignBoxPosition = this.SignBoxPosition,
                Left = this.Left +x,
                Top = this.Top +y,
                CellWidth = this.CellWidth,
                CellHeight = this.CellHeight,
                CellHSpace = this.CellHSpace,
                CellVSpace = CellVSpace ,
                Line_Left = Line_Width>0 ? this.Line_Left+x : 0,
                Line_Top = Line_Height>0 ? this.Line_Top+y : 0,
                Line_Width = this.Line_Width ,
                Line_Height = this.Line_Height ,
                ItemCellMatrix = ItemCellMatrix.ConvertAll(cell=>cell.Offset(x,y)),
                HWABCDBlocks=Utils.OffsetRegions(HWABCDBlocks ,x,y),
                InnerTHList = InnerTHList
            };
        }

        /// <summary>
        /// Every float goes through Utils.ftoi, cells convert through their own Transfer, and the
        /// block rectangles convert through Utils.TransferRegions. Any rounding therefore follows
        /// those helpers.
        /// </summary>
        public ObjectiveItemSetting Transfer()
        {
            return new ObjectiveItemSetting()
            {
                IDX = this.IDX,
                Type = this.Type,
                TH = this.TH,
                ItemCount = this.ItemCount,
                RepeatDirection = this.RepeatDirection,
                ChoiceCount = this.ChoiceCount,
                SignBoxPosition = this.SignBoxPosition,
                Left = Utils.ftoi(this.Left),
                Top = Utils.ftoi(this.Top),
                CellWidth = Utils.ftoi(this.CellWidth),
                CellHeight = Utils.ftoi(this.CellHeight),
                CellHSpace = Utils.ftoi(this.CellHSpace),
                CellVSpace = Utils.ftoi(CellVSpace),
                Line_Left = Utils.ftoi(Line_Left),
                Line_Top = Utils.ftoi(Line_Top),
                Line_Width = Utils.ftoi(Line_Width),
                Line_Height = Utils.ftoi(Line_Height),
                ItemCellMatrix = ItemCellMatrix.ConvertAll(cell => cell.Transfer()),
                HWABCDBlocks = Utils.TransferRegions(HWABCDBlocks)
            };
        }
        /// <summary>
        /// Unlike ItemRegion, this includes the gap after the last cell. With ItemCount 3,
        /// CellWidth 20 and CellHSpace 5 under RepeatDirection 0, it returns Left+75, where the
        /// ItemRegion width is 70.
        /// </summary>
        public float getRight()
        {
            if (RepeatDirection == 0)
            {
                return Left + (CellWidth + CellHSpace) * ItemCount;
            }
            else
            {
                return Left + (CellWidth + CellHSpace) * ChoiceCount;
            }
        }

        /// <summary>
        /// Mirrors getRight on the vertical axis, so it also counts the trailing CellVSpace.
        /// </summary>
        public float getBottom()
        {
            if (RepeatDirection == 0)
            {
                return Top + (CellHeight + CellVSpace) * ChoiceCount;
            }
            else
            {
                return Top + (CellHeight + CellVSpace) * ItemCount;
            }

           
        }
    }

    /// <summary>
    /// Connects an image file on disk and its keys to the region it covers and the question items
    /// inside it.
    /// </summary>
    public class QuestionImage
    {
        public RectangleF ImageRegion { get; set; }
        public string ImageFileName { get; set; }
        public string ImageFilePath { get; set; }
        public string ImageKey { get; set; }

        public string AssessmentKey { get; set; }

        public List<QuestionItem> QuestionItems { get; set; }

        public QuestionImage()
        {
            ImageRegion = RectangleF.Empty;
            ImageFileName = string.Empty;
            ImageFilePath = string.Empty;
            ImageKey = string.Empty;
            AssessmentKey = string.Empty;
            QuestionItems = new List<QuestionItem>();

        }


        /// <summary>
        /// The new list holds the same QuestionItem objects as the source, since QuestionItem is a
        /// class. Editing an item through one image therefore changes it in the other.
        /// </summary>
        public QuestionImage(QuestionImage source)
        {
            ImageRegion = source.ImageRegion;
            ImageFileName = source.ImageFileName;
            ImageFilePath = source.ImageFilePath;
            ImageKey = source.ImageKey;
            AssessmentKey = source.AssessmentKey;
            QuestionItems = new List<QuestionItem>();
            QuestionItems.AddRange(source.QuestionItems);
        }

        /// <summary>
        /// ImageRegion and the regions of every question item are scaled by ratio alike.
        /// </summary>
        public QuestionImage Scaling(float ratio)
        {
            // The key, file name and path strings are carried over unchanged, and only geometry is
            // scaled.
            return new QuestionImage()
            {
                AssessmentKey = this.AssessmentKey,
                ImageFileName = this.ImageFileName,
                ImageFilePath = this.ImageFilePath,
                ImageKey = this.ImageKey,
                ImageRegion = Utils.ScalingRegion(this.ImageRegion, ratio),
                QuestionItems =QuestionItems.ConvertAll(q=>q.Scaling(ratio))
            };
        }

        /// <summary>
        /// Returns an empty array when no file exists at ImageFilePath. Other read failures still
        /// throw from File.ReadAllBytes.
        /// </summary>
        public byte[] ReadImageFile()
        {
            if (System.IO.File.Exists(ImageFilePath))
            {
                return System.IO.File.ReadAllBytes(ImageFilePath);
            }
            else
                return new byte[] { };
        }
    }


    /// <summary>
    /// Describes one question's region on the page, together with the rectangles listed in
    /// UselessRegions.
    /// </summary>
    public class QuestionItem
    {
        public int Type { get; set; }
        public string Subject { get; set; }
        public string Number { get; set; }
        public string Category { get; set; }
        public RectangleF Region { get; set; }

        /// <summary>
        /// Scaling transforms these rectangles with the same ratio as Region.
        /// </summary>
        public List<RectangleF> UselessRegions { get; set; }

        /// <summary>
        /// Joins Number, Subject and Category with '&amp;', as in "5&amp;Math&amp;A". OrderKey adds
        /// Type, giving "5&amp;Math&amp;A&amp;0", so two items that differ only in Type share a Key
        /// but not an OrderKey.
        /// </summary>
        public string Key { get { return string.Format("{0}&{1}&{2}", Number, Subject, Category); } }
        public string OrderKey { get { return string.Format("{0}&{1}&{2}&{3}", Number, Subject, Category, Type); } }

        public QuestionItem()
        {
            Type = 0;
            Subject = string.Empty;
            Number = string.Empty;
            Category = string.Empty;
            Region = RectangleF.Empty;
            UselessRegions = new List<RectangleF>();
        }

        public QuestionItem Scaling(float ratio)
        {
            return new QuestionItem()
            {
                Category=this.Category,
                Number=this.Number,
                Subject=this.Subject,
                Type=this.Type,
                Region=Utils.ScalingRegion(this.Region,ratio),
                UselessRegions=UselessRegions.ConvertAll(r=> { return Utils.ScalingRegion(r, ratio); })
            };
        }
    }

    /// <summary>
    /// Plain data holder: its strings start empty, and Score and Style start at zero.
    /// </summary>
    public class QuestionInfo
    {

        /// <summary>
        /// 題號
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 答案
        /// </summary>
        public string Answer { get; set; }

        /// <summary>
        /// 科目
        /// </summary>
        public string Subject { get; set; }


        /// <summary>
        /// Stored as a float, so fractional scores can be held.
        /// </summary>
        public float Score { get; set; }


        /// <summary>
        /// 題型
        /// </summary>
        public int Style { get; set; }


        public QuestionInfo()
        {
            Number = string.Empty;
            Answer = string.Empty;
            Subject = string.Empty;
            Score = 0;
            Style = 0;
        }
    }
}
