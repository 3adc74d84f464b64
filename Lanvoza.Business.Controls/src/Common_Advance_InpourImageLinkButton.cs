/*
 * An ImageLinkButton with a fixed ID. When no Text has been set, its caption falls back at render
 * time to IDS_Button_InpourRequest from the RechargeRequest global resources.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Web.Controls;
    using System.Web;
    using System.Web.UI;

    public class Common_Advance_InpourImageLinkButton : ImageLinkButton
    {
        /// <summary>
        /// This is the same string as in the Button and LinkButton variants, so any of the three
        /// answers to one ID.
        /// </summary>
        public const string TagID = "btn_Common_Advance_InpourButton";

        public Common_Advance_InpourImageLinkButton()
        {
            base.ID = "btn_Common_Advance_InpourButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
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
            // Ignored, so the ID stays fixed.
            set
            {
            }
        }
    }
}
