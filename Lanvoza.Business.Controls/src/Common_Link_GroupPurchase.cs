/*
 * Hyperlink to the group-purchase page with a MasterPage resource label. Before rendering, a
 * non-empty ImageUrl is rebased on the skin path: "~" is resolved, "/" is prefixed, and other
 * paths get the skin path and a slash.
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
	public class Common_Link_GroupPurchase : HyperLink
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
			// Label and target are set on every render, replacing any markup values.
			this.Text = (string)HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_GroupBuy");
			this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchase");
			base.Render(writer);
		}
	}
}
