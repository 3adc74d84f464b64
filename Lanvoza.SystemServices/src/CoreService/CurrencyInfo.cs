namespace Lanvoza.CoreService
{
    using System;

    /// <summary>
    /// A currency the older parts keep in Lanvoza_Currencys (the newer parts have their own
    /// CurrencyInfo in Lanvoza.SalesManagement.Components, so this one keeps its older namespace).
    /// </summary>
    [Serializable]
    public class CurrencyInfo
    {
        private string code;
        private string name;
        private string symbol;
        private decimal exchangeRate = 1m;

        public CurrencyInfo()
        {
        }

        public CurrencyInfo(string code)
        {
            this.code = code;
        }

        public CurrencyInfo(string code, string name, string symbol, decimal exchangeRate)
        {
            this.code = code;
            this.name = name;
            this.symbol = symbol;
            this.exchangeRate = exchangeRate;
        }

        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Symbol
        {
            get { return this.symbol; }
            set { this.symbol = value; }
        }

        public decimal ExchangeRate
        {
            get { return this.exchangeRate; }
            set { this.exchangeRate = value; }
        }
    }

    /// <summary>
    /// The outcome of saving a currency in the older core.
    /// </summary>
    public enum CurrencyActionStatus
    {
        Success,
        DuplicateName,
        DuplicateCurrency = DuplicateName,
        CanNotDeleteDefaultCurrency = 2,
        UnknowError = 99,
        UnknownError = UnknowError
    }
}
