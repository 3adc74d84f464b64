/*
 * Offers the numbers 0 to 4, each item's text equal to its value, read and written as an int.
 */
namespace Lanvoza.Web.Controls
{
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// How many decimal places amounts are shown with: 0 to 4.
    /// </summary>
    public class BitNumbersDropDownList : DropDownList
    {
        public BitNumbersDropDownList()
        {
            for (int i = 0; i <= 4; i++)
            {
                string text = i.ToString(CultureInfo.InvariantCulture);
                this.Items.Add(new ListItem(text, text));
            }
        }

        public new int SelectedValue
        {
            get
            {
                int bits;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out bits))
                {
                    return bits;
                }
                // Falls back to 2 when no item is selected.
                return 2;
            }
            set
            {
                // A number outside 0 to 4 has no item, and ListControl rejects such a value with
                // an ArgumentOutOfRangeException.
                base.SelectedValue = value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
