/*
 * A Literal whose ID stays TagID: it is set once in the constructor, while later ID assignments
 * are dropped.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Article_Description : Literal
    {
        public const string TagID = "lit_Common_Article_Description";

        public Common_Article_Description()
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
