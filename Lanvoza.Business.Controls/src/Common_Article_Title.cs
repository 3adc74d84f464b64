/*
 * A Literal fixed to the ID TagID; the empty ID setter means markup cannot rename it.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Article_Title : Literal
    {
        public const string TagID = "lit_Common_Article_Title";
        public Common_Article_Title()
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
