namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// One page of rows as a table and the number of rows of the whole query.
    /// </summary>
    [Serializable]
    public class RecordTable
    {
        private System.Data.DataTable items;
        private int totalRecords;

        public System.Data.DataTable Items
        {
            get { return this.items; }
            set { this.items = value; }
        }

        public int TotalRecords
        {
            get { return this.totalRecords; }
            set { this.totalRecords = value; }
        }
    }
}
