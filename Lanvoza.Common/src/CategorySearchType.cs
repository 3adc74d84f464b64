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
        SubCategory = ParentId,
        /// <summary>
        /// 查询某分类的子分类（同 ParentId）
        /// </summary>
        SubCategories = ParentId,
        UserCategory = ParentId,
        /// <summary>
        /// 按分类编号查询（同 CategoryId）
        /// </summary>
        Default = CategoryId,
        /// <summary>
        /// 查询子分类（同 ParentId）
        /// </summary>
        Child = ParentId
    }
}
