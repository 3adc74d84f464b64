/*
 * Clear-cart image link button with a locked ID; when Text is empty, its caption defaults at
 * render time to the ShoppingCart resource IDS_Button_ClearCart.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ShoppingCart_ClearButton : ImageLinkButton
    {
        public const string TagID = "btn_Private_ShoppingCart_ClearButton";

        public Private_ShoppingCart_ClearButton()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// The empty setter keeps TagID, so handlers and lookups can rely on that ID.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {

            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("ShoppingCart", "IDS_Button_ClearCart");
            }


            base.Render(writer);
        }
    }
}
