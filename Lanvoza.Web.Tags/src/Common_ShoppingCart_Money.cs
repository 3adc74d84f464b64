/*
 * A Literal whose ID is always lit_Common_ShoppingCart_Money: the constructor sets it and the ID
 * setter ignores any other value, so a parent control can find it through TagID.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_ShoppingCart_Money : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_Money";

        public Common_ShoppingCart_Money()
        {
            base.ID = Common_ShoppingCart_Money.TagID;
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
