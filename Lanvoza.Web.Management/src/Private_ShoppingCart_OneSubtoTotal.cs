/*
 * A literal that, during data binding, shows a cart item's SubTotal after passing it through
 * Sales.ScaleMoney and then Sales.FormatMoney.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Shopping.Components;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
    public class Private_ShoppingCart_OneSubtoTotal : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            // The current data item must be a ShoppingCartItemInfo or this cast fails, and the
            // unboxing below needs SubTotal to be a decimal.
            ShoppingCartItemInfo Item = (ShoppingCartItemInfo)Page.GetDataItem();

            object value = Item.SubTotal;

            if ((value != null) && (value != DBNull.Value))
            {
                Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)value));
            }
            base.OnDataBinding(e);
        }
    }
}
