/*
 * Holds one answer-sheet template in floating-point image coordinates. It stores the recognition
 * regions for each side, the student-code and absent settings, the question rectangles in
 * RectangleSettings and the dividing lines those rectangles are cut from. LinesToRectangleSettings
 * rebuilds the rectangles from the lines and carries question data over from the previous cut.
 * GetRegionVerification and GetCutRegionVerification grade each region with a state text and a
 * score. Scaling, Offset and Transfer return new template objects, and ToEduMaterialFs reads the
 * image file and emits one material record per side strip.
 */
using MyOA.URIResource;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using RectangleF = System.Drawing.RectangleF;
namespace selreTia
{
    public class StoneAnswerpaperF
    {
        /// <summary>
        /// Path of the scanned image. ToEduMaterialFs reads the whole file from here, and a path
        /// with no file behind it yields an empty material list. Scaling and Offset copy it as is.
        /// </summary>
        public string FilePath;
        //原始识别到的图像信息，

        //图像编号
        public int Index
        {
            // Image number. It is copied into RegionVerification.ImageIndex, and ToEduMaterialFs
            // uses Index + 1 as itemPageNumber for every item.
            get;
            set;
        }

        //左边距
        public float Left
        {
            // Multiplied by ratio in Scaling but left unchanged by Offset. Transfer truncates it
            // to an int instead of rounding it as it does Width and Height.
            get;
            set;
        }

        //识别图像的宽度
        public float Width
        {
            // Full image width. When Side is 2 the width spans both sides, front on the left half
            // and back on the right. GetRegionVerification and ToEduMaterialFs split it that way,
            // giving each side Width / Side.
            get;
            set;
        }

        //识别图像的高度
        public float Height
        {
            // Full image height. ScalingLine and TransferLine snap any line Y within 2 units of it
            // to exactly Height.
            get;
            set;
        }

        //图像的面数
        public int Side
        {
            // Number of sides held in the image. Locator validation and ToEduMaterialFs divide by
            // it, so it needs to be at least 1 there. A value of 1 limits the compulsory and
            // optional index lists to front regions.
            get;
            set;
        }

        //扫描分辨率
        public int DPI
        {
            // Copied unchanged by Scaling and Offset, and passed as dpi on every material from
            // ToEduMaterialFs.
            get;
            set;
        }

        //识别的文件名称
        public string FileName
        {
            get;
            set;
        }

        //背面是否空白
        public bool IsBackEmpty
        {
            // Read only by ToEduMaterialFs. A true value makes the reported side count 1 even for
            // a two-sided scan.
            get;
            set;
        }

        //正面特征区域
        public RectangleF FronCharacterRegion
        {
            get;
            set;
        }

