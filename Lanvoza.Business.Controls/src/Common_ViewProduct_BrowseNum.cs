/*
 * Literal for a product's view count; the ID setter ignores assignments, so GroupPurchaseDetails
 * always finds it under TagID and writes VistiCounts into it.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商品详细页中的浏览次数
    /// </summary>
    public class Common_ViewProduct_BrowseNum : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Common_ViewProduct_BrowseNum";

        public Common_ViewProduct_BrowseNum()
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
