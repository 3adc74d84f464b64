/*
 * A Literal whose ID is always lit_Common_ShoppingCart_ProductNum: the constructor sets it and the
 * ID setter discards any other value, so a parent control can find it through TagID.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_ShoppingCart_ProductNum : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_ProductNum";

        public Common_ShoppingCart_ProductNum()
        {
            base.ID = Common_ShoppingCart_ProductNum.TagID;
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
