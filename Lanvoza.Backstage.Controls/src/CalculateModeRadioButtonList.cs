/*
 * Radio list with two calculation modes, fixed rate (value 1) and percentage (value 2), whose text
 * comes from resources. The selection is read and written as a plain int.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    public class CalculateModeRadioButtonList : RadioButtonList
    {
        public CalculateModeRadioButtonList()
        {
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CalculateMode_Fixedrate"), 1.ToString(CultureInfo.InvariantCulture)));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CalculateMode_Percentage"), 2.ToString(CultureInfo.InvariantCulture)));
        }

        public int SelectedValue
        {
            get
            {
                // Returns 1 or 2. With no button checked the base value is empty and int.Parse
                // throws, so a mode must be selected before this is read.
                return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                // Any number other than 1 or 2 finds no item and leaves the list unselected.
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
