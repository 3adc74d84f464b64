/*
 * Button whose ID is pinned to TagID and whose empty caption is filled with a fixed literal in the
 * code instead of a resource lookup.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_ConfirmButton : Button
    {
        public Common_RefundOrder_ConfirmButton()
        {
            base.ID = TagID;
        }

        public const string TagID = "btn_Common_RefundOrder_ConfirmButton";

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

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Runs at render time, so a caption assigned earlier in the page lifecycle takes
            // precedence over this literal.
            if (string.IsNullOrEmpty(Text))
            {
                Text = "确认申请退款";
            }
            base.Render(writer);
        }
    }
}
