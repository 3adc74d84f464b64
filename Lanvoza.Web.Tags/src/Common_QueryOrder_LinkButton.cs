/*
 * LinkButton that shares the QueryOrder button TagID, keeps that ID against later assignments and
 * falls back to the OrderStatusDetails IDS_Label_Refer caption.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_LinkButton : LinkButton
    {
        public Common_QueryOrder_LinkButton()
        {
            base.ID = TagID;
        }

        public const string TagID = "btn_Common_QueryOrder_Button";

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {

            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Checked just before rendering, so a caption from markup or code-behind is left as it
            // is.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_Label_Refer");
            }
            base.Render(writer);
        }
    }
}
