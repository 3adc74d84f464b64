/*
 * Drop-down of balance draw request statuses whose item texts and values come from the "Resources"
 * global resources, with an optional leading empty item. SelectedValue maps between the enum and
 * the item values.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.Customers.Components;

namespace Lanvoza.Web.Management
{
	public class BalanceDrawRequestStatusDropDownList : DropDownList
	{

		private bool allowNull = true;
		public bool AllowNull
		{
			get { return allowNull; }
			set { allowNull = value; }
		}

		private string nullToDisplay;
		public string NullToDisplay
		{
			get { return nullToDisplay; }
			set { nullToDisplay = value; }
		}
		public BalanceDrawRequestStatusDropDownList()
		{
			this.Items.Clear();
			// AllowNull and NullToDisplay are read while the constructor runs, before they can be
			// set, so the empty item is added with its initial text.
			if (this.AllowNull)
			{
				this.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
			}
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text1"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_1")));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text2"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_2")));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text3"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_3")));
		}
		public new BalanceDrawRequestStatus SelectedValue
		{
			get
			{
				// The empty item, or no selection, maps to BalanceDrawRequestStatus.All; any other
				// value is parsed as the enum's integer.
				if (string.IsNullOrEmpty(base.SelectedValue))
				{
					return BalanceDrawRequestStatus.All;
				}
				return (BalanceDrawRequestStatus)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
			}
			set
			{
				// A status with no matching item gives index -1, which clears the selection.
				this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
			}
		}
	}
}
