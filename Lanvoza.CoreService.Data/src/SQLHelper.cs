/*
 * Static helpers that clamp .NET dates and integers into the ranges SQL Server types accept,
 * format dates as culture-independent text for SQL literals, and turn empty strings into database
 * nulls.
 */
namespace Lanvoza.CoreService.Data
{
    using System;
    using System.Data.SqlTypes;
    using System.Globalization;

    using Lanvoza.SystemServices;

    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

    /// <summary>
    /// SQL 服务器的帮助类型
    /// </summary>
    public sealed class SQLHelper
    {
        private SQLHelper()
        {
        }

        /// <summary>
        /// 将指定时间转换为可排序的时间格式字符串
        /// </summary>
        /// <param name="date">要转换的时间</param>
        /// <returns>可排序格式的时间字符串</returns>
        public static string GetSafeSqlDateTimeFormat(DateTime date)
        {
            return date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.SortableDateTimePattern, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// SqlDateTime starts far later than DateTime, so a value such as DateTime.MinValue comes
        /// back as SqlDateTime.MinValue instead of overflowing a datetime column or literal.
        /// </summary>
        public static DateTime GetSafeSqlDateTime(DateTime date)
        {
            if (date < (DateTime)SqlDateTime.MinValue)
            {
                return (DateTime)SqlDateTime.MinValue;
            }
            else if (date > (DateTime)SqlDateTime.MaxValue)
            {
                return (DateTime)SqlDateTime.MaxValue;
            }

            return date;
        }

        public static int GetSafeSqlInt(int i)
        {
            // Clamps to one inside the Int32 limits rather than onto them: int.MaxValue returns
            // 2147483646 and int.MinValue returns -2147483647.
            if (i <= (int)SqlInt32.MinValue)
            {
                return (int)SqlInt32.MinValue + 1;
            }
            else if (i >= (int)SqlInt32.MaxValue)
            {
                return (int)SqlInt32.MaxValue - 1;
            }
            return i;
        }

        public static object StringOrNull(string text)
        {
            // Both null and "" give DBNull.Value, so a parameter set from this writes SQL NULL
            // rather than an empty string.
            if (string.IsNullOrEmpty(text))
            {
                return DBNull.Value;
            }

            return text;
        }
    }
}
