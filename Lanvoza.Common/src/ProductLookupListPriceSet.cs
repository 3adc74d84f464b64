/*
 * Holds a product price set as an in-memory DataSet with three tables, Products, LookupLists and
 * LookupListItems, created empty and using invariant culture. Callers load each table once from a
 * data reader through FillData, which builds the table's columns from the reader's schema. After
 * all three tables are filled, SetRelations links products to their lists by ProductId and lists
 * to their items by ProductId and CLListId. TotalRecords is a separate count that the caller sets.
 * The DataSet is released through Dispose or by the finalizer.
 */
using System;
using System.Data;

namespace Lanvoza.Common
{
    public class ProductLookupListPriceSet : IDisposable
    {
        public const string TABLE_PRODUCTS = "Products";
        public const string TABLE_LOOKUPLISTS = "LookupLists";
        public const string TABLE_LOOKUPLISTITEMS = "LookupListItems";

        private int totalRecords;

        /// <summary>
        /// Owned by this object and disposed with it; PriceDataSet hands out this same instance.
        /// </summary>
        private DataSet dataSet;

        #region 构造函数

        ~ProductLookupListPriceSet()
        {
            Dispose(false);
        }

        public ProductLookupListPriceSet()
        {
            dataSet = new DataSet();
            // Invariant culture keeps string comparisons, sorting and filter expressions on these
            // tables independent of the thread's culture.
            dataSet.Locale = System.Globalization.CultureInfo.InvariantCulture;

            dataSet.Tables.Add(new DataTable(TABLE_PRODUCTS));
            dataSet.Tables[TABLE_PRODUCTS].Locale = System.Globalization.CultureInfo.InvariantCulture;


            dataSet.Tables.Add(new DataTable(TABLE_LOOKUPLISTS));
            dataSet.Tables[TABLE_LOOKUPLISTS].Locale = System.Globalization.CultureInfo.InvariantCulture;

            dataSet.Tables.Add(new DataTable(TABLE_LOOKUPLISTITEMS));
            dataSet.Tables[TABLE_LOOKUPLISTITEMS].Locale = System.Globalization.CultureInfo.InvariantCulture;
        }

        #endregion

        public void FillData(IDataReader reader, string tableName)
        {
            DataTable fillToTable;

            try
            {
                // The string indexer returns null for an unknown name, which the check below
                // handles. Any exception during the lookup makes the call a no-op.
                fillToTable = dataSet.Tables[tableName];
            }
            catch
            {
                return;
            }

            if (reader == null || fillToTable == null) return;

            int fieldCount = reader.FieldCount;

            for (int i = 0; i < fieldCount; i++)
            {
                // Columns are added on every call, so each table must be filled only once. A
                // second fill with the same field names throws on the duplicate column names.
                fillToTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
            }

            // BeginLoadData suspends notifications, index maintenance and constraints until
            // EndLoadData, which speeds up the bulk load.
            fillToTable.BeginLoadData();

            object[] values = new object[fieldCount];
            while (reader.Read())
            {
                // One buffer is reused for every row; LoadDataRow copies the values into a new
                // row. With no primary key, each row is appended and accepted as Unchanged. The
                // reader is left open.
                reader.GetValues(values);
                fillToTable.LoadDataRow(values, true);
            }

            fillToTable.EndLoadData();
        }

        /// <summary>
        /// 获取或设置商品价格设置的总数
        /// </summary>
        public int TotalRecords
        {
            get { return totalRecords; }
            set { totalRecords = value; }
        }

        /// <summary>
        /// 获取商品价格设置的数据集
        /// </summary>
        public DataSet PriceDataSet
        {
            get { return dataSet; }
        }

        /// <summary>
        /// 将表关联
        /// </summary>
        public void SetRelations()
        {
            // The columns named here must already exist, so call this after FillData for all three
            // tables; a missing column yields null and Relations.Add throws. Passing false creates
            // no constraints, so child rows without a parent are allowed.
            dataSet.Relations.Add("ProductLookUpList", dataSet.Tables[TABLE_PRODUCTS].Columns["ProductId"], dataSet.Tables[TABLE_LOOKUPLISTS].Columns["ProductId"], false);
            dataSet.Relations.Add("ProductLookUpListItem", new DataColumn[] { dataSet.Tables[TABLE_LOOKUPLISTS].Columns["ProductId"], dataSet.Tables[TABLE_LOOKUPLISTS].Columns["CLListId"] }, new DataColumn[] { dataSet.Tables[TABLE_LOOKUPLISTITEMS].Columns["ProductId"], dataSet.Tables[TABLE_LOOKUPLISTITEMS].Columns["CLListId"] }, false);
        }

        #region IDisposable 成员

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls harmless.
            if (!disposed)
            {
                if (dataSet != null) dataSet.Dispose();
                disposed = true;
                // Only the explicit Dispose path suppresses finalization. The finalizer reaches
                // this method with disposing set to false.
                if (disposing) System.GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;

        #endregion
    }
}
