/*
 * A literal that shows a bound item's Stock as an invariant-culture number, or a localized
 * resource text when Stock is null or DBNull.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    
    public class Private_ShoppingCart_StockForAdmin : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object value = DataBinder.Eval(Page.GetDataItem(), "Stock");

            if ((value != null) && (value != DBNull.Value))
            {
                // Unboxing requires Stock to be an int.
                Text = ((int)value).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_ShoppingCart_StockEnough"); //充足
            }
            base.OnDataBinding(e);
        }
    }
}
