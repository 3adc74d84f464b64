/*
 * A Literal whose ID is fixed to TagID by the constructor; assignments through the ID property are
 * discarded, so lookups by TagID find it.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_InpourPayMentModeName : Literal
    {
        public const string TagID = "img_Common_Advance_InpourPayMentModeName";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_Advance_InpourPayMentModeName()
        {
            base.ID = TagID;
        }
    }
}
