/*
 * Submit-order button with its ID pinned to TagID. When its caption is left empty, the caption is
 * read at render time from the SubmitOrder global resource under IDS_Button_CreateOrder.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_CreateOrderButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_CreateOrderButton";

        public Common_ShoppingCart_CreateOrderButton()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so neither markup nor code can rename the button.
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_Button_CreateOrder");
            }


            base.Render(writer);
        }
    }
}
