namespace Lanvoza.Web.Controls
{
    /// <summary>
    /// The member ranks the shop has set up (ranks that are not agent ranks).
    /// </summary>
    public class MemberRankDropDownList : NullableIntDropDownList
    {
        public MemberRankDropDownList()
            : base("全部")
        {
        }

        protected override void AddItems()
        {
            UserRankDropDownList.AddRanks(this.Items, false);
        }
    }
}
