/*
 * A drop-down of three fixed font-size choices valued 0 to 2, read and written as an int through a
 * SelectedValue that hides the string one.
 */
namespace Lanvoza.Web.Controls
{
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The font size a user reads the site in (Profile.FontSize): 0 默认, 1 较大, 2 最大.
    /// </summary>
    public class FontSizeDropDownList : DropDownList
    {
        public FontSizeDropDownList()
        {
            this.Items.Add(new ListItem("默认", "0"));
            this.Items.Add(new ListItem("较大", "1"));
            this.Items.Add(new ListItem("最大", "2"));
        }

        /// <summary>
        /// 0 when nothing valid is chosen.
        /// </summary>
        public new int SelectedValue
        {
            get
            {
                int value;
                // Any text that does not parse as an invariant-culture integer reads as 0, the
                // value of the first item.
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                return 0;
            }
            set
            {
                // Clearing first keeps at most one item marked, and an unlisted value such as 5
                // leaves no earlier choice marked.
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
