using Lanvoza.SystemServices;

namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 会员等级
    /// </summary>
    public static class UserRanks
    {
        public static UserRankInfo GetUserRank(int rankId)
        {
            return CoreDataProvider.Instance().GetUserRank(rankId);
        }
    }
}
