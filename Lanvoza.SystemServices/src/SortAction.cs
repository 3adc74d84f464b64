namespace Lanvoza.SystemServices
{
    /// <summary>
    /// Moves a row up (Asc) or down (Desc) in a display sequence; passed to SQL as an int.
    /// ASC/DESC are the same two values under the names the older code uses.
    /// </summary>
    public enum SortAction
    {
        Asc = 0,
        Desc = 1,
        ASC = Asc,
        DESC = Desc
    }
}
