/*
 * Radio list for OrderType with General and Card items, each valued by its integer in invariant
 * culture, and General preselected. The labels come from "IDS_OrderType_" keys built from the enum
 * names.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	public class OrderTypeRadioButtonList : RadioButtonList
	{
		public OrderTypeRadioButtonList()
            : base()
		{
			this.Items.Clear();
			// Renaming an OrderType member also needs a matching resource key.
			this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_OrderType_" + EnumResourceNames.Of(OrderType.General))), ((int)OrderType.General).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_OrderType_" + EnumResourceNames.Of(OrderType.Card))), ((int)OrderType.Card).ToString(CultureInfo.InvariantCulture)));
			// A new list therefore reads back as OrderType.General.
			this.Items[0].Selected = true;
		}

		public OrderType SelectedValue
		{
			// Throws FormatException if nothing is selected, because the base value is then empty.
			get { return (OrderType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
		}
	}
}
