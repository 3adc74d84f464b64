/*
 * Describes one payment method for the shop. Gateway is the key that ties the two computed parts
 * to outside rules. Logo reads the pay configuration on every access, and IsPOD tests the gateway
 * name. CalcPayCharge turns Charge into a fee using IsPercent. The currency list is created with
 * the object and is filled through its getter.
 */
namespace Lanvoza.SalesManagement.Components
{
    using System.Collections.Generic;

    /// <summary>
    /// 支付方式：网关、商户账号和密钥，以及手续费（IsPercent 为 true 时 Charge 是订单金额的百分比，否则是固定金额）
    /// </summary>
    [System.Serializable]
    public class PaymentModeInfo
    {
        public int ModeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Gateway { get; set; }

        public int DisplaySequence { get; set; }

        public string MerchantCode { get; set; }

        public string EmailAddress { get; set; }

        public string SecretKey { get; set; }

        public string SecondKey { get; set; }

        public string Password { get; set; }

        public string Partner { get; set; }

        public decimal Charge { get; set; }

        public bool IsPercent { get; set; }

        public bool AllowRecharge { get; set; }
        /// <summary>
        /// Starts empty and is never replaced, so SupportedCurrencys always returns this same list
        /// and callers add codes through it.
        /// </summary>
        private IList<string> supportedCurrencys = new List<string>();
        /// <summary>
        /// 网关的图标：支付配置中该网关的 logo 属性，没有该网关时为空
        /// </summary>
        public string Logo
        {
            get
            {
                // The lookup runs on every read of Logo. The `as` cast gives null, and so an empty
                // result, when the configured provider is not a GatewayProvider.
                Lanvoza.SystemServices.Configuration.GatewayProvider gatewayProvider = Lanvoza.SystemServices.Configuration.PayConfiguration.GetConfig().Providers[this.Gateway] as Lanvoza.SystemServices.Configuration.GatewayProvider;
                if (gatewayProvider != null)
                {
                    return gatewayProvider.Attributes["logo"];
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// 支持的币种代码
        /// </summary>
        public IList<string> SupportedCurrencys
        {
            get { return this.supportedCurrencys; }
        }

        /// <summary>
        /// 是否货到付款：网关为 "cod"（不区分大小写）
        /// </summary>
        public bool IsPOD
        {
            // With ignoreCase set, "COD" and "Cod" also match. A null Gateway compares as less
            // than "cod", so it gives false.
            get { return string.Compare(this.Gateway, "cod", true, System.Globalization.CultureInfo.InvariantCulture) == 0; }
        }

        /// <summary>
        /// 订单金额为 total 时的手续费
        /// </summary>
        public decimal CalcPayCharge(decimal total)
        {
            // A fixed fee ignores the total: with Charge 5 the fee is 5 for any order. With
            // IsPercent, Charge 2 and total 150, the fee is 150 * 2 / 100 = 3, and decimal
            // arithmetic keeps the fraction without rounding.
            if (!this.IsPercent)
            {
                return this.Charge;
            }
            return total * this.Charge / 100M;
        }
    }
}
