/*
 * Holds layout records for a page template, plus small holders for rectangles and enum metadata.
 * EduMaterialF is the root: it carries page size, dpi, several single regions and several region
 * lists, and ItemRegionF groups regions under one item. Scaling and Offset each return a fresh
 * object by calling the same-named method on every contained region, so calls can be chained
 * without reassigning the source's fields or lists. ToJsonData writes the tree as JsonData, and
 * FromJsonData rebuilds it from a JSON string; imageContent takes part in neither. RectangleDto,
 * RectangleType and RectangleColumn nest rectangles into typed groups per column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using System.ComponentModel;
using MyOA.URIResource;
using System.Collections.Specialized;
using System.Web;

namespace selreTia
{
    /// <summary>
    /// Holds the regions that belong to one item; itemPageNumber starts at 1 when not set, and
    /// position may hold several regions for the same item.
    /// </summary>
    public class ItemRegionF
    {
        public string itemNumber { get; set; } = string.Empty;
        public int itemPageNumber { get; set; } = 1;
        public List<EMRegionF> position { get; set; } = new List<EMRegionF>();

        /// <summary>
        /// Builds a new ItemRegionF that copies the number and page, and replaces position with a
        /// new list of each region's Scaling(ratio) result. An empty list gives an empty list, and
        /// the source list keeps its own entries.
        /// </summary>
        public ItemRegionF Scaling(float ratio)
        {
            return new ItemRegionF
            {
                itemNumber = itemNumber,
                itemPageNumber = itemPageNumber,
                position = position.ConvertAll(r=>r.Scaling(ratio))
            };
        }

        /// <summary>
        /// Same shape as Scaling, but each region goes through Offset(x, y); only the regions move,
        /// while the number and page are copied unchanged.
        /// </summary>
        public ItemRegionF Offset(float x, float y)
        {
            return new ItemRegionF
            {
                itemNumber = itemNumber,
                itemPageNumber = itemPageNumber,
                position = position.ConvertAll(r => r.Offset(x, y))
            };
        }

        /// <summary>
        /// Produces an object with the keys itemNumber, itemPageNumber and position; position is an
        /// array filled in list order, so an empty list is written as an empty array.
        /// </summary>
        public JsonData ToJsonData()
        {
            JsonData posJD = new JsonData(JsonType.Array);
            foreach (var pos in position)
            {
                posJD.Add(pos.ToJsonData());
            }
            return new JsonData
            {
                ["itemNumber"] = itemNumber,
                ["itemPageNumber"] = itemPageNumber,
                ["position"] = posJD
            };
        }
    }

    /// <summary>
    /// Root layout record of one page. Scaling multiplies width and height along with every region,
    /// while Offset moves the regions only and keeps the size.
    /// </summary>
    public class EduMaterialF
    {
        public string asPath { get; set; } = string.Empty;
        public string km { get; set; } = string.Empty;
        public int dpi { get; set; } = 150;
        public float width { get; set; } = 0;
        public float height { get; set; } = 0;

        public EMRegionF characterRegion { get; set; } = new EMRegionF();               //文字区域
        public StudentRegionF className { get; set; } = new StudentRegionF();          //班级区域
        public StudentRegionF studentName { get; set; } = new StudentRegionF();         //姓名区域
        public StudentRegionF studentCode { get; set; } = new StudentRegionF();         //学号区域
        public EMRegionF barCode { get; set; } = new EMRegionF();                                    //条形码区域
        public List<EMRegionF> locatorPoint { get; set; } = new List<EMRegionF>();
        public TextRegionF textCode { get; set; } = new TextRegionF();
        public List<ChoiceFillingAreaF> objectiveChoiceFilling { get; set; } = new List<ChoiceFillingAreaF>();
        public List<ChoiceHWABCDF> choiceFillingABCD { get; set; } = new List<ChoiceHWABCDF>();
        public List<ScoreRegionF> scoreRecog { get; set; } = new List<ScoreRegionF>();
        public List<ItemRegionF> items { get; set; } = new List<ItemRegionF>();
        public int side { get; set; } = 2;
        public int scanSide { get; set; } = 2;
        public int pageType { get; set; } = 1;
        public int totalPageNumber { get; set; } = 0;

        /// <summary>
        /// Raw image bytes kept beside the layout. It starts as an empty array, Scaling and Offset
        /// hand the same array object to their results, ToJsonData never writes it and FromJsonData
        /// never reads it.
        /// </summary>
        public byte[] imageContent { get; set; } = new byte[0];

        /// <summary>
        /// Returns a new EduMaterialF with width and height multiplied by ratio, and with each
        /// single region and each list passed through Scaling. For example, width 1240 with ratio
        /// 0.5 becomes 620. dpi is copied as is and not rescaled, and imageContent refers to the
        /// same array as in the source.
        /// </summary>
        public EduMaterialF Scaling(float ratio)
        {
            return new EduMaterialF
            {
                asPath = asPath,
                km = km,
                dpi = dpi,
                width = width * ratio,
                height = height * ratio,
                characterRegion = characterRegion.Scaling(ratio),
                className = className.Scaling(ratio),
                studentCode = studentCode.Scaling(ratio),
                studentName = studentName.Scaling(ratio),
                barCode = barCode.Scaling(ratio),
                textCode = textCode.Scaling(ratio),
                locatorPoint = locatorPoint.ConvertAll(r=>r.Scaling(ratio)),
                objectiveChoiceFilling = objectiveChoiceFilling.ConvertAll(r=>r.Scaling(ratio)),
                choiceFillingABCD = choiceFillingABCD.ConvertAll(r=>r.Scaling(ratio)),
                scoreRecog = scoreRecog.ConvertAll(r => r.Scaling(ratio)),
                items= items.ConvertAll(r => r.Scaling(ratio)),
                side= side,
                scanSide= scanSide,
                pageType = pageType,
                totalPageNumber = totalPageNumber,
                imageContent = imageContent
            };
        }

        /// <summary>
        /// Shifts every region by (x, y) through each region's own Offset, while width, height, dpi
        /// and the page settings are copied unchanged. For example, Offset(10, -5) moves the
        /// regions, but a 1240-wide page stays 1240 wide. Calling Scaling and then Offset shifts
        /// the scaled regions by the unscaled x and y.
        /// </summary>
        public EduMaterialF Offset(float x, float y)
        {
            return new EduMaterialF
            {
                asPath = asPath,
                km = km,
                dpi = dpi,
                width = width,
                height = height,
                characterRegion = characterRegion.Offset(x, y),
                className = className.Offset(x, y),
                studentCode = studentCode.Offset(x, y),
                studentName = studentName.Offset(x, y),
                barCode = barCode.Offset(x, y),
                textCode = textCode.Offset(x, y),
                locatorPoint = locatorPoint.ConvertAll(r => r.Offset(x, y)),
                objectiveChoiceFilling = objectiveChoiceFilling.ConvertAll(r => r.Offset(x, y)),
                choiceFillingABCD = choiceFillingABCD.ConvertAll(r => r.Offset(x, y)),
                scoreRecog = scoreRecog.ConvertAll(r => r.Offset(x, y)),
                items = items.ConvertAll(r => r.Offset(x, y)),
                side = side,
                scanSide = scanSide,
                pageType = pageType,
                totalPageNumber = totalPageNumber,
                imageContent = imageContent
            };
        }

        /// <summary>
        /// Writes every field except imageContent. Single regions serialize through their own
        /// ToJsonData, and each list is first built into a JSON array in list order, which
        /// FromJsonData later walks by index.
        /// </summary>
        public JsonData ToJsonData()
        {
            JsonData locatorPointJD = new JsonData(JsonType.Array);
            foreach (var pos in locatorPoint)
            {
                locatorPointJD.Add(pos.ToJsonData());
            }

            JsonData objectiveChoiceFillingJD = new JsonData(JsonType.Array);
            foreach (var subObjective in objectiveChoiceFilling)
            {
                objectiveChoiceFillingJD.Add(subObjective.ToJsonData());
            }

            JsonData choiceFillingABCDJD = new JsonData(JsonType.Array);
            foreach (var subChoice in choiceFillingABCD)
            {
                choiceFillingABCDJD.Add(subChoice.ToJsonData());
            }

            JsonData scoreRecogJD = new JsonData(JsonType.Array);
            foreach (var subScore in scoreRecog)
            {
                scoreRecogJD.Add(subScore.ToJsonData());
            }
            JsonData itemsJD = new JsonData(JsonType.Array);
            foreach (var subScore in items)
            {
                itemsJD.Add(subScore.ToJsonData());
            }

            return new JsonData
            {
                ["asPath"] = asPath,
                ["km"] = km,
                ["dpi"] = dpi,
                ["width"] = width,
                ["height"] = height,
                ["characterRegion"] = characterRegion.ToJsonData(),
                ["className"] = className.ToJsonData(),
                ["studentName"] = studentName.ToJsonData(),
                ["studentCode"] = studentCode.ToJsonData(),
                ["barCode"] = barCode.ToJsonData(),
                ["locatorPoint"] = locatorPointJD,
                ["textCode"] = textCode.ToJsonData(),
                ["objectiveChoiceFilling"] = objectiveChoiceFillingJD,
                ["choiceFillingABCD"] = choiceFillingABCDJD,
                ["scoreRecog"] = scoreRecogJD,
                ["items"] = itemsJD,
                ["side"] = side,
                ["scanSide"] = scanSide,
                ["pageType"] = pageType,
                ["totalPageNumber"] = totalPageNumber
            };
        }

        /// <summary>
        /// Parses a string in the shape ToJsonData writes back into an EduMaterialF. Plain regions
        /// and the lists of EMRegionF or ItemRegionF go through JsonMapper.ParseFromJsonData. The
        /// student, text, choice and score sections are rebuilt field by field, with their numbers
        /// read as text and passed to int.Parse. imageContent is not read, so it stays at its empty
        /// default.
        /// </summary>
        public static EduMaterialF FromJsonData(string json)
        {
            JsonData jd = JsonMapper.ToObject(json);
            // textCode keeps its content string and a single position region.
            TextRegionF textCode = new TextRegionF
            {
                content = jd["textCode"]["content"].ToString(),
                position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["textCode"]["position"])
            };

            // direction is read as text and passed to int.Parse, so any text form that is not an
            // integer throws FormatException; studentName and studentCode below follow the same
            // rule.
            StudentRegionF className = new StudentRegionF
            {
                direction = int.Parse(jd["className"]["direction"].ToString()),
                position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["className"]["position"])
            };
            StudentRegionF studentName = new StudentRegionF
            {
                direction = int.Parse(jd["studentName"]["direction"].ToString()),
                position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["studentName"]["position"])
            };
            StudentRegionF studentCode = new StudentRegionF
            {
                direction = int.Parse(jd["studentCode"]["direction"].ToString()),
                position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["studentCode"]["position"])
            };

            // Each objectiveChoiceFilling entry is a block with its own position and an inner
            // items array. The outer loop walks the blocks and the inner loop walks that block's
            // items, so the rebuilt list keeps both levels in JSON order.
            List<ChoiceFillingAreaF> objectiveChoiceFilling = new List<ChoiceFillingAreaF>();
            for (int j = 0; j < jd["objectiveChoiceFilling"].Count; j++)
            {
                List<ChoiceFillingF> items = new List<ChoiceFillingF>();
                for (int k = 0; k < jd["objectiveChoiceFilling"][j]["items"].Count; k++)
                {
                    // Each ChoiceFillingF gets its number, option count, mode, its whole filling
                    // area and the per-option regions, the last of which is parsed as a list.
                    items.Add(new ChoiceFillingF
                    {
                        itemNumber = jd["objectiveChoiceFilling"][j]["items"][k]["itemNumber"].ToString(),
                        choiceOptionNum = int.Parse(jd["objectiveChoiceFilling"][j]["items"][k]["choiceOptionNum"].ToString()),
                        mode = jd["objectiveChoiceFilling"][j]["items"][k]["mode"].ToString(),
                        fillingArea = JsonMapper.ParseFromJsonData<EMRegionF>(jd["objectiveChoiceFilling"][j]["items"][k]["fillingArea"]),
                        choiceOptionRegions = JsonMapper.ParseFromJsonData<List<EMRegionF>>(jd["objectiveChoiceFilling"][j]["items"][k]["choiceOptionRegions"])
                    });
                }
                objectiveChoiceFilling.Add(new ChoiceFillingAreaF
                {
                    position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["objectiveChoiceFilling"][j]["position"]),
                    items = items
                });
            }

            // choiceFillingABCD entries each carry an item number, a mode and one position region.
            List<ChoiceHWABCDF> choiceFillingABCD = new List<ChoiceHWABCDF>();
            for (int j = 0; j < jd["choiceFillingABCD"].Count; j++)
            {
                choiceFillingABCD.Add(new ChoiceHWABCDF
                {
                    itemNumber = jd["choiceFillingABCD"][j]["itemNumber"].ToString(),
                    mode = jd["choiceFillingABCD"][j]["mode"].ToString(),
                    position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["choiceFillingABCD"][j]["position"]),
                });
            }

            // type goes through int.Parse in the same way as direction above.
            List<ScoreRegionF> scoreRecog = new List<ScoreRegionF>();
            for (int j = 0; j < jd["scoreRecog"].Count; j++)
            {
                scoreRecog.Add(new ScoreRegionF
                {
                    itemNumber = jd["scoreRecog"][j]["itemNumber"].ToString(),
                    type = int.Parse(jd["scoreRecog"][j]["type"].ToString()),
                    position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["scoreRecog"][j]["position"])
                });
            }

            // Scalar fields come straight from the top-level keys. dpi, side, scanSide, pageType
            // and totalPageNumber pass through int.Parse, and width and height through
            // float.Parse, so one non-numeric value stops the whole load with an exception.
            return new EduMaterialF
            {
                asPath = jd["asPath"].ToString(),
                km = jd["km"].ToString(),
                dpi = int.Parse(jd["dpi"].ToString()),
                width = float.Parse(jd["width"].ToString()),
                height = float.Parse(jd["height"].ToString()),
                side = int.Parse(jd["side"].ToString()),
                scanSide = int.Parse(jd["scanSide"].ToString()),
                pageType = int.Parse(jd["pageType"].ToString()),
                totalPageNumber = int.Parse(jd["totalPageNumber"].ToString()),
                characterRegion = JsonMapper.ParseFromJsonData<EMRegionF>(jd["characterRegion"]),
                barCode = JsonMapper.ParseFromJsonData<EMRegionF>(jd["barCode"]),
                locatorPoint = JsonMapper.ParseFromJsonData<List<EMRegionF>>(jd["locatorPoint"]),
                items = JsonMapper.ParseFromJsonData<List<ItemRegionF>>(jd["items"]),
                className = className,
                studentName = studentName,
                studentCode = studentCode,
                textCode = textCode,
                objectiveChoiceFilling = objectiveChoiceFilling,
                choiceFillingABCD = choiceFillingABCD,
                scoreRecog = scoreRecog
            };
        }
    }

    /// <summary>
    /// Attribute carrying a display description and an optional tooltip that defaults to an empty
    /// string; both are set only through the constructor and exposed read-only.
    /// </summary>
    public class EnumDescription : Attribute
    {
        public EnumDescription(String strDescription, String strTooltip = "")
        {
            m_strDescription = strDescription;
            m_strTooltip = strTooltip;
        }

        private String m_strDescription;
        private String m_strTooltip;

        public String Description
        {
            get { return m_strDescription; }
        }

        public String Tooltip
        {
            get { return m_strTooltip; }
        }
    }

    /// <summary>
    /// Plain holder with a numeric Code and three strings, all zero or empty until set.
    /// </summary>
    public class EnumAttachment
    {
        public int Code { get; set; } = 0;
        public string EN { get; set; } = string.Empty;
        public string CN { get; set; } = string.Empty;
        public string Tip { get; set; } = string.Empty;
    }

    public class MergeRegion
    {
        public int i { get; set; } = 0;
        public int j { get; set; } = 0;
        public bool s { get; set; } = false;
    }

    /// <summary>
    /// Stores a rectangle as four settable ints. region builds a new System.Drawing.Rectangle from
    /// them on every read, and because Rectangle is a struct, changing the returned value leaves
    /// this object unchanged.
    /// </summary>
    public class RectangleDto
    {
        public Rectangle region => new Rectangle
        {
            X = x,
            Y = y,
            Width = width,
            Height = height
        };
        public int x { get; set; } = 0;
        public int y { get; set; } = 0;
        public int width { get; set; } = 0;
        public int height { get; set; } = 0;
    }

    /// <summary>
    /// Groups a list of rectangles under one integer regionType; the list starts empty.
    /// </summary>
    public class RectangleType
    {
        public int regionType { get; set; } = 0;
        public List<RectangleDto> rectList { get; set; } = new List<RectangleDto>();
    }

    /// <summary>
    /// Top of the nesting: a column index col that holds several typed rectangle groups, each with
    /// its own rectangle list.
    /// </summary>
    public class RectangleColumn
    {
        public int col { get; set; } = 0;
        public List<RectangleType> regions { get; set; } = new List<RectangleType>();
    }
}
