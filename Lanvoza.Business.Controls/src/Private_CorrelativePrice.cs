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

            object temp = null;

            // The first usable price wins: TemplatePrice, then RankPrice, then DiscountPrice.
            if (DataBinder.Eval(this.Page.GetDataItem(), "TemplatePrice") != DBNull.Value)
            {
                temp = DataBinder.Eval(this.Page.GetDataItem(), "TemplatePrice");
            }
            else if (DataBinder.Eval(this.Page.GetDataItem(), "RankPrice") != DBNull.Value)
            {
                temp = DataBinder.Eval(this.Page.GetDataItem(), "RankPrice");
            }
            else if (DataBinder.Eval(this.Page.GetDataItem(), "DiscountPrice") != null)
            {
                temp = DataBinder.Eval(this.Page.GetDataItem(), "DiscountPrice");
            }
            
            if (temp != null && temp != DBNull.Value)
            {
                // The field must hold a decimal, since unboxing another numeric type throws. The
                // amount is scaled to the shopper's currency before formatting.
                Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney((decimal)temp));
            }

            base.OnDataBinding(e);
        }

    }
}
