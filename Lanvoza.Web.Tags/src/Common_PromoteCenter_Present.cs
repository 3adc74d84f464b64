/*
 * Hyperlink to the promotions page for the Present promote type, mapping its image to the app root
 * or skin folder and forcing its URL to the Present listing.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
namespace Lanvoza.Web.Tags
{
	public class Common_PromoteCenter_Present : HyperLink
	{
		 

		protected override void Render(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(this.ImageUrl))
			{
				if (this.ImageUrl.StartsWith("~"))
				{
					// App-relative paths are resolved by ResolveUrl rather than joined to the
					// skin.
					this.ImageUrl = ResolveUrl(this.ImageUrl);
				}
				else if (this.ImageUrl.StartsWith("/"))
				{
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + this.ImageUrl;
				}
				else
				{
					// With skin path S, "p.gif" becomes S/p.gif; a path already starting with "/"
					// is appended without an extra slash.
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + "/" + this.ImageUrl;
				}
			}
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Present");
			}

			SiteUrlsData urlData=Globals.GetSiteUrls().UrlData;
			// The Present enum value is cast to int before being passed to FormatUrl, and any
			// NavigateUrl from markup is replaced.
			this.NavigateUrl=urlData.FormatUrl("Promotes", new object[] { (int)Lanvoza.SystemServices.Globals.ePromoteType.Present });


			base.Render(writer);
		}
		 
	} 
}
