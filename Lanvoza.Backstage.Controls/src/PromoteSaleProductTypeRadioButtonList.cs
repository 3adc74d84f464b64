/*
 * Two-option horizontal radio list for a promotion's product scope, In or Out, with each item's
 * value being the enum's integer. The first option is selected at construction, and SelectedValue
 * converts between the enum and the item values.
 */
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    public class PromoteSaleProductTypeRadioButtonList : RadioButtonList
    {
        public PromoteSaleProductTypeRadioButtonList()
        {
            // Labels come from the global "Resources" file; values are the enum integers as
            // invariant strings.
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteSaleProductTypesRadioButtonList_In"), ((int)PromoteSalesProductType.In).ToString(CultureInfo.InvariantCulture)));
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteSaleProductTypesRadioButtonList_Out"), ((int)PromoteSalesProductType.Out).ToString(CultureInfo.InvariantCulture)));
            RepeatDirection = RepeatDirection.Horizontal;
            // Preselecting the first option makes sure the SelectedValue getter has a value to
            // parse before any user choice.
            Items[0].Selected = true;
        }

        #region SelectedValue
        public new PromoteSalesProductType SelectedValue
        {
            get
            {
                // Parses the selected item's integer and casts it back to PromoteSalesProductType.
                return (PromoteSalesProductType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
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
