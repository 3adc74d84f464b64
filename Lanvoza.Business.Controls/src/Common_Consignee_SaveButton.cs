/*
 * Submit Button with a fixed ID whose caption, if empty, is the UserShippingAddresses
 * IDS_Button_Save label.
 */
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_SaveButton : System.Web.UI.WebControls.Button
    {
        public const string TagID = "btn_Common_Consignee_SaveButton";

        public Common_Consignee_SaveButton()
        {
            base.ID = "btn_Common_Consignee_SaveButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Captions supplied by the page stay, and the resource fills only a null or empty Text
            // at render.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UserShippingAddresses", "IDS_Button_Save");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // ID assignments are ignored.
            set
            {
            }
        }
    }
}
