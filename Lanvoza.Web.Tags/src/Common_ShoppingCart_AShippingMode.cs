/*
 * Supplies a Literal whose ID cannot be changed from TagID, so the control can be reached through
 * that one constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    ///显示配送方式名称
    /// </summary>
    public partial class Common_ShoppingCart_AShippingMode : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AShippingMode";
        /// <summary>
        /// The getter returns the base value set in the constructor, and the setter does nothing.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_AShippingMode()
        {
            base.ID = TagID;
        }
    }
}
