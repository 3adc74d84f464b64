/*
 * Button fixed to the TagID name that, when left without Text, shows the TOCoupon caption from the
 * SubmitOrder global resources at render time.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_CouponButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_CouponButton";
        public Common_ShoppingCart_CouponButton()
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
            // Evaluated only at render, so Text set earlier in markup or code takes precedence.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_FormField_TOCoupon");
            }
            base.Render(writer);
        }
    }
}
