/*
 * Image-based registration submit button on HiImageButton; its TagID is the same string as the
 * plain and link register buttons, so only one of them fits a naming container.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    ///注册图片注册按钮
    /// </summary>
    public class Common_Register_ImageButton : HiImageButton
    {
        public new const string TagID = "btn_Common_Register_Button";

        public Common_Register_ImageButton()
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
            // Empty Text is filled from Register/IDS_Button_SubmitRegister before the base
            // renders.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = HttpContext.GetGlobalResourceObject("Register", "IDS_Button_SubmitRegister") as string;
            }
            base.Render(writer);
        }
    }
}
