using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Consignee telephone input. Its ID always equals TagID, because the setter discards
    /// assignments.
    /// </summary>
    public class Common_ShoppingCart_ConsigneeTel : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_ConsigneeTel";
        public Common_ShoppingCart_ConsigneeTel()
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
