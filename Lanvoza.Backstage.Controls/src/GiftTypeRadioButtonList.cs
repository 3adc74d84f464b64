/*
 * Radio list for GiftTypes with General and Digit items, each valued by its integer in invariant
 * culture, and General preselected. The typed SelectedValue converts that integer string to and
 * from the enum.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.Common;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage.Controls
{
	public class GiftTypeRadioButtonList : RadioButtonList
	{
		public GiftTypeRadioButtonList()
            : base()
		{
			this.Items.Clear();
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_GiftTypeRadioButtonList_GiftType_General")), ((int)GiftTypes.General).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_GiftTypeRadioButtonList_GiftType_Digit")), ((int)GiftTypes.Digit).ToString(CultureInfo.InvariantCulture)));
			// A new list therefore reads back as GiftTypes.General.
			this.Items[0].Selected = true;
		}


        public GiftTypes SelectedValue
		{
            // Throws FormatException if nothing is selected, because the base value is then empty.
            get { return (GiftTypes)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
			// A value with no item, such as NotSet, gives index -1 and clears the selection.
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
		}
	}
}
