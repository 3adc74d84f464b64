namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Writes an amount in the visitor's currency: converted with Sales.ScaleMoney and written with
    /// the currency's symbol (Sales.FormatMoney). Without an amount the Text is written, or
    /// NullToDisplay when there is no Text either.
    /// </summary>
    public class FormatedMoneyLabel : Literal
    {
        private string nullToDisplay = "-";

        /// <summary>
        /// The amount; null and DBNull are kept as null.
        /// </summary>
        public object Money
        {
            get
            {
                return this.ViewState["Money"];
            }
            set
            {
                if ((value == null) || (value == DBNull.Value))
                {
                    this.ViewState["Money"] = null;
                }
                else
                {
                    this.ViewState["Money"] = value;
                }
            }
        }

        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (this.Money != null)
            {
                this.Text = Sales.FormatMoney(Sales.ScaleMoney(Convert.ToDecimal(this.Money, CultureInfo.InvariantCulture)));
            }
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = Globals.HtmlEncode(this.NullToDisplay);
            }
            base.Render(writer);
        }
    }
}
