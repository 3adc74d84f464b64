/*
 * Fills a radio button list with four auction types when the control is built, then reads and
 * writes the choice as an AuctionType. Each item's text comes from the global "Resources" file,
 * using a key built from the enum name. Each item's value is the enum's integer in invariant
 * culture. The typed SelectedValue hides the base string property: it parses that integer back,
 * and on set it looks the item up by the same string.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	public class AuctionTypeRadioButtonList : RadioButtonList
	{
		public AuctionTypeRadioButtonList()
		{
			this.Items.Clear();
            // Resource keys are built from enum names, for example "IDS_AuctionType_PackageSales" (Double).
            // Renaming a member needs a matching resource key.
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AuctionType_" + EnumResourceNames.Of(AuctionType.General))), ((int)AuctionType.General).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AuctionType_" + EnumResourceNames.Of(AuctionType.Single))), ((int)AuctionType.Single).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AuctionType_" + EnumResourceNames.Of(AuctionType.Double))), ((int)AuctionType.Double).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AuctionType_" + EnumResourceNames.Of(AuctionType.Gift))), ((int)AuctionType.Gift).ToString(CultureInfo.InvariantCulture)));
			// Index 0 is General, so a new list reads back as AuctionType.General until something
			// else is chosen.
			this.Items[0].Selected = true;
		}

		public AuctionType SelectedValue
		{
			// An item must be selected, because an empty base value makes int.Parse throw
			// FormatException.
			get { return (AuctionType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
			// A value with no item, such as NotSet, makes FindByValue return null and IndexOf
			// return -1, which clears the selection.
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
		}
	}
}
