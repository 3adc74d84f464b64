namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;

    /// <summary>
    /// The member ranks the shop has set up (ranks that are not agent ranks); to an agent (in the
    /// agent centre), the member ranks the agent has set up. Without its empty item (AllowNull false,
    /// a form that needs a rank) the default rank is chosen.
    /// </summary>
    public class MemberRankDropDownList : NullableIntDropDownList
    {
        public MemberRankDropDownList()
            : base("全部")
        {
        }

        protected override void AddItems()
        {
            User user = HiContext.Current.User;
            if (user == null || !user.IsAgent)
            {
                UserRankDropDownList.AddRanks(this.Items, false, !this.AllowNull);
                return;
            }
            UserRankQuery query = new UserRankQuery();
            query.IsMemberCreated = true;
            query.CreatorUserId = user.UserId;
            UserRankDropDownList.AddRanks(this.Items, query, !this.AllowNull);
        }
    }
}
