/*
 * Literal whose ID always reads as TagID, since the constructor sets it through base.ID and the
 * overridden setter ignores reassignment.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_OrderId : Literal
    {
        public Common_QueryOrder_OrderId()
        {
            base.ID = TagID;
        }

        public const string TagID = "txt_Common_QueryOrder_OrderId";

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
