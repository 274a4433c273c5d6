/*
 * Stores the recognition layout of one answer-sheet image and checks it. The layout covers the
 * image's size and sidedness, page and student-code settings, absent-mark settings, locator boxes,
 * and a list of selected regions addressed by SelectedRegionIndex. The *String properties convert
 * each part to JSON and back through JsonMapper. Their setters write into the same fields and
 * SelectedRegions slots that the RectangleF getters read. GetCompulsoryRegionIndice and
 * GetOptionalRegionIndice choose which slots apply to a paper, and GetRegionVerification scores
 * one slot at a time. Scaling makes a resized copy, and Transfer converts the whole layout to
 * Answerpaper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using MyOA.URIResource;

namespace selreTia
{
    //答卷
    public class AnswerpaperF
    {

        public string Km { get; set; }
        /// <summary>
        /// Position of this image in its set; GetRegionVerification copies it into ImageIndex so
        /// each result can be matched back to its image.
        /// </summary>
        public int Index { get; set; }
        public int Left { get; set; }
        /// <summary>
        /// Pixel width of the image. On a two-sided image (Side == 2), Width / 2 in integer
        /// division is the line between the front and back halves, so a width of 3001 splits at
        /// 1500.
        /// </summary>
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// Side == 2 turns on the half-page rules in GetRegionVerification. Side == 1 limits the
        /// optional regions to front-side ones. The constructor leaves Side at 0, which
        /// GetOptionalRegionIndice handles in the same branch as 2.
        /// </summary>
        public int Side { get; set; }
        public int Dpi { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// A plain field, not a property. ReadImageFile reads it and Scaling copies it, but
        /// Transfer does not carry it over.
        /// </summary>
        public string FilePath;
        /// <summary>
        /// Parsed into a list of modes by Utils.getStudentCodeModes. An empty string makes the
        /// student code region fail verification.
        /// </summary>
        public string StudentCodeMode { get; set; }
        public StudentCodeSettingF StudentCodeSetting;
        /// <summary>
        /// Must be non-empty and all digits for the page region to pass verification.
        /// </summary>
        public string PageRecogCode { get; set; }
        public string PageRecogMode { get; set; }
        /// <summary>
        /// Only entries whose FillCount is above 0 take part in the absent region. The constructor
        /// and AbsentSettingString both put a black entry first and a blue one second.
        /// </summary>
        public List<FillingRegionSettingF> AbsentFillingSettings;
        public List<RectangleF> FronLocators;
        public List<RectangleF> BackLocators;
        /// <summary>
        /// Slots indexed by SelectedRegionIndex; the constructor creates five of them.
        /// RectangleF.Empty in a slot means the region is not set, and every verification case
        /// tests for it first.
        /// </summary>
        public List<RectangleF> SelectedRegions;

        /// <summary>
        /// JSON form of StudentCodeSetting. The setter replaces the whole settings object rather
        /// than merging into it.
        /// </summary>
        public string StudentCodeSettingString
        {
            get
            {
                // Serialises the object currently held, so changes made to StudentCodeSetting
                // directly show up here.
                return JsonMapper.ConvertToJsonData<StudentCodeSettingF>(StudentCodeSetting).ToJson();
            }
            set
            {
                StudentCodeSetting = JsonMapper.ParseFromJsonData<StudentCodeSettingF>(value);
            }
        }
        public string AbsentSettingString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<List<FillingRegionSettingF>>(AbsentFillingSettings).ToJson();
            }
            set
            {
                // After parsing, the list is padded so both colours are present, black first. An
                // empty list becomes [black, blue], a lone black gets blue appended, and a lone
                // blue gets black inserted in front. A lone entry of any other type, or two or
                // more entries, stay exactly as parsed.
                AbsentFillingSettings = JsonMapper.ParseFromJsonData<List<FillingRegionSettingF>>(value);
                if (AbsentFillingSettings.Count == 0)
                {
                    FillingRegionSettingF item = new FillingRegionSettingF();
                    item.Type = (int)FillColor.黑色;
                    item.FillCount = 0;
                    AbsentFillingSettings.Add(item);
                    item = new FillingRegionSettingF();
                    item.Type = (int)FillColor.蓝色;
                    item.FillCount = 0;
                    AbsentFillingSettings.Add(item);
                }
                else if (AbsentFillingSettings.Count == 1)
                {
                    if (AbsentFillingSettings[0].Type == (int)FillColor.黑色)
                    {
                        FillingRegionSettingF item = new FillingRegionSettingF();
                        item.Type = (int)FillColor.蓝色;
                        item.FillCount = 0;
                        AbsentFillingSettings.Add(item);
                    }
                    else if (AbsentFillingSettings[0].Type == (int)FillColor.蓝色)
                    {
                        FillingRegionSettingF item = new FillingRegionSettingF();
                        item.Type = (int)FillColor.黑色;
                        item.FillCount = 0;
                        // Inserting at index 0 keeps black ahead of blue, matching the order the
                        // constructor creates.
                        AbsentFillingSettings.Insert(0, item);
                    }
                }
            }
        }

        /// <summary>
        /// Round-trips the whole front locator list through JSON; the setter replaces the list
        /// rather than appending to it.
        /// </summary>
        public string FronLocatorString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<List<RectangleF>>(FronLocators).ToJson();
            }
            set
            {
                FronLocators = JsonMapper.ParseFromJsonData<List<RectangleF>>(value);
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
                // Same as the front locators: the parsed list replaces BackLocators outright.
                BackLocators = JsonMapper.ParseFromJsonData<List<RectangleF>>(value);
            }
        }

        /// <summary>
        /// Reads and writes the FronCharacterRegion slot of SelectedRegions. The setter overwrites
        /// that slot in place, so the slot must already exist, as it does after the constructor.
        /// </summary>
        public string FronCharacterRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(SelectedRegions[(int)SelectedRegionIndex.FronCharacterRegion]).ToJson();
            }
            set
            {
                RectangleF rc = JsonMapper.ParseFromJsonData<RectangleF>(value);
                SelectedRegions[(int)SelectedRegionIndex.FronCharacterRegion] = rc;
            }
        }

        /// <summary>
        /// Read-only view of the same slot, used by the checks and by callers that need the
        /// rectangle itself.
        /// </summary>
        public RectangleF FronCharacterRegion { get { return SelectedRegions[(int)SelectedRegionIndex.FronCharacterRegion]; } }

        /// <summary>
        /// Same pattern for the back character region. The page, student code and absent slots
        /// below work the same way.
        /// </summary>
        public string BackCharacterRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(SelectedRegions[(int)SelectedRegionIndex.BackCharacterRegion]).ToJson();
            }
            set
            {
                RectangleF rc = JsonMapper.ParseFromJsonData<RectangleF>(value);
                SelectedRegions[(int)SelectedRegionIndex.BackCharacterRegion] = rc;
            }
        }

        /// <summary>
        /// GetRegionVerification reads this to require a back character region whenever a page,
        /// student code or absent region lies on the right half of a two-sided image.
        /// </summary>
        public RectangleF BackCharacterRegion { get { return SelectedRegions[(int)SelectedRegionIndex.BackCharacterRegion]; } }

        public string PageRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(SelectedRegions[(int)SelectedRegionIndex.PageRegion]).ToJson();
            }
            set
            {
                RectangleF rc = JsonMapper.ParseFromJsonData<RectangleF>(value);
                SelectedRegions[(int)SelectedRegionIndex.PageRegion] = rc;
            }
        }

        public RectangleF PageRegion { get { return SelectedRegions[(int)SelectedRegionIndex.PageRegion]; } }

        public string StudentCodeRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(SelectedRegions[(int)SelectedRegionIndex.StudentCodeRegion]).ToJson();
            }
            set
            {
                RectangleF rc = JsonMapper.ParseFromJsonData<RectangleF>(value);
                SelectedRegions[(int)SelectedRegionIndex.StudentCodeRegion] = rc;
            }
        }

        public RectangleF StudentCodeRegion { get { return SelectedRegions[(int)SelectedRegionIndex.StudentCodeRegion]; } }

        /// <summary>
        /// Like the other region strings, except that an empty rectangle is replaced from the
        /// absent settings.
        /// </summary>
        public string AbsentRegionString
        {
            get
            {
                return JsonMapper.ConvertToJsonData<RectangleF>(SelectedRegions[(int)SelectedRegionIndex.AbsentRegion]).ToJson();
            }
            set
            {
                RectangleF rc = JsonMapper.ParseFromJsonData<RectangleF>(value);
                SelectedRegions[(int)SelectedRegionIndex.AbsentRegion] = rc;

                // When the parsed region is empty, the slot falls back to the rectangle of the
                // first absent setting with FillCount above 0, built from that setting's X, Y,
                // Width and Height. If no setting is filled, the slot stays empty.
                if (rc.Equals(RectangleF.Empty))
                {
                    List<FillingRegionSettingF> settings = AbsentFillingSettings.FindAll(a => a.FillCount > 0);
                    if (settings.Count > 0)
                    {
                        float minX = settings[0].X;
                        float minY = settings[0].Y;
                        float width = settings[0].Width;
                        float height = settings[0].Height;

                        SelectedRegions[(int)SelectedRegionIndex.AbsentRegion] = new RectangleF(minX, minY, width, height);
                    }
                }
            }
        }
        public RectangleF AbsentRegion { get { return SelectedRegions[(int)SelectedRegionIndex.AbsentRegion]; } }

        /// <summary>
        /// Returns one check result for the slot at regionIndex. A score of 0 means not set, 50
        /// means set but breaking a rule, and 100 means valid; RegionState holds the message. Rules
        /// are tried in order and the first failure decides the result. An index outside the
        /// handled cases returns only the index, region and image index, with an empty state and
        /// score 0. An index past the end of SelectedRegions throws from the list indexer.
        /// </summary>
        public RegionVerification GetRegionVerification(int regionIndex)
        {
            RectangleF region = SelectedRegions[regionIndex];
            RegionVerification verification = new RegionVerification();
            verification.RegionIndex = regionIndex;
            verification.Region = region;
            verification.ImageIndex = Index;
            switch (regionIndex)
            {
                case (int)SelectedRegionIndex.FronCharacterRegion:
                    verification.RegionName = "正面特征区域";
                    // Front character region rules: height at most 500, and width and height at
                    // least 20. On a two-sided image its Right must stay below Width / 2, so with
                    // Width 4000 a Right of 2000 fails.
                    if (region.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "未设置";
                        verification.RegionScore = 0;
                    }
                    else if (region.Height > 500)
                    {
                        verification.RegionState = "区域的高度太大，不能超过500";
                        verification.RegionScore = 50;
                    }
                    else if (region.Width < 20 || region.Height < 20)
                    {
                        verification.RegionState = "区域太小，宽度和高度均不小于20";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Right >= Width / 2)
                    {
                        verification.RegionState = "双面图像的正面特征区域必须完全位于图像的左半部分";
                        verification.RegionScore = 50;
                    }
                    else
                    {
                        verification.RegionState = "已设置";
                        verification.RegionScore = 100;
                    }
                    break;
                case (int)SelectedRegionIndex.BackCharacterRegion:
                    verification.RegionName = "背面特征区域";
                    // Mirrors the front rules, but here exactly 20 counts as too small. On a
                    // two-sided image Left must be above Width / 2.
                    if (region.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "未设置";
                        verification.RegionScore = 0;
                    }
                    else if (region.Height > 500)
                    {
                        verification.RegionState = "区域的高度太大，不能超过500";
                        verification.RegionScore = 50;
                    }
                    else if (region.Width <= 20 || region.Height <= 20)
                    {
                        verification.RegionState = "区域太小，宽度和高度均不小于20";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Left <= Width / 2)
                    {
                        verification.RegionState = "双面图像的背面特征区域必须完全位于图像的右半部分";
                        verification.RegionScore = 50;
                    }
                    else
                    {
                        verification.RegionState = "已设置";
                        verification.RegionScore = 100;
                    }
                    break;
                case (int)SelectedRegionIndex.PageRegion:
                    verification.RegionName = "页码特征区域";
                    // Page region rules: height at most 200, and both sides at least 15. On a
                    // two-sided image it must not reach across the middle, and a right-half page
                    // region needs a back character region. Last, PageRecogCode must be non-empty
                    // and match ^[0-9]+$, so "0123" passes and "12a" fails.
                    if (region.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "未设置";
                        verification.RegionScore = 0;
                    }
                    else if (region.Height > 200)
                    {
                        verification.RegionState = "区域的高度太大，不能超过200";
                        verification.RegionScore = 50;
                    }
                    else if (region.Width < 15 || region.Height < 15)
                    {
                        verification.RegionState = "区域太小，宽度和高度均不小于15";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Left <= Width / 2 && region.Right >= Width / 2)
                    {
                        verification.RegionState = "双面图像的页码特征区域必须完全位于图像的左半部分或图像的右半部分";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Left >= Width / 2 && BackCharacterRegion.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "当双面图像的页码特征区域位于图像的右半部分时，模板的背面特征区域必须设置";
                        verification.RegionScore = 50;
                    }
                    else if(PageRecogCode.Length == 0)
                    {
                        verification.RegionState = "特征码未设置";
                        verification.RegionScore = 50;
                    }
                    else
                    {
                        bool isNum = System.Text.RegularExpressions.Regex.IsMatch(PageRecogCode, @"^[0-9]+$");
                        if (!isNum)
                        {
                            verification.RegionState = "特征码应全部为数字";
                            verification.RegionScore = 50;
                        }
                        else
                        {
                            verification.RegionState = "已设置";
                            verification.RegionScore = 100;
                        }
                    }
                    break;
                case (int)SelectedRegionIndex.StudentCodeRegion:
                    verification.RegionName = "考号识别区域";
                    // Student code region rules, checked first: width and height above 30, the
                    // same half-page rules as the page region, a non-empty StudentCodeMode and a
                    // non-zero ItemCount. After that, each configured mode is checked in turn.
                    if (region.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "未设置";
                        verification.RegionScore = 0;
                    }
                    else if (region.Width <= 30 || region.Height <= 30)
                    {
                        verification.RegionState = "区域太小，宽度和高度均不小于30";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Left <= Width / 2 && region.Right >= Width / 2)
                    {
                        verification.RegionState = "双面图像的考号识别区域必须完全位于图像的左半部分或图像的右半部分";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Left >= Width / 2 && BackCharacterRegion.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "当双面图像的考号识别区域位于图像的右半部分时，模板的背面特征区域必须设置";
                        verification.RegionScore = 50;
                    }
                    else if (StudentCodeMode.Length == 0)
                    {
                        verification.RegionState = "考号识别模式未设置";
                        verification.RegionScore = 50;
                    }
                    else if (StudentCodeSetting.ItemCount == 0)
                    {
                        verification.RegionState = "考号长度不能为0";
                        verification.RegionScore = 50;
                    }
                    else
                    {
                        // Each mode overwrites RegionState and RegionScore, and the loop stops at
                        // the first mode scoring below 100. The result therefore shows the first
                        // failing mode, or the last mode if all pass. Mode names not listed below
                        // count as set. An empty mode list leaves the default empty state and
                        // score 0.
                        List<string> ms = Utils.getStudentCodeModes(StudentCodeMode);
                        foreach (string m in ms)
                        {
                            // The QR code, barcode, frameless, printed and name modes share one
                            // rule: the stored sub-region must be non-empty and lie wholly inside
                            // the student code region.
                            if (m == "二维码")
                            {
                                if (Utils.IsRegionEmpty(StudentCodeSetting.QRCodeRegion))
                                {
                                    verification.RegionState = "二维码考号未设置";
                                    verification.RegionScore = 0;
                                }
                                else if (!region.Contains(StudentCodeSetting.QRCodeRegion))
                                {
                                    verification.RegionState = "二维码设置错误，考号区域应该包含整个二维码";
                                    verification.RegionScore = 50;
                                }
                                else
                                {
                                    verification.RegionState = "已设置";
                                    verification.RegionScore = 100;
                                }
                            }
                            else if (m == "条码")
                            {
                                if (Utils.IsRegionEmpty(StudentCodeSetting.BarcodeRegion))
                                {
                                    verification.RegionState = "条码考号未设置";
                                    verification.RegionScore = 0;
                                }
                                else if (!region.Contains(StudentCodeSetting.BarcodeRegion))
                                {
                                    verification.RegionState = "条码设置错误，考号区域应该包含整个条码";
                                    verification.RegionScore = 50;
                                }
                                else
                                {
                                    verification.RegionState = "已设置";
                                    verification.RegionScore = 100;
                                }
                            }
                            else if (m == "涂点")
                            {
                                // Filled-mark mode counts as not set when either cell size is 0.
                                // Otherwise FillingRegion must lie inside the student code region.
                                if (StudentCodeSetting.CellWidth == 0 || StudentCodeSetting.CellHeight == 0)
                                {
                                    verification.RegionState = "考号涂点参数未设置";
                                    verification.RegionScore = 0;
                                }
                                else if (!region.Contains(StudentCodeSetting.FillingRegion))
                                {
                                    verification.RegionState = "考号涂点参数设置错误，考号区域应该包含所有的涂点";
                                    verification.RegionScore = 50;
                                }
                                else
                                {
                                    verification.RegionState = "已设置";
                                    verification.RegionScore = 100;
                                }
                            }
                            else if (m == "加框数字")
                            {
                                if (StudentCodeSetting.HandDigitalRegions.Count == 0)
                                {
                                    verification.RegionState = "带框的手写考号未设置";
                                    verification.RegionScore = 0;
                                }
                                else
                                {
                                    // Boxed-digit mode first rejects any box with zero width or
                                    // height. Then DigitalRegion must lie inside the student code
                                    // region.
                                    List<RectangleF> rects = StudentCodeSetting.HandDigitalRegions.FindAll(rc => rc.Width == 0 || rc.Height == 0);
                                    if (rects.Count > 0)
                                    {
                                        verification.RegionState = "带框的手写考号设置错误，确保每个方框的宽度和高度都大于0";
                                        verification.RegionScore = 50;
                                    }
                                    else if (!region.Contains(StudentCodeSetting.DigitalRegion))
                                    {
                                        verification.RegionState = "带框的手写考号设置错误，考号区域应该包含所有方框";
                                        verification.RegionScore = 50;
                                    }
                                    else
                                    {
                                        verification.RegionState = "已设置";
                                        verification.RegionScore = 100;
                                    }
                                }
                            }
                            else if (m == "无框数字")
                            {
                                if (Utils.IsRegionEmpty(StudentCodeSetting.FramelessRegion))
                                {
                                    verification.RegionState = "无框数字考号未设置";
                                    verification.RegionScore = 0;
                                }
                                else if (!region.Contains(StudentCodeSetting.FramelessRegion))
                                {
                                    verification.RegionState = "无框数字考号设置错误，考号区域应该包含整个无框数字区域";
                                    verification.RegionScore = 50;
                                }
                                else
                                {
                                    verification.RegionState = "已设置";
                                    verification.RegionScore = 100;
                                }
                            }
                            else if (m == "印刷数字")
                            {
                                if (Utils.IsRegionEmpty(StudentCodeSetting.PrintedRegion))
                                {
                                    verification.RegionState = "印刷数字考号未设置";
                                    verification.RegionScore = 0;
                                }
                                else if (!region.Contains(StudentCodeSetting.PrintedRegion))
                                {
                                    verification.RegionState = "印刷数字考号设置错误，考号区域应该包含整个印刷数字区域";
                                    verification.RegionScore = 50;
                                }
                                else
                                {
                                    verification.RegionState = "已设置";
                                    verification.RegionScore = 100;
                                }
                            }
                            else if (m == "无框姓名")
                            {
                                if (Utils.IsRegionEmpty(StudentCodeSetting.NameRegion))
                                {
                                    verification.RegionState = "手写姓名考号未设置";
                                    verification.RegionScore = 0;
                                }
                                else if (!region.Contains(StudentCodeSetting.NameRegion))
                                {
                                    verification.RegionState = "手写姓名考号设置错误，考号区域应该包含整个手写姓名区域";
                                    verification.RegionScore = 50;
                                }
                                else
                                {
                                    verification.RegionState = "已设置";
                                    verification.RegionScore = 100;
                                }
                            }
                            else
                            {
                                verification.RegionState = "已设置";
                                verification.RegionScore = 100;
                            }
                            // Breaking on the first score below 100 keeps a later passing mode
                            // from hiding an earlier failure.
                            if (verification.RegionScore < 100)
                            {
                                break;
                            }
                        }
                    }
                    break;
                case (int)SelectedRegionIndex.AbsentRegion:
                    verification.RegionName = "缺考识别区域";
                    // Absent region rules: height at most 200, both sides above 20, and the same
                    // half-page rules as the page region. Then at least one absent setting must
                    // have FillCount above 0.
                    if (region.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "未设置";
                        verification.RegionScore = 0;
                    }
                    else if (region.Height > 200)
                    {
                        verification.RegionState = "区域的高度太大，不能超过200";
                        verification.RegionScore = 50;
                    }
                    else if (region.Width <= 20 || region.Height <= 20)
                    {
                        verification.RegionState = "区域太小，宽度和高度均不小于20";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Left <= Width / 2 && region.Right >= Width / 2)
                    {
                        verification.RegionState = "双面图像的缺考识别区域必须完全位于图像的左半部分或图像的右半部分";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Left >= Width / 2 && BackCharacterRegion.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "当双面图像的缺考识别区域位于图像的右半部分时，模板的背面特征区域必须设置";
                        verification.RegionScore = 50;
                    }
                    else if (AbsentFillingSettings.Count == 0)
                    {
                        verification.RegionState = "缺考参数未设置";
                        verification.RegionScore = 50;
                    }
                    else
                    {
                        // The combined bounds of the filled settings, from GetAbsentFillingRegion,
                        // must lie inside the absent region.
                        List<FillingRegionSettingF> ss = AbsentFillingSettings.FindAll(setting => setting.FillCount > 0);
                        if (ss.Count == 0)
                        {
                            verification.RegionState = "缺考参数未设置";
                            verification.RegionScore = 50;
                        }
                        else
                        {
                            RectangleF fillingRegion = GetAbsentFillingRegion();
                            if (!region.Contains(fillingRegion))
                            {
                                verification.RegionState = "缺考区域应该包含所有涂点";
                                verification.RegionScore = 50;
                            }
                            else
                            {
                                verification.RegionState = "已设置";
                                verification.RegionScore = 100;
                            }
                        }
                    }
                    break;
                case (int)SelectedRegionIndex.FronLocator:
                    verification.RegionName = "正面歪斜校正区域";
                    // Front locator rules: both sides at least 30, and on a two-sided image the
                    // region must lie left of Width / 2.
                    if (region.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "未设置";
                        verification.RegionScore = 0;
                    }
                    else if (region.Width < 30 || region.Height < 30)
                    {
                        verification.RegionState = "区域太小，宽度和高度均不小于30";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Right >= Width / 2)
                    {
                        verification.RegionState = "双面图像的正面歪斜校正区域必须完全位于图像的左半部分";
                        verification.RegionScore = 50;
                    }
                    else
                    {
                        verification.RegionState = "已设置";
                        verification.RegionScore = 100;
                    }
                    break;
                case (int)SelectedRegionIndex.BackLocator:
                    verification.RegionName = "背面歪斜校正区域";
                    // Back locator rules: exactly 30 counts as too small, and on a two-sided image
                    // the region must lie right of Width / 2.
                    if (region.Equals(RectangleF.Empty))
                    {
                        verification.RegionState = "未设置";
                        verification.RegionScore = 0;
                    }
                    else if (region.Width <= 30 || region.Height <= 30)
                    {
                        verification.RegionState = "区域太小，宽度和高度均不小于30";
                        verification.RegionScore = 50;
                    }
                    else if (Side == 2 && region.Left <= Width / 2)
                    {
                        verification.RegionState = "双面图像的背面歪斜校正区域必须完全位于图像的右半部分";
                        verification.RegionScore = 50;
                    }
                    else
                    {
                        verification.RegionState = "已设置";
                        verification.RegionScore = 100;
                    }
                    break;
                default:
                    break;
            }
            return verification;
        }

        /// <summary>
        /// Returns the bounding box of the FillingRegion of every absent setting with FillCount
        /// above 0, or RectangleF.Empty when none is filled. For regions (10,10,20,20) and
        /// (50,5,10,10): minX is 10, minY is 5, maxX is 60 and maxY is 30, giving (10,5,50,25).
        /// </summary>
        public RectangleF GetAbsentFillingRegion()
        {
            List<FillingRegionSettingF> settings = AbsentFillingSettings.FindAll(a => a.FillCount > 0);
            if (settings.Count == 0)
                return RectangleF.Empty;
            // Seeding the bounds from the first entry avoids sentinel values. The loop then visits
            // that entry again without changing anything.
            float minX = settings[0].FillingRegion.X;
            float minY = settings[0].FillingRegion.Y;
            float maxX = settings[0].FillingRegion.Right;
            float maxY = settings[0].FillingRegion.Bottom;
            foreach (FillingRegionSettingF setting in settings)
            {
                minX = Math.Min(minX, setting.FillingRegion.X);
                minY = Math.Min(minY, setting.FillingRegion.Y);
                maxX = Math.Max(maxX, setting.FillingRegion.Right);
                maxY = Math.Max(maxY, setting.FillingRegion.Bottom);
            }
            return new RectangleF(minX, minY, maxX - minX, maxY - minY);
        }
        /// <summary>
        /// Gives every field a starting value, so no string or list member is null. It adds the
        /// default black and blue absent entries in that order and creates the five empty
        /// SelectedRegions slots that the region properties index into.
        /// </summary>
        public AnswerpaperF()
        {
            Km = string.Empty;
            Index = 0;
            Side = 0;
            Left = 0;
            Width = 0;
            Height = 0;
            Dpi = 0;
            StudentCodeMode = string.Empty;
            PageRecogCode = string.Empty;
            PageRecogMode = "印刷数字";
            StudentCodeSetting = new StudentCodeSettingF();
            AbsentFillingSettings = new List<FillingRegionSettingF>();
            FillingRegionSettingF absentBlackFillingRegionSetting = new FillingRegionSettingF();
            absentBlackFillingRegionSetting.Type = (int)FillColor.黑色;
            absentBlackFillingRegionSetting.FillCount = 0;
            AbsentFillingSettings.Add(absentBlackFillingRegionSetting);
            FillingRegionSettingF absentBlueFillingRegionSetting = new FillingRegionSettingF();
            absentBlueFillingRegionSetting.Type = (int)FillColor.蓝色;
            absentBlueFillingRegionSetting.FillCount = 0;
            AbsentFillingSettings.Add(absentBlueFillingRegionSetting);
            FilePath = string.Empty;
            FileName = string.Empty;
            FronLocators = new List<RectangleF>();
            BackLocators = new List<RectangleF>();
            SelectedRegions = new List<RectangleF>();
            // The region properties and GetRegionVerification index into these five slots
            // directly; removing one makes those calls throw.
            SelectedRegions.Add(RectangleF.Empty);
            SelectedRegions.Add(RectangleF.Empty);
            SelectedRegions.Add(RectangleF.Empty);
            SelectedRegions.Add(RectangleF.Empty);
            SelectedRegions.Add(RectangleF.Empty);
        }

        /// <summary>
        /// The front character and student code regions are always required. The page region is
        /// added for any paper after the first, and for the first paper only when there is more
        /// than one paper. So (0, 1) gives two indices, (0, 3) or (2, 3) gives three, and a
        /// negative paperIndex gives two.
        /// </summary>
        public List<int> GetCompulsoryRegionIndice(int paperIndex, int paperCount)
        {
            List<int> regionIndice = new List<int>();
            regionIndice.Add((int)SelectedRegionIndex.FronCharacterRegion);
            regionIndice.Add((int)SelectedRegionIndex.StudentCodeRegion);
            if (paperIndex == 0)
            {
                if (paperCount > 1)
                {
                    regionIndice.Add((int)SelectedRegionIndex.PageRegion);
                }
            }
            else if (paperIndex > 0)
            {
                regionIndice.Add((int)SelectedRegionIndex.PageRegion);
            }
            return regionIndice;
        }

        /// <summary>
        /// Optional regions depend on Side. Side 1 offers the absent region on paper 0 plus the
        /// front locator. Any other Side offers the back character region on every paper with index
        /// 0 or more, the absent region on paper 0, and both locators. Locator indices are offered
        /// only when SelectedRegions holds more than the five slots the constructor creates.
        /// </summary>
        public List<int> GetOptionalRegionIndice(int paperIndex)
        {
            List<int> regionIndice = new List<int>();
            if (Side != 1)
            {
                if (paperIndex == 0)
                {
                    regionIndice.Add((int)SelectedRegionIndex.BackCharacterRegion);
                    regionIndice.Add((int)SelectedRegionIndex.AbsentRegion);
                }
                else if (paperIndex > 0)
                {
                    regionIndice.Add((int)SelectedRegionIndex.BackCharacterRegion);
                }
                if (SelectedRegions.Count > 5)
                {
                    regionIndice.Add((int)SelectedRegionIndex.FronLocator);
                    regionIndice.Add((int)SelectedRegionIndex.BackLocator);
                }
            }
            else
            {
                if (paperIndex == 0)
                {
                    regionIndice.Add((int)SelectedRegionIndex.AbsentRegion);
                }
                if (SelectedRegions.Count > 5)
                {
                    regionIndice.Add((int)SelectedRegionIndex.FronLocator);
                }
            }
            return regionIndice;
        }

        /// <summary>
        /// Reads the whole file from FilePath into memory before decoding, so the file itself is
        /// closed once read. The caller owns the returned Image. A missing file makes
        /// File.ReadAllBytes throw.
        /// </summary>
        public Image ReadImageFile()
        {
            Image image = null;
            byte[] buffer = File.ReadAllBytes(FilePath);
            // The stream stays open for the lifetime of the image, which may decode from it lazily.
            MemoryStream ms = new MemoryStream(buffer);
            image = Image.FromStream(ms);
            return image;
        }

        /// <summary>
        /// Builds a new instance. Every region (the selected slots, student code settings, absent
        /// settings and both locator lists) is scaled by ratio through the helpers. Left, Width,
        /// Height, Dpi, Side and the text fields are copied unchanged.
        /// </summary>
        public AnswerpaperF Scaling(float ratio)
        {
            AnswerpaperF anwserpaper = new AnswerpaperF();
            anwserpaper.Km = this.Km;
            anwserpaper.Index = this.Index;
            anwserpaper.Left = this.Left;
            anwserpaper.Width = this.Width;
            anwserpaper.Height = this.Height;
            anwserpaper.Dpi = this.Dpi;
            anwserpaper.FilePath = this.FilePath;
            anwserpaper.FileName = this.FileName;
            anwserpaper.Side = this.Side;
            anwserpaper.PageRecogCode = this.PageRecogCode;
            anwserpaper.PageRecogMode = this.PageRecogMode;
            anwserpaper.SelectedRegions = Utils.ScalingRegions(this.SelectedRegions, ratio);
            anwserpaper.StudentCodeMode = this.StudentCodeMode;
            anwserpaper.StudentCodeSetting = this.StudentCodeSetting.Scaling(ratio);
            anwserpaper.AbsentFillingSettings = this.AbsentFillingSettings.ConvertAll<FillingRegionSettingF>(setting => setting.Scaling(ratio));
            anwserpaper.FronLocators = Utils.ScalingRegions(this.FronLocators, ratio);
            anwserpaper.BackLocators = Utils.ScalingRegions(this.BackLocators, ratio);
            return anwserpaper;
        }

        /// <summary>
        /// Converts to Answerpaper, passing the regions through Utils.TransferRegions and each
        /// setting through its own Transfer method. Every other field except FilePath is copied as
        /// it is.
        /// </summary>
        public Answerpaper Transfer()
        {
            Answerpaper anwserpaper = new Answerpaper();
            anwserpaper.Km = this.Km;
            anwserpaper.Index = this.Index;
            anwserpaper.Left = this.Left;
            anwserpaper.Width = this.Width;
            anwserpaper.Height = this.Height;
            anwserpaper.FileName = this.FileName;
            anwserpaper.Side = this.Side;
            anwserpaper.Dpi = this.Dpi;
            anwserpaper.PageRecogCode = this.PageRecogCode;
            anwserpaper.PageRecogMode = this.PageRecogMode;
            anwserpaper.SelectedRegions = Utils.TransferRegions(this.SelectedRegions);
            anwserpaper.StudentCodeMode = this.StudentCodeMode;
            anwserpaper.StudentCodeSetting = this.StudentCodeSetting.Transfer();
            anwserpaper.AbsentFillingSettings = this.AbsentFillingSettings.ConvertAll<FillingRegionSetting>(setting => setting.Transfer());
            anwserpaper.FronLocators = Utils.TransferRegions(this.FronLocators);
            anwserpaper.BackLocators = Utils.TransferRegions(this.BackLocators);
            return anwserpaper;
        }
    }
}
