/*
 * A Literal whose ID is always TagID, because the ID setter discards assignments, which gives it a
 * fixed name for lookup by other code.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_IntroducedToFriend_ProductUrl : Literal
    {
        public const string TagID = "lit_Common_IntroducedToFriend_ProductUrl";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        public Common_IntroducedToFriend_ProductUrl()
        {
            base.ID = TagID;
        }
    }
}
