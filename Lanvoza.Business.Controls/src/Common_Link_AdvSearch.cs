/*
 * Hyperlink to the product search page, labelled from the SimpleSearch resources; before
 * rendering, a non-empty ImageUrl is rebased on the current skin.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	public class Common_Link_AdvSearch : HyperLink
	{

		protected override void Render(HtmlTextWriter writer)
		{
			// A "~" path goes through ResolveUrl, and a "/" path gets the skin path prefixed. Any
			// other path gets the skin path plus a slash, so "btn.gif" becomes the skin path
			// followed by "/btn.gif".
			if (!string.IsNullOrEmpty(base.ImageUrl))
			{
				if (base.ImageUrl.StartsWith("~"))
				{
					base.ImageUrl = ResolveUrl(base.ImageUrl);
				}
				else if (base.ImageUrl.StartsWith("/"))
				{
					base.ImageUrl = Globals.GetSkinPath() + base.ImageUrl;
				}
				else
				{
					base.ImageUrl = Globals.GetSkinPath() + "/" + base.ImageUrl;
				}
			}

			this.Text = (string)HttpContext.GetGlobalResourceObject("SimpleSearch", "IDS_Label_MoreSearch");
			this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("ProductSearch");

			base.Render(writer);

		}
	}
}
