/*
 * Carries a currency's code, name, display symbol and exchange rate as plain settable properties
 * with no checks, so an unset rate reads as 0.
 */
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 货币信息实体类
    /// </summary>
    public class CurrencyInfo
    {

        private string code;
        /// <summary>
        /// 货币编码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;
        /// <summary>
        /// 货币名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string symbol;
        /// <summary>
        /// 货币符号
        /// </summary>
        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }
        /// <summary>
        /// Decimal keeps the rate exact in base ten, which avoids the binary rounding a double
        /// would add to amounts multiplied by it.
        /// </summary>
        private decimal exchangeRate;
        /// <summary>
        /// 货币兑换率
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; }
        }
    }
}
