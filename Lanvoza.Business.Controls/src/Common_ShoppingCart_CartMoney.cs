using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Cart total text. Its ID always equals TagID, because the ID setter discards assignments.
    /// </summary>
    public class Common_ShoppingCart_CartMoney : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_CartMoney";
        public Common_ShoppingCart_CartMoney()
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
