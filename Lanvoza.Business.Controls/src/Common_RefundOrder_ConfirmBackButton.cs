/*
 * A Button with a fixed ID that supplies a localized caption when no text is set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_ConfirmBackButton : Button
    {
        /// <summary>
        /// Spelled ConfirmBack, lowercase f, so it differs from the link variants' ConFirmBack
        /// string.
        /// </summary>
        public const string TagID = "btn_Common_RefundOrder_ConfirmBackButton";
        public Common_RefundOrder_ConfirmBackButton()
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
