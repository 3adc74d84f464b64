/*
 * Holds a whole order: customer and shipping details, payment info, line items, gifts and shipping
 * options, plus promotion flags, discount and coupon fields. GetAmount sums line subtotals and
 * gift prices, and GetTotal applies the order discount to that amount, then adds freight, payment
 * charge and option fees, subtracts the coupon and adds the manual adjustment. The fee flags zero
 * the freight, payment-charge and option-fee getters without clearing their stored values.
 * ToString builds a fingerprint from key fields and totals, which GenerateVerifyCode hashes and
 * Verify re-checks against VerifyCode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
	/// <summary>
	/// 订单类
	/// </summary>
	public class OrderInfo :IBizObject
	{
		private string orderId;
		private DateTime orderDate;
		private string shippingRegion;
		private string address;
        private string zipCode;
        private string shipTo;
		private string telPhone;
		private string cellPhone;
		private string paymentGateway;
		private string paymentType;
		private string currencyCode;
		private string currencyName;
		private int shippingModeId;
		private string modeName;
		private int regionId;
		private decimal freight;
		private string emailAddress;
        private decimal payCharge;
        private decimal amount;
        private int userId;    
        private string userName;
		private string shipOrderNumber;
        /// <summary>
        /// Read through AdjustedFreight, which returns 0 while EightFree is set; the stored value
        /// is kept and reappears if the flag is cleared.
        /// </summary>
        private decimal adjustedFreigh;
        private decimal adjustedPayCharge;
        private decimal adjustedDiscount;
        private string remark;
		private string verifyCode;
		/// <summary>
		/// These three collections are created lazily by their getters and have no setters, so
		/// callers always get a list to add to.
		/// </summary>
		private IList<LineItemInfo> lineItems;
        private IList<OrderGiftInfo> gifts;
		private IList<OrderOptionInfo> orderOptions;
		private string statusCode;
		private bool isManagerCreated;
		private OrderType orderType;
		private bool isTemporary;

		public OrderInfo()
		{
		}
        /// <summary>
        /// Pipe-separated fingerprint of the order, used as the hash input for GenerateVerifyCode
        /// and Verify. It embeds GetAmount and GetTotal, so any price, discount, fee or flag change
        /// alters it. The date is only at day precision, and changing the fields or format makes
        /// existing VerifyCode values fail. Reading the collection counts creates empty lists if
        /// none exist yet.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("OrderId={0}", this.OrderId).Append("|");
            s.AppendFormat("OrderDate={0}", this.OrderDate.ToString("yyyyMMdd")).Append("|");
            s.AppendFormat("ShippingRegion={0}", this.ShippingRegion).Append("|");
            s.AppendFormat("Address={0}", this.Address).Append("|");
            s.AppendFormat("EmailAddress={0}", this.EmailAddress).Append("|");
            s.AppendFormat("ShipTo={0}", this.ShipTo).Append("|");
            s.AppendFormat("ZipCode={0}", this.ZipCode).Append("|");
            s.AppendFormat("CurrencyCode={0}", this.CurrencyCode).Append("|");
            s.AppendFormat("UserId={0}", this.UserId).Append("|");
            s.AppendFormat("Username={0}", this.Username).Append("|");
            s.AppendFormat("Amount={0}", this.GetAmount()).Append("|");
            s.AppendFormat("Total={0}", this.GetTotal()).Append("|");
            s.AppendFormat("OrderType={0}", this.OrderType).Append("|");
            s.AppendFormat("LineItemCount={0}", this.LineItems.Count).Append("|");
            s.AppendFormat("OptionCount={0}", this.OrderOptions.Count).Append("|");
            s.AppendFormat("GiftCount={0}", this.Gifts.Count).Append("|");
            
            return s.ToString();
        }
        /// <summary>
        /// Returns the hash and leaves VerifyCode as it is; the caller stores it.
        /// </summary>
        public string GenerateVerifyCode()
        {
            return Cryptographer.CreateHash(this.ToString());
        }

        /// <summary>
        /// Recomputes the fingerprint now and compares it with the stored VerifyCode, so any change
        /// to an included field or total since the code was generated yields false.
        /// </summary>
        public bool Verify()
        {
            return Cryptographer.CompareHash(this.ToString(), this.VerifyCode);
        }

		/// <summary>
		/// Worked example: GetAmount 200 with a rate discount of 8 gives 160. Adding freight 10,
		/// payment charge 0 and options 5 gives 175. A coupon of 15 with a non-empty CouponCode
		/// brings this to 160, and AdjustedDiscount is then added. The freight, charge and option
		/// values come from getters that return 0 when their free flags are set.
		/// </summary>
		public decimal GetTotal()
		{
			decimal amount = 0;

            //条件1 折扣后订单金额（原订单金额-订单折扣+零散优惠后订单金额）
            decimal subAmount = this.GetAmount();
            // The discount applies only when all four hold: a non-empty name, positive
            // DiscountAmount and DiscountValue, and a defined enum value. DiscountAmount acts only
            // as a gate here and is not subtracted.
            if (!string.IsNullOrEmpty(this.DiscountName) && this.DiscountAmount > 0 && this.DiscountValue > 0 && Enum.IsDefined(typeof(DiscountValueType), this.DiscountValueType))
            {
                // Money subtracts the value directly: 200 less 20 gives 180.
                if (this.DiscountValueType == DiscountValueType.Money)
                {
                    subAmount = subAmount - this.DiscountValue;
                }
                else
                {
                    // Any other defined type is treated as tenths: value 8 means 80%, so 200 * 8 /
                    // 10 = 160.
                    subAmount = subAmount * this.DiscountValue / 10;
                }
            }

		    amount += subAmount;//加上零散优惠后订单金额

            //条件2 + 配送费用调整
	        amount += this.AdjustedFreight;
            //条件3 + 支付平台手续费调整
            amount += this.AdjustedPayCharge; 
            //条件4 + 配送方式选项费用调整
	        amount += this.OptionPrice; 
            // The coupon is gated on CouponCode alone; CouponValue is subtracted and CouponAmount
            // is not used.
            if (!string.IsNullOrEmpty(this.CouponCode))
            {
                amount -= this.CouponValue; //优惠券金额
            }
            // Added rather than subtracted, so a reduction must be stored as a negative value.
            amount += this.AdjustedDiscount; //加上订单调整时可改的折扣
		    
		    return amount;
		}

		/// <summary>
		/// Each line's GetSubTotal (per-unit AdjustedPrice times Quantity) plus each gift's
		/// AdjustedPrice once. The stored Amount property is neither read nor written here.
		/// </summary>
		public decimal GetAmount()
		{
			decimal amount = 0;
			foreach(LineItemInfo lineItem in this.LineItems)
			{
				amount = amount + lineItem.GetSubTotal();
			}
		    foreach (OrderGiftInfo orderGift in this.Gifts)
		    {
		        amount = amount + orderGift.AdjustedPrice;
		    }
		    return amount;
		}

        /// <summary>
        /// Set only by PromoteUpdated, and nothing here resets it to false.
        /// </summary>
        private bool isPromoteUpdated;


        /// <summary>
        /// 标示订单已经根据活动规则进行刷新
        /// </summary>
        public void PromoteUpdated()
        {
            this.isPromoteUpdated = true;
        }


        /// <summary>
        /// 当前订单是否根据活动规则进行刷新
        /// </summary>
        public bool IsPromoteUpdated
        {
            get { return this.isPromoteUpdated; }
        }
		
		/// <summary>
		/// 订单编号
		/// </summary>
		public string OrderId
		{
			get{return orderId;}
			set{orderId = value;}
		}

		/// <summary>
		/// 订单日期
		/// </summary>
		public DateTime OrderDate
		{
			get { return orderDate; }
			set { orderDate = value; }
		}
		
		/// <summary>
		/// 邮箱地址
		/// </summary>
		public string EmailAddress
		{
			get{return emailAddress;}
            set { emailAddress = value; }
		}
		
		/// <summary>
		/// 会员编号
		/// </summary>
		public int UserId
		{
            get { return userId; }
			set { userId = value; }
		}

		/// <summary>
		/// 会员名
		/// </summary>
		public string Username
		{
			get { return userName; }
			set { userName = value; }
		}

		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get { return remark; }
			set { remark = value; }
		}

        /// <summary>
        /// 验证码
        /// </summary>
        public string VerifyCode
		{
			get { return verifyCode; }
			set { verifyCode = value; }
		}

		/// <summary>
		/// 订单金额调整
		/// </summary>
		public decimal AdjustedDiscount
		{
            get { return adjustedDiscount; }
            set { adjustedDiscount = value; }
		}
		
        /// <summary>
        /// 后台创建
        /// </summary>
        public bool IsManagerCreated
		{
			get { return isManagerCreated; }
			set { isManagerCreated = value; }
		}

		/// <summary>
		/// 订单类型
		/// </summary>
		public OrderType OrderType
		{
			get { return orderType; }
			set { orderType = value; }
		}

		/// <summary>
		/// 临时订单标示
		/// </summary>
		public bool IsTemporary
		{
			get { return isTemporary; }
			set { isTemporary = value; }
		}
		
		/// <summary>
		/// 获取总积分
		/// </summary>
		public int TotalPoints
		{
			// Per-unit points times Quantity; lines at 5 points x 2 and 3 points x 1 give 13.
			// Gifts add no points.
			get
			{
				int result = 0;
				foreach (LineItemInfo li in this.LineItems)
				{
					result += li.Points * li.Quantity;
				}
				return result;
			}
		}

		/// <summary>
		/// 送货省份
		/// </summary>
		public string ShippingRegion
		{
			get { return shippingRegion; }
			set { shippingRegion = value; }
		}
		
		/// <summary>
		/// 送货地址
		/// </summary>
		public string Address
		{
			get { return address; }
			set { address = value; }
		}
		
		/// <summary>
		/// 邮政编码
		/// </summary>
		public string ZipCode
		{
            get { return zipCode; }
            set { zipCode = value; }
		}
		
		/// <summary>
		/// 收货人
		/// </summary>
		public string ShipTo
		{
			get { return shipTo; }
			set { shipTo = value; }
		}
		
		/// <summary>
		/// 电话
		/// </summary>
		public string TelPhone
		{
			get { return telPhone; }
			set { telPhone = value; }
		}
		
		/// <summary>
		/// 手机
		/// </summary>
		public string CellPhone
		{
			get { return cellPhone; }
			set { cellPhone = value; }
		}
		
		/// <summary>
		/// 送货方式编号
		/// </summary>
		public int ShippingModeId
		{
			get { return shippingModeId; }
			set { shippingModeId = value; }
		}
		
		/// <summary>
		/// 送货方式
		/// </summary>
		public string ModeName
		{
			get { return modeName; }
			set { modeName = value; }
        }

		/// <summary>
		/// 送货区域编号
		/// </summary>
		public int RegionId
		{
			get { return regionId; }
			set { regionId = value; }
		}
		
		/// <summary>
		/// 运费
		/// </summary>
		public decimal Freight
		{
			get { return freight; }
			set { freight = value; }
		}
		
		/// <summary>
		/// 调整运费
		/// </summary>
		public decimal AdjustedFreight
		{
            // Returns 0 while EightFree is true and otherwise the stored value. The setter always
            // stores, so GetTotal and ToString see the flag's effect.
            get
            {
                if (EightFree) //（特殊应用）免配送费时配送费为0
                {
                    return 0;
                }
                return adjustedFreigh; 
            }
		    set{adjustedFreigh = value;}
		}
		
		/// <summary>
		/// 发货单号
		/// </summary>
		public string ShipOrderNumber
		{
			get { return shipOrderNumber; }
			set { shipOrderNumber = value; }
		}
		
		/// <summary>
		/// 重量
		/// </summary>
		public int Weight
		{
			get
			{
                // Card orders weigh 0 regardless of their items. Otherwise each line's per-unit
                // weight is multiplied by ShipmentQuantity and each gift's weight is added once.
                if (this.OrderType == OrderType.Card)
                {
                    return 0;
                }
				int result = 0;
				foreach (LineItemInfo item in this.LineItems)
				{
					result += item.Weight * item.ShipmentQuantity;
				}

                foreach (OrderGiftInfo gift in this.Gifts)
                {
                    result += gift.Weight;
                }
				return result;
			}
		}

		/// <summary>
		/// 支付网关
		/// </summary>
		public string PaymentGateway
		{
			get { return paymentGateway; }
			set { paymentGateway = value; }
		}

		/// <summary>
		/// 支付方式
		/// </summary>
		public string PaymentType
		{
			get { return paymentType; }
			set { paymentType = value; }
		}

		/// <summary>
		/// 虚拟卡结算货币代码
		/// </summary>
		public string CurrencyCode
		{
			get { return currencyCode; }
			set { currencyCode = value; }
		}

		/// <summary>
		/// 虚拟卡结算货币名称
		/// </summary>
		public string CurrencyName
		{
			get { return currencyName; }
			set { currencyName = value; }
		}
				
		/// <summary>
		/// 平台手续费
		/// </summary>
		public decimal PayCharge
		{
			get { return payCharge; }
			set { payCharge = value; }
		}

        /// <summary>
        /// 调整平台手续费
        /// </summary>
        public decimal AdjustedPayCharge
		{
            get 
            {
                // Returns 0 while ProcedureFeeFree is true, but keeps the stored charge.
                if (ProcedureFeeFree) //(特殊应用)支付手续费免费
                {
                    return 0;
                }
                return adjustedPayCharge; 
            }
		    set
		    {
                adjustedPayCharge = value;
		    }
		}
		
		/// <summary>
		/// 产品总额
		/// </summary>
		public decimal Amount
		{
			// Plain stored value, separate from GetAmount; nothing in this class keeps the two in
			// step.
			get { return amount; }
			set { amount = value; }
		}
		
		/// <summary>
		/// 成本价
		/// </summary>
		public decimal CostPrice
		{
			get
			{
				// Line cost uses ShipmentQuantity, not Quantity, while gift cost is added once
				// each; a line costing 15 shipping 2 plus a gift costing 4 gives 34.
				decimal result = 0;
				foreach (LineItemInfo item in this.LineItems)
				{
					result += item.CostPrice * item.ShipmentQuantity;
				}
				foreach (OrderGiftInfo gift in this.Gifts)
				{
					result += gift.CostPrice;
				}
				return result;
			}
		}

		/// <summary>
		/// 订单项集合
		/// </summary>
		public IList<LineItemInfo> LineItems
		{
			get
			{
				// Lazy creation keeps LineItems non-null, so GetAmount, Weight and ToString can
				// iterate it without null checks.
				if (lineItems == null)
				{
					lineItems = new List<LineItemInfo>();
                }
				return lineItems;
			}
		}

        /// <summary>
        /// 订单赠品集合
        /// </summary>
        public IList<OrderGiftInfo> Gifts
        {
            get
            {
                if (gifts == null)
                {
                    gifts = new List<OrderGiftInfo>();
                }
                return gifts;
            }
        }

		/// <summary>
		/// 配送方式选项集合
		/// </summary>
		public IList<OrderOptionInfo> OrderOptions
		{
			get
			{
				if (orderOptions == null)
				{
					orderOptions = new List<OrderOptionInfo>();
				}
				return orderOptions;
			}
		}

		/// <summary>
		/// 配送方式选项总价
		/// </summary>
		public decimal OptionPrice
		{
			get
			{
				//（特殊应用）包装免费时选项费用为0
			    if (OrderOptionFree)
			    {
			        return 0;
			    }
				decimal result = 0;
				foreach (OrderOptionInfo orderOption in this.OrderOptions)
				{
					// Sums AdjustedPrice of each option; no quantity is applied.
					result += orderOption.AdjustedPrice;
				}
				return result;
			}
		}

		/// <summary>
		/// 订单状态代码
		/// </summary>
		public string StatusCode
		{
			get { return statusCode; }
			set { statusCode = value; }
		}

        /// <summary>
        /// 获赠优惠活动名称
        /// </summary>
        public string ActivityName
        {
            get { return activityName; }
            set { activityName = value; }
        }

        /// <summary>
        /// Stored only; no calculation in this class reads it.
        /// </summary>
        public decimal FeeFreeAmount
        {
            get { return feeFreeAmount; }
            set { feeFreeAmount = value; }
        }

        #region 免费标识
        /// <summary>
        /// These three flags are read by the AdjustedFreight, AdjustedPayCharge and OptionPrice
        /// getters, so setting one changes GetTotal immediately.
        /// </summary>
        public bool EightFree
        {
            get { return eightFree; }
            set { eightFree = value; }
        }

        public bool ProcedureFeeFree
        {
            get { return procedureFeeFree; }
            set { procedureFeeFree = value; }
        }

        public bool OrderOptionFree
        {
            get { return orderOptionFree; }
            set { orderOptionFree = value; }
        }
        #endregion

        #region 订单折扣
        /// <summary>
		/// 订单折扣
		/// </summary>
	    public string DiscountName
	    {
            get { return discountName; }
            set { discountName = value; }
	    }

        ///<summary>
        /// 折扣金额
        /// </summary>
        public decimal DiscountAmount
        {
            // Used in GetTotal only as a positive-value gate for applying DiscountValue.
            get { return discountAmount; }
            set { discountAmount = value; }
        }

        ///<summary>
        /// 折扣值
        /// </summary>
        public decimal DiscountValue
        {
            get { return discountValue; }
            set { discountValue = value; }
        }

        ///<summary>
        ///  折扣值类型
        /// </summary>
        public DiscountValueType DiscountValueType
        {
            // It must be a defined enum value, or GetTotal skips the discount.
            get { return discountValueType; }
            set { discountValueType = value; }
        }
        #endregion

        #region 优惠券信息
        public string CouponName
        {
            get { return couponName; }
            set { couponName = value; }
        }

        public string CouponCode
        {
            get { return couponCode; }
            set { couponCode = value; }
        }

        /// <summary>
        /// Not used by GetTotal, which subtracts CouponValue instead.
        /// </summary>
        public decimal CouponAmount
        {
            get { return couponAmount; }
            set { couponAmount = value; }
        }

        /// <summary>
        /// Subtracted in GetTotal whenever CouponCode is non-empty.
        /// </summary>
        public decimal CouponValue
        {
            get { return couponValue; }
            set { couponValue = value; }
        }

        #endregion

        /// <summary>
        /// The backing fields for the promotion, discount and coupon properties are declared here
        /// after their properties; placement has no effect on behaviour.
        /// </summary>
        private string activityName;
        private decimal feeFreeAmount;

        #region 免费属性字段
        private bool eightFree;
        private bool procedureFeeFree;
        private bool orderOptionFree;
        #endregion

        #region 订单折扣属性字段
        private string discountName;
        private decimal discountAmount;
        private decimal discountValue;
        private DiscountValueType discountValueType;
        #endregion

        #region 优惠券属性字段
        private string couponName;
        private string couponCode;
        private decimal couponAmount;
        private decimal couponValue;
        #endregion
}
}
