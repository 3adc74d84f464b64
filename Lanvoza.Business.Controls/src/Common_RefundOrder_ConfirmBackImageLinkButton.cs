/*
 * A control with a fixed ID that supplies a localized caption when no text is set.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Derives from LinkButton and uses the same ConFirmBack ID string as
    /// Common_RefundOrder_ConFirmBackLinkButton.
    /// </summary>
    public class Common_RefundOrder_ConfirmBackImageLinkButton : LinkButton
    {
        #region Vars
        public const string TagID = "btn_Common_RefundOrder_ConFirmBackButton";
        #endregion

        public Common_RefundOrder_ConfirmBackImageLinkButton()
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
