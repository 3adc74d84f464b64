/*
 * A Button fixed to TagID, which the login text boxes name as their default button. When no text
 * is set, it renders the IDS_Button_Login string from the Login global resources, so text set in
 * markup or code takes precedence.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Login_Button : Button
    {
        public const string TagID = "btn_Common_Login_Button";

        public Common_Login_Button()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = HttpContext.GetGlobalResourceObject("Login", "IDS_Button_Login") as string;
            }
            base.Render(writer);
        }
    }
}
