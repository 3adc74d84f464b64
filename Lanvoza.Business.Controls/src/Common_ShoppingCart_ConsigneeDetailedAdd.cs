using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Detailed address input. Its ID always equals TagID, because the ID setter discards
    /// assignments.
    /// </summary>
    public class Common_ShoppingCart_ConsigneeDetailedAdd : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_ConsigneeDetailedAdd";
        public Common_ShoppingCart_ConsigneeDetailedAdd()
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
