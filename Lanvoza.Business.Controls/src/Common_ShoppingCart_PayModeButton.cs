/*
 * Button for choosing the pay mode, with its ID pinned to TagID; the overriding setter turns every
 * assignment to ID into a no-op.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_PayModeButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_PayModeButton";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_PayModeButton()
        {
            base.ID = TagID;
        }
    }
}
