namespace Lanvoza.Common
{
    /// <summary>
    /// CategoryId is 0 and so the default; ParentId is 1.
    /// </summary>
    public enum CategorySearchType
    {
        CategoryId,
        ParentId,
        /// <summary>
        /// 按父分类查子分类（同 ParentId）
        /// </summary>
        SubCategory = ParentId
    }
}
