/*
 * Shows a price for the current data item, taken from the first of TemplatePrice, RankPrice and
 * DiscountPrice whose check passes, in that order. The chosen value is scaled to the current
 * currency and formatted as money.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    public class Private_CorrelativePrice : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {

            object price = null;

            if (DataBinder.Eval(this.Page.GetDataItem(), "TemplatePrice") != DBNull.Value)
            {
                price = DataBinder.Eval(this.Page.GetDataItem(), "TemplatePrice");
            }
            else if (DataBinder.Eval(this.Page.GetDataItem(), "RankPrice") != DBNull.Value)
            {
                price = DataBinder.Eval(this.Page.GetDataItem(), "RankPrice");
            }
            else if (DataBinder.Eval(this.Page.GetDataItem(), "DiscountPrice") != null)
            {
                price = DataBinder.Eval(this.Page.GetDataItem(), "DiscountPrice");
            }
            
            // The chosen field must hold a decimal for the cast. If no field qualifies, Text stays
            // as it was.
            if (price != null && price != DBNull.Value)
            {
                Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney((decimal)price));
            }

            base.OnDataBinding(e);
        }

    }
}
