namespace Lanvoza.Web.Controls
{
    /// <summary>
    /// The agent ranks the shop has set up; without its empty item (AllowNull false) the default rank is chosen.
    /// </summary>
    public class AgentialRankDropDownList : NullableIntDropDownList
    {
        public AgentialRankDropDownList()
            : base("全部")
        {
        }

        protected override void AddItems()
        {
            UserRankDropDownList.AddRanks(this.Items, true, !this.AllowNull);
        }
    }
}
