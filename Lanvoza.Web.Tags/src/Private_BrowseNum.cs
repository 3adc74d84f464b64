/*
 * Literal that, when bound in a data item template, shows the item's VistiCounts field. A null or
 * DBNull value leaves Text unchanged.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 私有模板标签，用于BrowseProduct模板，表示商品浏览量
	/// </summary>
	public class Private_BrowseNum : Literal
	{
		protected override void OnDataBinding(System.EventArgs e)
		{
			object visitCounts = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "VistiCounts");
			if (visitCounts != null && visitCounts != System.DBNull.Value)
			{
				Text = visitCounts.ToString();
			}

			base.OnDataBinding(e);
		}
	}
}
