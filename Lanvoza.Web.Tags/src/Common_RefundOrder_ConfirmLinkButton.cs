/*
 * LinkButton form of the refund confirm control: the constructor pins its ID to TagID, the setter
 * ignores later IDs, and rendering supplies the RefundOrdersConfirm IDS_Button_Refund caption when
 * none was set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_ConfirmLinkButton : LinkButton
    {
        public Common_RefundOrder_ConfirmLinkButton()
        {
            base.ID = TagID;
        }

        public const string TagID = "btn_Common_RefundOrder_ConfirmButton";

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
            // Checked just before rendering, after markup and code-behind have run, so only a null
            // or empty Text is replaced.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_Button_Refund");
            }
            base.Render(writer);
        }
    }
}
