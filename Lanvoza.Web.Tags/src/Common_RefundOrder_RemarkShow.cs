/*
 * Literal whose ID is held at TagID: the constructor assigns it through base.ID and the overridden
 * setter drops any later ID.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_RemarkShow : Literal
    {
        public Common_RefundOrder_RemarkShow()
        {
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_RefundOrder_RemarkShow";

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
