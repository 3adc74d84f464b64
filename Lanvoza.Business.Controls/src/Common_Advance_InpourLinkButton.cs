/*
 * A LinkButton with a fixed ID. When no Text has been set, its caption falls back at render time
 * to IDS_Button_InpourRequest from the RechargeRequest global resources.
 */
namespace Lanvoza.Business.Controls
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_InpourLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_Advance_InpourButton";

        public Common_Advance_InpourLinkButton()
        {
            base.ID = "btn_Common_Advance_InpourButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Only a null or empty Text is replaced, so a caption given elsewhere wins.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_Button_InpourRequest");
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
