/*
 * A Literal pinned to the ID TagID: the constructor sets it on the base and the ID setter ignores
 * later values.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_InpourUserName : Literal
    {
        public const string TagID = "lit_Common_Advance_InpourUserName";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_Advance_InpourUserName()
        {
            base.ID = TagID;
        }
    }
}
