/*
 * Hyperlink to the promotions page for the QuantityDiscount promote type, resolving its image,
 * defaulting its caption from the Resources file and replacing its target URL when rendered.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
namespace Lanvoza.Web.Tags
{
	public class Common_PromoteCenter_QuantityDiscount : HyperLink
	{
		 

		protected override void Render(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(this.ImageUrl))
			{
				if (this.ImageUrl.StartsWith("~"))
				{
					// "~" paths are resolved by ResolveUrl; every other path is placed under the
					// current skin path.
					this.ImageUrl = ResolveUrl(this.ImageUrl);
				}
				else if (this.ImageUrl.StartsWith("/"))
				{
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + this.ImageUrl;
				}
				else
				{
					// Inserting the slash makes "q.gif" and "/q.gif" both end up as S/q.gif for
					// skin path S.
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + "/" + this.ImageUrl;
				}
			}
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_QuantityDiscount");
			}

			SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
			// The URL is rebuilt on each render from the Promotes format and the QuantityDiscount
			// integer value, so markup cannot set it.
			this.NavigateUrl = urlData.FormatUrl("Promotes", new object[] { (int)Lanvoza.SystemServices.Globals.ePromoteType.QuantityDiscount });


			base.Render(writer);
		}
		 
	} 
}
