/*
 * An ImageLinkButton with a fixed ID. When no Text has been set, its caption falls back at render
 * time to IDS_Button_RechargeConfirm from the RechargeConfirm global resources.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Web.Controls;
    using System.Web;
    using System.Web.UI;

    public class Common_Advance_InpourConfirmImageLinkButton : ImageLinkButton
    {
        /// <summary>
        /// This is the same string as in the Button and LinkButton variants, so whichever of the
        /// three a skin uses answers to one ID.
        /// </summary>
        public const string TagID = "btn_Common_Advance_InpourConfirmButton";

        public Common_Advance_InpourConfirmImageLinkButton()
        {
            base.ID = "btn_Common_Advance_InpourConfirmButton";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("RechargeConfirm", "IDS_Button_RechargeConfirm");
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
