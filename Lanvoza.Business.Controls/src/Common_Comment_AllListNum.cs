/*
 * Literal whose ID is fixed to TagID; the ID setter ignores assignments, so the constructor's
 * value is the one the page sees.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_Comment_AllListNum : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Common_Comment_AllListNum";

        public Common_Comment_AllListNum()
        {
            base.ID = "lit_Common_Comment_AllListNum";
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
