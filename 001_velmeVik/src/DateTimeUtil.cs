using System;

namespace velmeVik
{
    public static class DateTimeUtil
    {
        /// <summary>
        /// 时间戳：自 1970-01-01 UTC 起的秒数
        /// </summary>
        public static long DateTimeToTimeStamp(DateTime time)
        {
            return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }
    }
}
