/*
 * Image link button that shares Common_ShoppingCart_CouponButton.TagID as its fixed ID. When Text
 * is empty, it renders with the TOCoupon caption from the SubmitOrder resources.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_CouponImageLinkButton : ImageLinkButton
    {
        public Common_ShoppingCart_CouponImageLinkButton()
        {
            // Uses the coupon button's ID, so this control and that button cannot share one naming
            // container without duplicate IDs.
            base.ID = Common_ShoppingCart_CouponButton.TagID;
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
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_FormField_TOCoupon");
            }
            base.Render(writer);
        }
    }
}
