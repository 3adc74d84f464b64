/*
 * Offers three fixed row-content choices, Both, Number and Password. The constructor builds them
 * with localized texts and uses the enum's integer values as item values, and the control exposes
 * the selection as a RowContent.
 */
using System.Web;
using System.Globalization;
using System.Web.UI.WebControls;
using Lanvoza.Common;
namespace Lanvoza.Backstage.Controls
{
    public class RowContentDropDownList : DropDownList
    {
        public RowContentDropDownList()
        {
            this.Items.Clear();
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_RowContent_OneNumberAndPassword"), ((int)RowContent.Both).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_RowContent_OneNumber"), ((int)RowContent.Number).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_RowContent_OnePassword"), ((int)RowContent.Password).ToString(CultureInfo.InvariantCulture)));
        }

        public RowContent SelectedValue
        {
            get
            {
                // With nothing chosen, a DropDownList reports its first item as selected. The
                // getter then returns RowContent.Both instead of failing on an empty string.
                return (RowContent)(int.Parse(base.SelectedValue, CultureInfo.InvariantCulture));
            }
            set
            {
                base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
