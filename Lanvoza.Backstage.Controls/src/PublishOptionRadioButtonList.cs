/*
 * Radio list offering two publish options whose item values are the PublishOption integers, with
 * the first option selected at construction. SelectedValue converts between the enum and the item
 * values.
 */
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
    public class PublishOptionRadioButtonList : RadioButtonList
    {
        public PublishOptionRadioButtonList()
        {
            // Labels come from the "ProductView" global resources, not the general "Resources"
            // file.
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_Upselling"), ((int)PublishOption.Upselling).ToString(CultureInfo.InvariantCulture)));
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_PutinStock"), ((int)PublishOption.PutInStorage).ToString(CultureInfo.InvariantCulture)));
            // The first option is preselected, so the getter has a value to parse.
            Items[0].Selected = true;
        }

        #region SelectedValue
        public new PublishOption SelectedValue
        {
            get
            {
                // Parses the selected item's integer and casts it to PublishOption.
                return (PublishOption)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                // A value with no matching item gives IndexOf -1 and clears the selection.
                SelectedIndex = Items.IndexOf(Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
            }
        }
        #endregion 
    }
}
