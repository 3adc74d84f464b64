/*
 * Outcome codes for deleting a member rank; the last three names are aliases of the first three
 * values.
 */
namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 删除会员等级的结果
    /// </summary>
    public enum MemberRankActionStatus
    {
        Success,
        HaveUsedRank,
        IsDefault,
        UnknowError,
        Sucesses = Success,
        IsNotNull = HaveUsedRank,
        CanNotDeleteIsDefault = IsDefault
    }
}
