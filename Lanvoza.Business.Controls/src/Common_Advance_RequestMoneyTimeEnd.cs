/*
 * A Calendar whose ID is held at TagID: the constructor assigns it and the ID setter ignores any
 * later value.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_RequestMoneyTimeEnd : Calendar
    {
        public const string TagID = "lit_Common_Advance_RequestMoneyTimeEnd";

        public Common_Advance_RequestMoneyTimeEnd()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
