using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Consignee handset input. Its ID always equals TagID, because the ID setter discards
    /// assignments.
    /// </summary>
    public class Common_ShoppingCart_ConsigneeHandSet : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_ConsigneeHandSet";
        public Common_ShoppingCart_ConsigneeHandSet()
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
