/*
 * A Literal with the fixed ID from TagID that starts out hidden.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_GiftCostPirce : Literal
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
            // Hidden by default: nothing renders until Visible is set to true, though Text can
            // still be assigned before then.
            base.Visible = false;
        }
    }
}
