/*
 * Literal for points, shown under the fixed ID TagID; the ID setter accepts values but keeps
 * TagID.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_Point : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_Point";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        

        public Common_ShoppingCart_Point()
        {
            base.ID = TagID;
        }
    }
}
