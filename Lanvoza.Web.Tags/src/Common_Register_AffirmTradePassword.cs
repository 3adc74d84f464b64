/*
 * Masked registration text box whose server ID stays TagID, whatever markup or code later assigns
 * to it.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Register_AffirmTradePassword : TextBox
    {
        public const string TagID = "txt_Common_Register_AffirmTradePassword";

        public Common_Register_AffirmTradePassword()
        {
            base.ID = TagID;
            this.TextMode = TextBoxMode.Password;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }

            // The setter drops every value, so the getter keeps returning the TagID set in the
            // constructor.
            set
            {
            }
        }
    }
}
