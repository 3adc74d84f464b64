/*
 * Literal that renders a link to the agent leave-comments page, using its own Text as the link
 * text. When leaving comments is switched off and IsShowParentNode is false, it also adds a script
 * that hides the link's parent element in the browser.
 */
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Link_AgentLeaveComments : Literal
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            string markup = string.Empty;
            // Text is replaced by the finished anchor markup before base.Render, which then writes
            // that markup out as the control's output.
            markup = string.Format("<a id=\"Link_user_AgentLeaveComments\" href=\"{0}\" >{1}</a>", Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentLeaveComments"), Text);

            SiteSettings settings = HiContext.Current.SiteSettings;
            // The script finds the anchor through the fixed id written just above, so only one
            // such link per page can be targeted reliably.
            if (!settings.EnableLeaveComment && !IsShowParentNode)
            {
                markup += "<script type=\"text/javascript\">";
                markup += "document.getElementById(\"Link_user_AgentLeaveComments\").parentNode.style.display=\"none\";";
                markup += "</script>";
            }
            Text = markup;
            base.Render(writer);
        }

        public bool IsShowParentNode
        {
            get
            {
                // An unset value counts as true, so the parent is hidden only when a page sets
                // this to false explicitly.
                if (this.ViewState["IsShowParentNode"] == null)
                {
                    return true;
                }
                else
                {
                    return (bool)this.ViewState["IsShowParentNode"];
                }
            }
            set { this.ViewState["IsShowParentNode"] = value; }
        }
    }
}
