/*
 * Shows a horizontal two-option radio list for a bool, with labels from the "GiftSearch" resources
 * and values stored as "True" and "False". The typed SelectedValue converts to and from those
 * strings, and it starts out true.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	public class GiftStatusRadioButtonList : RadioButtonList
	{
		public GiftStatusRadioButtonList()
            : base()
		{
			this.Items.Clear();
			this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("GiftSearch", "IDS_radlIsGetForManage_All")), "True"));
			this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("GiftSearch", "IDS_radlIsGetForManage_Enable")), "False"));

			this.RepeatDirection = RepeatDirection.Horizontal;

			// Goes through the bool setter below, which selects the "True" item at index 0.
			this.SelectedValue = true;
		}

		public bool SelectedValue
		{
			// With nothing selected the base value is empty, and bool.Parse throws
			// FormatException.
			get { return bool.Parse(base.SelectedValue); }
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value ? "True" : "False")); }
		}

	}
}
