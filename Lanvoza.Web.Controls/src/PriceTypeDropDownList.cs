namespace Lanvoza.Web.Controls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// The price a new price is worked out from: cost, market or sale price.
    /// </summary>
    public class PriceTypeDropDownList : DropDownList
    {
        public PriceTypeDropDownList()
        {
            this.Items.Add(new ListItem("成本价", "CostPrice"));
            this.Items.Add(new ListItem("市场价", "MarketPrice"));
            this.Items.Add(new ListItem("销售价", "SalePrice"));
        }
    }
}
