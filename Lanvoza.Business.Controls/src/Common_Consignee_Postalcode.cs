/*
 * TextBox with its ID pinned to TagID by the constructor; assignments to ID from markup or code
 * are dropped.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_Postalcode : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Consignee_Postalcode";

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

        public Common_Consignee_Postalcode()
        {
            base.ID = "txt_Common_Consignee_Postalcode";
        }
    }
}
