/*
 * A literal that, for agents and members, replaces its text with the MasterPage greeting format
 * filled with the username as {0}. Other users see whatever Text was set beforehand.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.SystemServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class LoginTags : Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (HiContext.Current.User.IsAgent || HiContext.Current.User.IsMember)
            {
                base.Text = string.Format((string) HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_LoginTags"), HiContext.Current.User.Username);
            }
            base.Render(writer);
        }
    }
}
