/*
 * Literal for bound templates that shows the current item's ReviewTitle as HTML-encoded text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommTitle : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Comment_CommTitle";

        public Private_Comment_CommTitle()
        {
            base.ID = "lit_Private_Comment_CommTitle";
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // This call requires a data-binding context; called anywhere else, GetDataItem throws.
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ReviewTitle");
            if ((dataItem != null) && (dataItem != DBNull.Value))
            {
                // The field must be a string, and "<i>" becomes "&lt;i&gt;", so the title shows as
                // text.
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
