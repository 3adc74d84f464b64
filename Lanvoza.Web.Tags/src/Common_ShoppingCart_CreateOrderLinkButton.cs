/*
 * A LinkButton with a fixed ID that falls back to the IDS_Button_CreateOrder caption from the
 * SubmitOrder resources when its Text is empty at render time.
 */
using Lanvoza.Web.Controls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_CreateOrderLinkButton : LinkButton
    {
        public Common_ShoppingCart_CreateOrderLinkButton()
        {
            // Shares the ID string of Common_ShoppingCart_CreateOrderButton.TagID.
            base.ID = "btn_Common_ShoppingCart_CreateOrderButton";
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The lookup happens only during rendering and only when no Text was given.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (String)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_Button_CreateOrder");
            }
            base.Render(writer);
        }
    }
}
