/*
 * Describes one image region by a type code, a TH string and an integer rectangle, and a second
 * model pairs an image-level and a region-level RectangleF with a RectangleSetting and a
 * zero-based index. In StoneRectangleSetting, the Args string is a view over four typed lists.
 * Reading Args serializes the list picked by Type, and writing it parses into that list. Both
 * directions switch on the current Type, so Type must be assigned before Args. The four lists are
 * independent, and only one of them is reflected in Args at a time.
 */
using System.Collections.Generic;
using System.Drawing;
using MyOA.URIResource;

namespace selreTia
{
    /// <summary>
    /// 区域设置
    /// </summary>
    public class StoneRectangleSetting
    {
        /// <summary>
        /// 识别类型
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 题号
        /// </summary>
        public string TH { get; set; }

        /// <summary>
        /// 区域左上角坐标（X）
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// 区域左上角坐标（Y）
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// 区域宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 区域高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 类型对应的参数设置
        /// </summary>
        public string Args
        {
            // Only the list selected by Type is serialized, through ConvertToJsonData and ToJson,
            // and the other three lists are left out. Any Type other than 1, 9, 6 or 7, such as
            // the constructor's -2, yields an empty string.
            get
            {
                switch (Type)
                {
                    case 1: return ObjectiveItemSettings.ConvertToJsonData().ToJson();
                    case 9: return ClassfyRegionSettings.ConvertToJsonData().ToJson();
                    case 6: return ExtractScoreSettings.ConvertToJsonData().ToJson();
                    case 7: return BlankSettings.ConvertToJsonData().ToJson();
                    default: return string.Empty;
                }
            }
            // Parses the value into the list matching the current Type and replaces that list. For
            // a Type outside 1, 9, 6 and 7 the value is silently dropped, so assigning Args before
            // Type loses it.
            set
            {
                switch (Type)
                {
                    // An empty string gives a fresh empty list instead of being handed to the
                    // parser; value must not be null because its Length is read first.
                    case 1: ObjectiveItemSettings = value.Length > 0 ? value.ParseFromJsonData<List<ObjectiveItemSetting>>() : new List<ObjectiveItemSetting>(); break;
                    case 9: ClassfyRegionSettings = value.Length > 0 ? value.ParseFromJsonData<List<ClassfyRegionSetting>>() : new List<ClassfyRegionSetting>(); break;
                    case 6: ExtractScoreSettings = value.Length > 0 ? value.ParseFromJsonData<List<ExtractScoreSetting>>() : new List<ExtractScoreSetting>(); break;
                    case 7:BlankSettings = value.Length>0 ? value.ParseFromJsonData<List<BlankSetting>>() : new List<BlankSetting>();break;
                }
            }
        }

        /// <summary>
        /// 选项复设区域
        /// </summary>
        public List<ObjectiveItemSetting> ObjectiveItemSettings { get; set; }

        /// <summary>
        /// 自定义分区设置
        /// </summary>
        public List<ClassfyRegionSetting> ClassfyRegionSettings { get; set; }

        /// <summary>
        /// 分数提取设置
        /// </summary>
        public List<ExtractScoreSetting> ExtractScoreSettings { get; set; }

        /// <summary>
        /// 缺考区域定义列表
        /// </summary>
        public List<BlankSetting> BlankSettings { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public StoneRectangleSetting()
        {
            // Type is set to -2 before Args, so the Args assignment below matches no case and
            // changes nothing. The lists are then created explicitly, which keeps every list
            // non-null on a new instance.
            Type = -2;
            TH = string.Empty;
            X = 0;
            Y = 0;
            Width = 0;
            Height = 0;
            Args = string.Empty;
            ObjectiveItemSettings = new List<ObjectiveItemSetting>();
            ClassfyRegionSettings = new List<ClassfyRegionSetting>();
            ExtractScoreSettings = new List<ExtractScoreSetting>();
            BlankSettings = new List<BlankSetting>();
        }
    }

    /// <summary>
    /// 多分数区域设置
    /// </summary>
    public class StoneMultiScoreSetting
    {
        /// <summary>
        /// 所在图片上的坐标
        /// </summary>
        public RectangleF Global { get; set; } = RectangleF.Empty;

        /// <summary>
        /// 所在区域上的坐标
        /// </summary>
        public RectangleF Local { get; set; } = RectangleF.Empty;

        /// <summary>
        /// 分数提取设置
        /// </summary>
        public RectangleSetting Setting { get; set; } = new RectangleSetting();

        /// <summary>
        /// 分数区域的索引，从0开始
        /// </summary>
        public int Index { get; set; } = 0;
    }
}
