/*
 * A LinkButton with a fixed ID that supplies a localized caption when no text is set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_NextLinkButton : LinkButton
    {
        /// <summary>
        /// Same ID string as the plain and image-link variants.
        /// </summary>
        public const string TagID = "btn_Common_RefundOrder_NextButton";
        public Common_RefundOrder_NextLinkButton()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Checked at render time, so any text set earlier wins; null or empty text takes
            // RefundOrders/IDS_Button_Next.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("RefundOrders", "IDS_Button_Next");
            }
            base.Render(writer);
        }
    }
}
