/*
 * Offers whole-hour GMT offsets with the integer as each item's value, and exposes the selection
 * as a double.
 */
namespace Lanvoza.Web.Controls
{
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The offsets from GMT a site may set, whole hours from -12 to +13.
    /// </summary>
    public class TimezoneDropDownList : DropDownList
    {
        public TimezoneDropDownList()
        {
            for (int offset = -12; offset <= 13; offset++)
            {
                // The sign depends on offset < 0, so 0 shows as "+". For example, -5 gives
                // "(GMT-05:00)" and 13 gives "(GMT+13:00)".
                string text = "(GMT" + ((offset < 0) ? "-" : "+") + System.Math.Abs(offset).ToString("00", CultureInfo.InvariantCulture) + ":00)";
                this.Items.Add(new ListItem(text, offset.ToString(CultureInfo.InvariantCulture)));
            }
        }

        public new double SelectedValue
        {
            get
            {
                double offset;
                if (double.TryParse(base.SelectedValue, NumberStyles.Float, CultureInfo.InvariantCulture, out offset))
                {
                    return offset;
                }
                return 0;
            }
            set
            {
                this.SelectedIndex = -1;
                // The value is truncated to int before the lookup. For example, 5.5 selects the
                // +05 item, while a value outside -12 to 13 leaves nothing selected.
                ListItem item = this.Items.FindByValue(((int) value).ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
