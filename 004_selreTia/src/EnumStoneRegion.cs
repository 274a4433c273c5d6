/*
 * Lists the kinds of rectangle that can be marked on an answer-sheet image, each tagged with a
 * Chinese name and a rule about when it must be set.
 */
namespace selreTia
{
    /// <summary>
    /// Members have implicit values from 0 in declaration order, so inserting or reordering members
    /// changes the numbers of all later ones.
    /// </summary>
    public enum enumStoneRegion
    {
        [EnumDescription("考号识别区域","对单张或多张答题卡，每张图像都要设置")]
        StudentCodeRegion,

        [EnumDescription("正面特征区域","对单张或多张答题卡，每张图像都必须设置")]
        FronCharacterRegion,

        [EnumDescription("正面页码识别区(印刷数字)", "每张图像都必须设置")]
        FronPageRegion,

        [EnumDescription("正面页码识别区(条码)", "每张图像都必须设置")]
        FronBarcodeRegion,

        /// <summary>
        /// Each side has three corner locators (left-top, right-top, left-bottom) and no
        /// bottom-right one.
        /// </summary>
        [EnumDescription("正面左上角定位区域", "为答题卡正面最左上角的黑色小方块，每张图像都必须设置")]
        FronLTLocator,
        [EnumDescription("正面右上角定位区域", "为答题卡正面最右上角的黑色小方块，每张图像都必须设置")]
        FronRTLocator,
        [EnumDescription("正面左下角定位区域", "为答题卡正面最左下角的黑色小方块，每张图像都必须设置")]
        FronLBLocator,

        [EnumDescription("背面特征区域", "答题卡背面如果是空白的话，不设置")]
        BackCharacterRegion,

        [EnumDescription("背面页码识别区(印刷数字)", "答题卡背面如果是空白的话，不设置")]
        BackPageRegion,

        [EnumDescription("背面页码识别区(条码)", "答题卡背面如果是空白的话，不设置")]
        BackBarcodeRegion,

        [EnumDescription("背面左上角定位区域", "为答题卡背面最左上角的黑色小方块，答题卡背面如果是空白的话，不设置")]
        BackLTLocator,
        [EnumDescription("背面右上角定位区域", "为答题卡背面最右上角的黑色小方块，答题卡背面如果是空白的话，不设置")]
        BackRTLocator,
        [EnumDescription("背面左下角定位区域", "为答题卡背面最左下角的黑色小方块，答题卡背面如果是空白的话，不设置")]
        BackLBLocator,

        [EnumDescription("缺考标记识别区域", "对单张或多张答题卡，只要在第一张图像设置一次就可以了；也可以不设置")]
        AbsentRegion




    }
}
