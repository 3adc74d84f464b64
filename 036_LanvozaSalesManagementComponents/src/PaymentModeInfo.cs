namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 支付方式：网关、商户账号和密钥，以及手续费（IsPercent 为 true 时 Charge 是订单金额的百分比，否则是固定金额）
    /// </summary>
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
        /// 是否货到付款：网关为 "cod"（不区分大小写）
        /// </summary>
        public bool IsPOD
        {
            get { return string.Compare(this.Gateway, "cod", true, System.Globalization.CultureInfo.InvariantCulture) == 0; }
        }

        /// <summary>
        /// 订单金额为 total 时的手续费
        /// </summary>
        public decimal CalcPayCharge(decimal total)
        {
            if (!this.IsPercent)
            {
                return this.Charge;
            }
            return total * this.Charge / 100M;
        }
    }
}
