/*
 * A Literal whose ID is fixed to TagID, so containers such as Common_LoginDecide can find it under
 * "lit_Common_ShoppingCart_Money" and set the cart total as its text.
 */
using System.Web.UI.WebControls;


namespace Lanvoza.Business.Controls
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;

    public class Common_ShoppingCart_Money : Literal {

        public const string TagID = "lit_Common_ShoppingCart_Money";

        /// <summary>
        /// The setter ignores any value, so an ID given in markup never replaces TagID.
        /// </summary>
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

        /// <summary>
        /// The ID is assigned through base.ID because the overridden setter discards values.
        /// </summary>
        public Common_ShoppingCart_Money() {
            base.ID = TagID;
        }
    }
}
