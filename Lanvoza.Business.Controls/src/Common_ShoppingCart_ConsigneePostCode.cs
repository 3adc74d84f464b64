using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Consignee postcode input. Its ID always equals TagID, because the ID setter discards
    /// assignments.
    /// </summary>
    public class Common_ShoppingCart_ConsigneePostCode : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_ConsigneePostCode";
        public Common_ShoppingCart_ConsigneePostCode()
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
