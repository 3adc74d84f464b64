/*
 * Image link button with its ID fixed to TagID; an empty caption is filled at render time from the
 * ShoppingCart resource IDS_Button_Shipping.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ShoppingCart_ContinueButton : ImageLinkButton
    {
        public const string TagID = "btn_Private_ShoppingCart_ContinueButton";

        public Private_ShoppingCart_ContinueButton()
        {
            base.ID = TagID;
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
                // Only an empty Text is replaced; any caption set beforehand stays.
                Text = (string)HttpContext.GetGlobalResourceObject("ShoppingCart", "IDS_Button_Shipping");
            }


            base.Render(writer);
        }
    }
}
