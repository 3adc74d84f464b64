namespace Lanvoza.Customers.Components
{
    using Lanvoza.SystemServices;

    /// <summary>
    /// Search conditions for members and agents: name, the agent a member belongs to, rank and
    /// account state (All: any state); the Is*Search flags choose agents, members an agent created, or the site's
    /// own members.
    /// </summary>
    public class UserSearchQuery : Pagination
    {
        public UserSearchQuery()
        {
            this.Status = UserAccountStatus.All;
        }

        public string UserName { get; set; }

        public string AgentName { get; set; }

        public UserAccountStatus Status { get; set; }

        public int? RankId { get; set; }

        public int? ParentUserId { get; set; }

        public int? ReferralUserId { get; set; }

        public bool IsAgentSearch { get; set; }

        public bool IsAgentMemberSearch { get; set; }

        public bool IsMemberSearch { get; set; }
    }
}
