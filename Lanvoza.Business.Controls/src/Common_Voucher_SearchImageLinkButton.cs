/*
 * An ImageLinkButton version of the coupon search button. Its ID is fixed to TagID, shared with
 * the Button and LinkButton versions, and an empty Text is replaced at render time with the
 * caption from the MyCoupons resource.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Voucher_SearchImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Voucher_SearchButton";

        public Common_Voucher_SearchImageLinkButton()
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
            // Only null or empty Text is replaced; a caption set beforehand is kept.
            if (String.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("MyCoupons", "IDS_Button_InsertCoupon");
            }
            base.Render(writer);

        }
    }
}
