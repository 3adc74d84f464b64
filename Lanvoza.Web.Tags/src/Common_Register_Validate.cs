/*
 * Plain text box for the registration form. Its server ID is fixed to TagID, and ID assignments
 * from markup or code are ignored.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Register_Validate : TextBox
    {
        public const string TagID = "txt_Common_Register_Validate";

        public Common_Register_Validate()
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
    }
}
