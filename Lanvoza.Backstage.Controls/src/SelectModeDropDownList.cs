/*
 * Offers two selection-mode choices under localized texts, SelectModeTypes.DropDownList and
 * SelectModeTypes.ListboxList, stored as integer item values, and exposes the choice as a
 * SelectModeTypes.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    public class SelectModeDropDownList : DropDownList
    {



        public SelectModeDropDownList()
        {
            this.Items.Clear();
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_SelectModeDropDownList_DropDownList"), ((int)SelectModeTypes.DropDownList).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_SelectModeDropDownList_SingleButton"), ((int)SelectModeTypes.ListboxList).ToString(CultureInfo.InvariantCulture)));

        }

        public SelectModeTypes SelectedValue
        {
            get
            {

                // With nothing chosen, the list falls back to its first item and gives
                // SelectModeTypes.DropDownList. An unmatched value passed to the setter clears the
                // selection and lands on that same fallback.
                return (SelectModeTypes)(int.Parse(base.SelectedValue, CultureInfo.InvariantCulture));

            }
            set
            {
                base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));

            }
        }
    }
}
