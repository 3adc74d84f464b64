namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;
    using Lanvoza.CoreService;

    /// <summary>
    /// The currencies of the older parts (Lanvoza_Currencys), cached until one changes, and the
    /// conversion of an amount in the visitor's currency into the site's default currency.
    /// </summary>
    public static class CurrencyManager
    {
        private const string CacheKey = "Currencies-All";

        public static IList<CurrencyInfo> GetCurrencies()
        {
            IList<CurrencyInfo> currencies = HiCache.Get(CacheKey) as IList<CurrencyInfo>;
            if (currencies == null)
            {
                currencies = CoreServiceDataProvider.Instance().GetCurrencys();
                HiCache.Max(CacheKey, currencies);
            }
            return currencies;
        }

        /// <summary>
        /// The currency of the code (letter case ignored), or null.
        /// </summary>
        public static CurrencyInfo GetCurrency(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            foreach (CurrencyInfo currency in GetCurrencies())
            {
                if (string.Equals(currency.Code, code, StringComparison.OrdinalIgnoreCase))
                {
                    return currency;
                }
            }
            return null;
        }

        public static CurrencyActionStatus CreateCurrency(CurrencyInfo currency)
        {
            CurrencyActionStatus status = CoreServiceDataProvider.Instance().CreateUpdateDeleteCurrency(currency, DataProviderAction.Create);
            RemoveCurrenciesCache();
            return status;
        }

        public static CurrencyActionStatus UpdateCurrency(CurrencyInfo currency)
        {
            CurrencyActionStatus status = CoreServiceDataProvider.Instance().CreateUpdateDeleteCurrency(currency, DataProviderAction.Update);
            RemoveCurrenciesCache();
            return status;
        }

        /// <summary>
        /// Deletes the currency; the site's default currency is kept (CanNotDeleteDefaultCurrency).
        /// </summary>
        public static CurrencyActionStatus DeleteCurrency(CurrencyInfo currency)
        {
            if (string.Equals(currency.Code, HiContext.Current.SiteSettings.DefaultCurrency, StringComparison.OrdinalIgnoreCase))
            {
                return CurrencyActionStatus.CanNotDeleteDefaultCurrency;
            }
            CurrencyActionStatus status = CoreServiceDataProvider.Instance().CreateUpdateDeleteCurrency(currency, DataProviderAction.Delete);
            RemoveCurrenciesCache();
            return status;
        }

        /// <summary>
        /// Deletes the currencies of the codes; the number deleted.
        /// </summary>
        public static int DeleteCurrency(IList<string> codes)
        {
            int count = CoreServiceDataProvider.Instance().DeleteCurrency(codes);
            RemoveCurrenciesCache();
            return count;
        }

        public static void RemoveCurrenciesCache()
        {
            HiCache.Remove(CacheKey);
        }

        /// <summary>
        /// The amount, given in the visitor's currency, in the site's default currency (by the
        /// exchange rates of both); unchanged when the visitor uses the default currency.
        /// </summary>
        public static decimal ScaleMoney(decimal money)
        {
            HiContext context = HiContext.Current;
            string code = context.Currency;
            if (money == 0m || string.IsNullOrEmpty(code) || string.Equals(code, context.SiteSettings.DefaultCurrency, StringComparison.OrdinalIgnoreCase))
            {
                return money;
            }
            CurrencyInfo defaultCurrency = GetCurrency(context.SiteSettings.DefaultCurrency);
            CurrencyInfo currency = GetCurrency(code);
            if (defaultCurrency == null || currency == null || defaultCurrency.ExchangeRate == 0m)
            {
                return money;
            }
            return (currency.ExchangeRate / defaultCurrency.ExchangeRate) * money;
        }
    }
}
