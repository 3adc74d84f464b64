/*
 * Horizontal radio list choosing how a discount value is read: as an amount (value 0) or as a
 * percent (value 1). Item text comes from resources, and the selection converts to
 * DiscountValueType.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    public class DiscountValueTypeRadioButtonList : RadioButtonList
    {
        public DiscountValueTypeRadioButtonList()
        {
            base.Items.Clear();
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_DiscountValueTypeCheckBoxList_Amount"), 0.ToString(CultureInfo.InvariantCulture)));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_DiscountValueTypeCheckBoxList_Percent"), 1.ToString(CultureInfo.InvariantCulture)));
            base.RepeatDirection = RepeatDirection.Horizontal;
            // Amount is preselected, so SelectedValue always has a value to parse until a caller
            // clears the selection.
            base.SelectedIndex = 0;
        }

        public DiscountValueType SelectedValue
        {
            get
            {
                // Casts 0 or 1 straight to DiscountValueType.
                return (DiscountValueType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
