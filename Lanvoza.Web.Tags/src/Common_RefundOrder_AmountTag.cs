/*
 * Literal whose ID is held at TagID; the constructor sets it through base.ID and the overridden
 * setter ignores any ID assigned later.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_AmountTag : Literal
    {
        public Common_RefundOrder_AmountTag()
        {
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_RefundOrder_AmountTag";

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
