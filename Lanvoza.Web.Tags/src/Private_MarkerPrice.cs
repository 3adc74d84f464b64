/*
 * Literal that shows the bound item's MarketPrice run through Sales.ScaleMoney and then
 * Sales.FormatMoney. A null or DBNull value keeps the previous Text. The field must hold a
 * decimal, because it is unboxed directly.
 */
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 私有模板标签，用于ProductList，表示商品市场价
	/// </summary>
	public class Private_MarkerPrice : Literal
	{
		protected override void OnDataBinding(System.EventArgs e)
		{
			object marketPrice = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "MarketPrice");
			if (marketPrice != null && marketPrice != System.DBNull.Value)
			{
				Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)marketPrice));
			}

			base.OnDataBinding(e);
		}
	}
}
