/*
 * Literal for data-bound templates that shows the current item's ReviewText, HTML-encoded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommIntro : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Comment_CommIntro";

        public Private_Comment_CommIntro()
        {
            base.ID = "lit_Private_Comment_CommIntro";
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // Page.GetDataItem needs an active data-binding context, so this control works only
            // inside a bound template such as a list row.
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ReviewText");
            if ((dataItem != null) && (dataItem != DBNull.Value))
            {
                // Encoding turns markup into text, so "<b>" becomes "&lt;b&gt;"; a null or DBNull
                // value leaves Text unchanged.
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
