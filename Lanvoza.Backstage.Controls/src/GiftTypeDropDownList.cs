/*
 * Drop-down list for GiftTypes that always holds General and Digit, each valued by its integer in
 * invariant culture. It can also hold a leading item valued NotSet. That item is inserted lazily,
 * the first time AllowNull is set to true or NullToDisplay is set while AllowNull is true. The
 * nullItemCreated flag keeps it to a single insert, and setting AllowNull to false later does not
 * remove it.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using System.Globalization;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
	public class GiftTypeDropDownList : DropDownList
	{
		private bool allowNull = true;
		private string nullToDisplay = "";
		private bool nullItemCreated = false;

		public GiftTypeDropDownList()
		{
			this.Items.Clear();
			this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_GiftTypeRadioButtonList_GiftType_General")), ((int)GiftTypes.General).ToString(CultureInfo.InvariantCulture)));
			this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_GiftTypeRadioButtonList_GiftType_Digit")), ((int)GiftTypes.Digit).ToString(CultureInfo.InvariantCulture)));
		}

		public bool AllowNull
		{
			get { return allowNull; }
			set
			{
				allowNull = value;
				// allowNull starts true, but no item is added until one of these setters runs.
				if ( allowNull && !nullItemCreated )
				{
					CreateNullItem();
				}
			}
		}

		public string NullToDisplay
		{
			get { return nullToDisplay; }
			set
			{
				nullToDisplay = value;
				// The first NullToDisplay assignment creates the item with the new text. Later
				// assignments only relabel it.
				if ( !nullItemCreated && AllowNull )
				{
					CreateNullItem();
				}
				else if ( nullItemCreated )
				{
					// Relies on the extra item still sitting at index 0, where CreateNullItem put
					// it.
					this.Items[0].Text = nullToDisplay;
				}
			}
		}

		public GiftTypes SelectedValue
		{
			// Choosing the leading item returns GiftTypes.NotSet.
			get { return (GiftTypes)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
		}

		private void CreateNullItem()
		{
			if ( AllowNull )
			{
				// The insert shifts the other items down, so General moves from index 0 to 1.
				// SelectedValue matches by value, so it is not affected.
				this.Items.Insert(0, new ListItem(NullToDisplay, ((int)GiftTypes.NotSet).ToString(CultureInfo.InvariantCulture)));
				nullItemCreated = true;
			}
		}
	}
}
