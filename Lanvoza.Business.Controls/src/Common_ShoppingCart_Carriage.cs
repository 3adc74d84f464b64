using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Carriage text. Its ID always equals TagID, because the ID setter discards assignments.
    /// </summary>
    public class Common_ShoppingCart_Carriage : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_Carriage";
        public Common_ShoppingCart_Carriage()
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
