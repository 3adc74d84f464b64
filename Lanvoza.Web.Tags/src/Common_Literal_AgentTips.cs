/*
 * Writes a fixed notice in a div with class clewinfor, telling an agent that their sub-site has no
 * bound independent domain yet, when the current user's URL binding is unapproved or their SiteUrl
 * is empty; otherwise it writes nothing.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Literal_AgentTips : LiteralControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            SiteSettings settings = HiContext.Current.User.Settings;
            if (!settings.IsUrlBindApproved || string.IsNullOrEmpty(settings.SiteUrl))
            {
                string text = "<div class=\"clewinfor\">您的代理子站点尚未绑定独立域名，请联系管理员绑定，这里的设置必须待绑定独立域名后方可生效。</div>";
                writer.Write(text);
                writer.WriteLine();
            }
        }
    }
}
