/*
 * Lists the current year and the nine before it, newest first, and exposes the selected year as an
 * int.
 */
namespace Lanvoza.Web.Controls
{
    using System;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// This year and the nine before it, this year selected.
    /// </summary>
    public class YearDropDownList : DropDownList
    {
        public YearDropDownList()
        {
            // Read once at construction from the server clock, so year Y lists Y down to Y-9.
            int year = DateTime.Now.Year;
            for (int i = year; i > year - 10; i--)
            {
                string text = i.ToString(CultureInfo.InvariantCulture);
                this.Items.Add(new ListItem(text, text));
            }
        }

        public new int SelectedValue
        {
            get
            {
                int year;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out year))
                {
                    return year;
                }
                // An empty or unparsable value reads as the current year.
                return DateTime.Now.Year;
            }
            set
            {
                // DropDownList throws ArgumentOutOfRangeException for a value that matches no
                // item, such as a year more than nine back.
                base.SelectedValue = value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
