/*
 * Shows an order line's subtotal during data binding: the value comes from
 * LineItemInfo.GetSubTotal and is passed through ScaleMoney and then FormatMoney.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{ 
    public class Private_ShoppingCart_OneSubtotalForAdmin : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            LineItemInfo lItem = (LineItemInfo)Page.GetDataItem();

            object value = lItem.GetSubTotal();

            // When the value is null or DBNull, Text is left as it was.
            if ((value != null) && (value != DBNull.Value))
            {
                Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)value));
            }
            base.OnDataBinding(e);
        }
    }
}
