/*
 * TextBox fixed to the ID in TagID; the constructor sets it through base.ID, and the overridden
 * setter throws away later assignments.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_Result : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_Result";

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

        public Common_ChangePassword_Result()
        {
            base.ID = "txt_Common_ChangePassword_Result";
        }
    }
}
