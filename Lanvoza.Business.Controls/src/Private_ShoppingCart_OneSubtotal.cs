/*
 * Literal that, when data-bound, shows a ShoppingCartItemInfo's subtotal, scaled by
 * CurrencyManager and formatted as money.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_ShoppingCart_OneSubtotal : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {

            // The current data item must be a ShoppingCartItemInfo, or this cast throws.
            ShoppingCartItemInfo item = (ShoppingCartItemInfo)Page.GetDataItem();

            object money = item.GetSubTotal();

            if (money != null && money != DBNull.Value)
            {
                Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney((decimal)money));
            }

            base.OnDataBinding(e);
        }
    }
}
