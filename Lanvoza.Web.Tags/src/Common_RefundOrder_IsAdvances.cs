/*
 * Horizontal two-choice radio list with values "1" and "2", preselected to the first, exposing the
 * choice as an int instead of a string.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_RefundOrder_IsAdvances : RadioButtonList 
	{
		public Common_RefundOrder_IsAdvances()
		{
			base.ID=TagID;
			// Values are formatted with the invariant culture so the getter below can parse them
			// back the same way.
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Yes"), 1.ToString(CultureInfo.InvariantCulture)));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "No"), 2.ToString(CultureInfo.InvariantCulture)));
			this.RepeatDirection = RepeatDirection.Horizontal;
			// Index 0 makes "1" the default, so SelectedValue reads 1 until the user picks
			// otherwise.
			this.SelectedIndex = 0;
		}
		public const string TagID = "radio_Common_RefundOrder_IsAdvances";

		public int SelectedValue
		{
			// Parses the base string value; with no item selected the base returns an empty string
			// and int.Parse throws FormatException.
			get { return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
			// Setting 2 finds the item valued "2" at index 1; an unknown value finds no item,
			// IndexOf yields -1 and the selection is cleared.
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture))); }
		}
		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{

			}
		}
		 

	} 
}
