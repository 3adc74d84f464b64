/*
 * TextBox whose ID is pinned to TagID; the constructor sets base.ID, and later ID assignments are
 * discarded.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_Email : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Consignee_Email";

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

        public Common_Consignee_Email()
        {
            base.ID = "txt_Common_Consignee_Email";
        }
    }
}
