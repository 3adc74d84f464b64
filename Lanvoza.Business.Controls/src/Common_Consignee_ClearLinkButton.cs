/*
 * LinkButton variant of the Clear control, with its ID fixed to TagID and its caption defaulting
 * to the UserShippingAddresses Clear label.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_ClearLinkButton : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_Consignee_ClearButton";

        public Common_Consignee_ClearLinkButton()
        {
            base.ID = "btn_Common_Consignee_ClearButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Text already supplied keeps priority, and the resource fills only a blank caption.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Clear");
            }
            // The base LinkButton writes the anchor.
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // IDs given in markup are ignored.
            set
            {
            }
        }
    }
}
