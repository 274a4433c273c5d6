/*
 * Pairs a region Type with a TH label. For RegionType.主观评分 regions only, it also carries an
 * ExtractScoreSettingF, which Args converts to and from JSON.
 */
using MyOA.URIResource;

namespace selreTia
{
    public class RectangleSetting
    {
        public int Type { get; set; }
        public string TH { get; set; }
        /// <summary>
        /// The getter returns JSON only for that type, and only when the setting has rectangles or
        /// a non-empty Parent; otherwise it returns an empty string. The setter parses non-empty
        /// text for that type and otherwise resets to a new setting. When loading, Type must
        /// therefore be set before Args.
        /// </summary>
        public string Args
        {
            get
            {
                if (Type == (int)RegionType.主观评分)
                {
                    if (extractScoreSetting.Rects.Count > 0 || !extractScoreSetting.Parent.IsEmpty)
                    {
                        return JsonMapper.ConvertToJsonData<ExtractScoreSettingF>(extractScoreSetting).ToJson();
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            set
            {
                if (Type == (int)RegionType.主观评分)
                {
                    extractScoreSetting = value.Length > 0 ? JsonMapper.ParseFromJsonData<ExtractScoreSettingF>(value) : new ExtractScoreSettingF();
                }
                else
                {
                    extractScoreSetting = new ExtractScoreSettingF();
                }
            }
        }
        public ExtractScoreSettingF extractScoreSetting { get; set; }

        public RectangleSetting()
        {
            Type = -2;
            TH = string.Empty;
            extractScoreSetting = new ExtractScoreSettingF();
        }

        /// <summary>
        /// Copies Type and TH and scales only the score-extraction setting by ratio.
        /// </summary>
        public RectangleSetting Scaling(float ratio)
        {
            RectangleSetting setting = new RectangleSetting();
            setting.TH = TH;
            setting.Type = Type;
            setting.extractScoreSetting = extractScoreSetting.Scaling(ratio);
            return setting;
        }
    }
}
