/*
 * A Button with a fixed ID that falls back to a localized search caption when no text is set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    public class Common_OrderManage_QueryButton : Button
    {
        /// <summary>
        /// The link and image-link variants share this ID string.
        /// </summary>
        public const string TagID = "btn_Common_OrderManage_QueryButton";
        public Common_OrderManage_QueryButton()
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
            // Checked at render time, so any text set in markup or code wins; null or empty text
            // takes UserOrders/IDS_Button_Search.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserOrders", "IDS_Button_Search");
            }
            base.Render(writer);
        }
    }
}
