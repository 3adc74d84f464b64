/*
 * Member rank operation results. Setting DeleteDenied to 4 makes OutofNumber 5 and IsDefault 6, so
 * no member has the value 2 or 3. Every alias after UnknowError equals either DeleteDenied or
 * IsDefault and compares equal to it.
 */
namespace Lanvoza.Common
{
    public enum MemberRankActionStatus
    {
        Success,
        DuplicateName,
        DeleteDenied = 4,
        OutofNumber,
        IsDefault,
        UnknowError = 99,
        /// <summary>
        /// 等级下还有会员，不能删除（同 DeleteDenied）
        /// </summary>
        CantDeleteUsed = DeleteDenied,
        /// <summary>
        /// 默认等级不能删除（同 IsDefault）
        /// </summary>
        CantDeleteDefault = IsDefault,
        NotDeleteNotEmptyRank = DeleteDenied,
        NotDeleteDefaultRank = IsDefault,
        /// <summary>
        /// 等级下还有会员，不能删除（同 DeleteDenied）
        /// </summary>
        MembersExist = DeleteDenied,
        CannotDeleteIsDefault = IsDefault,
        DefaultMemberRankCannotDelete = IsDefault,
        Used = DeleteDenied,
        MemberRankUsed = DeleteDenied
    }
}
