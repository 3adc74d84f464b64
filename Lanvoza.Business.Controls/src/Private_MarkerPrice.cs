/*
 * Shows the current data item's MarketPrice, scaled by CurrencyManager.ScaleMoney and formatted by
 * Formatter.FormatMoney. A null or DBNull value leaves Text unchanged; any other value must be a
 * decimal for the cast.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    public class Private_MarkerPrice : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object temp = DataBinder.Eval(this.Page.GetDataItem(), "MarketPrice");

            if (temp != null && temp != DBNull.Value)
            {
                Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney((decimal)temp));
            }

            base.OnDataBinding(e);
        }


    }
}
