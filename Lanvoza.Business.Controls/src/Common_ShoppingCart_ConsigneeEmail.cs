using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Consignee email input. Its ID always equals TagID, because the ID setter discards
    /// assignments.
    /// </summary>
    public class Common_ShoppingCart_ConsigneeEmail : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_ConsigneeEmail";
        public Common_ShoppingCart_ConsigneeEmail()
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
