using System;
using System.Text;

namespace JALRITIA.Utils
{
    public static class ToolUtils
    {
        private static readonly string[] ByteUnits = { "B", "KB", "MB", "GB", "TB" };

        // Largest first: day, hour, minute, second, millisecond.
        private static readonly long[] TimeUnitTicks = { TimeSpan.TicksPerDay, TimeSpan.TicksPerHour, TimeSpan.TicksPerMinute, TimeSpan.TicksPerSecond, TimeSpan.TicksPerMillisecond };
        private static readonly string[] TimeUnitNames = { "天", "小时", "分", "秒", "毫秒" };

        /// <summary>
        /// A size in 1024 steps, e.g. 1536 gives "1.50KB" with decimals and "2KB" without.
        /// </summary>
        public static string FormatByteSize(long bytes, bool decimals)
        {
            double size = bytes;
            int unit = 0;
            while (Math.Abs(size) >= 1024 && unit < ByteUnits.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return size.ToString(decimals && unit > 0 ? "0.00" : "0") + ByteUnits[unit];
        }

        /// <summary>
        /// A duration in ticks as at most <paramref name="parts"/> units, beginning with the
        /// largest non-zero unit not above <paramref name="maxUnit"/> (0 millisecond, 1 second,
        /// 2 minute, 3 hour, 4 day). E.g. 90 s with (4, 2) gives "1分30秒", 23 ms with (1, 1) "23毫秒".
        /// </summary>
        public static string FormatTime(long ticks, int maxUnit, int parts)
        {
            StringBuilder sb = new StringBuilder();
            if (ticks < 0)
            {
                sb.Append('-');
                ticks = -ticks;
            }
            int first = TimeUnitTicks.Length - 1 - Math.Max(0, Math.Min(maxUnit, TimeUnitTicks.Length - 1));
            int shown = 0;
            for (int i = first; i < TimeUnitTicks.Length && shown < parts; i++)
            {
                long value = ticks / TimeUnitTicks[i];
                ticks %= TimeUnitTicks[i];
                if (value == 0 && (shown == 0 || i == TimeUnitTicks.Length - 1))
                    continue;
                sb.Append(value).Append(TimeUnitNames[i]);
                shown++;
            }
            return shown == 0 ? sb.Append(0).Append(TimeUnitNames[TimeUnitNames.Length - 1]).ToString() : sb.ToString();
        }

        /// <summary>
        /// Java milliseconds since 1970-01-01 UTC as local DateTime ticks (comparable with
        /// DateTime.Now.Ticks).
        /// </summary>
        public static long JavaMillisecondToCShapTicks(long javaMillis)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(javaMillis).ToLocalTime().Ticks;
        }
    }
}
