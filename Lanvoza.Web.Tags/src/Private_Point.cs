/*
 * Literal that shows the bound item's Points field as text. A null or DBNull value leaves Text
 * unchanged.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 私有模板标签，用于ProductList，表示购买商品可获得的积分
	/// </summary>
	public class Private_Point : Literal
	{
		protected override void OnDataBinding(System.EventArgs e)
		{
			object points = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "Points");
			if (points != null && points != System.DBNull.Value)
			{
				Text = points.ToString();
			}

			base.OnDataBinding(e);
		}
	}
}
