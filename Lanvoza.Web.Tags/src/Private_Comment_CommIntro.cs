/*
 * Literal that, when bound inside a data-bound template, shows the current item's ReviewText
 * HTML-encoded. Its ID is fixed to TagID.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Web.Tags
{
    public class Private_Comment_CommIntro : Literal
    {
        public const string TagID = "lit_Private_Comment_CommIntro";
        public Private_Comment_CommIntro()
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
            // Page.GetDataItem needs an active data-binding context, such as a list item being
            // bound; outside one it throws.
            object reviewText = DataBinder.Eval(Page.GetDataItem(), "ReviewText");
            // A null or DBNull value leaves Text unchanged. Encoding turns a less-than sign into
            // &lt;.
            if ((reviewText != null) && (reviewText != DBNull.Value))
            {
                Text = HttpUtility.HtmlEncode((string)reviewText);
            }
            base.OnDataBinding(e);
        }
    }
}
