/*
 * Holds products, their lookup lists and the items of those lists in three tables of one DataSet,
 * each set to the invariant culture. Callers fill each table from a data reader with FillData and
 * then call SetRelations. SetRelations needs the ProductId and CLListId columns, which only
 * FillData creates, so it must come after the fills. The DataSet is exposed through PriceDataSet
 * and released by Dispose or, failing that, by the finalizer.
 */
namespace Lanvoza.SalesManagement.Components
{
    using System;
    using System.Data;
    using System.Globalization;

    public class ProductLookupListPriceSet : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose so that later calls, including the finalizer's, do nothing.
        /// </summary>
        private bool disposed;

        ~ProductLookupListPriceSet()
        {
            this.Dispose(false);
        }

        public ProductLookupListPriceSet()
        {
            this.dataSet = new DataSet();
            this.dataSet.Locale = CultureInfo.InvariantCulture;
            this.dataSet.Tables.Add(new DataTable("Products"));
            this.dataSet.Tables["Products"].Locale = CultureInfo.InvariantCulture;
            this.dataSet.Tables.Add(new DataTable("LookupLists"));
            this.dataSet.Tables["LookupLists"].Locale = CultureInfo.InvariantCulture;
            this.dataSet.Tables.Add(new DataTable("LookupListItems"));
            this.dataSet.Tables["LookupListItems"].Locale = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// If looking up the table throws or finds nothing, or the reader is null, the call returns
        /// and changes nothing. Columns are added from the reader's schema on every call, so each
        /// table can be filled only once: a second fill repeats column names, which DataTable
        /// rejects.
        /// </summary>
        public void FillData(IDataReader reader, string tableName)
        {
            DataTable table;
            try
            {
                table = this.dataSet.Tables[tableName];
            }
            catch
            {
                return;
            }
            if ((reader == null) || (table == null))
            {
                return;
            }
            int fieldCount = reader.FieldCount;
            for (int i = 0; i < fieldCount; i++)
            {
                table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
            }
            // BeginLoadData suspends notifications, index upkeep and constraints while rows load,
            // and EndLoadData restores them.
            table.BeginLoadData();
            // One buffer is reused for every row because LoadDataRow copies the values. With
            // acceptChanges true and no primary key, each reader row is appended as a new row in
            // the Unchanged state.
            object[] values = new object[fieldCount];
            while (reader.Read())
            {
                reader.GetValues(values);
                table.LoadDataRow(values, true);
            }
            table.EndLoadData();
        }

        public int TotalRecords { get; set; }

        public DataSet PriceDataSet
        {
            get
            {
                return this.dataSet;
            }
        }

        public void SetRelations()
        {
            // The false argument creates no unique or foreign-key constraints, so lookup-list rows
            // whose ProductId has no product row still load. The second relation matches on
            // ProductId and CLListId together.
            this.dataSet.Relations.Add("ProductLookUpList", this.dataSet.Tables["Products"].Columns["ProductId"], this.dataSet.Tables["LookupLists"].Columns["ProductId"], false);
            this.dataSet.Relations.Add("ProductLookUpListItem", new DataColumn[] { this.dataSet.Tables["LookupLists"].Columns["ProductId"], this.dataSet.Tables["LookupLists"].Columns["CLListId"] }, new DataColumn[] { this.dataSet.Tables["LookupListItems"].Columns["ProductId"], this.dataSet.Tables["LookupListItems"].Columns["CLListId"] }, false);
        }

        /// <summary>
        /// The DataSet is disposed on both paths, from Dispose and from the finalizer. Finalization
        /// is suppressed only after an explicit Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (this.dataSet != null)
                {
                    this.dataSet.Dispose();
                }
                this.disposed = true;
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// These match the table names created in the constructor and can be passed to FillData.
        /// </summary>
        public const string TABLE_PRODUCTS = "Products";
        public const string TABLE_LOOKUPLISTS = "LookupLists";
        public const string TABLE_LOOKUPLISTITEMS = "LookupListItems";

        private DataSet dataSet;
    }
}
