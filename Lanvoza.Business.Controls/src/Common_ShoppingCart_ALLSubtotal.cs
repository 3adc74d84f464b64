/*
 * Literal whose ID stays TagID, because assignments to ID are swallowed by the empty setter.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_ALLSubtotal : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_ALLSubtotal";
        public Common_ShoppingCart_ALLSubtotal()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }
}
