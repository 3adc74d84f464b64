/*
 * Hyperlink to the promotions page for the Give promote type; before rendering it maps its image
 * path to the app root or the skin, sets a default caption and replaces its target URL.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
namespace Lanvoza.Web.Tags
{
	public class Common_PromoteCenter_Give : HyperLink
	{
		 

		protected override void Render(HtmlTextWriter writer)
		{
			if (!string.IsNullOrEmpty(this.ImageUrl))
			{
				if (this.ImageUrl.StartsWith("~"))
				{
					// Only the "~" form is resolved through the application; the branches below
					// prefix the skin path instead.
					this.ImageUrl = ResolveUrl(this.ImageUrl);
				}
				else if (this.ImageUrl.StartsWith("/"))
				{
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + this.ImageUrl;
				}
				else
				{
					// The slash is added so skin path S and "g.gif" join to S/g.gif rather than
					// running together.
					this.ImageUrl = Lanvoza.SystemServices.Globals.GetSkinPath() + "/" + this.ImageUrl;
				}
			}
			if (string.IsNullOrEmpty(Text))
			{
				Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Give");
			}
			SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
			// NavigateUrl is always overwritten here, so a target set in markup never reaches the
			// output.
			this.NavigateUrl = urlData.FormatUrl("Promotes", new object[] { (int)Lanvoza.SystemServices.Globals.ePromoteType.Give });


			base.Render(writer);
		}
		 
	} 
}
