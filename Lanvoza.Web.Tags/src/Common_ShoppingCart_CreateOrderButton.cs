/*
 * A plain Button whose ID is kept at TagID; unlike the link variants, it sets no default caption.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 购物车生成订单按钮
    /// </summary>
    public partial class Common_ShoppingCart_CreateOrderButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_CreateOrderButton";

        public Common_ShoppingCart_CreateOrderButton()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// The setter ignores values, so IDs given in markup have no effect.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

    }
}
