/*
 * Lists the three kinds of online service account, each carrying its enum member's integer as the
 * item value, and takes each caption from the global Resources file when one is there, otherwise
 * from the built-in text.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.StoreManagement.Components;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The kinds of online service account: QQ, MSN, 旺旺 (the Resources "Utilty_OnlineServiceType_*" texts).
    /// </summary>
    public class OnlineServiceTypeDropDownList : DropDownList
    {
        public OnlineServiceTypeDropDownList()
        {
            this.AddItem(OnlineServiceItemType.Qq, ResourceText("Utilty_OnlineServiceType_QQ", "QQ"));
            this.AddItem(OnlineServiceItemType.Msn, ResourceText("Utilty_OnlineServiceType_MSN", "MSN"));
            this.AddItem(OnlineServiceItemType.Ww, ResourceText("Utilty_OnlineServiceType_WangWang", "旺旺"));
        }

        private void AddItem(OnlineServiceItemType type, string text)
        {
            this.Items.Add(new ListItem(text, ((int) type).ToString(CultureInfo.InvariantCulture)));
        }

        private static string ResourceText(string key, string text)
        {
            // Without an HttpContext, as when the control is built outside a request, no resource
            // lookup is tried and the built-in text is used.
            string resource = (HttpContext.Current != null) ? (HttpContext.GetGlobalResourceObject("Resources", key) as string) : null;
            // An empty resource string also falls back, so a blank entry never gives a blank
            // caption; a missing Utilty_OnlineServiceType_MSN, for example, shows MSN.
            return string.IsNullOrEmpty(resource) ? text : resource;
        }

        /// <summary>
        /// The chosen kind (QQ when nothing is chosen); setting a kind that is not listed selects nothing.
        /// </summary>
        public new OnlineServiceItemType SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return (OnlineServiceItemType) value;
                }
                return OnlineServiceItemType.Qq;
            }
            set
            {
                // Clearing first keeps an earlier choice from staying selected beside the new one,
                // and the value is formatted the same invariant way as when the items were added
                // so FindByValue matches.
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(((int) value).ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
