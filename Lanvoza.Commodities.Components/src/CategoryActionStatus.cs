/*
 * Result codes for category and brand operations; the numbers are fixed values, so members must
 * not be renumbered.
 */
namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 分类、品牌操作的结果（数值与存储过程返回的 Status 一致）
    /// </summary>
    public enum CategoryActionStatus
    {
        Success = 0,
        DuplicateName = 1,
        HaveSubCategory = 2,
        HaveProducts = 3,
        UpdateParentError = 4,
        UnknowError = 99
    }
}
