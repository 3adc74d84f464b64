/*
 * Offers the three AttributeUseageMode choices as radio buttons whose item values are each mode's
 * integer, written with the invariant culture, and exposes the selection as the enum instead of a
 * string.
 */
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Management
{
    public class AttributeUseageModeRadioButtonList : RadioButtonList
    {
        public AttributeUseageModeRadioButtonList()
        {
            // The list starts empty so these three modes are the only options, and the first one,
            // AppendQuery, is selected until something else is set.
            base.Items.Clear();
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AttributeUseageModeRadioButtonList_Query"), ((int)AttributeUseageMode.AppendQuery).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AttributeUseageModeRadioButtonList_Choose"), ((int)AttributeUseageMode.SelectSingle).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AttributeUseageModeRadioButtonList_Write"), ((int)AttributeUseageMode.UserInput).ToString(CultureInfo.InvariantCulture)));
            this.Items[0].Selected = true;
        }

        public AttributeUseageMode SelectedValue
        {
            // Parses the stored integer string back into the enum; the setter writes the same
            // invariant form, so a value round-trips.
            get { return (AttributeUseageMode)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
            set { base.SelectedValue = ((int)value).ToString(CultureInfo.InvariantCulture); }
        }
    }
}
