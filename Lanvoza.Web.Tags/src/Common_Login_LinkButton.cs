/*
 * A LinkButton with the shared login-button ID. When Text is empty at render time, it takes its
 * caption from global resource class "Login", key "IDS_Button_Login".
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Login_LinkButton : LinkButton
    {
        public const string TagID = "btn_Common_Login_Button";

        public Common_Login_LinkButton()
        {
            base.ID = Common_Login_LinkButton.TagID;
        }

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Text set in markup or code is left alone; only a null or empty caption is replaced.
            if (string.IsNullOrEmpty(Text))
                Text = (string)HttpContext.GetGlobalResourceObject("Login", "IDS_Button_Login");
            base.Render(writer);
        }
    }
}
