/*
 * ImageLinkButton twin of the Clear Button, with the same fixed ID, so only one of the Clear
 * variants fits a naming container, and the same UserShippingAddresses default caption.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_ClearImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Consignee_ClearButton";

        public Common_Consignee_ClearImageLinkButton()
        {
            base.ID = "btn_Common_Consignee_ClearButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // The lookup happens only for a null or empty Text at render.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Clear");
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
