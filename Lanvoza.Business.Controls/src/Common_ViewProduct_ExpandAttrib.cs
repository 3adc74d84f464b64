/*
 * Repeater for a product's extra attributes, bound to its Attributes list by GroupPurchaseDetails;
 * the ID setter drops values, so the control always keeps TagID.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商品详细页中的扩展属性列表
    /// </summary>
    public class Common_ViewProduct_ExpandAttrib : System.Web.UI.WebControls.Repeater
    {
        public const string TagID = "lit_Common_ViewProduct_ExpandAttrib";

        public Common_ViewProduct_ExpandAttrib()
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
