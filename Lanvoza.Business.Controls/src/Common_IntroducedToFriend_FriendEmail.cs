/*
 * A TextBox whose ID is always TagID, because the ID setter discards assignments, which gives the
 * field a fixed name for lookup by other code.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_IntroducedToFriend_FriendEmail : TextBox
    {
        public const string TagID = "txt_Common_IntroducedToFriend_FriendEmail";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_IntroducedToFriend_FriendEmail()
        {
            base.ID = TagID;
        }
    }
}
