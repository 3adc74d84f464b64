/*
 * An ImageLinkButton with a fixed ID that falls back to a localized search caption when no text is
 * set.
 */
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    public class Common_OrderManage_QueryImageLinkButton : ImageLinkButton
    {
        /// <summary>
        /// Same ID string as the plain and link query buttons.
        /// </summary>
        public const string TagID = "btn_Common_OrderManage_QueryButton";
        public Common_OrderManage_QueryImageLinkButton()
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
            // UserOrders/IDS_Button_Search.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserOrders", "IDS_Button_Search");
            }
            base.Render(writer);
        }
    }
}
