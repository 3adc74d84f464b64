/*
 * Link-button form of the registration submit button, sharing the register button ID string and
 * pinned to it by an ID setter that ignores assignments.
 */
using System.Web;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店个人账户注册注册按钮
    /// </summary>
    public class Common_Register_LinkButton : System.Web.UI.WebControls.LinkButton
    {
        public new const string TagID = "btn_Common_Register_Button";

        public Common_Register_LinkButton()
            : base()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }


        protected override void Render(HtmlTextWriter writer)
        {
            // Only a missing caption is replaced; the as-cast returns null if the resource is
            // absent or not a string.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = HttpContext.GetGlobalResourceObject("Register", "IDS_Button_SubmitRegister") as string;
            }
            base.Render(writer);
        }
    }
}
