/*
 * A Button with a fixed ID that supplies a localized OK caption when no text is set.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// The base type is named in full, as System.Web.UI.WebControls.Button.
    /// </summary>
    public class Common_ProductNotify_OKButton : System.Web.UI.WebControls.Button
    {
        /// <summary>
        /// The ID string starts with txt_ and is shared with the image-link and link variants.
        /// </summary>
        public const string TagID = "txt_Common_ProductNotify_OKButton";

        public override string ID
        {
            get { return base.ID; }
            set
            {
            }
        }

        public Common_ProductNotify_OKButton()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Checked at render time, so any text set earlier wins; null or empty text takes the
            // ProductConsultations class, key IDS_Button_OK.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("ProductConsultations", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }
}
