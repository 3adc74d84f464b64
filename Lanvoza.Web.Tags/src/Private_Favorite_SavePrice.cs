/*
 * Literal that, during data binding, shows the saving of the current data item: MarketPrice minus
 * RankPrice, scaled and then formatted by Sales. It must be bound inside a template item whose
 * data supplies both fields as decimals.
 */
using System;
using Lanvoza.SalesManagement.Components;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Private_Favorite_SavePrice : System.Web.UI.WebControls.Literal
    {
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public const string TagID = "Private_Favorite_SavePrice";

        public Private_Favorite_SavePrice()
        {
            base.ID = TagID;
        }
        protected override void OnDataBinding(EventArgs e)
        {
            object marketPrice = DataBinder.Eval(Page.GetDataItem(), "MarketPrice");
            object rankPrice = DataBinder.Eval(Page.GetDataItem(), "RankPrice");

            // If either price is DBNull, a dash is shown; otherwise, for example, 120.00 minus
            // 99.50 gives 20.50, which is scaled and then formatted.
            if (marketPrice != DBNull.Value && rankPrice != DBNull.Value)
                this.Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)marketPrice - (decimal)rankPrice));

            else
                this.Text = "-";

            base.OnDataBinding(e);
        }
    }
}
