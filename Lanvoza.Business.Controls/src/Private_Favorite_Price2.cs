/*
 * A money label for a bound item. During data binding, it takes its text from the item's SalePrice
 * field when that value is neither null nor DBNull, and then hands on to the base label's binding.
 */
using Lanvoza.Common;
using System;

namespace Lanvoza.Business.Controls
{
	public class Private_Favorite_Price2 : FormatedMoneyLabel
	{
		public const string TagID = "lit_Private_Favorite_Price2";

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

		public Private_Favorite_Price2()
		{
			base.ID = TagID;
		}

		protected override void OnDataBinding(EventArgs e)
		{
			object salePrice = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "SalePrice");
			if (salePrice != null && !DBNull.Value.Equals(salePrice))
			{
				// The field value is cast to string, so it must already be text.
				this.Text = (string)salePrice;
			}
			base.OnDataBinding(e);
		}
	}
}
