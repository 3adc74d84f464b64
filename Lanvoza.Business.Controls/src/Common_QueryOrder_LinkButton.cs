/*
 * A LinkButton with a fixed ID that supplies a localized caption when no text is set.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Business.Controls
{
    public class Common_QueryOrder_LinkButton : LinkButton
    {
        /// <summary>
        /// Same ID string as the plain and image variants.
        /// </summary>
        public const string TagID = "btn_Common_QueryOrder_Button";
        public Common_QueryOrder_LinkButton()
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
            // OrderStatusDetails/IDS_Label_Refer.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_Label_Refer");
            }
            base.Render(writer);
        }
    }
}
