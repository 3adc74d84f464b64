/*
 * Drop-down list for OrderType that always holds General and Card, each valued by its integer in
 * invariant culture. A leading item valued NotSet is inserted the first time AllowNull is set to
 * true, or when NullToDisplay is set while AllowNull is true. The nullItemCreated flag keeps it to
 * one insert, and later NullToDisplay assignments relabel it. Turning AllowNull off afterwards
 * leaves the item in place.
 */
using System;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.Common;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
	public class OrderTypeDropDownList : DropDownList
	{
		private bool allowNull = true;
		private string nullToDisplay = "";
		private bool nullItemCreated = false;

		public OrderTypeDropDownList()
		{
			this.Items.Clear();
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OrderType_Common")), ((int)OrderType.General).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OrderType_Card")), ((int)OrderType.Card).ToString(CultureInfo.InvariantCulture)));
		}

		public bool AllowNull
		{
			get { return allowNull; }
			set
			{
				allowNull = value;
				// The field defaults to true, but only this setter or the NullToDisplay setter
				// actually adds the item.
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
				// Creates the item with the new text on first use. Once the item exists, the else
				// branch only relabels it.
				if ( !nullItemCreated && AllowNull )
				{
					CreateNullItem();
				}
				else if ( nullItemCreated )
				{
					this.Items[0].Text = nullToDisplay;
				}
			}
		}

		public OrderType SelectedValue
		{
			// Choosing the leading item returns OrderType.NotSet.
			get { return (OrderType)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
		}

		private void CreateNullItem()
		{
			if ( AllowNull )
			{
				// Inserting at 0 moves General to index 1 and Card to index 2. Selection by value
				// still works.
				this.Items.Insert(0, new ListItem(NullToDisplay, ((int)OrderType.NotSet).ToString(CultureInfo.InvariantCulture)));
				nullItemCreated = true;
			}
		}
	}
}
