namespace Lanvoza.Web.Controls
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The price templets a new templet can take its prices from: an agent's own templets when an
    /// agent is signed in, otherwise the shop's. DataBind lists them after the empty item "--无--"
    /// and keeps the templet chosen before, if it is still listed.
    /// </summary>
    public class PriceTempletDropDownList : DropDownList
    {
        public override void DataBind()
        {
            int? selected = this.SelectedValue;
            this.Items.Clear();
            this.Items.Add(new ListItem("--无--", string.Empty));
            User user = HiContext.Current.User;
            bool isMemberCreated = user.IsAgent;
            int? creatorUserId = null;
            if (isMemberCreated)
            {
                creatorUserId = user.UserId;
            }
            foreach (PriceTempletInfo templet in SalesDataProvider.Instance().GetPriceTemplets(isMemberCreated, creatorUserId))
            {
                this.Items.Add(new ListItem(Globals.HtmlDecode(templet.Name), templet.TempletId.ToString(CultureInfo.InvariantCulture)));
            }
            this.SelectedValue = selected;
        }

        /// <summary>
        /// The chosen templet's id; null for the empty item.
        /// </summary>
        public new int? SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                return null;
            }
            set
            {
                this.SelectedIndex = -1;
                if (value.HasValue)
                {
                    ListItem item = this.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture));
                    if (item != null)
                    {
                        item.Selected = true;
                    }
                }
            }
        }
    }
}
