namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The currencies the shop has set up (Sales.GetCurrencies), filled on DataBind: Value is the
    /// code, Text the name. Setting a code that is not listed selects nothing.
    /// </summary>
    public class CurrencyDropDownList : DropDownList
    {
        public override void DataBind()
        {
            this.Items.Clear();
            foreach (CurrencyInfo currency in Sales.GetCurrencies())
            {
                this.Items.Add(new ListItem(currency.Name, currency.Code));
            }
        }

        public override string SelectedValue
        {
            get
            {
                return base.SelectedValue;
            }
            set
            {
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(value);
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
