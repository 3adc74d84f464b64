/*
 * Shows the current data item's CategoryName as HTML-decoded text during data binding. A null or
 * DBNull value leaves Text as it was.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_Article_Class : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            var categoryName = DataBinder.Eval(Page.GetDataItem(), "CategoryName");
            if (categoryName != null && categoryName != DBNull.Value)
            {
                // The value must be a string, or the cast throws.
                Text = Globals.HtmlDecode((string)categoryName);
            }
            base.OnDataBinding(e);
        }
    }
}
