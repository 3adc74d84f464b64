/*
 * Drop-down list of five fixed advertisement position types. Item text comes from the global
 * Resources file and item values are the strings 1 to 5, read and written as AdvPositionType
 * through a typed SelectedValue.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    public class AdvPositionTypeDropDownList : DropDownList
    {
        public AdvPositionTypeDropDownList()
        {
            base.Items.Clear();
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_Vertical"), 1.ToString(CultureInfo.InvariantCulture)));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_Horizontal"), 2.ToString(CultureInfo.InvariantCulture)));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_AdRotator"), 3.ToString(CultureInfo.InvariantCulture)));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_FrashUpdate"), 4.ToString(CultureInfo.InvariantCulture)));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_AdvHtml"), 5.ToString(CultureInfo.InvariantCulture)));
        }

        public AdvPositionType SelectedValue
        {
            get
            {
                // Parses the selected item's value as an invariant integer and casts it, so the
                // item values 1 to 5 are read directly as AdvPositionType numbers.
                return (AdvPositionType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                // FindByValue returns null for a number that has no item, and IndexOf(null) then
                // gives -1, which clears the selection instead of throwing.
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
            }
        }
    }
}
