/*
 * Hyperlink to the promotions page for the Fee promote type, rewriting its image path and target
 * URL and defaulting its caption each time it renders.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
namespace Lanvoza.Web.Tags
{
	public class Common_PromoteCenter_Fee : HyperLink
	{
		 

		protected override void Render(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(this.ImageUrl))
			{
				// App-relative "~" paths go through ResolveUrl; every other path is taken as
				// relative to the current skin.
				if (this.ImageUrl.StartsWith("~"))
				{
					this.ImageUrl = ResolveUrl(this.ImageUrl);
				}
				else if (this.ImageUrl.StartsWith("/"))
				{
					// A leading slash is kept as the separator, so skin path S plus "/f.gif" gives
					// S/f.gif.
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + this.ImageUrl;
				}
				else
				{
					// Without a leading slash one is inserted, so "f.gif" also gives S/f.gif.
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + "/" + this.ImageUrl;
				}
			}
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Fee");
			}

			SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
			// The target is always rebuilt from the Promotes format and the Fee type's integer
			// value, replacing any NavigateUrl given in markup.
			this.NavigateUrl = urlData.FormatUrl("Promotes", new object[] { (int)Lanvoza.SystemServices.Globals.ePromoteType.Fee });


			base.Render(writer);
		}
		 
	} 
}
