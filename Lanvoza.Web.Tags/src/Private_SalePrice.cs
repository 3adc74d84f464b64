/*
 * Shows the current data item's SalePrice, cast to decimal and passed through Sales.ScaleMoney and
 * then Sales.FormatMoney; null or DBNull leaves Text unchanged.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Tags
{
	public class Private_SalePrice : Literal
	{
		#region 呈现
		protected override void OnDataBinding(EventArgs e)
		{
			object price = DataBinder.Eval(Page.GetDataItem(), "SalePrice");

			if (price != null && price != DBNull.Value)
			{
				Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)price));
			}

			base.OnDataBinding(e);
		}
		#endregion
	}
}
