/*
 * Literal that, when no text was set, shows the UserShippingAddresses IDS_Add_Shipping_Many
 * message filled with the site's ShippingAddressQuantity setting.
 */
using System.Web;
using System.Web.UI;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_MaxNum : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lbl_Common_Consignee_MaxNum";

        public Common_Consignee_MaxNum()
        {
            base.ID = "lbl_Common_Consignee_MaxNum";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                SiteSettings config = HiContext.Current.SiteSettings;
                // The setting goes into any {0} placeholder in the resource text; with a quantity
                // of 5, "{0}" becomes "5". A null resource string would make string.Format throw
                // ArgumentNullException.
                Text = string.Format((string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Add_Shipping_Many"), config.ShippingAddressQuantity);
            }
            base.Render(writer);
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
    }
}
