namespace Lanvoza.SystemServices
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Helpers the SQL providers share when reading rows and building query text.
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// Reads the current result set into a DataTable; the reader is left after its last row, so
        /// NextResult can still be called. Null gives null.
        /// </summary>
        public static DataTable ConverDataReaderToDataTable(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }
            DataTable table = new DataTable();
            table.Locale = CultureInfo.InvariantCulture;
            int fieldCount = reader.FieldCount;
            for (int i = 0; i < fieldCount; i++)
            {
                table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
            }
            table.BeginLoadData();
            object[] values = new object[fieldCount];
            while (reader.Read())
            {
                reader.GetValues(values);
                table.LoadDataRow(values, true);
            }
            table.EndLoadData();
            return table;
        }

        /// <summary>
        /// Makes user text safe to put inside a quoted LIKE pattern: * becomes %, tags are stripped,
        /// --, ;, ' and " become spaces and runs of spaces collapse. Null or empty gives null.
        /// </summary>
        public static string CleanSearchString(string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                return null;
            }
            searchString = searchString.Replace("*", "%");
            searchString = Globals.StripHtmlXmlTags(searchString);
            searchString = Regex.Replace(searchString, "--|;|'|\"", " ", RegexOptions.Multiline);
            searchString = Regex.Replace(searchString, " {1,}", " ", RegexOptions.Multiline);
            return searchString;
        }

        /// <summary>
        /// The date as sortable text (yyyy-MM-ddTHH:mm:ss), which SQL Server reads in any language.
        /// </summary>
        public static string GetSafeDateTimeFormat(DateTime date)
        {
            return date.ToString(CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern, CultureInfo.InvariantCulture);
        }

        public static string GetSafeDateTimeFormat(DateTime? date)
        {
            return GetSafeDateTimeFormat(date.HasValue ? date.Value : DateTime.Now);
        }

        /// <summary>
        /// The SQL comparison for a date filter: -1 before (&lt;), 1 after (&gt;), anything else on (=).
        /// </summary>
        public static string DateComparerString(int dateComparer)
        {
            switch (dateComparer)
            {
                case -1:
                    return "<";
                case 1:
                    return ">";
                default:
                    return "=";
            }
        }
    }
}
