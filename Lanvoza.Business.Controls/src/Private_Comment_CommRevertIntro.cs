/*
 * Literal for bound templates that shows the current item's ReplyContent as HTML-encoded text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommRevertIntro : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Comment_CommRevertIntro";

        public Private_Comment_CommRevertIntro()
        {
            base.ID = "lit_Private_Comment_CommRevertIntro";
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // GetDataItem throws outside a data-binding context, so the control must sit in a
            // bound template.
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ReplyContent");
            if ((dataItem != null) && (dataItem != DBNull.Value))
            {
                // The field must hold a string for the cast, and encoding makes "a & b" render as
                // "a &amp; b". Null or DBNull keeps the previous Text.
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
