/*
 * A Button with a fixed ID that supplies a localized caption when no text is set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_ConfirmButton : Button
    {
        /// <summary>
        /// The image-link and link variants share this ID string.
        /// </summary>
        public const string TagID = "btn_Common_RefundOrder_ConfirmButton";
        public Common_RefundOrder_ConfirmButton()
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
            // RefundOrdersConfirm/IDS_Button_Refund.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_Button_Refund");
            }
            base.Render(writer);
        }
    }
}
