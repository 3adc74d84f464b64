/*
 * Literal that, during data binding inside a template, shows the current item's ReviewTitle
 * HTML-encoded. Its ID is fixed to TagID.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Web.Tags
{
    public class Private_Comment_CommTitle : Literal
    {
        public const string TagID = "lit_Private_Comment_CommTitle";
        public Private_Comment_CommTitle()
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
            object reviewTitle = DataBinder.Eval(Page.GetDataItem(), "ReviewTitle");
            // Null or DBNull leaves Text unchanged. Text is set before base.OnDataBinding, so
            // DataBinding handlers see the encoded title.
            if ((reviewTitle != null) && (reviewTitle != DBNull.Value))
            {
                Text = HttpUtility.HtmlEncode((string)reviewTitle);
            }
            base.OnDataBinding(e);
        }
    }
}
