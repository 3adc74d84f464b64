/*
 * Literal that, when bound, takes the current item's Price, scales it with CurrencyManager and
 * formats it as money.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_ShoppingCart_Price : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {

            object money = DataBinder.Eval(Page.GetDataItem(), "Price");

            // A null or DBNull price leaves Text as it was.
            if (money != null && money != DBNull.Value)
            {
                Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney((decimal)money));
            }

            base.OnDataBinding(e);
        }
    }
}
