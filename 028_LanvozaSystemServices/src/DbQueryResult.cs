namespace Lanvoza.SystemServices
{
    /// <summary>
    /// One page of rows (a DataTable, a DataSet or a list) and, when counted, the total number of rows of the whole query.
    /// </summary>
    public class DbQueryResult
    {
        private object data;
        private int totalRecords;

        public object Data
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