        /// <summary>
        /// JSON mirror of FronCharacterRegion for storage. The getter serialises the current
        /// rectangle. The setter parses only non-empty text, so an empty string leaves the region
        /// as it was, and a null string throws on value.Length. Every other String property below
        /// follows the same rule.
        /// </summary>
        public string FronCharacterRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(FronCharacterRegion).ToJson();
            }
            set
            {
                if (value.Length > 0) FronCharacterRegion = JsonMapper.ParseFromJsonData<RectangleF>(value);
            }
        }

        //背面特征区域
        public RectangleF BackCharacterRegion
        {
            get;
            set;
        }

        public string BackCharacterRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(BackCharacterRegion).ToJson();
            }
            set
            {
                if (value.Length > 0) BackCharacterRegion = JsonMapper.ParseFromJsonData<RectangleF>(value);
            }
        }

        //正面页码识别编码
        public string FronPageRecogCode
        {
            // Expected page text for the front side. While it is empty, GetRegionVerification
            // scores front regions 2 and 3 at 80. ToEduMaterialFs sends it as the textCode content
            // of the first strip.
            get;
            set;
        }

        //正面页码识别区域
        public RectangleF FronPageRegion
        {
            get;
            set;
        }

        //正面条码区域
        public RectangleF FronBarcodeRegion
        {
            get;
            set;
        }

        public string FronPageRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(FronPageRegion).ToJson();
            }
            set
            {
                if (value.Length > 0) FronPageRegion = JsonMapper.ParseFromJsonData<RectangleF>(value);
            }
        }

        public string FronBarcodeRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(FronBarcodeRegion).ToJson();
            }
            set
            {
                if (value.Length > 0) FronBarcodeRegion = JsonMapper.ParseFromJsonData<RectangleF>(value);
            }
        }

        //背页面页码识别编码
        public string BackPageRecogCode
        {
            // Back counterpart of FronPageRecogCode. Regions 8 and 9 score 80 while it is empty,
            // and the second strip sends it as textCode content.
            get;
            set;
        }

        //背面页码识别区域
        public RectangleF BackPageRegion
        {
            get;
            set;
        }

        //背面条码识别区域
        public RectangleF BackBarcodeRegion
        {
            get;
            set;
        }

        public string BackPageRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(BackPageRegion).ToJson();
            }
            set
            {
                if (value.Length > 0) BackPageRegion = JsonMapper.ParseFromJsonData<RectangleF>(value);
            }
        }

        public string BackBarcodeRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(BackBarcodeRegion).ToJson();
            }
            set
            {
                if (value.Length > 0) BackBarcodeRegion = JsonMapper.ParseFromJsonData<RectangleF>(value);
            }
        }

        //考号识别模式
        public string StudentCodeMode
        {
            // Text that Utils.getStudentCodeModes splits into the list of modes checked for region
            // 0. An empty value stops that check at score 80 before any mode is tested.
            get;
            set;
        }

        //考号识别区域
        public RectangleF StudentCodeRegion
        {
            get;
            set;
        }

        public string StudentCodeRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(StudentCodeRegion).ToJson();
            }
            set
            {
                if (value.Length > 0) StudentCodeRegion = JsonMapper.ParseFromJsonData<RectangleF>(value);
            }
        }

        /// <summary>
        /// Read without a null check by drawing, validation, scaling and export, so a template
        /// needs an instance here. The constructor creates one.
        /// </summary>
        public StudentCodeSettingF StudentCodeSetting
        {
            get;
            set;
        }

        /// <summary>
        /// Parsing replaces the whole StudentCodeSettingF object rather than merging into the
        /// existing one. An empty string keeps the current object.
        /// </summary>
        public string StudentCodeSettingString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<StudentCodeSettingF>(StudentCodeSetting).ToJson();
            }
            set
            {
                if (value.Length > 0) StudentCodeSetting = JsonMapper.ParseFromJsonData<StudentCodeSettingF>(value);
            }
        }

        //缺考识别区域
        public RectangleF AbsentRegion
        {
            get;
            set;
        }

        public string AbsentRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(AbsentRegion).ToJson();
            }
            set
            {
                if (value.Length > 0) AbsentRegion = JsonMapper.ParseFromJsonData<RectangleF>(value);
            }
        }

        /// <summary>
        /// Only entries whose FillCount is above zero count toward absent validation and toward the
        /// union built by GetAbsentFillingRegion.
        /// </summary>
        public List<FillingRegionSettingF> AbsentFillingSettings
        {
            get;
            set;
        }

        public string AbsentSettingString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<List<FillingRegionSettingF>>(AbsentFillingSettings).ToJson();
            }
            set
            {
                if (value.Length > 0) AbsentFillingSettings = JsonMapper.ParseFromJsonData<List<FillingRegionSettingF>>(value);
            }
        }

        //正面定位点区域
        public List<RectangleF> FronLocators
        {
            // Needs at least three entries, in the order top-left, top-right, bottom-left, which
            // SelectedRegions maps to indices 4 to 6. The constructor seeds three empty
            // rectangles.
            get;
            set;
        }

        //背面定位点区域
        public List<RectangleF> BackLocators
        {
            get;
            set;
        }

        /// <summary>
        /// Parsing replaces the list with whatever the JSON holds. Text with fewer than three
        /// rectangles therefore leaves SelectedRegions unable to index the locators.
        /// </summary>
        public string FronLocatorString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<List<RectangleF>>(FronLocators).ToJson();
            }

            set
            {
                if (value.Length > 0) FronLocators = JsonMapper.ParseFromJsonData<List<RectangleF>>(value);
            }
        }

        public string BackLocatorString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<List<RectangleF>>(BackLocators).ToJson();
            }
            set
            {
                if (value.Length > 0) BackLocators = JsonMapper.ParseFromJsonData<List<RectangleF>>(value);
            }
        }

        /// <summary>
        /// Question rectangles, one per cell of the line grid. LinesToRectangleSettings rebuilds
        /// this list, and CalculateNestedRegions replaces a cell in place with its sub-cells, so
        /// list order follows column then row of each split.
        /// </summary>
        public List<StoneRectangleSettingF> RectangleSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Horizontal lines are read through Y1 as their height and X1/X2 as their span; vertical
        /// lines through X1 and Y1/Y2. CreateInitialLines appends the top border first and the
        /// bottom border second.
        /// </summary>
        public List<LineF> HorizontalLines
        {
            get;
            set;
        }

        public List<LineF> VerticalLines
        {
            get;
            set;
        }

        //所有区域列表
        public List<RectangleF> SelectedRegions
        {
            // Builds a fresh list on each read, in the fixed order GetRegionVerification switches
            // on: 0 student code, 1-3 front character/page/barcode, 4-6 front locators, 7-9 back
            // character/page/barcode, 10-12 back locators, 13 absent. The getter throws if either
            // locator list has fewer than three entries. Editing the returned list does not change
            // the template.
            get
            {
                return new List<RectangleF>{
                    StudentCodeRegion,FronCharacterRegion,FronPageRegion, FronBarcodeRegion,FronLocators[0], FronLocators[1], FronLocators[2],
                    BackCharacterRegion,BackPageRegion,BackBarcodeRegion,BackLocators[0],BackLocators[1], BackLocators[2] ,AbsentRegion
                };
            }
            set
            {
                // Expects at least 14 entries in the getter's order. The locator slots are written
                // into the existing lists by index, so each of those lists must already hold three
                // entries.
                StudentCodeRegion = value[0];

                FronCharacterRegion = value[1];
                FronPageRegion = value[2];
                FronBarcodeRegion = value[3];
                FronLocators[0] = value[4];
                FronLocators[1] = value[5];
                FronLocators[2] = value[6];

                BackCharacterRegion = value[7];
                BackPageRegion = value[8];
                BackBarcodeRegion = value[9];
                BackLocators[0] = value[10];
                BackLocators[1] = value[11];
                BackLocators[2] = value[12];

                AbsentRegion = value[13];
            }
        }

        /// <summary>
        /// Every list and settings object is created here so the methods below can read them
        /// without null checks. The three empty locator slots satisfy SelectedRegions.
        /// </summary>
        public StoneAnswerpaperF()
        {
            Index = 0;
            Side = 0;
            DPI = 0;
            Left = 0;
            Width = 0;
            Height = 0;
            FileName = string.Empty;
            FilePath = string.Empty;

            IsBackEmpty = false;
            FronCharacterRegion = RectangleF.Empty;
            BackCharacterRegion = RectangleF.Empty;

            FronPageRecogCode = string.Empty;
            FronPageRegion = RectangleF.Empty;
            FronBarcodeRegion = RectangleF.Empty;
            BackPageRecogCode = string.Empty;
            BackPageRegion = RectangleF.Empty;
            BackBarcodeRegion = RectangleF.Empty;

            StudentCodeMode = string.Empty;
            StudentCodeRegion = RectangleF.Empty;
            StudentCodeSetting = new StudentCodeSettingF();

            AbsentRegion = RectangleF.Empty;
            AbsentFillingSettings = new List<FillingRegionSettingF>();

            FronLocators = new List<RectangleF> { RectangleF.Empty, RectangleF.Empty, RectangleF.Empty };
            BackLocators = new List<RectangleF> { RectangleF.Empty, RectangleF.Empty, RectangleF.Empty };

            RectangleSettings = new List<StoneRectangleSettingF>();

            HorizontalLines = new List<LineF>();
            VerticalLines = new List<LineF>();
        }

        //绘制考号识别区域
        public void DrawStudentCodeRegion(Graphics graphic, bool grayColor = false)
        {
            // Draws the student-code layout onto the given Graphics in the settings' own
            // coordinates. The bubble grid always has ten cells per digit, one for each value 0-9.
            // With Direction 0 each digit is a column; otherwise each digit is a row. The grid pen
            // and the pen for the other region lists are both red, and all three pens turn gray
            // when grayColor is set.
            Pen redPen = new Pen(grayColor ? Color.Gray : Color.Red, 1f); //标准区域
            Pen blackPen = new Pen(grayColor ? Color.Gray : Color.Red, 1f); //其它区域
            Pen cyanPen = new Pen(grayColor ? Color.Gray : Color.Cyan, 1f); //区域分界线

            //涂点考号
            if (StudentCodeSetting.Direction == 0)
            {
                for (int i = 0; i < StudentCodeSetting.ItemCount; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        // Digit i moves along x and value j moves down y. Example: Left 100,
                        // CellWidth 20, CellHSpace 5 and i = 3 give x = 100 + 3 * 25 = 175.
                        float x = StudentCodeSetting.Left + i * (StudentCodeSetting.CellWidth + StudentCodeSetting.CellHSpace);
                        float y = StudentCodeSetting.Top + j * (StudentCodeSetting.CellHeight + StudentCodeSetting.CellVSpace);
                        graphic.DrawRectangle(redPen, x, y, StudentCodeSetting.CellWidth, StudentCodeSetting.CellHeight);
                    }
                }
            }
            else
            {
                for (int j = 0; j < 10; j++)
                {
                    for (int i = 0; i < StudentCodeSetting.ItemCount; i++)
                    {
                        // Here value j moves along x and digit i moves down y, so an eight-digit
                        // code draws eight rows of ten cells.
                        float x = StudentCodeSetting.Left + j * (StudentCodeSetting.CellWidth + StudentCodeSetting.CellHSpace);
                        float y = StudentCodeSetting.Top + i * (StudentCodeSetting.CellHeight + StudentCodeSetting.CellVSpace);
                        graphic.DrawRectangle(redPen, x, y, StudentCodeSetting.CellWidth, StudentCodeSetting.CellHeight);
                    }
                }
            }

            // The barcode, framed-digit, name, frameless and printed region lists are outlined one
            // rectangle at a time with no fill, whatever their count.
            foreach (RectangleF r in StudentCodeSetting.BarcodeRegions)
            {
                graphic.DrawRectangle(blackPen, r.X, r.Y, r.Width, r.Height);
            }

            foreach (RectangleF r in StudentCodeSetting.HandDigitalRegions)
            {
                graphic.DrawRectangle(blackPen, r.X, r.Y, r.Width, r.Height);
            }

            foreach (RectangleF r in StudentCodeSetting.HandNameRegions)
            {
                graphic.DrawRectangle(blackPen, r.X, r.Y, r.Width, r.Height);
            }

            foreach (RectangleF r in StudentCodeSetting.FramelessRegions)
            {
                graphic.DrawRectangle(blackPen, r.X, r.Y, r.Width, r.Height);
            }

            foreach (RectangleF r in StudentCodeSetting.PrintedRegions)
            {
                graphic.DrawRectangle(blackPen, r.X, r.Y, r.Width, r.Height);
            }

            // Only sign-box position 6 draws the dividing-line rectangle, using the cyan pen.
            if (StudentCodeSetting.SignBoxPosition == 6)  //分界线
            {
                graphic.DrawRectangle(cyanPen, StudentCodeSetting.Line_Left, StudentCodeSetting.Line_Top, StudentCodeSetting.Line_Width, StudentCodeSetting.Line_Height);
            }

            redPen.Dispose();
            blackPen.Dispose();
            cyanPen.Dispose();
        }

        // 缩放尺寸
        public StoneAnswerpaperF Scaling(float ratio)
        {
            // Returns a new template with every geometric value multiplied by ratio. Index, Side,
            // DPI, names, flags and codes are copied unchanged. Lines go through ScalingLine,
            // which compares their ends with this template's unscaled Width and Height. The nested
            // settings scale through their own Scaling methods, and the lists produced by
            // ConvertAll are new lists.
            return new StoneAnswerpaperF
            {
                Index = Index,
                Side = Side,
                DPI = DPI,
                Left = Left * ratio,
                Width = Width * ratio,
                Height = Height * ratio,
                FileName = FileName,
                FilePath = FilePath,
                IsBackEmpty = IsBackEmpty,
                FronCharacterRegion = Utils.ScalingRegion(FronCharacterRegion, ratio),
                BackCharacterRegion = Utils.ScalingRegion(BackCharacterRegion, ratio),
                FronPageRecogCode = FronPageRecogCode,
                FronPageRegion = Utils.ScalingRegion(FronPageRegion, ratio),
                FronBarcodeRegion = Utils.ScalingRegion(FronBarcodeRegion, ratio),
                BackPageRecogCode = BackPageRecogCode,
                BackPageRegion = Utils.ScalingRegion(BackPageRegion, ratio),
                BackBarcodeRegion = Utils.ScalingRegion(BackBarcodeRegion, ratio),
                StudentCodeMode = StudentCodeMode,
                StudentCodeRegion = Utils.ScalingRegion(StudentCodeRegion, ratio),
                StudentCodeSetting = StudentCodeSetting.Scaling(ratio),
                AbsentRegion = Utils.ScalingRegion(AbsentRegion, ratio),
                AbsentFillingSettings = AbsentFillingSettings.ConvertAll(setting => setting.Scaling(ratio)),
                FronLocators = Utils.ScalingRegions(FronLocators, ratio),
                BackLocators = Utils.ScalingRegions(BackLocators, ratio),
                RectangleSettings = RectangleSettings.ConvertAll(setting => setting.Scaling(ratio)),
                HorizontalLines = HorizontalLines.ConvertAll(line => ScalingLine(line, ratio)),
                VerticalLines = VerticalLines.ConvertAll(line => ScalingLine(line, ratio)),
            };
        }

        // 界线偏移 为了兼容电子化
        public StoneAnswerpaperF Offset(float x, float y)
        {
            // Returns a new template whose regions, settings and lines are all moved by (x, y).
            // Left, Width and Height stay the same, so the image frame does not move with its
            // contents. Unlike Scaling, lines are shifted with no snapping to the image edge.
            return new StoneAnswerpaperF
            {
                Index = Index,
                Side = Side,
                DPI = DPI,
                Left = Left,
                Width = Width,
                Height = Height,
                FileName = FileName,
                FilePath = FilePath,
                IsBackEmpty = IsBackEmpty,
                FronCharacterRegion = Utils.OffsetRegion(FronCharacterRegion, x, y),
                BackCharacterRegion = Utils.OffsetRegion(BackCharacterRegion, x, y),
                FronPageRecogCode = FronPageRecogCode,
                FronPageRegion = Utils.OffsetRegion(FronPageRegion, x, y),
                FronBarcodeRegion = Utils.OffsetRegion(FronBarcodeRegion, x, y),
                BackPageRecogCode = BackPageRecogCode,
                BackPageRegion = Utils.OffsetRegion(BackPageRegion, x, y),
                BackBarcodeRegion = Utils.OffsetRegion(BackBarcodeRegion, x, y),
                StudentCodeMode = StudentCodeMode,
                StudentCodeRegion = Utils.OffsetRegion(StudentCodeRegion, x, y),
                StudentCodeSetting = StudentCodeSetting.Offset(x, y),
                AbsentRegion = Utils.OffsetRegion(AbsentRegion, x, y),
                AbsentFillingSettings = AbsentFillingSettings.ConvertAll(setting => setting.Offset(x, y)),
                FronLocators = Utils.OffsetRegions(FronLocators, x, y),
                BackLocators = Utils.OffsetRegions(BackLocators, x, y),
                RectangleSettings = RectangleSettings.ConvertAll(setting => setting.Offset(x, y)),
                HorizontalLines = HorizontalLines.ConvertAll(line => OffsetLine(line, x, y)),
                VerticalLines = VerticalLines.ConvertAll(line => OffsetLine(line, x, y)),
            };
        }
        //线 缩放;
        private LineF ScalingLine(LineF line, float ratio)
        {
            // An X within 2 units of Width, or a Y within 2 of Height, is replaced by the exact
            // scaled edge instead of its own scaled value, which keeps border lines on the image
            // edge. Example: Width 1000, X1 999 and ratio 0.5 give 500 rather than 499.5. X is
            // compared only with Width and Y only with Height, so lines near the left or top edge
            // are scaled normally.
            float x1 = Math.Abs(line.X1 - Width) <= 2 ? Width * ratio : line.X1 * ratio;
            float y1 = Math.Abs(line.Y1 - Height) <= 2 ? Height * ratio : line.Y1 * ratio;
            float x2 = Math.Abs(line.X2 - Width) <= 2 ? Width * ratio : line.X2 * ratio;
            float y2 = Math.Abs(line.Y2 - Height) <= 2 ? Height * ratio : line.Y2 * ratio;
            return new LineF(x1, y1, x2, y2);
        }
        //线 转换为整数坐标，兼容电子化;
        private Line TransferLine(LineF line)
        {
            // Applies the same snapping as ScalingLine, then the int casts truncate toward zero.
            // Example: with Width 1000.6, an X2 of 999.9 snaps and becomes (int)1000.6 = 1000,
            // while an X of 500.9 far from the edge becomes 500.
            int x1 = Math.Abs(line.X1 - Width) <= 2 ? (int)Width : (int)line.X1;
            int y1 = Math.Abs(line.Y1 - Height) <= 2 ? (int)Height : (int)line.Y1;
            int x2 = Math.Abs(line.X2 - Width) <= 2 ? (int)Width : (int)line.X2;
            int y2 = Math.Abs(line.Y2 - Height) <= 2 ? (int)Height : (int)line.Y2;
            return new Line(x1, y1, x2, y2);
        }

        //线 偏移
        private LineF OffsetLine(LineF line, float x, float y)
        {
            // Adds the same offset to both endpoints, so the line keeps its length and direction.
            return new LineF
            {
                X1 = line.X1 + x,
                Y1 = line.Y1 + y,
                X2 = line.X2 + x,
                Y2 = line.Y2 + y
            };
        }
        //存储所有的题目区域矩形----》所定义的区域；是原始任意大的区域；
        public List<RectangleF> CuttingRegions
        {

            get
            {
                // Rebuilt from each setting's X, Y, Width and Height on every read, in
                // RectangleSettings order. Adding to the returned list changes nothing in the
                // template.
                return RectangleSettings.ConvertAll(setting => new RectangleF { X = setting.X, Y = setting.Y, Width = setting.Width, Height = setting.Height });
            }
        }

        //获取涂点验证
        public RegionVerification GetRegionVerification(string name, int regionIndex, float scalar)
        {
            // Grades the region at regionIndex in SelectedRegions; the index must lie in 0 to 13
            // or the indexer throws. Each case tests its conditions in order and stops at the
            // first one that fails. An all-zero rectangle scores 0, geometric problems 50,
            // parameter problems 70 or 80, and a complete region 100. Size limits are multiplied
            // by scalar, so a scalar of 0.5 halves the 30, 20, 15, 200 and 500 thresholds.
            RectangleF curRegion = SelectedRegions[regionIndex];
            RegionVerification region = new RegionVerification();
            region.RegionIndex = regionIndex;
            region.Region = curRegion;
            region.ImageIndex = Index;
            region.RegionName = name;
            switch (regionIndex)
            {
                case 0://考号区域
                    // Only RectangleF.Empty, with all four values zero, counts as unset. A
                    // zero-size rectangle at another position goes on to the size test and scores
                    // 50 there.
                    if (curRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "未设置";
                        region.RegionScore = 0;
                    }
                    else if (curRegion.Width <= 30 * scalar || curRegion.Height <= 30 * scalar)
                    {
                        region.RegionState = "区域太小，宽度和高度均不小于30";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Left <= Width / 2 && curRegion.Right >= Width / 2)
                    {
                        region.RegionState = "双面图像的考号识别区域必须完全位于图像的左半部分或图像的右半部分";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Left >= Width / 2 && BackCharacterRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "当双面图像的考号识别区域位于图像的右半部分时，模板的背面特征区域必须设置";
                        region.RegionScore = 50;
                    }
                    else if (StudentCodeMode.Length == 0)
                    {
                        region.RegionState = "考号识别模式未设置";
                        region.RegionScore = 80;
                    }
                    else if (StudentCodeSetting.ItemCount == 0)
                    {
                        region.RegionState = "考号长度不能为0";
                        region.RegionScore = 80;
                    }
                    else
                    {
                        // Each mode from StudentCodeMode is checked in turn, and the loop stops at
                        // the first one scoring below 100. The result therefore reflects the first
                        // failing mode, or 100 when all modes pass. A mode name that matches no
                        // case counts as set.
                        List<string> modes = Utils.getStudentCodeModes(StudentCodeMode);
                        foreach (string mode in modes)
                        {
                            switch (mode)
                            {
                                case "条码":
                                    if (Utils.IsRegionEmpty(StudentCodeSetting.BarcodeRegion))
                                    {
                                        region.RegionState = "条码考号未设置";
                                        region.RegionScore = 70;
                                    }
                                    else if (!curRegion.Contains(StudentCodeSetting.BarcodeRegion))
                                    {
                                        region.RegionState = "条码设置错误，考号区域应该包含整个条码";
                                        region.RegionScore = 80;
                                    }
                                    else
                                    {
                                        region.RegionState = "已设置";
                                        region.RegionScore = 100;
                                    }
                                    break;
                                case "涂点":
                                    // Only a zero cell size counts as unset here. FillingRegion,
                                    // checked next, must still fall fully inside the region.
                                    if (StudentCodeSetting.CellWidth == 0 || StudentCodeSetting.CellHeight == 0)
                                    {
                                        region.RegionState = "考号涂点参数未设置";
                                        region.RegionScore = 70;
                                    }
                                    else if (!curRegion.Contains(StudentCodeSetting.FillingRegion))
                                    {
                                        region.RegionState = "考号涂点参数设置错误，考号区域应该包含所有的涂点";
                                        region.RegionScore = 70;
                                    }
                                    else
                                    {
                                        region.RegionState = "已设置";
                                        region.RegionScore = 100;
                                    }
                                    break;
                                case "加框数字":
                                    if (StudentCodeSetting.HandDigitalRegions.Count == 0)
                                    {
                                        region.RegionState = "带框的手写考号未设置";
                                        region.RegionScore = 70;
                                    }
                                    else
                                    {
                                        // The list collects boxes with a zero width or height, so
                                        // any entry in it is a failure.
                                        List<RectangleF> validRegion = StudentCodeSetting.HandDigitalRegions.FindAll(rc => rc.Width == 0 || rc.Height == 0);
                                        if (validRegion.Count > 0)
                                        {
                                            region.RegionState = "带框的手写考号设置错误，确保每个方框的宽度和高度都大于0";
                                            region.RegionScore = 70;
                                        }
                                        else if (!curRegion.Contains(StudentCodeSetting.DigitalRegion))
                                        {
                                            region.RegionState = "带框的手写考号设置错误，考号区域应该包含所有方框";
                                            region.RegionScore = 70;
                                        }
                                        else
                                        {
                                            region.RegionState = "已设置";
                                            region.RegionScore = 100;
                                        }
                                    }
                                    break;
                                case "无框数字":
                                    if (Utils.IsRegionEmpty(StudentCodeSetting.FramelessRegion))
                                    {
                                        region.RegionState = "无框数字考号未设置";
                                        region.RegionScore = 70;
                                    }
                                    else if (!curRegion.Contains(StudentCodeSetting.FramelessRegion))
                                    {
                                        region.RegionState = "无框数字考号设置错误，考号区域应该包含整个无框数字区域";
                                        region.RegionScore = 70;
                                    }
                                    else
                                    {
                                        region.RegionState = "已设置";
                                        region.RegionScore = 100;
                                    }
                                    break;
                                case "印刷数字":
                                    if (Utils.IsRegionEmpty(StudentCodeSetting.PrintedRegion))
                                    {
                                        region.RegionState = "印刷数字考号未设置";
                                        region.RegionScore = 70;
                                    }
                                    else if (!curRegion.Contains(StudentCodeSetting.PrintedRegion))
                                    {
                                        region.RegionState = "印刷数字考号设置错误，考号区域应该包含整个印刷数字区域";
                                        region.RegionScore = 70;
                                    }
                                    else
                                    {
                                        region.RegionState = "已设置";
                                        region.RegionScore = 100;
                                    }
                                    break;
                                case "无框姓名":
                                    if (Utils.IsRegionEmpty(StudentCodeSetting.NameRegion))
                                    {
                                        region.RegionState = "手写姓名考号未设置";
                                        region.RegionScore = 70;
                                    }
                                    else if (!curRegion.Contains(StudentCodeSetting.NameRegion))
                                    {
                                        region.RegionState = "手写扫描考号设置错误，考号区域应该包含整个手写姓名区域";
                                        region.RegionScore = 70;
                                    }
                                    else
                                    {
                                        region.RegionState = "已设置";
                                        region.RegionScore = 100;
                                    }
                                    break;
                                default:
                                    region.RegionState = "已设置";
                                    region.RegionScore = 100;
                                    break;
                            }
                            if (region.RegionScore < 100) break;
                        }
                    }
                    break;
                case 1://正面特征区域
                    if (curRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "未设置";
                        region.RegionScore = 0;
                    }
                    else if (curRegion.Height > 500 * scalar)
                    {
                        region.RegionState = "区域的高度太大，不能超过500";
                        region.RegionScore = 50;
                    }
                    else if (curRegion.Width < 20 * scalar || curRegion.Height < 20 * scalar)
                    {
                        region.RegionState = "区域太小，宽度和高度均不小于20";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Right >= Width / 2)
                    {
                        region.RegionState = "双面图像的正面特征区域必须完全位于图像的左半部分";
                        region.RegionScore = 50;
                    }
                    else
                    {
                        region.RegionState = "已设置";
                        region.RegionScore = 100;
                    }
                    break;
                case 2://正面页码识别区域
                case 3://正面条码区域
                    // Page-text and barcode regions share one body, so a front barcode region also
                    // scores 80 while FronPageRecogCode is empty. Example with scalar 1: height
                    // 180 and width 40 pass the size tests, while height 210 scores 50.
                    if (curRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "未设置";
                        region.RegionScore = 0;
                    }
                    else if (curRegion.Height > 200 * scalar)
                    {
                        region.RegionState = "区域的高度太大，不能超过200";
                        region.RegionScore = 50;
                    }
                    else if (curRegion.Width < 15 * scalar || curRegion.Height < 15 * scalar)
                    {
                        region.RegionState = "区域太小，宽度和高度均不小于15";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Right >= Width / 2)
                    {
                        region.RegionState = "双面图像的正面页码识别区域必须完全位于图像的左半部分";
                        region.RegionScore = 50;
                    }
                    else if (FronPageRecogCode.Length == 0)
                    {
                        region.RegionState = "正面页码数字未设置";
                        region.RegionScore = 80;
                    }
                    else
                    {
                        region.RegionState = "已设置";
                        region.RegionScore = 100;
                    }
                    break;
                case 4://正面左上角定位区域
                case 5://正面右上角定位区域
                case 6://正面左下角定位区域
                    // Each front locator must lie in one cell of a 4 x 4 grid over the front side.
                    // The cell is a quarter of Width / Side wide and a quarter of Height high.
                    // Example: Side 2, Width 4000 and Height 1400 give 500 x 350 cells, so the
                    // top-right locator must lie within x 1500-2000, y 0-350. Locators have no
                    // minimum-size test.
                    float fWidth = Width / (Side * 4);
                    float fHeight = Height / 4;
                    RectangleF validRectangle = RectangleF.Empty;
                    if (regionIndex == 4)
                    {
                        validRectangle = new RectangleF(0, 0, fWidth, fHeight);
                    }
                    else if (regionIndex == 5)
                    {
                        validRectangle = new RectangleF(3 * fWidth, 0, fWidth, fHeight);
                    }
                    else
                    {
                        validRectangle = new RectangleF(0, 3 * fHeight, fWidth, fHeight);
                    }

                    if (curRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "未设置";
                        region.RegionScore = 0;
                    }
                    else if (curRegion.Height > 200 * scalar)
                    {
                        region.RegionState = "区域的高度太大，不能超过200";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Right >= Width / 2)
                    {
                        region.RegionState = "双面图像的正面定位点区域必须完全位于图像的左半部分";
                        region.RegionScore = 50;
                    }
                    else if (!validRectangle.Contains(curRegion))
                    {
                        region.RegionState = name + "越界";
                        region.RegionScore = 50;
                    }
                    else
                    {
                        region.RegionState = "已设置";
                        region.RegionScore = 100;
                    }
                    break;
                case 7: //背面特征区域
                    if (curRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "未设置";
                        region.RegionScore = 0;
                    }
                    else if (curRegion.Height > 500 * scalar)
                    {
                        region.RegionState = "区域的高度太大，不能超过500";
                        region.RegionScore = 50;
                    }
                    else if (curRegion.Width <= 20 * scalar || curRegion.Height <= 20 * scalar)
                    {
                        region.RegionState = "区域太小，宽度和高度均不小于20";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Left <= Width / 2)
                    {
                        region.RegionState = "双面图像的背面特征区域必须完全位于图像的右半部分";
                        region.RegionScore = 50;
                    }
                    else
                    {
                        region.RegionState = "已设置";
                        region.RegionScore = 100;
                    }
                    break;
                case 8://背面页码识别区域
                case 9://背面条码区域
                    // Back page-text and barcode regions repeat cases 2 and 3 with the half test
                    // reversed. Both of them require BackPageRecogCode.
                    if (curRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "未设置";
                        region.RegionScore = 0;
                    }
                    else if (curRegion.Height > 200 * scalar)
                    {
                        region.RegionState = "区域的高度太大，不能超过200";
                        region.RegionScore = 50;
                    }
                    else if (curRegion.Width < 15 * scalar || curRegion.Height < 15 * scalar)
                    {
                        region.RegionState = "区域太小，宽度和高度均不小于15";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Left <= Width / 2)
                    {
                        region.RegionState = "双面图像的背面页码识别区域必须完全位于图像的右半部分";
                        region.RegionScore = 50;
                    }
                    else if (BackPageRecogCode.Length == 0)
                    {
                        region.RegionState = "背面页码数字未设置";
                        region.RegionScore = 80;
                    }
                    else
                    {
                        region.RegionState = "已设置";
                        region.RegionScore = 100;
                    }
                    break;
                case 10://背面左上角定位区域
                case 11://背面右上角定位区域
                case 12://背面左下角定位区域
                    // fLeft is the left edge of the back side. It is 0 for a one-sided image, so
                    // back locators are then tested against the same cells as the front ones;
                    // otherwise it is Width / Side. Example: Side 2 and Width 4000 give fLeft 2000
                    // and a cell width of 500, so the back top-right locator must lie within x
                    // 3500-4000.
                    float fLeft = Side == 1 ? 0 : Width / Side;
                    float fWidth1 = Width / (Side * 4);
                    float fHeight1 = Height / 4;
                    RectangleF validRectangle1 = RectangleF.Empty;
                    if (regionIndex == 10)
                    {
                        validRectangle1 = new RectangleF(fLeft, 0, fWidth1, fHeight1);
                    }
                    else if (regionIndex == 11)
                    {
                        validRectangle1 = new RectangleF(fLeft + 3 * fWidth1, 0, fWidth1, fHeight1);
                    }
                    else
                    {
                        validRectangle1 = new RectangleF(fLeft, 3 * fHeight1, fWidth1, fHeight1);
                    }

                    if (curRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "未设置";
                        region.RegionScore = 0;
                    }
                    else if (curRegion.Height > 200 * scalar)
                    {
                        region.RegionState = "区域的高度太大，不能超过200";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Left <= Width / 2)
                    {
                        region.RegionState = "双面图像的背面定位点区域必须完全位于图像的右半部分";
                        region.RegionScore = 50;
                    }
                    else if (!validRectangle1.Contains(curRegion))
                    {
                        region.RegionState = name + "越界";
                        region.RegionScore = 50;
                    }
                    else
                    {
                        region.RegionState = "已设置";
                        region.RegionScore = 100;
                    }
                    break;
                case 13:
                    // Absent region: after the size and centre-line tests, at least one absent
                    // setting must have FillCount above zero. The region must also contain the
                    // union of those settings' filling regions, from GetAbsentFillingRegion.
                    if (curRegion.Equals(RectangleF.Empty))
                    {
                        region.RegionState = "未设置";
                        region.RegionScore = 0;
                    }
                    else if (curRegion.Height > 200 * scalar)
                    {
                        region.RegionState = "区域的高度太大，不能超过200";
                        region.RegionScore = 50;
                    }
                    else if (curRegion.Width <= 20 * scalar || curRegion.Height <= 20 * scalar)
                    {
                        region.RegionState = "区域太小，宽度和高度均不小于20";
                        region.RegionScore = 50;
                    }
                    else if (Side == 2 && curRegion.Left <= Width / 2 && curRegion.Right >= Width / 2)
                    {
                        region.RegionState = "双面图像的缺考识别区域必须完全位于图像的左半部分或图像的右半部分";
                        region.RegionScore = 50;
                    }
                    else if (AbsentFillingSettings.Count == 0)
                    {
                        region.RegionState = "缺考参数未设置";
                        region.RegionScore = 80;
                    }
                    else
                    {
                        List<FillingRegionSettingF> settings = AbsentFillingSettings.FindAll(setting => setting.FillCount > 0);
                        if (settings.Count == 0)
                        {
                            region.RegionState = "缺考参数未设置";
                            region.RegionScore = 80;
                        }
                        else
                        {
                            RectangleF fillingRegion = GetAbsentFillingRegion();
                            if (!curRegion.Contains(fillingRegion))
                            {
                                region.RegionState = "缺考区域应该包含所有涂点";
                                region.RegionScore = 80;
                            }
                            else
                            {
                                region.RegionState = "已设置";
                                region.RegionScore = 100;
                            }
                        }
                    }
                    break;
            }
            return region;
        }

        /// <summary>
        /// Returns the SelectedRegions indices that must be set: student code, front character,
        /// front barcode and the three front locators, plus their back counterparts when Side is
        /// not 1. GetHashCode on these enum members yields their underlying integer values, so the
        /// indices line up with SelectedRegions only while the enum keeps that numbering.
        /// </summary>
        public List<int> GetCompulsoryRegionIndice()
        {
            List<int> indice;
            if (Side != 1)
            {
                indice = new List<int>();
                indice.Add(enumStoneRegion.StudentCodeRegion.GetHashCode());
                indice.Add(enumStoneRegion.FronCharacterRegion.GetHashCode());
                indice.Add(enumStoneRegion.FronBarcodeRegion.GetHashCode());
                indice.Add(enumStoneRegion.FronLTLocator.GetHashCode());
                indice.Add(enumStoneRegion.FronRTLocator.GetHashCode());
                indice.Add(enumStoneRegion.FronLBLocator.GetHashCode());
                indice.Add(enumStoneRegion.BackCharacterRegion.GetHashCode());
                indice.Add(enumStoneRegion.BackBarcodeRegion.GetHashCode());
                indice.Add(enumStoneRegion.BackLTLocator.GetHashCode());
                indice.Add(enumStoneRegion.BackRTLocator.GetHashCode());
                indice.Add(enumStoneRegion.BackLBLocator.GetHashCode());
            }
            else
            {
                indice = new List<int>();
                indice.Add(enumStoneRegion.StudentCodeRegion.GetHashCode());
                indice.Add(enumStoneRegion.FronCharacterRegion.GetHashCode());
                indice.Add(enumStoneRegion.FronBarcodeRegion.GetHashCode());
                indice.Add(enumStoneRegion.FronLTLocator.GetHashCode());
                indice.Add(enumStoneRegion.FronRTLocator.GetHashCode());
                indice.Add(enumStoneRegion.FronLBLocator.GetHashCode());
            }
            return indice;
        }

        /// <summary>
        /// The page-text regions and the absent region are optional, and the back page region is
        /// listed only when Side is not 1. For Side other than 1, this list and the compulsory one
        /// together cover all 14 indices. For Side 1 they leave out every back region.
        /// </summary>
        public List<int> GetOptionalRegionIndice()
        {
            List<int> indice;
            if (Side != 1)
            {
                indice = new List<int>();
                indice.Add(enumStoneRegion.FronPageRegion.GetHashCode());
                indice.Add(enumStoneRegion.BackPageRegion.GetHashCode());
                indice.Add(enumStoneRegion.AbsentRegion.GetHashCode());
            }
            else
            {
                indice = new List<int>();
                indice.Add(enumStoneRegion.FronPageRegion.GetHashCode());
                indice.Add(enumStoneRegion.AbsentRegion.GetHashCode());
            }
            return indice;
        }

        private RectangleF GetAbsentFillingRegion()
        {
            // Unions the filling regions of absent settings whose FillCount is above zero, and
            // returns RectangleF.Empty when there are none. Example: (10,20,30,10) and
            // (50,15,20,20) give left 10, top 15, right 70 and bottom 35, so the result is
            // (10,15,60,20).
            List<FillingRegionSettingF> fillingSettings = AbsentFillingSettings.FindAll(a => a.FillCount > 0);
            if (fillingSettings.Count == 0)
            {
                return RectangleF.Empty;
            }
            else
            {
                float left = fillingSettings[0].FillingRegion.X;
                float top = fillingSettings[0].FillingRegion.Y;
                float right = fillingSettings[0].FillingRegion.Right;
                float bottom = fillingSettings[0].FillingRegion.Bottom;

                // The loop starts from the first entry and visits it again; Min and Max with its
                // own value leave the bounds unchanged.
                foreach (FillingRegionSettingF setting in fillingSettings)
                {
                    left = Math.Min(left, setting.FillingRegion.X);
                    top = Math.Min(top, setting.FillingRegion.Y);
                    right = Math.Max(right, setting.FillingRegion.Right);
                    bottom = Math.Max(bottom, setting.FillingRegion.Bottom);
                }
                return new RectangleF(left, top, right - left, bottom - top);
            }
        }

        //获取题目切割区域验证
        public RegionVerification GetCutRegionVerification(List<StoneRectangleSettingF> rectangleSettings, int regionIndex)
        {
            // Grades question rectangle regionIndex of this template against every entry in
            // rectangleSettings that shares its TH and Type, keeping the best score and that
            // score's state. One well-formed part therefore makes the whole question pass. A
            // rectangle with an empty TH returns score 100 with no other fields filled.
            StoneRectangleSettingF setting = RectangleSettings[regionIndex];
            if (setting.TH.Length == 0)
            {
                return new RegionVerification { RegionScore = 100 };
            }
            List<StoneImageTypeInfo> imageTypeInfos = StoneImageTypeInfo.GetList();
            RegionVerification region = new RegionVerification();
            region.ImageIndex = Index;
            region.RegionIndex = regionIndex;
            region.Region = setting.CutRegion;
            // The display name comes from the image-type entry whose Type equals the setting's
            // Type.
            region.RegionName = imageTypeInfos.Find(a => a.Type == setting.Type).Name;
            // Starting at -1 lets the first graded part always replace it. If rectangleSettings
            // holds no matching entry, the result keeps -1 and an empty state.
            int iMaxScore = -1;
            string strMaxScoreState = string.Empty;
            List<StoneRectangleSettingF> settings = rectangleSettings.FindAll(s => s.TH == setting.TH && s.Type == setting.Type);
            foreach (StoneRectangleSettingF tempSetting in settings)
            {
                RectangleF rect = tempSetting.CutRegion;
                switch (tempSetting.Type)
                {
                    case 1://客观题
                        // Objective questions: an unset area or no item settings scores 0, and an
                        // area under 20 in either dimension scores 50, with no scalar applied.
                        // Otherwise the union of all option cells, ABCD blocks and divider
                        // rectangles must fit inside the cut region.
                        if (rect.Equals(RectangleF.Empty) || tempSetting.ObjectiveItemSettings.Count == 0)
                        {
                            region.RegionState = "参数未设置";
                            region.RegionScore = 0;
                        }
                        else if (rect.Width < 20 || rect.Height < 20)
                        {
                            region.RegionState = "区域太小，宽度和高度均不小于20";
                            region.RegionScore = 50;
                        }
                        else
                        {
                            float left = float.MaxValue, top = float.MaxValue;
                            float right = float.MinValue, bottom = float.MinValue;
                            float minRepeatHeight = 0;
                            foreach (ObjectiveItemSettingF cfg in tempSetting.ObjectiveItemSettings)
                            {
                                if (cfg.Type == 0)
                                {
                                    if (cfg.ItemCellMatrix.Count == 0)
                                    {
                                        // minRepeatHeight is set only by the first grid-type
                                        // setting, to two cell pitches. For example, CellHeight 12
                                        // and CellVSpace 4 give 32. If the union is shorter, the
                                        // checked height is raised to that value, so the cut
                                        // region must leave room for at least two rows.
                                        minRepeatHeight = minRepeatHeight == 0 ? (cfg.CellHeight + cfg.CellVSpace)*2 : minRepeatHeight;
                                        left = Math.Min(left, cfg.Left);
                                        top = Math.Min(top, cfg.Top);
                                        right = Math.Max(right, cfg.getRight());
                                        bottom = Math.Max(bottom, cfg.getBottom());
                                    }
                                    else
                                    {
                                        // Settings with an explicit cell matrix contribute every
                                        // stored cell instead of the grid bounds. They leave
                                        // minRepeatHeight untouched.
                                        foreach (ObjectiveItemCellsF area in cfg.ItemCellMatrix)
                                        {
                                            foreach (RectangleF r in area.Regions)
                                            {
                                                left = Math.Min(left, r.Left);
                                                top = Math.Min(top, r.Top);
                                                right = Math.Max(right, r.Right);
                                                bottom = Math.Max(bottom, r.Bottom);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Settings of any other type contribute their handwritten ABCD
                                    // blocks instead of option cells.
                                    foreach (RectangleF r in cfg.HWABCDBlocks)
                                    {
                                        left = Math.Min(left, r.Left);
                                        top = Math.Min(top, r.Top);
                                        right = Math.Max(right, r.Right);
                                        bottom = Math.Max(bottom, r.Bottom);
                                    }
                                }

                                // A divider rectangle counts only when both its width and its
                                // height are positive.
                                if (cfg.Line_Width > 0 && cfg.Line_Height > 0)
                                {
                                    RectangleF rect2 = new RectangleF(cfg.Line_Left, cfg.Line_Top, cfg.Line_Width, cfg.Line_Height);
                                    left = Math.Min(left, rect2.Left);
                                    top = Math.Min(top, rect2.Top);
                                    right = Math.Max(right, rect2.Right);
                                    bottom = Math.Max(bottom, rect2.Bottom);
                                }
                            }
                            float height = bottom - top > minRepeatHeight ? bottom - top : minRepeatHeight;
                            float width = right - left;
                            RectangleF itemRectangle = new RectangleF(left, top, width, height);
                            // The comparisons are strict, so option edges lying exactly on the cut
                            // region's border pass.
                            if (itemRectangle.Left < rect.Left || itemRectangle.Top < rect.Top || itemRectangle.Right > rect.Right || itemRectangle.Bottom > rect.Bottom)
                            {
                                region.RegionState = "客观题涂点区域越界";
                                region.RegionScore = 50;
                            }
                            else
                            {
                                region.RegionState = "参数已设置";
                                region.RegionScore = 100;
                            }
                        }
                        break;
                    // Choose-one questions: the union of each classification setting's global fill
                    // region must lie inside the cut region.
                    case 9://选做题
                        if (rect.Equals(RectangleF.Empty) || tempSetting.ClassfyRegionSettings.Count == 0)
                        {
                            region.RegionState = "参数未设置";
                            region.RegionScore = 0;
                        }
                        else if (rect.Width < 20 || rect.Height < 20)
                        {
                            region.RegionState = "区域太小，宽度和高度均不小于20";
                            region.RegionScore = 50;
                        }
                        else
                        {
                            float left = float.MaxValue, top = float.MaxValue;
                            float right = float.MinValue, bottom = float.MinValue;

                            foreach (ClassfyRegionSettingF cfg in tempSetting.ClassfyRegionSettings)
                            {
                                RectangleF tempRect = cfg.getGlobalFillRegion();
                                left = Math.Min(left, tempRect.Left);
                                top = Math.Min(top, tempRect.Top);
                                right = Math.Max(right, tempRect.Right);
                                bottom = Math.Max(bottom, tempRect.Bottom);
                            }
                            if (left < rect.Left || top < rect.Top || right > rect.Right || bottom > rect.Bottom)
                            {
                                region.RegionState = "选做题涂点区域越界";
                                region.RegionScore = 50;
                            }
                            else
                            {
                                region.RegionState = "参数已设置";
                                region.RegionScore = 100;
                            }
                        }
                        break;
                    // Teacher-score questions: the union of every score rectangle in every extract
                    // setting must lie inside the cut region.
                    case 6://教师评分
                        if (rect.Equals(RectangleF.Empty) || tempSetting.ExtractScoreSettings.Count == 0)
                        {
                            region.RegionState = "参数未设置";
                            region.RegionScore = 0;
                        }
                        else if (rect.Width < 20 || rect.Height < 20)
                        {
                            region.RegionState = "区域太小，宽度和高度均不小于20";
                            region.RegionScore = 50;
                        }
                        else
                        {
                            float left = float.MaxValue, top = float.MaxValue;
                            float right = float.MinValue, bottom = float.MinValue;
                            foreach (ExtractScoreSettingF cfg in tempSetting.ExtractScoreSettings)
                            {
                                foreach (RectangleF tempRect in cfg.Rects)
                                {
                                    left = Math.Min(left, tempRect.Left);
                                    top = Math.Min(top, tempRect.Top);
                                    right = Math.Max(right, tempRect.Right);
                                    bottom = Math.Max(bottom, tempRect.Bottom);
                                }
                            }
                            if (left < rect.Left || top < rect.Top || right > rect.Right || bottom > rect.Bottom)
                            {
                                region.RegionState = "手写分数识别区域越界";
                                region.RegionScore = 50;
                            }
                            else
                            {
                                region.RegionState = "参数已设置";
                                region.RegionScore = 100;
                            }
                        }
                        break;
                    // Image questions need only a non-empty area of at least 20 by 20.
                    case 2://图像
                        if (rect.Equals(RectangleF.Empty))
                        {
                            region.RegionState = "参数未设置";
                            region.RegionScore = 0;
                        }
                        else if (rect.Width < 20 || rect.Height < 20)
                        {
                            region.RegionState = "区域太小，宽度和高度均不小于20";
                            region.RegionScore = 50;
                        }
                        else
                        {
                            region.RegionState = "参数已设置";
                            region.RegionScore = 100;
                        }
                        break;
                    // Fill-in questions: the union covers the non-recognised regions, each blank's
                    // number box and answer box, and its score box when that has positive size.
                    case 7://填空题
                        if (rect.Equals(RectangleF.Empty) || tempSetting.BlankSettings.Count == 0)
                        {
                            region.RegionState = "参数未设置";
                            region.RegionScore = 0;
                        }
                        else if (rect.Width < 20 || rect.Height < 20)
                        {
                            region.RegionState = "区域太小，宽度和高度均不小于20";
                            region.RegionScore = 50;
                        }
                        else
                        {
                            float left = float.MaxValue, top = float.MaxValue;
                            float right = float.MinValue, bottom = float.MinValue;

                            foreach (BlankSettingF cfg in tempSetting.BlankSettings)
                            {
                                foreach (RectangleF r in cfg.NonRecogRegions)
                                {
                                    left = Math.Min(left, r.Left);
                                    top = Math.Min(top, r.Top);
                                    right = Math.Max(right, r.Right);
                                    bottom = Math.Max(bottom, r.Bottom);
                                }

                                foreach (BlankF r in cfg.Blanks)
                                {
                                    RectangleF r1 = new RectangleF(r.THX, r.THY, r.THWidth, r.THHeight);
                                    RectangleF r2 = new RectangleF(r.X, r.Y, r.Width, r.Height);
                                    left = Math.Min(left, r1.Left);
                                    top = Math.Min(top, r1.Top);
                                    right = Math.Max(right, r1.Right);
                                    bottom = Math.Max(bottom, r1.Bottom);
                                    left = Math.Min(left, r2.Left);
                                    top = Math.Min(top, r2.Top);
                                    right = Math.Max(right, r2.Right);
                                    bottom = Math.Max(bottom, r2.Bottom);
                                    if (r.ScoreWidth > 0 && r.ScoreHeight > 0)
                                    {
                                        RectangleF r3 = new RectangleF(r.ScoreX, r.ScoreY, r.ScoreWidth, r.ScoreHeight);
                                        left = Math.Min(left, r3.Left);
                                        top = Math.Min(top, r3.Top);
                                        right = Math.Max(right, r3.Right);
                                        bottom = Math.Max(bottom, r3.Bottom);
                                    }
                                }
                            }
                            if (left < rect.Left || top < rect.Top || right > rect.Right || bottom > rect.Bottom)
                            {
                                region.RegionState = "填空题区域越界";
                                region.RegionScore = 50;
                            }
                            else
                            {
                                region.RegionState = "参数已设置";
                                region.RegionScore = 100;
                            }
                        }
                        break;
                }
                // Because the test is strict, the returned state belongs to the first part
                // reaching the highest score. Later parts with an equal score do not replace it.
                if (region.RegionScore > iMaxScore)
                {
                    iMaxScore = region.RegionScore;
                    strMaxScoreState = region.RegionState;
                }
            }
            region.RegionScore = iMaxScore;
            region.RegionState = strMaxScoreState;
            return region;
        }

        //转换为整数坐标的模板对象
        public StoneAnswerpaper Transfer()
        {
            // Builds the integer-coordinate StoneAnswerpaper. Width and Height use Math.Round,
            // which rounds halves to even: 1000.5 becomes 1000 and 1001.5 becomes 1002. Regions,
            // settings and lines go through their own Transfer helpers, and lines use
            // TransferLine's edge snapping.
            return new StoneAnswerpaper
            {
                Index = Index,
                Side = Side,
                DPI = DPI,
                Left = (int)Left,
                Width = (int)Math.Round(Width, 0),
                Height = (int)Math.Round(Height, 0),
                IsBackEmpty = IsBackEmpty,
                FileName = FileName,

                FronCharacterRegion = Utils.TransferRegion(FronCharacterRegion),
                BackCharacterRegion = Utils.TransferRegion(BackCharacterRegion),

                FronPageRecogCode = FronPageRecogCode,
                FronPageRegion = Utils.TransferRegion(FronPageRegion),
                FronBarcodeRegion = Utils.TransferRegion(FronBarcodeRegion),

                BackPageRecogCode = BackPageRecogCode,
                BackPageRegion = Utils.TransferRegion(BackPageRegion),
                BackBarcodeRegion = Utils.TransferRegion(BackBarcodeRegion),

                StudentCodeMode = StudentCodeMode,
                StudentCodeRegion = Utils.TransferRegion(StudentCodeRegion),
                StudentCodeSetting = StudentCodeSetting.Transfer(),

                AbsentRegion = Utils.TransferRegion(AbsentRegion),
                AbsentFillingSettings = AbsentFillingSettings.ConvertAll(setting => setting.Transfer()),

                FronLocators = Utils.TransferRegions(FronLocators),
                BackLocators = Utils.TransferRegions(BackLocators),

                RectangleSettings = RectangleSettings.ConvertAll(setting => setting.Transfer()),
                HorizontalLines = HorizontalLines.ConvertAll(line => TransferLine(line)),
                VerticalLines = VerticalLines.ConvertAll(line => TransferLine(line))
            };
        }

        public void CreateInitialLines()
        {
            // Appends four border lines on the last pixel row and column. For example, Width 1000
            // and Height 800 give verticals at x 0 and 999 running from y 0 to 799. Nothing is
            // cleared first, so a second call adds a second set of borders.
            LineF vline1 = new LineF();
            vline1.X1 = 0;
            vline1.Y1 = 0;
            vline1.X2 = 0;
            vline1.Y2 = Height - 1;
            VerticalLines.Add(vline1);

            LineF vline2 = new LineF();
            vline2.X1 = Width - 1;
            vline2.Y1 = 0;
            vline2.X2 = Width - 1;
            vline2.Y2 = Height - 1;
            VerticalLines.Add(vline2);

            LineF hline1 = new LineF();
            hline1.X1 = 0;
            hline1.Y1 = 0;
            hline1.X2 = Width - 1;
            hline1.Y2 = 0;
            HorizontalLines.Add(hline1);

            LineF hline2 = new LineF();
            hline2.X1 = 0;
            hline2.Y1 = Height - 1;
            hline2.X2 = Width - 1;
            hline2.Y2 = Height - 1;
            HorizontalLines.Add(hline2);
        }

        private bool HasVerticalLines(RectangleF surroundedRectangle)
        {
            // Returns true when some vertical line lies strictly between the rectangle's left and
            // right edges and reaches its top and bottom within 2 units. All values are first
            // rounded to one decimal. Example: for rectangle (100,50,300,200), a line at x 250
            // from y 51 to 249 counts, while a line at x 100 lies on the border and does not.
            float left = Convert.ToSingle(Math.Round(surroundedRectangle.Left, 1));
            float top = Convert.ToSingle(Math.Round(surroundedRectangle.Top, 1));
            float right = Convert.ToSingle(Math.Round(surroundedRectangle.Right, 1));
            float bottom = Convert.ToSingle(Math.Round(surroundedRectangle.Bottom, 1));
            foreach (var line in VerticalLines)
            {
                float x = Convert.ToSingle(Math.Round(line.X1, 1));
                float y1 = Convert.ToSingle(Math.Round(line.Y1, 1));
                float y2 = Convert.ToSingle(Math.Round(line.Y2, 1));

                if (x > left && x < right && Math.Abs(y1 - top) <= 2 && Math.Abs(y2 - bottom) <= 2)
                {
                    return true;
                }
            }
            return false;
        }

        private bool HasHorizontalLines(RectangleF surroundedRectangle)
        {
            // Mirror of HasVerticalLines: looks for a horizontal line strictly between top and
            // bottom whose ends come within 2 units of the left and right edges.
            float left = Convert.ToSingle(Math.Round(surroundedRectangle.Left, 1));
            float top = Convert.ToSingle(Math.Round(surroundedRectangle.Top, 1));
            float right = Convert.ToSingle(Math.Round(surroundedRectangle.Right, 1));
            float bottom = Convert.ToSingle(Math.Round(surroundedRectangle.Bottom, 1));
            foreach (var line in HorizontalLines)
            {
                float y = Convert.ToSingle(Math.Round(line.Y1, 1));
                float x1 = Convert.ToSingle(Math.Round(line.X1, 1));
                float x2 = Convert.ToSingle(Math.Round(line.X2, 1));

                if (y > top && y < bottom && Math.Abs(x1 - left) <= 2 && Math.Abs(x2 - right) <= 2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Splits a cut region further when a line crosses it completely. A region with no such
        /// line is a leaf and is added unless already present. Otherwise the region is cut into
        /// columns by full-height vertical lines, and each column into rows by lines spanning that
        /// column. The pieces replace the region in place, and each piece is processed again so
        /// that deeper nested lines split them too.
        /// </summary>
        private void CalculateNestedRegions(StoneRectangleSettingF stoneRectangle)
        {
            if (!HasHorizontalLines(stoneRectangle.CutRegion) && !HasVerticalLines(stoneRectangle.CutRegion))
            {
                if (!RectangleSettings.Contains(stoneRectangle))
                {
                    RectangleSettings.Add(stoneRectangle);
                }
            }
            else
            {
                List<StoneRectangleSettingF> stoneRectanglesNew = new List<StoneRectangleSettingF>();
                int i = 0;
                int j = 0;
                List<float> xLines = new List<float>();
                List<List<float>> yLines = new List<List<float>>();
                #region 先横向切分，并可以确定垂直线数或确切的横向切分的宽度
                // Vertical lines strictly inside the region whose ends meet its top and bottom
                // within 2 units become column boundaries. They keep VerticalLines' order, so
                // columns come out left to right only when that list is sorted by X.
                for (i = 0; i < VerticalLines.Count; ++i)
                {
                    var v = VerticalLines[i];
                    if (Math.Abs(v.Y1 - stoneRectangle.CutRegion.Top) <= 2
                        && Math.Abs(v.Y2 - stoneRectangle.CutRegion.Bottom) <= 2 && v.X1 > stoneRectangle.CutRegion.Left &&
                        v.X2 < stoneRectangle.CutRegion.Right)
                    {
                        xLines.Add(v.X1);
                    }
                }
                // The region's own edges close the list. For example, Left 0, Right 1000 and an
                // inner line at 400 give xLines 0, 400, 1000, which is two columns.
                xLines.Insert(0, stoneRectangle.CutRegion.Left);
                xLines.Add(stoneRectangle.CutRegion.Right);
                #endregion

                #region 在已知横坐标的情况下纵向切分，并确定横向切分的高度
                for (i = 0; i < xLines.Count - 1; ++i)
                {
                    float xl = xLines[i];
                    float xr = xLines[i + 1];
                    List<float> yl = new List<float>();
                    // A horizontal line splits a column only if its ends match the column's edges
                    // within 2 units and it lies strictly inside the region vertically. The first
                    // and last entries of HorizontalLines are never examined.
                    for (j = 1; j < HorizontalLines.Count - 1; ++j)
                    {
                        var h = HorizontalLines[j];
                        if (Math.Abs(h.X1 - xl) <= 2 && Math.Abs(h.X2 - xr) <= 2 &&
                            h.Y1 > stoneRectangle.CutRegion.Top &&
                            h.Y2 < stoneRectangle.CutRegion.Bottom)
                        {
                            yl.Add(h.Y1);
                        }
                    }

                    yl.Insert(0, stoneRectangle.CutRegion.Top);
                    yl.Add(stoneRectangle.CutRegion.Bottom);
                    yLines.Add(yl);
                }
                #endregion

                #region 根据前两步生成的横、纵坐标进行切分
                for (i = 0; i < xLines.Count - 1; ++i)
                {
                    float xl = xLines[i];
                    float xr = xLines[i + 1];
                    List<float> yl = yLines[i];
                    for (j = 0; j < yl.Count - 1; ++j)
                    {
                        float yt = yl[j];
                        float yb = yl[j + 1];
                        StoneRectangleSettingF newStoneRectangle = new StoneRectangleSettingF
                        {
                            CutRegion = new RectangleF(xl, yt, xr - xl, yb - yt)
                        };
                        stoneRectanglesNew.Add(newStoneRectangle);
                    }
                }
                #endregion

                //将生成的新的stoneRectangle替换到RectangleSettings里
                if (stoneRectanglesNew.Count > 0)
                {
                    // stoneRectangle must already be in RectangleSettings. Its index is taken
                    // before removal, so the pieces take its place and the list keeps its order.
                    // FindIndex and Remove both compare with StoneRectangleSettingF's Equals.
                    int index = RectangleSettings.FindIndex(r => r.Equals(stoneRectangle));
                    RectangleSettings.Remove(stoneRectangle);
                    RectangleSettings.InsertRange(index, stoneRectanglesNew);
                    foreach (StoneRectangleSettingF cutRegionSetting in stoneRectanglesNew)
                        CalculateNestedRegions(cutRegionSetting);

                }
            }
        }

        /// <summary>
        /// Returns the largest value, or 0 for an empty list. With no lines at all,
        /// LinesToRectangleSettings then gets a 1 by 1 frame.
        /// </summary>
        private float MaxNum(List<float> input)
        {
            if (input.Count == 0) return 0;
            float maxValue = input[0];
            input.ForEach(i => { maxValue = Math.Max(maxValue, i); });
            return maxValue;
        }

        //根据横线竖线重新生成题目矩形RectangleSettings
        public void LinesToRectangleSettings()
        {
            //保存原来的参数，用于比较重设坐标后是否属于同一区域，用于合并配置信息
            List<StoneRectangleSettingF> oldStoneRectangles = new List<StoneRectangleSettingF>();
            oldStoneRectangles.AddRange(RectangleSettings);

            // The frame runs from the origin to one past the farthest horizontal line end and the
            // farthest vertical line end. With CreateInitialLines borders, Width 1000 and Height
            // 800, the frame is (0,0,1000,800). The border verticals end at 799, which is within 2
            // of Bottom 800, so they pass the test below.
            RectangleF rect = new RectangleF(0, 0, MaxNum(HorizontalLines.ConvertAll(l => l.X2)) + 1, MaxNum(VerticalLines.ConvertAll(l => l.Y2)) + 1);
            List<StoneRectangleSettingF> stoneRectangles = new List<StoneRectangleSettingF>();
            int i = 0;
            int j = 0;
            List<float> xLines = new List<float>();
            List<List<float>> yLines = new List<List<float>>();
            #region 先横向切分，并可以确定垂直线数或确切的横向切分的宽度
            // Only vertical lines running the full frame height become columns here; shorter ones
            // are left for CalculateNestedRegions. There is no strictly-inside test, so the border
            // lines themselves supply the first and last column edges.
            for (i = 0; i < VerticalLines.Count; ++i)
            {
                var v = VerticalLines[i];
                if (Math.Abs(v.Y1 - rect.Top) <= 2
                    && Math.Abs(v.Y2 - rect.Bottom) <= 2)
                {
                    xLines.Add(v.X1);
                }
            }
            for (i = 0; i < xLines.Count - 1; ++i)
            {
                float xl = xLines[i];
                float xr = xLines[i + 1];
                List<float> yl = new List<float>();
                // The same rule as in CalculateNestedRegions applies: a line must span the column
                // within 2 units, and the first and last horizontal entries are skipped.
                for (j = 1; j < HorizontalLines.Count - 1; ++j)
                {
                    var h = HorizontalLines[j];
                    if (Math.Abs(h.X1 - xl) <= 2 && Math.Abs(h.X2 - xr) <= 2 && h.Y1 > rect.Top &&
                        h.Y2 < rect.Bottom)
                    {
                        yl.Add(h.Y1);
                    }
                }

                // Each column's rows run from 0 to the frame height minus one, for example 799 for
                // a frame 800 high.
                yl.Insert(0, 0);
                yl.Add(rect.Height - 1);
                yLines.Add(yl);
            }
            #endregion

            #region 在已知横坐标的情况下纵向切分，并确定横向切分的高度
            for (i = 0; i < xLines.Count - 1; ++i)
            {
                float xl = xLines[i];
                float xr = xLines[i + 1];
                List<float> yl = yLines[i];
                for (j = 0; j < yl.Count - 1; ++j)
                {
                    float yt = yl[j];
                    float yb = yl[j + 1];
                    StoneRectangleSettingF stoneRectangle = new StoneRectangleSettingF
                    {
                        CutRegion = new RectangleF(xl, yt, xr - xl, yb - yt)
                    };
                    stoneRectangles.Add(stoneRectangle);
                }
            }
            #endregion

            // The flat grid replaces the list before nesting, because CalculateNestedRegions finds
            // each cell by its position in RectangleSettings.
            RectangleSettings.Clear();
            RectangleSettings.AddRange(stoneRectangles);
            foreach (StoneRectangleSettingF rectSetting in stoneRectangles)
                CalculateNestedRegions(rectSetting);


            //重新给新的切割好的矩形区域赋值
            if (oldStoneRectangles.Count == 0) return;

            // With no previous rectangles, nothing is carried over. When the cell count is
            // unchanged, question data is copied by list position. Otherwise a new cell inherits
            // data only from an old rectangle with exactly the same top-left corner, and unmatched
            // cells keep their bare settings. Each replacement object is built from TH, Type, Args
            // and the new CutRegion only.
            if (oldStoneRectangles.Count != RectangleSettings.Count)
            {
                for (int ind = 0; ind < RectangleSettings.Count; ind++)
                {
                    var rect1 = oldStoneRectangles.Find(s => s.CutRegion.Location.Equals(RectangleSettings[ind].CutRegion.Location));
                    if (rect1 != null)
                    {
                        RectangleSettings[ind] = new StoneRectangleSettingF
                        {
                            TH = rect1.TH,
                            Type = rect1.Type,
                            Args = rect1.Args,
                            CutRegion = new RectangleF(RectangleSettings[ind].X,RectangleSettings[ind].Y, RectangleSettings[ind].Width, RectangleSettings[ind].Height)
                        };
                    }
                }
            }
            else
            {
                for (int ind = 0; ind < RectangleSettings.Count; ind++)
                {
                    var rect1 = oldStoneRectangles[ind];
                    RectangleSettings[ind] = new StoneRectangleSettingF
                    {
                        TH = rect1.TH,
                        Type = rect1.Type,
                        Args = rect1.Args,
                        CutRegion = new RectangleF(RectangleSettings[ind].X, RectangleSettings[ind].Y, RectangleSettings[ind].Width, RectangleSettings[ind].Height)
                    };
                }
            }

        }

        //计算指定坐标可设置分界线的区域
        public RectangleF CalculateLimitRectangle(Point point, LineF selectedHLine, LineF selectedVLine)
        {
            // Finds how far a line through point may move. It uses the nearest horizontal lines
            // above and below whose span covers point.X, and the nearest vertical lines left and
            // right whose span covers point.Y. The result is bounded by the frame 0 to Width - 1
            // and 0 to Height - 1.
            List<LineF> hLines = HorizontalLines.FindAll(v => v.X1 < point.X && v.X2 > point.X);
            List<LineF> vLines = VerticalLines.FindAll(v => v.Y1 < point.Y && v.Y2 > point.Y);
            // Lines sharing the selected line's coordinate are dropped, so the selected line does
            // not limit itself. When a selected-line argument is null, every line of that
            // direction is dropped and that axis falls back to the image frame.
            hLines = hLines.FindAll(v => selectedHLine != null && v.Y1 != selectedHLine.Y1);
            vLines = vLines.FindAll(v => selectedVLine != null && v.X1 != selectedVLine.X1);
            // Example: point (300,400) with horizontal lines at y 100 and 600 crossing x 300, and
            // the selected horizontal line elsewhere, gives top 100 and bottom 600. A line exactly
            // at y 400 bounds neither side.
            float left = 0, top = 0, right = Width - 1, bottom = Height - 1;
            foreach (var hline in hLines)
            {
                if (hline.Y1 < point.Y)
                {
                    top = Math.Max(top, hline.Y1);
                }
                if (hline.Y1 > point.Y)
                {
                    bottom = Math.Min(bottom, hline.Y1);
                }
            }

            foreach (var vline in vLines)
            {
                if (vline.X1 < point.X)
                {
                    left = Math.Max(left, vline.X1);
                }
                if (vline.X1 > point.X)
                {
                    right = Math.Min(right, vline.X1);
                }
            }
            RectangleF rectangle = new RectangleF
            {
                X = left,
                Y = top,
                Width = right - left,
                Height = bottom - top
            };
            return rectangle;
        }

        //返回集合变化后的结果
        public List<StoneImageTypeDrawing> GetImageTypeDrawings(float fontSize = 12.5f)
        {
            // Produces one drawing per rectangle in list order. Each one is told whether it is the
            // only rectangle in the template.
            return RectangleSettings.ConvertAll(rs => rs.CreateImageTypeRegion(RectangleSettings.Count == 1, fontSize));
        }

        public EMRegionF ToEMRegionF(RectangleF rectangle)
        {
            // Copies X, Y, Width and Height into the export shape without rounding or offset.
            return new EMRegionF { left = rectangle.X, top = rectangle.Y, width = rectangle.Width, height = rectangle.Height };
        }

        public List<EduMaterialF> ToEduMaterialFs()
        {
            List<EduMaterialF> eduMaterialFs = new List<EduMaterialF>();
            // Builds one material per side strip, reading the whole image file once; a missing or
            // empty file returns an empty list. Each strip is Width / Side wide, so Side 2 and
            // Width 4000 give strips at x 0 and 2000, each 2000 wide. The strip's bytes come from
            // OMRUtils.cutImage. Its regions come from the front fields for strip 0 and from the
            // back fields otherwise.
            byte[] bytes = File.Exists(FilePath) ? File.ReadAllBytes(FilePath) : new byte[0];
            if (bytes.Length == 0) return eduMaterialFs;
            float cutLeft = 0;
            for (int pageIndex = 0; pageIndex < Side; pageIndex++)
            {
                float cutWidth = Width / Side;
                float cutHeight = Height;
                RectangleF cutRegion = new RectangleF(cutLeft, 0, cutWidth, cutHeight);
                byte[] content = OMRUtils.cutImage(bytes, cutRegion);

                EMRegionF characterRegion = ToEMRegionF(pageIndex == 0 ? FronCharacterRegion : BackCharacterRegion);
                EMRegionF barCode = ToEMRegionF(pageIndex == 0 ? FronBarcodeRegion : BackBarcodeRegion);
                TextRegionF textCode = pageIndex == 0 ? new TextRegionF { content = FronPageRecogCode, position = ToEMRegionF(FronPageRegion) } : new TextRegionF { content = BackPageRecogCode, position = ToEMRegionF(BackPageRegion) };
                List<EMRegionF> location = pageIndex == 0 ? FronLocators.ConvertAll(loc => ToEMRegionF(loc)) : BackLocators.ConvertAll(loc => ToEMRegionF(loc));
                StudentRegionF student;
                if (cutRegion.Contains(StudentCodeSetting.DigitalRegion))
                {
                    // The student code is chosen by priority: framed hand digits, frameless
                    // digits, bubbles, then printed digits. With framed digit boxes present, the
                    // reported position is the whole StudentCodeRegion and the boxes go into
                    // regions. Without them, the position is DigitalRegion itself.
                    student = new StudentRegionF
                    {
                        direction = StudentCodeSetting.DigitalDirection,
                        position = (StudentCodeSetting.HandDigitalRegions.Count != 0) ? ToEMRegionF(StudentCodeRegion) :
                            ToEMRegionF(StudentCodeSetting.DigitalRegion),
                        regions = StudentCodeSetting.HandDigitalRegions.ConvertAll(r => ToEMRegionF(r))
                    };
                }
                else
                {
                    student = new StudentRegionF();
                }

                // Each later kind is tried only while the current choice has zero width or height,
                // and only if its rectangle lies within this strip. An all-zero candidate still
                // passes Contains on the first strip, because RectangleF.Contains accepts a
                // zero-size rectangle on the border. Its zero size then moves the chain on to the
                // next kind.
                if (student.position.width == 0 || student.position.height == 0)
                {
                    if (cutRegion.Contains(StudentCodeSetting.FramelessRegion))
                    {
                        student = new StudentRegionF
                        {
                            direction = StudentCodeSetting.FramelessDirection,
                            position = ToEMRegionF(StudentCodeSetting.FramelessRegion)
                        };
                    }
                    else
                    {
                        student = new StudentRegionF();
                    }
                }

                if (student.position.width == 0 || student.position.height == 0)
                {
                    if (cutRegion.Contains(StudentCodeSetting.FillingRegion))
                    {
                        student = new StudentRegionF
                        {
                            direction = StudentCodeSetting.Direction,
                            position = ToEMRegionF(StudentCodeSetting.FillingRegion)
                        };
                    }
                    else
                    {
                        student = new StudentRegionF();
                    }
                }

                if (student.position.width == 0 || student.position.height == 0)
                {
                    if (cutRegion.Contains(StudentCodeSetting.PrintedRegion))
                    {
                        student = new StudentRegionF
                        {
                            direction = StudentCodeSetting.PrintedDirection,
                            position = ToEMRegionF(StudentCodeSetting.PrintedRegion)
                        };
                    }
                    else
                    {
                        student = new StudentRegionF();
                    }
                }

                StudentRegionF studentName;
                // The handwritten name region is reported separately, and only on the strip that
                // contains it.
                if (cutRegion.Contains(StudentCodeSetting.NameRegion))
                {
                    studentName = new StudentRegionF
                    {
                        direction = StudentCodeSetting.NameDirection,
                        position = ToEMRegionF(StudentCodeSetting.NameRegion)
                    };
                }
                else
                {
                    studentName = new StudentRegionF();
                }

                List<ItemRegionF> items = new List<ItemRegionF>();
                // Every question rectangle with a TH whose intersected region, computed with the
                // strip width, lies within this strip becomes a position of that question. Several
                // rectangles with the same TH collect under one entry. itemPageNumber is Index + 1
                // for every strip, so both sides of one image share it.
                foreach(StoneRectangleSettingF setting in RectangleSettings)
                {
                    if (setting.TH.Length == 0)
                    {
                        continue;
                    }

                    RectangleF intersectedRegion = setting.getIntersectedRegion(cutWidth);
                    if (!cutRegion.Contains(intersectedRegion))
                    {
                        continue;
                    }

                    EMRegionF position = ToEMRegionF(intersectedRegion);
                    ItemRegionF itemRegion = items.Find(it => it.itemNumber == setting.TH && it.itemPageNumber == Index + 1);
                    if(itemRegion != null)
                    {
                        itemRegion.position.Add(position);
                    }
                    else
                    {
                        items.Add(new ItemRegionF { itemNumber = setting.TH, position = new List<EMRegionF> { position }, itemPageNumber = Index + 1 });
                    }
                }

                List<ChoiceFillingAreaF> objectiveChoiceFillings = new List<ChoiceFillingAreaF>();
                List<ChoiceHWABCDF> choiceFillingABCDs = new List<ChoiceHWABCDF>();
                List<ScoreRegionF> scoreRecogs = new List<ScoreRegionF>();
                foreach (ItemRegionF itemRegion in items)
                {
                    // For each question on this strip, objective rectangles with the same TH
                    // supply the bubble data. Rectangles of that TH lying on the other strip are
                    // skipped by the Contains test below.
                    List<StoneRectangleSettingF> settings = RectangleSettings.FindAll(setting => setting.Type == enumStoneImageType.ObjQuestion.GetHashCode() &&
                    setting.TH == itemRegion.itemNumber);
                    if (settings.Count > 0)
                    {
                        //客观题的选择项涂点区域
                        List<RectangleF> areaRegions = new List<RectangleF>();
                        //客观题的选择项涂点区域的选项
                        List<string> itemNumbers = itemRegion.itemNumber.Split(';').ToList();

                        List<RectangleF> hwabcdRegions = new List<RectangleF>();

                        List<RectangleF> fillingRegions = new List<RectangleF>();

                        List<List<RectangleF>> choiceRegions = new List<List<RectangleF>>();

                        foreach (StoneRectangleSettingF areaSetting in settings)
                        {
                            RectangleF validRegion = areaSetting.getIntersectedRegion(cutWidth);
                            if (!cutRegion.Contains(validRegion))
                            {
                                continue;
                            }
                            areaRegions.Add(validRegion);
                            //客观题的ABCD涂点区域
                            List<ObjectiveItemSettingF> hwabcdSettings = areaSetting.ObjectiveItemSettings.FindAll(setting => setting.Type == 1);
                            foreach (ObjectiveItemSettingF hwabcdSetting in hwabcdSettings)
                            {
                                // Handwritten ABCD blocks are clipped to the strip-limited
                                // rectangle. One block is expected per question number.
                                List<RectangleF> hwabcd = hwabcdSetting.HWABCDBlocks.ConvertAll(r =>
                                {
                                    RectangleF rect = r;
                                    rect.Intersect(validRegion);
                                    return rect;
                                });
                                hwabcdRegions.AddRange(hwabcd);
                            }
                            //客观题的选项涂点区域
                            List<ObjectiveItemSettingF> objSettings = areaSetting.ObjectiveItemSettings.FindAll(setting => setting.Type == 0);
                            foreach (ObjectiveItemSettingF objSetting in objSettings)
                            {
                                if (objSetting.ItemCellMatrix.Count == 0)
                                {
                                    // Grid settings expand into one list of option cells per
                                    // question, each cell clipped to validRegion. With
                                    // RepeatDirection 0, question i moves along x and its options
                                    // stack down y; otherwise question j moves down y and options
                                    // run along x. Example: Left 100, Top 50, cell 20 x 10 and
                                    // spacing 5 and 4 put option 2 of question 1 at x 125, y 78.
                                    if (objSetting.RepeatDirection == 0)
                                    {
                                        for (int i = 0; i < objSetting.ItemCount; ++i)
                                        {
                                            List<RectangleF> rectangles = new List<RectangleF>();
                                            for (int j = 0; j < objSetting.ChoiceCount; ++j)
                                            {
                                                float x = objSetting.Left + i * objSetting.CellWidth + i * objSetting.CellHSpace;
                                                float y = objSetting.Top + j * objSetting.CellHeight + j * objSetting.CellVSpace;
                                                RectangleF rect = new RectangleF(x, y, objSetting.CellWidth, objSetting.CellHeight);
                                                rect.Intersect(validRegion);
                                                rectangles.Add(rect);
                                            }
                                            // A question's filling region is the bounding box of
                                            // its option cells. The area matching below tests this
                                            // box.
                                            float left = rectangles.Min(o => o.Left);
                                            float top = rectangles.Min(o => o.Top);
                                            float right = rectangles.Max(o => o.Right);
                                            float bottom = rectangles.Max(o => o.Bottom);
                                            fillingRegions.Add(new RectangleF(left, top, right - left, bottom - top));
                                            choiceRegions.Add(rectangles);
                                        }
                                    }
                                    else
                                    {
                                        for (int j = 0; j < objSetting.ItemCount; ++j)
                                        {
                                            List<RectangleF> rectangles = new List<RectangleF>();
                                            for (int i = 0; i < objSetting.ChoiceCount; ++i)
                                            {
                                                float x = objSetting.Left + i * objSetting.CellWidth + i * objSetting.CellHSpace;
                                                float y = objSetting.Top + j * objSetting.CellHeight + j * objSetting.CellVSpace;
                                                RectangleF rect = new RectangleF(x, y, objSetting.CellWidth, objSetting.CellHeight);
                                                rect.Intersect(validRegion);
                                                rectangles.Add(rect);
                                            }
                                            float left = rectangles.Min(o => o.Left);
                                            float top = rectangles.Min(o => o.Top);
                                            float right = rectangles.Max(o => o.Right);
                                            float bottom = rectangles.Max(o => o.Bottom);
                                            fillingRegions.Add(new RectangleF(left, top, right - left, bottom - top));
                                            choiceRegions.Add(rectangles);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (ObjectiveItemCellsF cells in objSetting.ItemCellMatrix)
                                    {
                                        // Explicit cell matrices are used as stored, without
                                        // clipping to validRegion.
                                        List<RectangleF> rectangles = cells.Regions;
                                        float left = rectangles.Min(o => o.Left);
                                        float top = rectangles.Min(o => o.Top);
                                        float right = rectangles.Max(o => o.Right);
                                        float bottom = rectangles.Max(o => o.Bottom);
                                        fillingRegions.Add(new RectangleF(left, top, right - left, bottom - top));
                                        choiceRegions.Add(rectangles);
                                    }
                                }
                            }

                        }

                        // ABCD blocks are emitted only when their count equals the number of
                        // question numbers. Any mismatch drops them all for this question.
                        if (itemNumbers.Count == hwabcdRegions.Count)
                        {
                            for (int i = 0; i < itemNumbers.Count; ++i)
                            {
                                RectangleF rect = hwabcdRegions[i];
                                choiceFillingABCDs.Add(new ChoiceHWABCDF { itemNumber = itemNumbers[i], position = ToEMRegionF(rect) });
                            }
                        }

                        // Bubble groups are likewise paired with question numbers only on an exact
                        // count match. Each area then lists the questions whose filling region it
                        // fully contains. With areas on two rectangles, each question appears
                        // under the area that holds it.
                        if (itemNumbers.Count == fillingRegions.Count)
                        {
                            foreach (RectangleF r in areaRegions)
                            {
                                ChoiceFillingAreaF area = new ChoiceFillingAreaF();
                                area.position = ToEMRegionF(r);
                                for (int i = 0; i < itemNumbers.Count; ++i)
                                {
                                    RectangleF rect = fillingRegions[i];
                                    if (r.Contains(rect))
                                    {
                                        area.items.Add(new ChoiceFillingF { itemNumber = itemNumbers[i], choiceOptionNum = choiceRegions[i].Count, fillingArea = ToEMRegionF(rect), choiceOptionRegions = choiceRegions[i].ConvertAll(x => ToEMRegionF(x)) });
                                    }
                                }
                                objectiveChoiceFillings.Add(area);
                            }
                        }
                    }

                    // Teacher-score rectangles of this question collect clipped score boxes, along
                    // with question numbers from Ths. scoreRecogType ends as 1 if the last
                    // processed setting uses engine 3 and 2 otherwise. It stays -1 if no setting
                    // lies on this strip.
                    List<StoneRectangleSettingF> settings1 = RectangleSettings.FindAll(setting => setting.Type == enumStoneImageType.TeacherScoreRecog.GetHashCode() &&
                    setting.TH == itemRegion.itemNumber);
                    if(settings1.Count > 0)
                    {
                        int scoreRecogType = -1;
                        List<RectangleF> scoreRegions = new List<RectangleF>();
                        List<string> itemNumbers = new List<string>();
                        foreach(StoneRectangleSettingF setting in settings1)
                        {
                            RectangleF validRegion = setting.getIntersectedRegion(cutWidth);
                            if (!cutRegion.Contains(validRegion))
                            {
                                continue;
                            }
                            List<ExtractScoreSettingF> scoreSettings = setting.ExtractScoreSettings;
                            foreach(ExtractScoreSettingF scoreSetting in scoreSettings)
                            {
                                scoreRecogType = scoreSetting.Engine == 3 ? 1 : 2;
                                List<RectangleF> rectangles = scoreSetting.Rects.ConvertAll(r =>
                                {
                                    RectangleF rect = r;
                                    rect.Intersect(validRegion);
                                    return rect;
                                });
                                scoreRegions.AddRange(rectangles);
                                itemNumbers.AddRange(scoreSetting.Ths);
                            }
                        }
                        // When the Ths do not line up one to one with the boxes, the question
                        // numbers split from TH are used instead. If those still do not match, no
                        // score entry is produced.
                        if(itemNumbers.Count != scoreRegions.Count)
                        {
                            itemNumbers.Clear();
                            itemNumbers.AddRange(itemRegion.itemNumber.Split(';'));
                        }
                        if (itemNumbers.Count == scoreRegions.Count)
                        {
                            for (int i = 0; i < itemNumbers.Count; ++i)
                            {
                                RectangleF rect = scoreRegions[i];
                                scoreRecogs.Add(new ScoreRegionF { itemNumber = itemNumbers[i], type = scoreRecogType, position = ToEMRegionF(rect) });
                            }
                        }
                    }
                }

                // side reports 1 for a one-sided scan or a blank back and 2 otherwise, while
                // scanSide always carries Side. pageType is 1 for the first strip and 2 for the
                // second.
                EduMaterialF eduMaterial = new EduMaterialF
                {
                    width = cutWidth,
                    height = cutHeight,
                    dpi = DPI,

                    characterRegion = characterRegion,
                    barCode = barCode,
                    textCode = textCode,
                    pageType = pageIndex + 1,
                    locatorPoint = location,

                    studentCode = student,
                    studentName = studentName,
                    side = (Side == 1) ? 1 : (IsBackEmpty) ? 1 : 2,

                    scanSide = Side,
                    objectiveChoiceFilling = objectiveChoiceFillings,
                    choiceFillingABCD = choiceFillingABCDs,
                    scoreRecog = scoreRecogs,

                    items = items,
                    imageContent = content
                };

                // The material is built in whole-image coordinates and passed to its Offset with
                // -cutLeft, the strip's left edge: 2000 for the second strip in the example above.
                // cutLeft then advances by one strip width for the next side.
                eduMaterialFs.Add(eduMaterial.Offset(-cutLeft, 0));

                cutLeft += cutWidth;

            }
            return eduMaterialFs;
        }
    }
}
