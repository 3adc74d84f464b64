namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Every user rank: the member ranks, then the agent ranks.
    /// </summary>
    public class UserRankDropDownList : NullableIntDropDownList
    {
        public UserRankDropDownList()
            : base("全部")
        {
        }

        protected override void AddItems()
        {
            AddRanks(this.Items, false);
            AddRanks(this.Items, true);
        }

        /// <summary>
        /// Lists the agent ranks or the member ranks, each valued with its RankId; with selectDefault the default
        /// rank is the chosen one.
        /// </summary>
        internal static void AddRanks(ListItemCollection items, bool isAgentRank, bool selectDefault = false)
        {
            UserRankQuery query = new UserRankQuery();
            query.IsAgentRank = isAgentRank;
            AddRanks(items, query, selectDefault);
        }

        internal static void AddRanks(ListItemCollection items, UserRankQuery query, bool selectDefault = false)
        {
            foreach (UserRankInfo rank in CoreDataProvider.Instance().GetUserRanks(query))
            {
                ListItem item = new ListItem(Globals.HtmlDecode(rank.Name), rank.RankId.ToString(CultureInfo.InvariantCulture));
                item.Selected = selectDefault && rank.IsDefault;
                items.Add(item);
            }
        }
    }
}
