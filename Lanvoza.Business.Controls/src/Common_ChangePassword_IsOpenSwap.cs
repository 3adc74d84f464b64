/*
 * A YesNoRadioButtonList whose ID is pinned to TagID; the constructor sets it on the base and the
 * overriding ID setter ignores later assignments.
 */
using ASPNET.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_IsOpenSwap : YesNoRadioButtonList
    {
        public const string TagID = "radio_Common_ChangePassword_IsOpenSwap";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ChangePassword_IsOpenSwap()
        {
            base.ID = TagID;
        }
    }
}
