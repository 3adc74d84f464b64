/*
 * Horizontal two-choice radio list of DiscountValueType, with amount for Modifier and percent for
 * Discount. The first item starts selected. SelectedValue converts between the enum and the items'
 * integer values.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Globalization;
using Lanvoza.Promotions.Components;


namespace Lanvoza.Web.Management
{
	public class DiscountValueTypeRadioButtonList :RadioButtonList
	{
		public DiscountValueTypeRadioButtonList()
		{
			this.Items.Clear();
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_DiscountValueTypeCheckBoxList_Amount"), ((int)DiscountValueType.Modifier).ToString(CultureInfo.InvariantCulture)));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_DiscountValueTypeCheckBoxList_Percent"), ((int)DiscountValueType.Discount).ToString(CultureInfo.InvariantCulture)));
			this.RepeatDirection = RepeatDirection.Horizontal;
			// Selecting the first item gives the getter a value to parse unless the selection is
			// later cleared.
			this.SelectedIndex = 0;
		}
		public new DiscountValueType SelectedValue
		{
			get
			{
				return (DiscountValueType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
			}
			set
			{
				// A type with no matching item gives index -1, which clears the selection.
				base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
			}
		}
	}
}
