/*
 * LinkButton form of the draw button, with the same fixed ID as the other forms and the same
 * caption fallback to the IDS_Button_Draw resource when Text is empty.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestDrawLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_Advance_AddRequestDrawButton";

        public Common_Advance_AddRequestDrawLinkButton()
        {
            base.ID = "btn_Common_Advance_AddRequestDrawButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Runs on every render, but a caption set in markup or code is left alone.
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
            set
            {
            }
        }
    }
}
