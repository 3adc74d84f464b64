/*
 * Literal for bound templates that writes the current item's ProductName, HTML-encoded, and leaves
 * its Text unchanged when the field is null or DBNull.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_ProName : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Comment_ProName";

        public Private_Comment_ProName()
        {
            base.ID = "lit_Private_Comment_ProName";
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // Eval throws if the item has no ProductName property.
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ProductName");
            if ((dataItem != null) && (dataItem != DBNull.Value))
            {
                // Encoding makes "A&B" render as "A&amp;B".
                this.Text = System.Web.HttpUtility.HtmlEncode((string)dataItem);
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
