namespace ASPNET.WebControls {
    /// <summary>
    /// A control whose records can be split into pages
    /// </summary>
    public interface IPageableControl {
        int TotalRecords { get; set; }

        int PageSize { get; set; }

        int PageIndex { get; set; }
    }
}
