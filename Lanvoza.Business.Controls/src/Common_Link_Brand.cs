/*
 * Hyperlink to the all-brands page, labelled from the MasterPage resources; a non-empty ImageUrl
 * is rebased on the skin path, as in the other Common_Link controls, before HyperLink renders.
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
	public class Common_Link_Brand : HyperLink
	{

		protected override void Render(HtmlTextWriter writer)
		{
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
			// Text and NavigateUrl are overwritten on every render, replacing any values given in
			// markup.
			this.Text = (string)HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_Brand");
			this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("allBrand");
			base.Render(writer);

		}
	}
}
