/*
 * LinkButton form of the refund Next control, with its ID pinned to TagID and an empty caption
 * filled from RefundOrders IDS_Button_Next before rendering.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_NextLinkButton : LinkButton
    {
        public Common_RefundOrder_NextLinkButton()
        {
            base.ID = TagID;
        }

        public const string TagID = "btn_Common_RefundOrder_NextButton";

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
            // Runs after markup and code-behind have set Text, so only a null or empty caption is
            // replaced by the resource text.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("RefundOrders", "IDS_Button_Next");
            }
            base.Render(writer);
        }
    }
}
