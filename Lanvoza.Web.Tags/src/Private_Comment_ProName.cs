/*
 * A Literal with a fixed ID that shows the current item's ProductName, HTML-encoded, during data
 * binding. A null or DBNull value leaves Text unchanged.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Web.Tags
{
    public class Private_Comment_ProName : Literal
    {
       public const string TagID = "lit_Private_Comment_ProName";
       public Private_Comment_ProName()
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
            // Ignoring assignments keeps TagID as the ID even when markup sets one.
            set
            {
            }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // Must sit inside a data-bound template; the current item must expose ProductName.
            object productName = DataBinder.Eval(Page.GetDataItem(), "ProductName");
            if ((productName != null) && (productName != DBNull.Value))
            {
                // Encoding shows markup as text, so "<b>" appears as "&lt;b&gt;". The value must
                // be a string, or the cast throws.
                Text = System.Web.HttpUtility.HtmlEncode((string)productName);
            }
            base.OnDataBinding(e);
        }
    }
}
