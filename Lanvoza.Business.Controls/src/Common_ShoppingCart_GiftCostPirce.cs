/*
 * Literal whose ID is fixed to TagID and which starts hidden; it renders nothing until a page sets
 * Visible to true.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_GiftCostPirce : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_GiftCostPirce";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_GiftCostPirce()
        {
            base.ID = TagID;
            this.Visible = false;
        }
    }
}
