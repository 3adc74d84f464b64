/*
 * A Literal pinned to the ID in TagID, so it can be located and filled with text.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_GiftPrice : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_GiftPrice";
        /// <summary>
        /// The setter discards values, so the ID never changes.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_GiftPrice()
        {
            base.ID = TagID;
        }
    }
}
