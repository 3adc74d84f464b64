/*
 * ImageLinkButton form of the draw button; it shares TagID with the Button and LinkButton forms
 * and fills an empty caption from the RequestBalanceDrawConfirm resources at render time.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestDrawImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Advance_AddRequestDrawButton";

        public Common_Advance_AddRequestDrawImageLinkButton()
        {
            base.ID = "btn_Common_Advance_AddRequestDrawButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("RequestBalanceDrawConfirm", "IDS_Button_Draw");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Any assigned ID is dropped, keeping the value the constructor wrote to base.ID.
            set
            {
            }
        }
    }
}
