/*
 * Literal always answering to TagID, because the overridden ID setter discards every value.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_AllWeight : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AllWeight";
        public Common_ShoppingCart_AllWeight()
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
