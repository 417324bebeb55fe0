/*
 * Converts loosely typed values through their string form, returning the type's default instead of
 * throwing when parsing fails.
 */
namespace ZoomLa.Common
{
    using System;

    /// <summary>类型转换: 转不了时取默认值</summary>
    public class DataConverter
    {
        public static int CLng(object input)
        {
            int result;
            // null becomes an empty string, so it gives 0, and so do "abc" and "12.5".
            int.TryParse(Convert.ToString(input), out result);
            return result;
        }

        public static DateTime CDate(object input)
        {
            DateTime result;
            // Unparsable input yields DateTime.MinValue.
            DateTime.TryParse(Convert.ToString(input), out result);
            return result;
        }
    }
}
