/*
 * A LinkButton with a fixed ID that supplies a localized OK caption when no text is set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    public class Common_ProductNotify_OKLinkButton : LinkButton
    {
        /// <summary>
        /// Same ID string as the plain and image-link variants.
        /// </summary>
        public const string TagID = "txt_Common_ProductNotify_OKButton";

        public override string ID
        {
            get { return base.ID; }
            set
            {
            }
        }

        public Common_ProductNotify_OKLinkButton()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Checked at render time, so any text set earlier wins; null or empty text takes
            // ProductConsultations/IDS_Button_OK.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("ProductConsultations", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }
}
