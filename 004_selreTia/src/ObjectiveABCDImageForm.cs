using System.Collections.Generic;
using System.Drawing;

namespace selreTia
{
    /// <summary>
    /// 客观题手写ABCD识别参数：拖拽一个题组的书写区域，按题数和排列方向等分为各题的书写框（HWABCDBlocks）。
    /// 其余与涂点识别参数相同。
    /// </summary>
    public class ObjectiveABCDImageForm : ObjectiveImageForm
    {
        public ObjectiveABCDImageForm()
        {
            Text = "设置客观题手写ABCD识别参数";
            // 手写ABCD固定为4个选项，书写框不用涂点参数微调
            nudChoices.Value = 4;
            nudChoices.Enabled = false;
            menuAdjust.Visible = false;
            rbRow.Text = "各题从上到下";
            rbColumn.Text = "各题从左到右";
            labelTip.Text = "操作提示：设置新题组的题数和排列方向，拖拽鼠标左键选择题组全部书写框所在的区域，区域按题数等分为各题的书写框；在题组内点击鼠标右键可删除该题组。";
        }

        protected override ObjectiveItemSettingF CreateSetting(RectangleF rect)
        {
            int items = (int)nudItems.Value;
            int direction = rbRow.Checked ? 1 : 0;
            float width = direction == 1 ? rect.Width : rect.Width / items;
            float height = direction == 1 ? rect.Height / items : rect.Height;
            List<RectangleF> blocks = new List<RectangleF>();
            for (int i = 0; i < items; i++)
            {
                blocks.Add(direction == 1 ? new RectangleF(rect.X, rect.Y + i * height, width, height) : new RectangleF(rect.X + i * width, rect.Y, width, height));
            }
            return new ObjectiveItemSettingF
            {
                Type = 1,
                TH = Thstring,
                ItemCount = items,
                ChoiceCount = 4,
                RepeatDirection = direction,
                Left = rect.X,
                Top = rect.Y,
                CellWidth = width,
                CellHeight = height,
                HWABCDBlocks = blocks
            };
        }
    }
}
