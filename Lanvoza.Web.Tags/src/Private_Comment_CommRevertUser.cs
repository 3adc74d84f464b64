/*
 * Literal that, during data binding inside a template, shows the current item's ReplyUserName
 * HTML-encoded. Its ID is fixed to TagID.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Web.Tags
{
    public class Private_Comment_CommRevertUser : Literal
    {
        public const string TagID = "lit_Private_Comment_CommRevertUser";
        public Private_Comment_CommRevertUser()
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
            // Page.GetDataItem throws when no data-binding context is active.
            object replyUserName = DataBinder.Eval(Page.GetDataItem(), "ReplyUserName");
            // Null or DBNull leaves Text unchanged. Encoding keeps markup characters in the name
            // from being emitted raw.
            if ((replyUserName != null) && (replyUserName != DBNull.Value))
            {
                Text = HttpUtility.HtmlEncode((string)replyUserName);
            }
            base.OnDataBinding(e);
        }
    }
}
