/*
 * Literal that shows the price label name. The site setting NamePrice wins when it is non-empty;
 * otherwise the control's own NamePrice property is used. The name is resolved in Render, so it
 * needs no data item and reflects the settings at render time.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 私有模板标签，用于ProductList模板，表示会员等级价格名称
	/// </summary>
	public class Private_PriceName : Literal
	{
		private string namePrice = string.Empty;
		public string NamePrice
		{
			get { return namePrice; }
			set { namePrice = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			var newpriceName = HiContext.Current.SiteSettings;
			if (!string.IsNullOrEmpty(newpriceName.NamePrice))
			{
				Text = newpriceName.NamePrice;
			}
			else
			{
				Text = NamePrice;
			}
			base.Render(writer);
		}
	}
}
