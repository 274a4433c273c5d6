using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    /// <summary>
    /// 划线分数识别参数：满分分值，划线方框的数量（整数分数的方框、0.5分方框、满分√方框）
    /// </summary>
    public partial class StrikeScoreSettingForm : Form
    {
        /// <summary>
        /// 满分分值
        /// </summary>
        public float Score { get { return score; } set { score = value; } }

        /// <summary>
        /// ExtractScoreSettingF 的 JSON，保存时写入新的方框单元
        /// </summary>
        public string ExtractScoreSettingString { get { return extractScoreSettingString; } set { extractScoreSettingString = value; } }

        private float score = 1.0f;
        private string extractScoreSettingString = string.Empty;

        public StrikeScoreSettingForm()
        {
            InitializeComponent();
        }

        private void StrikeScoreSettingForm_Load(object sender, EventArgs e)
        {
            ExtractScoreSettingF setting = JsonMapper.ParseFromJsonData<ExtractScoreSettingF>(extractScoreSettingString);
            tbScore.Text = score.ToString();
            // 已有方框单元时按其内容显示，否则按满分分值给出 0 至满分的整数方框
            List<StrikeScoreUnit> numbers = setting.StrikeScoreUnits.FindAll(u => u.Type == (int)enumStrikeUnitType.Number);
            // Existing units take precedence; the default applies only when there are none.
            if (setting.StrikeScoreUnits.Count > 0)
            {
                nudCount.Value = numbers.Count;
                // Number units are consecutive, so the first one's score is the start value.
                nudStart.Value = numbers.Count > 0 ? (decimal)numbers[0].Score : 0;
                cbHalf.Checked = setting.StrikeScoreUnits.Exists(u => u.Type == (int)enumStrikeUnitType.HalfOne);
                cbCorrect.Checked = setting.StrikeScoreUnits.Exists(u => u.Type == (int)enumStrikeUnitType.Correct);
            }
            else
            {
                // This gives one box per whole score from 0, capped at the control maximum of 100.
                // A full score of 5.5 gives 6 boxes, 0 to 5, with the start left at its default.
                nudCount.Value = Math.Min(nudCount.Maximum, (decimal)Math.Floor(score) + 1);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            float value;
            // Text that is not a number, and any score of zero or below, is refused.
            if (!float.TryParse(tbScore.Text.Trim(), out value) || value <= 0)
            {
                Utils.ShowMessage("满分分值输入错误，请重新输入！");
                return;
            }
            // The half and tick boxes count too, so only a total of zero is refused.
            int count = (int)nudCount.Value + (cbHalf.Checked ? 1 : 0) + (cbCorrect.Checked ? 1 : 0);
            if (count == 0)
            {
                Utils.ShowMessage("划线方框的数量不能为0！");
                return;
            }
            // 方框从左到右（或从上到下）依次为整数分数、0.5分、满分√
            ExtractScoreSettingF setting = JsonMapper.ParseFromJsonData<ExtractScoreSettingF>(extractScoreSettingString);
            // The JSON is parsed afresh and only the units are replaced, so the other fields keep
            // their stored values.
            setting.StrikeScoreUnits.Clear();
            for (int i = 0; i < nudCount.Value; i++)
            {
                // Scores rise by one from the start: start 0 with 4 boxes gives 0, 1, 2, 3.
                setting.StrikeScoreUnits.Add(new StrikeScoreUnit { Type = (int)enumStrikeUnitType.Number, Score = (float)nudStart.Value + i });
            }
            if (cbHalf.Checked)
                setting.StrikeScoreUnits.Add(new StrikeScoreUnit { Type = (int)enumStrikeUnitType.HalfOne, Score = 0.5f });
            if (cbCorrect.Checked)
                setting.StrikeScoreUnits.Add(new StrikeScoreUnit { Type = (int)enumStrikeUnitType.Correct, Score = value });
            // Score changes only after every check has passed.
            score = value;
            extractScoreSettingString = JsonMapper.ConvertToJsonData<ExtractScoreSettingF>(setting).ToJson();
            DialogResult = DialogResult.OK;
        }
    }
}
