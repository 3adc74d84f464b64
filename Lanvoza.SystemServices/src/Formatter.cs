namespace Lanvoza.SystemServices
{
    using System;
    using System.Globalization;
    using Lanvoza.CoreService;

    /// <summary>
    /// How dates, amounts and error lines are shown.
    /// </summary>
    public static class Formatter
    {
        /// <summary>
        /// The date in the current user's time zone, in the site's DateFormat (and TimeFormat).
        /// </summary>
        public static string FormatDate(DateTime date)
        {
            return FormatDate(date, false);
        }

        public static string FormatDate(DateTime date, bool showTime)
        {
            HiContext context = HiContext.Current;
            SiteSettings settings = context.SiteSettings;
            DateTime local = (date == DateTime.MinValue || date == DateTime.MaxValue) ? date : context.User.GetTimezone(date);
            string format = string.IsNullOrEmpty(settings.DateFormat) ? "yyyy-MM-dd" : settings.DateFormat;
            if (showTime)
            {
                format += " " + (string.IsNullOrEmpty(settings.TimeFormat) ? "HH:mm" : settings.TimeFormat);
            }
            return local.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One line of an error list shown in a message box.
        /// </summary>
        public static string FormatErrorMessage(string message)
        {
            return "<li>" + message + "</li>";
        }

        /// <summary>
        /// The amount with the symbol of the visitor's currency (the default currency when the
        /// visitor chose none), two decimals.
        /// </summary>
        public static string FormatMoney(decimal money)
        {
            CurrencyInfo currency = CurrencyManager.GetCurrency(HiContext.Current.Currency) ?? CurrencyManager.GetCurrency(HiContext.Current.SiteSettings.DefaultCurrency);
            return Format(currency, money);
        }

        /// <summary>
        /// The amount with the symbol of the site's default currency, two decimals.
        /// </summary>
        public static string FormatMoneyForAdmin(decimal money)
        {
            return Format(CurrencyManager.GetCurrency(HiContext.Current.SiteSettings.DefaultCurrency), money);
        }

        private static string Format(CurrencyInfo currency, decimal money)
        {
            string symbol = (currency == null) ? string.Empty : currency.Symbol;
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", symbol, money.ToString("F", CultureInfo.InvariantCulture));
        }
    }
}
