/*
 * A Literal that carries the fixed ID held in TagID: the constructor writes it to the base, and
 * the override refuses later changes.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 显示支付方式名称
    /// </summary>
    public partial class Common_ShoppingCart_APayment : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_APayment";
        /// <summary>
        /// Any ID assigned later, from markup or from code, is dropped.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_APayment()
        {
            base.ID = TagID;
        }
    }
}
