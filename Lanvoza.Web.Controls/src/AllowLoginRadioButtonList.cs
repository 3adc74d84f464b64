namespace Lanvoza.Web.Controls
{
    using ASPNET.WebControls;

    /// <summary>
    /// Whether users may log in: 允许 (true) or 禁止 (false).
    /// </summary>
    public class AllowLoginRadioButtonList : YesNoRadioButtonList
    {
        public AllowLoginRadioButtonList()
        {
            this.Items[0].Text = "允许";
            this.Items[1].Text = "禁止";
        }
    }
}
