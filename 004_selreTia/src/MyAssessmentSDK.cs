/*
 * Holds two region classifications; both give every member an explicit value, so the numbers stay
 * fixed if members are reordered.
 */
namespace selreTia
{
    public enum enumASIRegionType
    {
        /// <summary>
        /// The negative values are for the unset and query states, kept below the 0-based regular
        /// types.
        /// </summary>
        notset = -2,
        studentcode_query = -1,
        studentcode = 0,
        machinerecognize = 1,
        manualscore = 2,
        manualrecognize = 3,
        discarded = 4,
        commonregion = 5,
        autoextractscore = 6,
        blankmachinerecognize=7,
        absentcheatrecognize=8,
        classfyregion=9

    }

    public enum enumAssessmentRegionType
    {
        None=0,
        Text=1,//这个是文字区域
        Formula=2, //这个是数学公式
        Graphic=3, //这个是图片
        Table=4,  //这个是表格
    }
}
