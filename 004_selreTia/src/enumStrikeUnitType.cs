/*
 * Defines the tick-mark unit kinds; each label is paired with a comma-separated symbol and colour
 * name.
 */
using System.Web;

namespace selreTia
{
    /// <summary>
    /// 打勾单位类型
    /// </summary>
    public enum enumStrikeUnitType
    {
        [EnumDescription("空白","空,Cyan")]
        Space=0,
        [EnumDescription("整数","数,Blue")]
        Number=1,
        [EnumDescription("0.5","0.5,Magenta")]
        HalfOne=2,
        [EnumDescription("对勾","√,Red")]
        Correct=3
    }
}
