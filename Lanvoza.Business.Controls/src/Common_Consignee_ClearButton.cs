/*
 * Submit Button with a fixed ID and a caption that, when empty, comes from the
 * UserShippingAddresses IDS_Button_Clear resource.
 */
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_ClearButton : System.Web.UI.WebControls.Button
    {
        public const string TagID = "btn_Common_Consignee_ClearButton";

        public Common_Consignee_ClearButton()
        {
            base.ID = "btn_Common_Consignee_ClearButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Captions set in markup or code are rendered unchanged.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Clear");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // The ID cannot be changed, because assignments are dropped.
            set
            {
            }
        }
    }
}
