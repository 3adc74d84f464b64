/*
 * HyperLink to the account home: it maps a relative ImageUrl onto the skin, fills an empty caption
 * from the IDS_Label_MyAccount resource, and picks the agent or user default URL. Managers get
 * nothing rendered.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_MyAccount : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
                if (base.ImageUrl.StartsWith("~"))
                {
                    this.ImageUrl = this.ResolveUrl(base.ImageUrl);
                }
                else
                {
                    if (base.ImageUrl.StartsWith("/"))
                    {
                        this.ImageUrl = Globals.GetSkinPath() + this.ImageUrl;
                    }
                    else
                    {
                        this.ImageUrl = Globals.GetSkinPath() + "/" + this.ImageUrl;
                    }
                }
            }
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Label_MyAccount");
            }
            // The user URL is the default; the agent check below replaces it, so an agent gets
            // user_AgentDefault.
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_UserDefault", new object[0]);
            if (HiContext.Current.User.IsAgent)
            {
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentDefault", new object[0]);
            }
            // The text and URL are still computed for managers, but nothing is written for them.
            if (!HiContext.Current.User.IsManager)
            {
                base.Render(writer);
            }
        }
    }
}
