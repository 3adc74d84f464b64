/*
 * A button pinned to the ID in TagID; the constructor sets it and the empty ID setter keeps it
 * from being changed. Its caption falls back to a global resource string.
 */
using Lanvoza.SystemServices;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Voucher_SearchButton : Button
    {
        public const string TagID = "btn_Common_Voucher_SearchButton";

        public Common_Voucher_SearchButton()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// 指定控件标识，禁止修改
        /// </summary>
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
            // This is checked at render time, so a Text set in markup or code is kept; only a null
            // or empty caption is replaced.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("MyCoupons", "IDS_Button_InsertCoupon");
            }
            base.Render(writer);
        }
    }
}
