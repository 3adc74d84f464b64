using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Shows the bound item's CategoryName, HTML-decoded.
    /// </summary>
    public class Private_Article_Class : Literal
    {
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.DataBinding" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected override void OnDataBinding(EventArgs e)
        {
            object obj = DataBinder.Eval(Page.GetDataItem(), "CategoryName");
            // Null or DBNull leaves Text untouched, so an item without a category shows any preset
            // text or nothing.
            if (obj != null && obj != DBNull.Value)
            {
                this.Text = Globals.HtmlDecode((string)obj);
            }
            base.OnDataBinding(e);
        }
    }
}
