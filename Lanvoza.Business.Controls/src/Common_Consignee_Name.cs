/*
 * TextBox with a constant ID; the overridden ID setter ignores values, so FindControl(TagID) finds
 * it.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_Consignee_Name : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Consignee_Name";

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

        public Common_Consignee_Name()
        {
            base.ID = "txt_Common_Consignee_Name";
        }
    }
}
