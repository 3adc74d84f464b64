/*
 * Button with its ID pinned to TagID whose empty caption is replaced by a fixed literal written in
 * the code rather than looked up in a resource file.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_ConfirmBackButton : Button
    {
        public Common_RefundOrder_ConfirmBackButton()
        {
            base.ID = TagID;
        }
        public const string TagID = "btn_Common_RefundOrder_ConfirmBackButton";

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
            // At render time only a null or empty Text is replaced, so any caption from markup or
            // code-behind stays.
            if (string.IsNullOrEmpty(Text))
            {
                Text = "返回上一页";
            }
            base.Render(writer);
        }

    }
}
