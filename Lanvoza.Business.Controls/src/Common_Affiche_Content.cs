/*
 * A plain Literal whose ID is fixed to TagID, because the overriding ID setter drops any value
 * assigned after construction.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Affiche_Content : Literal
    {
        public const string TagID = "lit_Common_Affiche_Content";
        public Common_Affiche_Content()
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
