/*
 * A Button with a fixed ID that supplies a localized OK caption when no text is set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    public class Common_ProductConsultation_OKButton : Button
    {
        /// <summary>
        /// The image-link and link variants share this ID string.
        /// </summary>
        public const string TagID = "btn_Common_ProductConsultation_OKButton";

        public override string ID
        {
            get { return base.ID; }
            set
            {
            }
        }

        public Common_ProductConsultation_OKButton()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Checked at render time, so any text set earlier wins; null or empty text takes the
            // ProductNotify class, key IDS_Button_OK.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("ProductNotify", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }
}
