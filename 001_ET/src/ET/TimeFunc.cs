/*
 * Converts between DateTime and millisecond Unix timestamps, compares a timestamp's day, week or
 * month with the current time, and formats second counts as text. Timestamps turn into local
 * DateTime values through ConvertStringToDateTime, and each comparison and GetOutCountMiao builds
 * on that conversion. GetTimeStamp, ExecDateDiff and ExecDateDiff2 share ConvertDateTimeToInt, so
 * each of them uses the same millisecond scale.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// 时间处理类
    /// </summary>
    public static class TimeFunc
    {
        /// <summary>
        /// 获取当前毫秒时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStamp()
        {
            // Returns milliseconds since the Unix epoch as measured by ConvertDateTimeToInt.
            return ConvertDateTimeToInt(System.DateTime.UtcNow);
        }

        /// <summary>
        /// 将DateTime转换成时间戳
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static long ConvertDateTimeToInt(System.DateTime time)
        {
            // The epoch and the given time are both taken in UTC, so no local offset enters the result.
            System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);// UTC
            // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds. Example: 2 s
            // after the epoch is 20,000,000 ticks, which becomes 2000. A time of Unspecified kind
            // is treated as local by ToUniversalTime.
            long t = (time.ToUniversalTime().Ticks - startTime.Ticks) / 10000;   //除10000调整为13位      
            return t;
        }

        /// <summary>
        /// 转换时间戳
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static System.DateTime ConvertStringToDateTime(string timeStamp)
        {
            // The epoch is shifted into the local time zone, so the returned DateTime is local
            // time.
            System.DateTime dtStart = TimeZoneInfo.ConvertTime(new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
            // Appending four zeros multiplies the milliseconds by 10000 to get ticks. Example:
            // "1500" becomes 15000000 ticks, which is 1.5 s. A non-numeric string makes long.Parse
            // throw a FormatException, and a value too large for long makes it throw an
            // OverflowException.
            long lTime = long.Parse(timeStamp + "0000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }
        /// <summary>
        /// 转换时间戳
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static System.DateTime ConvertStringToDateTime(long timeStamp)
        {
            return ConvertStringToDateTime(timeStamp.ToString());
        }
        /// <summary>
        /// 检查玩家跨天 1天结束
        /// </summary>
        /// <param name="oldTime"></param>
        /// <returns>true 同一天</returns>
        public static bool CheckTimeDay(long oldTime)
        {
            var oldDate = ConvertStringToDateTime(oldTime);
            var nowDate = System.DateTime.UtcNow;
            // oldDate is local time from ConvertStringToDateTime while nowDate is UtcNow; their
            // year, month and day fields are compared as they stand.
            if (oldDate.Year == nowDate.Year && oldDate.Month == nowDate.Month && oldDate.Day == nowDate.Day)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 检查玩家跨周
        /// </summary>
        /// <param name="oldTime"></param>
        /// <returns>true 同一周</returns>
        public static bool CheckTimeWeek(long oldTime)
        {
            var oldDate = ConvertStringToDateTime(oldTime);
            int weekIndex = GetWeekOfYear(oldDate);
            int curWeekIndex = GetWeekOfYear(System.DateTime.UtcNow);
            // Only the two week numbers are compared.
            return weekIndex == curWeekIndex;
        }

        /// <summary>
        /// 检查玩家跨月
        /// </summary>
        /// <param name="oldTime"></param>
        /// <returns>true 同一月</returns>
        public static bool CheckTimeMonth(long oldTime)
        {
            var oldDate = ConvertStringToDateTime(oldTime);
            var nowDate = System.DateTime.UtcNow;
            if (oldDate.Year == nowDate.Year && oldDate.Month == nowDate.Month)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 检查玩家跨天 当月的某一天
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <param name="day"> 当月的某一天 </param>
        /// <returns>true 当月且为该天</returns>
        public static bool CheckTimeDay(long timeStamp,int day)
        {
            var oldDate = ConvertStringToDateTime(timeStamp);
            var nowDate = System.DateTime.UtcNow;
            // Today's day is not checked: the method is true for any timestamp in the current year
            // and month whose day of the month equals day.
            if (oldDate.Year == nowDate.Year && oldDate.Month == nowDate.Month && oldDate.Day == day)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 检测 离线时间差多少 毫秒
        /// </summary>
        /// <param name="oldTimeStamp"></param>
        /// <returns></returns>
        public static long ExecDateDiff(long oldTimeStamp)
        {
            // Positive when oldTimeStamp lies in the past. Example: a stamp 5000 ms old returns
            // 5000.
            return ConvertDateTimeToInt(System.DateTime.UtcNow) - oldTimeStamp;
        }

        /// <summary>
        /// Milliseconds left until the timestamp; negative once it has passed.
        /// </summary>
        public static long ExecDateDiff2(long timeStamp)
        {
            return timeStamp - GetTimeStamp();
        }

        /// <summary>
        /// 秒数转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string MiaoToValue(long value)
        {
            long srcTime = value;
            int days = 0;
            int hours = 0;
            int minutes = 0;

            // Whole days come off first, then hours and minutes, leaving seconds in srcTime.
            // Example: 90061 gives 1 day, then 3661 gives 1 hour, then 61 gives 1 minute, with 1
            // second left.
            if (srcTime >= 24 * 3600)
            {
                days = (int)(srcTime / (24 * 3600));
                srcTime = srcTime - (days * (24 * 3600));
            }

            if (srcTime >= 3600)
            {
                hours = (int)(srcTime / 3600);
                srcTime = srcTime - (hours * 3600);
            }

            if (srcTime >= 60)
            {
                minutes = (int)(srcTime / 60);
                srcTime = srcTime - (minutes * 60);
            }

            string dstTime = string.Empty;
            if (days > 0)
            {
                dstTime = string.Format("{0}天", days);
            }

            if (dstTime != string.Empty)
            {
                if (hours > 0)
                {
                    // Parts after the leading one are padded to two digits and zero parts are
                    // skipped. For 90061 the result is 1天01小时01分钟01秒, and 3600 gives 1小时.
                    dstTime = string.Format("{0}{1:d2}小时", dstTime, hours);
                }
            }
            else
            {
                if (hours > 0)
                {
                    dstTime = string.Format("{0}小时", hours);
                }
            }

            if (dstTime != string.Empty)
            {
                if (minutes > 0)
                {
                    dstTime = string.Format("{0}{1:d2}分钟", dstTime, minutes);
                }
            }
            else
            {
                if (minutes > 0)
                {
                    dstTime = string.Format("{0}分钟", minutes);
                }
            }
            if (dstTime != string.Empty)
            {
                if (srcTime > 0)
                {
                    dstTime = string.Format("{0}{1:d2}秒", dstTime, srcTime);
                }
            }
            else
            {
                // Reached when every larger part is zero, so 0 gives 0秒. A negative value passes
                // no threshold and keeps its sign, so -5 gives -5秒.
                dstTime = string.Format("{0}秒", srcTime);
            }

            return dstTime;

        }
        /// <summary>
        /// 秒数转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string MiaoToSFM(long value)
        {
            long srcTime = value;
            int h = 0;
            int m = 0;

            // Hours are not folded into days. Example: 90000 gives h = 25, and the result is
            // 25:00:00.
            if (srcTime >= 3600)
            {
                h = (int)(srcTime / 3600);
                srcTime = srcTime - (h * 3600);
            }

            if (srcTime >= 60)
            {
                m = (int)(srcTime / 60);
                srcTime = srcTime - (m * 60);
            }

            string dstTime = string.Empty;
            if (h > 0)
            {
                dstTime = string.Format("{0}", h);
            }

            if (dstTime != string.Empty)
            {
                dstTime = string.Format("{0}:{1:d2}", dstTime, m);
            }
            else
            {
                // The minute is written even when it is 0, so at this point dstTime is never empty
                // and the seconds are always appended as two digits. Example: 125 gives 2:05, and
                // 0 gives 0:00.
                dstTime = string.Format("{0}", m);
            }

            if (dstTime != string.Empty)
            {
                dstTime = string.Format("{0}:{1:d2}", dstTime, srcTime);
            }
            else
            {
                dstTime = string.Format("{0}", srcTime);
            }
            return dstTime;

        }
        /// <summary>
        /// 获取当前第几周
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int GetWeekOfYear(System.DateTime dt)
        {
            GregorianCalendar gc = new GregorianCalendar();
            // With FirstDay and Monday, week 1 starts on 1 January and each later week starts on a
            // Monday. If 1 January is a Sunday, the Monday after it already begins week 2.
            return gc.GetWeekOfYear(dt, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
        }

        /// <summary>
        /// 获取秒计时 刷新时间
        /// </summary>
        /// <param name="oldTimeStamp"></param>
        /// <returns></returns>
        public static int GetOutCountMiao(long oldTimeStamp)
        {
            System.DateTime endTime = ConvertStringToDateTime(oldTimeStamp);
            // Seconds since local midnight on the stamp's day. Example: 01:02:03 gives 3600 + 120
            // + 3 = 3723.
            var t = endTime.Hour * 60 * 60 + endTime.Minute * 60 + endTime.Second;
            return t;
        }
    }
}
