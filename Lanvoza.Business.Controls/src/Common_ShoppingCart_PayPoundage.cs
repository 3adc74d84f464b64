/*
 * Literal whose ID is set once to TagID in the constructor; the empty setter ignores any later
 * write to ID.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_PayPoundage : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_PayPoundage";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        

        public Common_ShoppingCart_PayPoundage()
        {
            base.ID = TagID;
        }
    }
}
