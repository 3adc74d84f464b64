/*
 * Wraps an Enterprise Library Database and a ProviderHelper for SQL Server access. It adds two
 * helpers: copying a reader's current result set into a DataTable, and normalising search text.
 * Both wrapped objects can be replaced through the Refresh methods; the parameterless constructor
 * leaves them null until then.
 */
using System;
using System.Data;
using Lanvoza.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Lanvoza.SystemServices;
using System.Text.RegularExpressions;
using Lanvoza.CoreService.Data;
using System.Globalization;

namespace Lanvoza.SqlCommonDataProvider
{
    /// <summary>
    /// SQL Server数据访问助手类，封装了数据访问助手类的基本功能。
    /// </summary>
    public class SqlDataHelper : DataHelperProvider
    {
        private ProviderHelper sqlHelper = null;
        private Database database;

        public SqlDataHelper()
        {
        }

        public SqlDataHelper(string providerName)
        {
            // The database comes from the configuration entry named by providerName.
            this.sqlHelper = ProviderHelper.Instance();
            this.database = DatabaseFactory.CreateDatabase(providerName);

        }

        /// <summary>
        /// 获取数据库访问对象
        /// </summary>
        public override Database Database
        {
            get { return this.database; }

        }
        /// <summary>
        /// 获取提供者助手
        /// </summary>
        public override ProviderHelper ProviderHelper
        {
            get { return this.sqlHelper; }

        }

        /// <summary>
        /// 刷新数据库访问对象
        /// </summary>
        public override void RefreshDatabase(Database database)
        {
            this.database = database;
        }

        /// <summary>
        /// 刷新数据访问助手对象
        /// </summary>
        public override void RefreshProviderHelper(ProviderHelper providerHelper)
        {
            this.sqlHelper = providerHelper;
        }
        /// <summary>
        /// 将IDataReader对象中的数据读取到DataTable对象中
        /// </summary>
        public override DataTable ConverDataReaderToDataTable(IDataReader reader)
        {
            // A null reader gives null, not an empty table.
            if (reader == null)
            {
                return null;
            }

            DataTable table = new DataTable();
            table.Locale = CultureInfo.InvariantCulture;
            int fieldCount = reader.FieldCount;

            // Columns copy each field's name and type from the reader.
            for (int i = 0; i < fieldCount; i++)
            {
                table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
            }

            // BeginLoadData suspends notifications and constraints until EndLoadData. Reading
            // stops at the end of the current result set, so callers can use NextResult
            // afterwards.
            table.BeginLoadData();
            object[] values = new object[fieldCount];
            while (reader.Read())
            {
                reader.GetValues(values);
                // Passing true accepts each row, so loaded rows are Unchanged.
                table.LoadDataRow(values, true);
            }
            table.EndLoadData();
            return table;
        }

        /// <summary>
        /// 清除搜索字符串中多余的空白符，用于Query查询操作
        /// </summary>
        public override string CleanSearchString(string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                // Null or empty input returns null.
                return null;
            }

            // Asterisks become SQL LIKE wildcards; then double dashes, semicolons and quote
            // characters become spaces and runs of spaces collapse to one, e.g. "a*b;  c" becomes
            // "a%b c".
            searchString = searchString.Replace("*", "%");
            searchString = Globals.StripHtmlXmlTags(searchString);
            searchString = Regex.Replace(searchString, "--|;|'|\"", " ", RegexOptions.Multiline | RegexOptions.Compiled);
            searchString = Regex.Replace(searchString, " {1,}", " ", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
            return searchString;

        }

    }

}
