/*
 * A LinkButton with a fixed ID. When no Text has been set, its caption falls back at render time
 * to IDS_Button_RequestNext from the RequestBalanceDraw global resources.
 */
namespace Lanvoza.Business.Controls
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestNextLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_Advance_AddRequestNextButton";

        public Common_Advance_AddRequestNextLinkButton()
        {
            base.ID = "btn_Common_Advance_AddRequestNextButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Only a null or empty Text is replaced, so a caption given elsewhere wins.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_Button_RequestNext");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Ignored, so the ID stays the TagID value.
            set
            {
            }
        }
    }
}
