/*
 * Registration link shown only to visitors who are neither members nor agents. For them it rebases
 * ImageUrl on the skin path, sets the register label and URL, and renders as a hyperlink.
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
	public class Common_Link_CreateUser : HyperLink
	{
		protected override void Render(HtmlTextWriter writer)
		{
			// Returning before base.Render writes nothing at all, so members and agents see no
			// link.
			if (HiContext.Current.User.IsMember || HiContext.Current.User.IsAgent)
			{
				return;
			}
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
			this.Text = (string)HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_Register");
			this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("register");
			base.Render(writer);
		}
	}
}
