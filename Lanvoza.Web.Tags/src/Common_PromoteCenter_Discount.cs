/*
 * Hyperlink to the promotions page for the Discount promote type; at render time it resolves its
 * image path, defaults its caption and always rebuilds its target URL.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
namespace Lanvoza.Web.Tags
{
	public class Common_PromoteCenter_Discount : HyperLink
	{

		protected override void Render(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(this.ImageUrl))
			{
				// A "~" path is resolved against the application root by ResolveUrl instead of the
				// skin.
				if (this.ImageUrl.StartsWith("~"))
				{
					this.ImageUrl = ResolveUrl(this.ImageUrl);
				}
				else if (this.ImageUrl.StartsWith("/"))
				{
					// Both other branches join the path to the skin folder; with skin path S,
					// "/d.gif" and "d.gif" each become S/d.gif, the second through the added
					// slash.
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + this.ImageUrl;
				}
				else
				{
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + "/"+this.ImageUrl;
				}
			}
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Discount");
			}

			SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
			// Any NavigateUrl set in markup is overwritten with the Promotes URL format, filled
			// with the Discount enum's integer value.
			this.NavigateUrl = urlData.FormatUrl("Promotes", new object[] { (int)Lanvoza.SystemServices.Globals.ePromoteType.Discount });


			base.Render(writer);
		}
		 
	} 
}
