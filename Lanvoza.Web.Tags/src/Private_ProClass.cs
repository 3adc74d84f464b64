/*
 * Shows the bound product's CategoryName as plain text during data binding.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 私有模板标签，ProductList，表示商品所属分类
    /// </summary>
    public class Private_ProClass : Literal
    {
		protected override void OnDataBinding(System.EventArgs e)
		{
			// Null or DBNull leaves Text unchanged.
			object categoryName = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "CategoryName");
			if (categoryName != null && categoryName != System.DBNull.Value)
			{
				// ToString accepts any value type, and the text is not HTML encoded here.
				Text = categoryName.ToString();
			}

			base.OnDataBinding(e);
		}
    }
}
