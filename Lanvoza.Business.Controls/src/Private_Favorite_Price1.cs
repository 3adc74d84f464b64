/*
 * A money label for a bound item. During data binding, it takes its text from the item's
 * MarketPrice field when that value is neither null nor DBNull, and then hands on to the base
 * label's binding.
 */
using Lanvoza.Common;
using System.Web.UI;
using System;

namespace Lanvoza.Business.Controls
{
	public class Private_Favorite_Price1 : FormatedMoneyLabel
	{
		public const string TagID = "lit_Private_Favorite_Price1";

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

		public Private_Favorite_Price1()
		{
			base.ID = TagID;
		}

		protected override void OnDataBinding(EventArgs e)
		{
			object marketPrice = DataBinder.Eval(Page.GetDataItem(), "MarketPrice");
			if (marketPrice != null && !DBNull.Value.Equals(marketPrice))
			{
				// The field value is cast to string, so it must already be text.
				this.Text = (string)marketPrice;				
			}
			base.OnDataBinding(e);
		}	
	}
}
