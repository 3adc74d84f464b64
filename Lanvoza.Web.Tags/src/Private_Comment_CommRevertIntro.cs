/*
 * Literal that, during data binding inside a template, shows the current item's ReplyContent
 * HTML-encoded. Its ID is fixed to TagID.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Web.Tags
{
    public class Private_Comment_CommRevertIntro : Literal
    {
        public const string TagID = "lit_Private_Comment_CommRevertIntro";
        public Private_Comment_CommRevertIntro()
            : base()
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

        protected override void OnDataBinding(EventArgs e)
        {
            // Needs an active data-binding context for Page.GetDataItem, or the call throws.
            object replyContent = DataBinder.Eval(Page.GetDataItem(), "ReplyContent");
            // Null or DBNull leaves Text as it was. A non-string value makes the cast throw.
            if ((replyContent != null) && (replyContent != DBNull.Value))
            {
                Text = HttpUtility.HtmlEncode((string)replyContent);
            }
            base.OnDataBinding(e);
        }
    }
}
