namespace Lanvoza.Web.Controls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// How a price is worked out from another: add, subtract, multiply or divide by a value. Value
    /// is the operator as the price rules store it ("+", "-", "*", "/").
    /// </summary>
    public class PriceOperationsDownList : DropDownList
    {
        public PriceOperationsDownList()
        {
            this.Items.Add(new ListItem("+", "+"));
            this.Items.Add(new ListItem("-", "-"));
            this.Items.Add(new ListItem("×", "*"));
            this.Items.Add(new ListItem("÷", "/"));
        }
    }
}
