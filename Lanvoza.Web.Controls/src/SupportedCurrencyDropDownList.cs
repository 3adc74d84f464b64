namespace Lanvoza.Web.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The currencies the shop can take on: a fixed list, since the installer shows it before any
    /// database exists. Value is the ISO code, Text the Chinese name; the symbol goes with the code.
    /// The first item (人民币) is selected until the user chooses another.
    /// </summary>
    public class SupportedCurrencyDropDownList : DropDownList
    {
        private static readonly string[][] currencies = new string[][] {
            new string[] { "CNY", "人民币", "￥" },
            new string[] { "USD", "美元", "$" },
            new string[] { "EUR", "欧元", "€" },
            new string[] { "GBP", "英镑", "£" },
            new string[] { "JPY", "日元", "JP¥" },
            new string[] { "HKD", "港币", "HK$" },
            new string[] { "TWD", "新台币", "NT$" },
            new string[] { "MOP", "澳门元", "MOP$" },
            new string[] { "KRW", "韩元", "₩" },
            new string[] { "SGD", "新加坡元", "S$" },
            new string[] { "AUD", "澳大利亚元", "A$" },
            new string[] { "CAD", "加拿大元", "C$" },
            new string[] { "CHF", "瑞士法郎", "CHF" },
            new string[] { "RUB", "卢布", "руб" }
        };

        public SupportedCurrencyDropDownList()
        {
            foreach (string[] currency in currencies)
            {
                this.Items.Add(new ListItem(currency[1], currency[0]));
            }
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// The symbol of a supported currency code ("USD" gives "$"), matched case-insensitively;
        /// null for a code that is not supported.
        /// </summary>
        public static string GetCurrencySymbol(string code)
        {
            foreach (string[] currency in currencies)
            {
                if (string.Compare(currency[0], code, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return currency[2];
                }
            }
            return null;
        }

        /// <summary>
        /// The symbol of the selected currency.
        /// </summary>
        public string SelectedCurrencySymbol
        {
            get
            {
                return GetCurrencySymbol(this.SelectedValue);
            }
        }
    }
}
