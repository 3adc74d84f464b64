/*
 * Literal for bound templates that shows the current item's ReplyUserName, HTML-encoded so that a
 * name containing markup is displayed as text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommRevertUser : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Comment_CommRevertUser";

        public Private_Comment_CommRevertUser()
        {
            base.ID = "lit_Private_Comment_CommRevertUser";
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // DataBinder.Eval resolves the property by name and throws if the item lacks it.
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ReplyUserName");
            // A null or DBNull value skips the assignment.
            if ((dataItem != null) && (dataItem != DBNull.Value))
            {
                this.Text = HttpUtility.HtmlEncode((string)dataItem);
            }
            base.OnDataBinding(e);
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
