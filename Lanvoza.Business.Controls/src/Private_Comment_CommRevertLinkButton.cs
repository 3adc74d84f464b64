/*
 * LinkButton variant of the reply control, with a shared fixed ID and a UserProductReviews
 * IDS_Label_Reply caption when none is given.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommRevertLinkButton : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Private_Comment_CommRevertButton";

        public Private_Comment_CommRevertLinkButton()
        {
            base.ID = "btn_Private_Comment_CommRevertButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Captions set before rendering take priority.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UserProductReviews", "IDS_Label_Reply");
            }
            // LinkButton writes the anchor and its postback script.
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Ignored assignments keep the ID fixed.
            set
            {
            }
        }
    }
}
