/*
 * TextBox with the fixed ID in TagID, which markup cannot override because the ID setter does
 * nothing.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_Handset : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Consignee_Handset";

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

        public Common_Consignee_Handset()
        {
            base.ID = "txt_Common_Consignee_Handset";
        }
    }
}
