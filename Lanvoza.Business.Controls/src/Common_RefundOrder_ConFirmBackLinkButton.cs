/*
 * A LinkButton with a fixed ID that supplies a localized caption when no text is set.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_ConFirmBackLinkButton : LinkButton
    {
        /// <summary>
        /// Note the capital F in ConFirm; ConfirmBackImageLinkButton uses this same string.
        /// </summary>
        public const string TagID = "btn_Common_RefundOrder_ConFirmBackButton";
        public Common_RefundOrder_ConFirmBackLinkButton()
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
            // RefundOrdersConfirm/IDS_Button_RefundBak.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_Button_RefundBak");
            }
            base.Render(writer);
        }
    }
}
