/*
 * Link-button form of the create-order control: the constructor and the ignored setter fix its ID,
 * and Render replaces an empty Text with the SubmitOrder resource.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_CreateOrderLinkButton : LinkButton
    {
        public Common_ShoppingCart_CreateOrderLinkButton()
        {
            base.ID = "btn_Common_ShoppingCart_CreateOrderButton";
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                // Only an empty Text is replaced, so a caption set in markup or code is kept.
                Text = (string)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_Button_CreateOrder");
            }


            base.Render(writer);
        }
    }
}
