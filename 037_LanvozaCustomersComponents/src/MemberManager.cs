namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 会员管理
    /// </summary>
    public static class MemberManager
    {
        /// <summary>
        /// 某等级下的会员数
        /// </summary>
        public static int GetMemberCount(int rankId)
        {
            return CustomerDataProvider.Instance().GetMemberCount(rankId);
        }
    }
}
