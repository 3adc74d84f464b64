namespace Lanvoza.SystemServices
{
    /// <summary>
    /// Member and agent ranks (Lanvoza_UserRanks).
    /// </summary>
    public static class UserRanks
    {
        /// <summary>
        /// The rank, or null when there is none with that id.
        /// </summary>
        public static UserRankInfo GetUserRank(int rankId)
        {
            return CoreDataProvider.Instance().GetUserRank(rankId);
        }
    }
}
