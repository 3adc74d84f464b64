namespace Lanvoza.SystemServices
{
    /// <summary>
    /// One page of a list query: PageIndex counts from 1; SortOrder is "Asc" or "Desc";
    /// IsCount asks the provider to also return the total number of rows.
    /// </summary>
    public class Pagination
    {
        private int pageIndex = 1;
        private int pageSize = 10;
        private string sortBy;
        private string sortOrder = "Desc";
        private bool isCount = true;

        public Pagination()
        {
        }

        public virtual int PageIndex
        {
            get { return this.pageIndex; }
            set { this.pageIndex = value; }
        }

        public virtual int PageSize
        {
            get { return this.pageSize; }
            set { this.pageSize = value; }
        }

        public virtual string SortBy
        {
            get { return this.sortBy; }
            set { this.sortBy = value; }
        }

        public virtual string SortOrder
        {
            get { return this.sortOrder; }
            set { this.sortOrder = value; }
        }

        public virtual bool IsCount
        {
            get { return this.isCount; }
            set { this.isCount = value; }
        }
    }
}
