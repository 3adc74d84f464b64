/*
 * Literal whose ID always reads as TagID, since the constructor sets it and the overridden setter
 * ignores reassignment.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_UserName : Literal
    {
        public Common_RefundOrder_UserName()
        {
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_RefundOrder_UserName";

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
