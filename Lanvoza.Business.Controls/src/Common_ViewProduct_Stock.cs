/*
 * Literal with an immovable ID: TagID is set in the constructor and the ID setter swallows all
 * other values.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_Stock : Literal
    {
        public const string TagID = "lit_Common_ViewProduct_Stock";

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

        public Common_ViewProduct_Stock()
        {
            base.ID = TagID;
        }
    }
}
