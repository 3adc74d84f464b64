/*
 * Agential rank operation results numbered from zero; AgentialRankGreaterZero and
 * DeniedForReferenced share DeleteDenied's value and compare equal to it.
 */
namespace Lanvoza.Common
{
    public enum AgentialRankActionStatus
    {
        Success,
        DuplicateName,
        DeleteDenied,
        OutofNumber,
        AgentialRankNumberOutRange,
        MemberRankNumberOutRange,
        PriceTempletNumberOutRange,
        /// <summary>
        /// 等级下还有代理商，不能删除（同 DeleteDenied）
        /// </summary>
        AgentialRankGreaterZero = DeleteDenied,
        UnknowError = 99,
        DeniedForReferenced = DeleteDenied
    }
}
