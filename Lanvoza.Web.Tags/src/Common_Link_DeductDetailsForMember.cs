/*
 * Literal that renders a link to the user deduction-details page with its Text as the link text.
 * For users who have a parent user and whose IsShowParentNode is false, it adds a script that
 * hides the link's parent element.
 */
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Link_DeductDetailsForMember:Literal
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            string markup = string.Empty;
            markup = string.Format("<a id=\"Link_user_AgentLeaveComments\" href=\"{0}\" >{1}</a>", Globals.GetSiteUrls().UrlData.FormatUrl("user_DeductDetails"), Text);
            // The script finds the anchor by the id written just above. Both conditions must hold,
            // so a user without a ParentUserId always sees the link.
            if (HiContext.Current.User.ParentUserId.HasValue && !IsShowParentNode)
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
                // An unset value counts as true, which means no hiding happens unless a page sets
                // this to false.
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
