/*
 * Shows the item's ClosingTime through Formatter.FormatDate when it is present and not
 * DateTime.MinValue. Otherwise Text is left as it was; a non-null value must be a DateTime for the
 * cast.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Globalization;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    public class Private_OverTime : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object temp = DataBinder.Eval(this.Page.GetDataItem(), "ClosingTime");

            if (temp != null && Convert.ToDateTime(temp,CultureInfo.InvariantCulture) != DateTime.MinValue)
            {
                Text = Formatter.FormatDate((DateTime)temp, true);
            }

            base.OnDataBinding(e);
        }

    }
}
