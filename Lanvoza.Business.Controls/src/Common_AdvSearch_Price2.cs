/*
 * A TextBox whose ID is pinned to TagID, since the overriding ID setter discards every value
 * assigned to it.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_AdvSearch_Price2 : TextBox
    {
        public const string TagID = "txt_Common_AdvSearch_Price2";
        public Common_AdvSearch_Price2()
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
