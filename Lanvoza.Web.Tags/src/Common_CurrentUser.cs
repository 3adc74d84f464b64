/*
 * A Literal that shows either a logged-in text followed by the user name or a not-logged-in text,
 * chosen on each render from the current user.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System.Web;
    using System.Web.UI.WebControls;

    public class Common_CurrentUser : Literal
    {
        /// <summary>
        /// Both texts start as entries from the global "Resources" file, read when the control is
        /// constructed. Setting LoginText or NotLoginText replaces them.
        /// </summary>
        private string notLoginText = ((string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Label_NotLogin"));
        private string loginText = ((string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Label_CurrentUser"));

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            User user = HiContext.Current.User;
            if (!user.IsAnonymous)
            {
                // LoginText is joined directly to the user name with no separator, so any spacing
                // must be part of the text itself.
                this.Text = this.LoginText + user.Username;
            }
            else
            {
                this.Text = this.NotLoginText;
            }
            base.Render(writer);
        }

        public string NotLoginText
        {
            get
            {
                return this.notLoginText;
            }
            set
            {
                this.notLoginText = value;
            }
        }

        public string LoginText
        {
            get
            {
                return this.loginText;
            }
            set
            {
                this.loginText = value;
            }
        }
    }
}
