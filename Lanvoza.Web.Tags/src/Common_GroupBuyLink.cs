/*
 * Renders a group-buy hyperlink wrapped in a span, and only when the site settings allow group
 * buying. Its target URL is set at render time; otherwise nothing is written.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	public class Common_GroupBuyLink : HyperLink
	{
		protected override void Render(HtmlTextWriter writer)
		{
			if (HiContext.Current.SiteSettings.IsShowGroupBuy)
			{
				writer.Write("<span>");
				this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("GroupBuyProducts");
				base.Render(writer);
				writer.Write("</span>");
			}
		}
	}
}
