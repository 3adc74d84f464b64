/*
 * A Literal that keeps TagID as its ID, so it can be located by that constant and given text.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_OrderOption : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_OrderOption";

        public Common_ShoppingCart_OrderOption()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// The setter discards every value.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
