using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Shows the bound item's AddedDate through Formatter.FormatDate.
    /// </summary>
    public class Private_Article_Time : Literal
    {
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.DataBinding" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected override void OnDataBinding(EventArgs e)
        {
            object obj = DataBinder.Eval(Page.GetDataItem(), "AddedDate");
            // Null or DBNull leaves Text as it was instead of reaching the DateTime cast.
            if (obj != null && obj != DBNull.Value)
            {
                Text = Lanvoza.SystemServices.Formatter.FormatDate((DateTime)obj, true);
            }
            base.OnDataBinding(e);
        }
    }
}
