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
    }
}
