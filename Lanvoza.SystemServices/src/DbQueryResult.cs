namespace Lanvoza.SystemServices
{
    /// <summary>
    /// One page of rows (a DataTable, a DataSet or a list) and, when counted, the total number of rows of the whole query.
    /// Data is dynamic: the pages bind it as a data source, cast it, or read a table's Rows straight from it.
    /// </summary>
    public class DbQueryResult
    {
        private dynamic data;
        private int totalRecords;

        public dynamic Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        public int TotalRecords
        {
            get { return this.totalRecords; }
            set { this.totalRecords = value; }
        }

        /// <summary>
        /// A page of the operation log (EventLogs.GetLogs) as the older back office reads it: the entries by LogId.
        /// </summary>
        public static implicit operator RecordSet<long, OperationLogEntry>(DbQueryResult result)
        {
            RecordSet<long, OperationLogEntry> logs = new RecordSet<long, OperationLogEntry>();
            logs.TotalRecords = result.TotalRecords;
            System.Data.DataTable table = result.Data as System.Data.DataTable;
            if (table != null)
            {
                using (System.Data.DataTableReader reader = table.CreateDataReader())
                {
                    while (reader.Read())
                    {
                        OperationLogEntry entry = CoreServiceDataProvider.PopulateOperationLogEntryFromIDataReader(reader);
                        logs.RecordDictionary[entry.LogId] = entry;
                    }
                }
            }
            return logs;
        }
    }
}
