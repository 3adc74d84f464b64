/*
 * A Button fixed to the ID in TagID that, when no Text is given, shows a caption read from the
 * SubmitOrder global resources at render time.
 */
using Lanvoza.Web.Controls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_CouponButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_CouponButton";

        public Common_ShoppingCart_CouponButton()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Text set in markup or code wins; the resource lookup runs only when Text is null or
            // empty at render time.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (String)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_FormField_TOCoupon");
            }
            base.Render(writer);
        }
    }
}
