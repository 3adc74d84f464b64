using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Consignee address input. Its ID always equals TagID, because the ID setter discards
    /// assignments.
    /// </summary>
    public class Common_ShoppingCart_ConsigneeAddress : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_ConsigneeAddress";
        public Common_ShoppingCart_ConsigneeAddress()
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
