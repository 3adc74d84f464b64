/*
 * Literal always named TagID; the overridden ID setter discards values, so only the constructor's
 * name remains.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_AConsigneeTel : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AConsigneeTel";

        public Common_ShoppingCart_AConsigneeTel()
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
