/*
 * Renders a LinkButton with a fixed ID whose caption falls back, at render time, to the
 * IDS_Label_Payment entry of the OrderStatusDetails global resources when its text is empty.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;

using System.Web;

namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_PayLinkButton : LinkButton
    {
        public const string TagID = "btn_Common_QueryOrder_PayButton";

        public Common_QueryOrder_PayLinkButton()
        {
            base.ID = TagID;
        }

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
            // Text from markup or code is kept; only a null or empty text is replaced.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text =(string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_Label_Payment");
            }
            base.Render(writer);
        }
    }
}
