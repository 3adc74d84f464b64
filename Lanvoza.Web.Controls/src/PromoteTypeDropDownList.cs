/*
 * Lists the PromoteType values with the enum's integer as each item's value, and SelectedValue
 * converts between that string and the enum. Reading falls back to NotSet when the value does not
 * parse. Setting clears the selection and then selects the matching item, leaving nothing selected
 * when no item carries that value.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.Promotions.Components;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The kinds of promotion (PromoteType); "全部" (NotSet) first.
    /// </summary>
    public class PromoteTypeDropDownList : DropDownList
    {
        public PromoteTypeDropDownList()
        {
            this.Add("全部", PromoteType.NotSet);
            this.Add("赠送", PromoteType.Present);
            this.Add("折扣", PromoteType.Discount);
            this.Add("免邮", PromoteType.Fee);
            this.Add("买几送几", PromoteType.Give);
            this.Add("数量折扣", PromoteType.QuantityDiscount);
        }

        private void Add(string text, PromoteType type)
        {
            // Invariant digits match the form used by FindByValue and TryParse below.
            this.Items.Add(new ListItem(text, ((int) type).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The chosen kind; NotSet when nothing valid is chosen.
        /// </summary>
        public new PromoteType SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return (PromoteType) value;
                }
                return PromoteType.NotSet;
            }
            set
            {
                // Without clearing, an earlier selection plus this one would leave two selected
                // items, which a DropDownList refuses when it renders.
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
