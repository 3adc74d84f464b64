/*
 * Literal whose ID is fixed to TagID, since its ID setter discards any assigned value, so it
 * always answers to that constant name.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_AConsigneeAddress : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AConsigneeAddress";

        public Common_ShoppingCart_AConsigneeAddress()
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
