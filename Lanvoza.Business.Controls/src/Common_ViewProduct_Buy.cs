/*
 * Buy link on the product page, filled by GroupPurchaseDetails with product id, auction type,
 * stock and closing time; its ID always stays TagID.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商品详细页中的购买链接（按销售方式显示购买、预定或已结束）
    /// </summary>
    public class Common_ViewProduct_Buy : Private_ShoppingCart
    {
        public const string TagID = "lit_Common_ViewProduct_Buy";

        public Common_ViewProduct_Buy()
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
