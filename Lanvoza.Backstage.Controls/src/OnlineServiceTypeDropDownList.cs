/*
 * Drop-down list of three online service types, each valued by its integer in invariant culture,
 * with text from the "Utilty_OnlineServiceType_" resources. The typed SelectedValue converts that
 * integer string to and from OnlineServiceItemType.
 */
using System;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.Common;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
	public class OnlineServiceTypeDropDownList : DropDownList
	{
		public OnlineServiceTypeDropDownList()
		{
			// No item is marked selected here. DropDownList falls back to the first item, so the
			// list reads back as QQ until something else is chosen.
			this.Items.Clear();
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_QQ")), ((int)OnlineServiceItemType.QQ).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_MSN")), ((int)OnlineServiceItemType.MSN).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_WangWang")), ((int)OnlineServiceItemType.WangWang).ToString(CultureInfo.InvariantCulture)));

		}

		public OnlineServiceItemType SelectedValue
		{
			// Because a DropDownList with items always reports a selected item, this parse sees
			// one of the three integer strings.
			get { return (OnlineServiceItemType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
			// A value with no item sets index -1. The list then falls back to its first item, QQ.
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
		}
	}
}
