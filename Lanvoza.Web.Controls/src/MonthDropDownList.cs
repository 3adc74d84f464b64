/*
 * A drop-down of the month numbers 1 to 12, each item's text and value being the number, whose
 * typed SelectedValue converts between that string and an int.
 */
namespace Lanvoza.Web.Controls
{
    using System;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The months 1 to 12, this month selected.
    /// </summary>
    public class MonthDropDownList : DropDownList
    {
        public MonthDropDownList()
        {
            for (int i = 1; i <= 12; i++)
            {
                string text = i.ToString(CultureInfo.InvariantCulture);
                ListItem item = new ListItem(text, text);
                // DateTime.Now is read on the server's local clock when the control is built, so
                // the preselected month is the server's current one.
                item.Selected = i == DateTime.Now.Month;
                this.Items.Add(item);
            }
        }

        public new int SelectedValue
        {
            get
            {
                int month;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out month))
                {
                    return month;
                }
                // An empty or unparsable selection falls back to the current month.
                return DateTime.Now.Month;
            }
            set
            {
                base.SelectedValue = value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
