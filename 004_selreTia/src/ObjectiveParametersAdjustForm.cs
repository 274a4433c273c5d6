/*
 * Lets the user nudge the layout of a list of objective item settings by holding plus or minus
 * buttons. Pressing a button stores its control name in the timer's Tag and starts the timer. Each
 * 70 ms tick parses that name into one parameter and a direction, applies a step of currentScalar
 * to every setting, clamps the results and raises ParameterChangedHandle. Releasing the button
 * clears the Tag and stops the timer. Settings are edited in place, so holders of the list see the
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace selreTia
{
    public partial class ObjectiveParametersAdjustForm : Form
    {
        public List<ObjectiveItemSettingF> ObjectiveItemSettings { get { return objectiveItemSettings; } set { objectiveItemSettings = value; } }
        public float CurrentScalar { set { currentScalar = value; } }

        /// <summary>
        /// Step size per tick, and also the smallest allowed cell width and height.
        /// </summary>
        private float currentScalar = 1;
        private List<ObjectiveItemSettingF> objectiveItemSettings = new List<ObjectiveItemSettingF>();
        /// <summary>
        /// Raised once per tick, after all settings have been updated.
        /// </summary>
        public event Action ParameterChangedHandle;

        public ObjectiveParametersAdjustForm()
        {
            InitializeComponent();
        }

        // 长按按钮时连续调整参数，增加按钮的重复动作支持。
        // 定时器动作间隔70毫秒

        /// <summary>
        /// 长按按钮动作响应
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Tag holds the pressed button's Name, for example "btm_HS_Dec", which splits into
            // "HS" and "Dec".
            object objTag = (sender as Timer).Tag;
            if (objTag == null)
                return;

            // 七个参数项标识符
            string[] mList = new string[] { "X", "Y", "W", "H", "HS", "VS", "CC" };
            // 对应动作的增减系数
            float[] step = new float[7];
            // 长按按钮的Tag文本
            string[] parts = objTag.ToString().Split(new char[] { '_' });
            // 动作为增加还是减少
            string action = parts[2];
            // 调整哪个参数项
            int ptIndex = Array.IndexOf(mList, parts[1]);
            if (ptIndex < 0)
                return;

            // 应用调整
            step[ptIndex] = action.Equals("Inc") ? currentScalar : -currentScalar;
            // Only the chosen entry of step is nonzero, and every setting gets the same step.
            foreach (ObjectiveItemSettingF setting in objectiveItemSettings)
            {
                float x = setting.Left;
                float y = setting.Top;
                int cc = setting.ChoiceCount;
                float w = setting.CellWidth;
                float h = setting.CellHeight;
                float hs = setting.CellHSpace;
                float vs = setting.CellVSpace;

                // Width changes move horizontal spacing the opposite way. For example, with a
                // scalar of 1, w=10 and W_Inc, w becomes 11 and hs drops by 1. At w≤scalar, hs
                // stays put. Height and vertical spacing work the same way.
                if (step[2] != 0)
                    step[4] = w > currentScalar ? -step[2] : 0;
                if (step[3] != 0)
                    step[5] = h > currentScalar ? -step[3] : 0;

                // 原始数据增减调整
                x += step[0];
                y += step[1];
                // Math.Sign makes the choice count move by exactly one per tick, whatever the
                // scalar.
                cc += Math.Sign(step[6]);
                w += step[2];
                h += step[3];
                hs += step[4];
                vs += step[5];

                // 取值范围限定
                x = x < 0 ? 0 : x;
                y = y < 0 ? 0 : y;
                cc = cc < 1 ? 1 : cc;
                cc = cc > 26 ? 26 : cc;
                w = w < currentScalar ? currentScalar : w;
                h = h < currentScalar ? currentScalar : h;
                hs = hs < 0 ? 0 : hs;
                vs = vs < 0 ? 0 : vs;

                setting.Left = x;
                setting.Top = y;
                setting.ChoiceCount = cc;
                setting.CellWidth = w;
                setting.CellHeight = h;
                setting.CellHSpace = hs;
                setting.CellVSpace = vs;
                // Cells built from the old parameters are dropped.
                setting.ItemCellMatrix = new List<ObjectiveItemCellsF>();
            }

            // 通知主窗口参数更新了
            if (ParameterChangedHandle != null)
            {
                ParameterChangedHandle();
            }
        }

        /// <summary>
        /// 长按按钮时按下
        /// </summary>
        private void btn_MouseDown(object sender, MouseEventArgs e)
        {
            Control ctr = sender as Control;
            // Tag is set before enabling, so the first tick, one interval after the press, knows
            // the button.
            timer.Tag = ctr.Name;
            timer.Enabled = true;
        }

        /// <summary>
        /// 长按按钮时释放
        /// </summary>
        private void btn_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing Tag makes any tick still queued return early.
            timer.Tag = null;
            timer.Enabled = false;
        }
    }
}
