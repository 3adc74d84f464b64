/*
 * Literal that, when data-bound, formats the subtotal of the current LineItemInfo through
 * CurrencyManager.ScaleMoney and Formatter.FormatMoney.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_ShoppingCart_OneSubtotalForOrder : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {

            LineItemInfo item = (LineItemInfo)Page.GetDataItem();

            // A null result leaves Text unchanged; any other value must unbox as a decimal.
            object money = item.GetSubTotal();

            if (money != null && money != DBNull.Value)
            {
                Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney((decimal)money));
            }

            base.OnDataBinding(e);
        }
    }
}
