/*
 * Holds one order's buyer, shipping, payment and promotion data, and works out its money figures
 * from that data. GetTotal builds on GetAmount, which is the discounted goods sum from
 * GetGoodDiscountAmount plus the gifts' adjusted prices. GetTotal then adds freight, pay charge
 * and option prices, each of which reads as zero when its free flag is set, and applies the coupon
 * and AdjustedDiscount. GetProfit and TotalPoints both call GetTotal, so these figures are
 * recomputed from the current line items and flags on each read. CheckAction decides whether an
 * order action is allowed from the four status fields, and IsPOD looks up the payment mode through
 * Sales on each read.
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// A mutable record: stored values come in through setters and are not validated here, so
    /// derived totals follow whatever numbers callers put in, including negative results when
    /// coupons or discounts exceed the goods.
    /// </summary>
    public class OrderInfo
    {
        /// <summary>
        /// 支付网关交易号
        /// </summary>
        private string gatewayOrderId;

        /// <summary>
        /// 获取订单是否为货到付款的订单
        /// </summary>
        public bool IsPOD
        {
            get
            {
                // The payment mode is fetched from Sales by PaymentTypeId on every read and is not
                // cached in the order. An id with no matching payment mode gives false rather than
                // failing.
                PaymentModeInfo paymentMode = Sales.GetPaymentMode(this.PaymentTypeId);
                return ((paymentMode != null) && paymentMode.IsPOD);
            }
        }

        /// <summary>
        /// 订单活动状态
        /// </summary>
        private ActivityStatus activityStatus;

        /// <summary>
        /// 订单支付状态
        /// </summary>
        private PaymentStatus paymentStatus;

        /// <summary>
        /// 订单配送状态
        /// </summary>
        private ShippingStatus shippingStatus;

        /// <summary>
        /// 订单退款状态
        /// </summary>
        private RefundStatus refundStatus;

        /// <summary>
        /// Action检查
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool CheckAction(OrderActions action)
        {
            bool rtn;

            // An order that is not Active refuses every action, whatever its payment, shipping or
            // refund state.
            if (this.ActivityStatus != Lanvoza.SalesManagement.Components.ActivityStatus.Active)
            {
                rtn = false;
            }
            else
            {
                switch (action)
                {
                    // Handling a pending refund request, whether the buyer withdraws it or the
                    // seller accepts or rejects it, needs the order Prepaid and a refund in
                    // Requested state.
                    case Lanvoza.SalesManagement.Components.OrderActions.BUYER_CANCEL_REFUND:
                    case Lanvoza.SalesManagement.Components.OrderActions.SELLER_REJECT_REFUND:
                    case Lanvoza.SalesManagement.Components.OrderActions.SELLER_ACCEPT_REFUND:
                        {
                            rtn = this.PaymentStatus == Components.PaymentStatus.Prepaid && this.RefundStatus == Components.RefundStatus.Requested;
                            break;
                        }
                    // Confirming receipt or finishing the trade needs the goods Delivered and no
                    // refund on the order. Payment status is not tested here.
                    case Lanvoza.SalesManagement.Components.OrderActions.BUYER_CONFIRM_GOODS:
                    case Lanvoza.SalesManagement.Components.OrderActions.SELLER_FINISH_TRADE:
                        {
                            rtn = this.ShippingStatus == Components.ShippingStatus.Delivered && this.RefundStatus == Components.RefundStatus.None;
                            break;
                        }
                    // These buyer edits and cancellation, plus the seller's pay confirmation,
                    // close and modify, are all open only before payment, so each tests
                    // PaymentStatus alone against NotYet.
                    case Lanvoza.SalesManagement.Components.OrderActions.BUYER_PAY:
                    case Lanvoza.SalesManagement.Components.OrderActions.BUYER_MODIFY_DELIVER_ADDRESS:
                    case Lanvoza.SalesManagement.Components.OrderActions.BUYER_MODIFY_PAYMENT_MODE:
                    case Lanvoza.SalesManagement.Components.OrderActions.BUYER_MODIFY_SHIPPING_MODE:
                    case Lanvoza.SalesManagement.Components.OrderActions.BUYER_CANCEL:
                    case Lanvoza.SalesManagement.Components.OrderActions.SELLER_CONFIRM_PAY:
                    case Lanvoza.SalesManagement.Components.OrderActions.SELLER_CLOSE_TRADE:
                    case Lanvoza.SalesManagement.Components.OrderActions.SELLER_MODIFY_TRADE:
                        {
                            rtn = this.PaymentStatus == Components.PaymentStatus.NotYet;
                            break;
                        }
                    // A refund can be requested only once the order is Prepaid and only while no
                    // refund is already recorded. Shipping status does not matter.
                    case Lanvoza.SalesManagement.Components.OrderActions.BUYER_REFUND:
                        {
                            rtn = this.PaymentStatus == Components.PaymentStatus.Prepaid && this.RefundStatus == Components.RefundStatus.None;
                            break;
                        }
                    // Packing starts only from NotYet shipping with no refund. Payment status is
                    // not tested for this action.
                    case Lanvoza.SalesManagement.Components.OrderActions.SELLER_PACK_GOODS:
                        {
                            rtn = this.RefundStatus == Components.RefundStatus.None && this.ShippingStatus == Components.ShippingStatus.NotYet;
                            break;
                        }
                    // Sending is allowed from NotYet or Packing, so packing is an optional step
                    // before shipping, and a Delivered order cannot be sent again.
                    case Lanvoza.SalesManagement.Components.OrderActions.SELLER_SEND_GOODS:
                        {
                            rtn = this.RefundStatus == Components.RefundStatus.None && (this.ShippingStatus == Components.ShippingStatus.NotYet || this.ShippingStatus == Components.ShippingStatus.Packing);
                            break;
                        }
                    // Any action not listed above is refused, so a new OrderActions member stays
                    // disallowed until a case is added here.
                    default:
                        {
                            rtn = false;
                            break;
                        }
                }
            }

            return rtn;
        }

        /// <summary>
        /// Sets the flag read through IsPromoteUpdated. Nothing in this class clears it, so once
        /// set it stays true for the life of the instance.
        /// </summary>
        public void PromoteUpdated()
        {
            this.isPromoteUpdated = true;
        }

        /// <summary>
        /// 订单活动状态
        /// </summary>
        public Lanvoza.SalesManagement.Components.ActivityStatus ActivityStatus
        {
            get { return this.activityStatus; }
            set { this.activityStatus = value; }
        }

        /// <summary>
        /// 订单支付状态
        /// </summary>
        public PaymentStatus PaymentStatus
        {
            get { return this.paymentStatus; }
            set { this.paymentStatus = value; }
        }

        /// <summary>
        /// 订单配送状态
        /// </summary>
        public ShippingStatus ShippingStatus
        {
            get { return this.shippingStatus; }
            set { this.shippingStatus = value; }
        }

        /// <summary>
        /// 订单退款状态
        /// </summary>
        public RefundStatus RefundStatus
        {
            get { return this.refundStatus; }
            set { this.refundStatus = value; }
        }

        public bool IsPromoteUpdated
        {
            get
            {
                return this.isPromoteUpdated;
            }
        }

        private string orderId;
        public string OrderId
        {
            get { return this.orderId;}
            set { this.orderId = value; }
        }

        private DateTime orderDate;
        public DateTime OrderDate
        {
            get { return this.orderDate; }
            set { this.orderDate = value; }
        }

        /// <summary>
        /// 支付网关流水号
        /// </summary>
        public string GatewayOrderId
        {
            get { return gatewayOrderId; }
            set { gatewayOrderId = value; }
        }

        private string shippingRegion;
        public string ShippingRegion
        {
            get { return this.shippingRegion; }
            set { this.shippingRegion = value; }
        }

        private string address;
        public string Address
        {
            get { return this.address; }
            set { this.address = value; }
        }

        private string zipCode;
        public string ZipCode
        {
            get { return this.zipCode; }
            set { this.zipCode = value; }
        }

        private string shipTo;
        public string ShipTo
        {
            get { return this.shipTo; }
            set { this.shipTo = value; }
        }

        private string telPhone;
        public string TelPhone
        {
            get { return this.telPhone; }
            set { this.telPhone = value; }
        }

        private string cellPhone;
        public string CellPhone
        {
            get { return this.cellPhone; }
            set { this.cellPhone = value; }
        }

        private int paymentTypeId;
        public int PaymentTypeId
        {
            get { return this.paymentTypeId; }
            set { this.paymentTypeId = value; }
        }

        private string paymentType;
        public string PaymentType
        {
            get { return this.paymentType; }
            set { this.paymentType = value; }
        }

        private string paymentGateway;
        /// <summary>
        /// 支付方式的网关
        /// </summary>
        public string PaymentGateway
        {
            get { return this.paymentGateway; }
            set { this.paymentGateway = value; }
        }

        private string currencyCode;
        public string CurrencyCode
        {
            get { return this.currencyCode; }
            set { this.currencyCode = value; }
        }

        private string currencyName;
        public string CurrencyName
        {
            get { return this.currencyName; }
            set { this.currencyName = value; }
        }

        private int shippingModeId;

        /// <summary>
        /// 买家当初选择的配送方式Id
        /// </summary>
        public int ShippingModeId
        {
            get { return this.shippingModeId; }
            set { this.shippingModeId = value; }
        }

        private string modeName;
        public string ModeName
        {
            get { return this.modeName; }
            set { this.modeName = value; }
        }

        private int realShippingModeId;
        /// <summary>
        /// 卖家实际给买家发货的配送方式Id
        /// </summary>
        public int RealShippingModeId
        {
            get { return this.realShippingModeId; }
            set { this.realShippingModeId = value; }
        }

        private string realModeName;
        /// <summary>
        /// 卖家实际给买家发货的配送方式名
        /// </summary>
        public string RealModeName
        {
            get { return this.realModeName; }
            set { this.realModeName = value; }
        }

        private int regionId;
        public int RegionId
        {
            get { return this.regionId; }
            set { this.regionId = value; }
        }

        private decimal freight;
        public decimal Freight
        {
            get { return this.freight; }
            set { this.freight = value; }
        }


        /// <summary>
        /// Backing value for AdjustedFreight. It is kept even while EightFree makes the getter
        /// report 0.
        /// </summary>
        private decimal adjustedFreigh;

        /// <summary>
        ///  卖家实际给计算整个订单在实际发生的邮费
        /// </summary>
        public decimal AdjustedFreight
        {
            get
            {
                // When EightFree is set, freight reads as 0, but the stored adjusted value is kept
                // and reappears if the flag is cleared. GetTotal and GetProfit both go through
                // this getter, so the flag affects both.
                if (!this.EightFree)
                {
                    return this.adjustedFreigh;
                }
                return 0M;
            }
            set
            {
                this.adjustedFreigh = value;
            }
        }

        private string emailAddress;

        /// <summary>
        /// 买家填写的订单邮件地址
        /// </summary>
        public string EmailAddress
        {
            get { return this.emailAddress; }
            set { this.emailAddress = value; }
        }

        private string shipOrderNumber;
        public string ShipOrderNumber
        {
            get { return this.shipOrderNumber; }
            set { this.shipOrderNumber = value; }
        }

        private string expressCompanyName;
        public string ExpressCompanyName
        {
            get { return this.expressCompanyName; }
            set { this.expressCompanyName = value; }
        }

        private string expressCompanyAbb;
        public string ExpressCompanyAbb
        {
            get { return this.expressCompanyAbb; }
            set { this.expressCompanyAbb = value; }
        }

        /// <summary>
        /// Line items add ItemWeight times ShipmentQuantity, while each gift adds its Weight once
        /// with no quantity factor. For example, lines of 500×2 and 300×1 plus a gift of 100 give
        /// 1000 + 300 + 100 = 1400. An order with no items or gifts gives 0.
        /// </summary>
        public int Weight
        {
            get
            {
                int weight = 0;
                foreach (LineItemInfo item in this.LineItems)
                {
                    weight += item.ItemWeight * item.ShipmentQuantity;
                }
                foreach (OrderGiftInfo gift in this.Gifts)
                {
                    weight += gift.Weight;
                }
                return weight;
            }
        }

        private decimal payCharge;

        /// <summary>
        /// 买家实际付款交易费（只是参考值，财务一定不要依赖这个值，而终应依据于财务系统实际的付款指令资金来算交易费）
        /// </summary>
        public decimal PayCharge
        {
            get { return this.payCharge; }
            set { this.payCharge = value; }
        }

        private decimal adjustedPayCharge;

        /// <summary>
        /// 卖家实际给买家发货的手续费
        /// </summary>
        public decimal AdjustedPayCharge
        {
            get
            {
                // Like AdjustedFreight: ProcedureFeeFree makes the charge read as 0 while the
                // stored value is kept for when the flag is cleared.
                if (!this.ProcedureFeeFree)
                {
                    return this.adjustedPayCharge;
                }
                else
                {
                    return 0M;
                } 
            }
            set
            {
                this.adjustedPayCharge = value;
            }
        }

        /// <summary>
        /// Starts from goods-after-discount plus gifts, then adds freight, pay charge and option
        /// price, each already zeroed by its own free flag. Example: amount 100, freight 10, charge
        /// 2, options 5, coupon value 20 with a code, and AdjustedDiscount −3 give 100 + 10 + 2 + 5
        /// − 20 − 3 = 94.
        /// </summary>
        public decimal GetTotal()
        {
            decimal total = this.GetAmount();
            total += this.AdjustedFreight;
            total += this.AdjustedPayCharge;
            total += this.GetOptionPrice();
            // The coupon is subtracted only when CouponCode is non-empty, so a CouponValue left
            // without a code has no effect on the total.
            if (!string.IsNullOrEmpty(this.CouponCode))
            {
                total -= this.CouponValue;
            }
            // AdjustedDiscount is added as it stands, so a price cut must be stored as a negative
            // number and a positive value raises the total.
            total += this.AdjustedDiscount;
            return total;
        }

        /// <summary>
        /// 获取订单商品总金额和赠品总金额
        /// </summary>
        /// <returns></returns>
        public decimal GetAmount()
        {
            // Discounted goods from GetGoodDiscountAmount plus gifts at their adjusted prices.
            // Freight, charges, options and coupon are left to GetTotal.
            return this.GetGoodDiscountAmount() + this.GetGiftAmount();
        }

        /// <summary>
        /// 时光折扣后商品总金额
        /// </summary>
        /// <returns></returns>
        public decimal GetGoodDiscountAmount()
        {
            decimal goodsamount = this.GetGoodsAmount();


            // The time discount applies only when all four conditions hold: a non-empty
            // DiscountName, a positive DiscountAmount, a positive DiscountValue, and a
            // DiscountValueType that is a defined enum member. DiscountAmount only decides whether
            // the branch runs and does not enter the arithmetic.
            if (!string.IsNullOrEmpty(this.DiscountName) && this.DiscountAmount > 0M
                   && this.DiscountValue > 0M && Enum.IsDefined(typeof(DiscountValueType), this.DiscountValueType))
            {
                // The Amount type subtracts DiscountValue directly, e.g. 200 − 30 = 170. Any other
                // defined type is treated as a rate in tenths, so a DiscountValue of 8 turns 200
                // into 200 × 8 / 10 = 160.
                if (this.DiscountValueType == DiscountValueType.Amount)
                {
                    goodsamount -= this.DiscountValue;
                }
                else
                {
                    goodsamount *= this.DiscountValue / 10.0M;
                }
            }


            return goodsamount;
        }

        /// <summary>
        /// 商品总金额
        /// </summary>
        /// <returns></returns>
        public decimal GetGoodsAmount()
        {
            // Sums each line's GetSubTotal, so the result is 0 for an order with no lines.
            decimal goodsamount = 0M;
            foreach (LineItemInfo item in this.LineItems)
            {
                goodsamount += item.GetSubTotal();
            }
            return goodsamount;
        }

        /// <summary>
        /// 赠品总金额
        /// </summary>
        /// <returns></returns>
        public decimal GetGiftAmount()
        {
            decimal giftamount = 0M;
            foreach (OrderGiftInfo gift in Gifts)
            {
                // Gifts count at AdjustedPrice, so a gift adjusted to 0 adds nothing to GetAmount
                // or GetTotal.
                giftamount += gift.AdjustedPrice;
            }
            return giftamount;
        }

        /// <summary>
        /// Set by callers. GetAmount and GetTotal compute their figures without reading this field.
        /// </summary>
        private decimal amount;

        /// <summary>
        /// 买家实际购买金额（只是参考值，财务一定不要依赖这个值，而应依据于财务系统实际的付款指令资金来算购买金额）
        /// </summary>
        public decimal Amount
        {
            get { return this.amount; }
            set { this.amount = value; }
        }

        /// <summary>
        /// Line costs use ShipmentQuantity, the same factor Weight uses, while each gift's
        /// CostPrice is added once with no quantity.
        /// </summary>
        public decimal GetCostPrice()
        {
            decimal costprice = 0M;
            foreach (LineItemInfo item in this.LineItems)
            {
                costprice += item.ItemCostPrice * item.ShipmentQuantity;
            }
            foreach (OrderGiftInfo gift in this.Gifts)
            {
                costprice += gift.CostPrice;
            }
            return costprice;
        }

        public decimal GetOptionAmout()
        {
            decimal price = new decimal(0);
            foreach (OrderOptionInfo option in this.OrderOptions)
            {
                price += option.AdjustedPrice;
            }
            return price;
        }

        /// <summary>
        /// Returns 0 when OrderOptionFree is set; otherwise returns the sum of the options'
        /// AdjustedPrice from GetOptionAmout.
        /// </summary>
        public decimal GetOptionPrice()
        {
            if (!this.OrderOptionFree)
            {
                return this.GetOptionAmout();
            }

            return 0;
        }

        /// <summary>
        /// Subtracts the freight, charge and option figures that GetTotal added, leaving
        /// goods-after-discount plus gifts, minus coupon, plus AdjustedDiscount, minus cost. With
        /// the GetTotal example total of 94 and a cost of 60, the result is 94 − 60 − 10 − 2 − 5 =
        /// 17.
        /// </summary>
        public decimal GetProfit()
        {
            return this.GetTotal() - this.GetCostPrice() - this.AdjustedFreight - this.AdjustedPayCharge - this.GetOptionPrice();
        }

        /// <summary>
        /// Adds Deduct times Quantity for lines that have a Deduct value; lines with a null Deduct
        /// add nothing. Unlike Weight and GetCostPrice, the factor here is Quantity rather than
        /// ShipmentQuantity.
        /// </summary>
        public decimal GetDeduct()
        {
            decimal total = 0M;
            foreach (LineItemInfo item in this.LineItems)
            {
                if (item.Deduct.HasValue)
                {
                    total += item.Deduct.Value * item.Quantity;
                }
            }
            return total;
        }

        private int userId;
        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        private string userName;
        public string Username
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        private string remark;

        /// <summary>
        /// 买家购物留言(仅应用于卖家)
        /// </summary>
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }

        /// <summary>
        /// Created on first read and never replaced, and the property has no setter, so the getter
        /// never returns null and callers add items to the returned list. Gifts and OrderOptions
        /// follow the same pattern.
        /// </summary>
        private IList<LineItemInfo> lineItems;
        /// <summary>
        /// 订单明细
        /// </summary>
        public IList<LineItemInfo> LineItems
        {
            get
            {
                if (this.lineItems == null)
                {
                    this.lineItems = new List<LineItemInfo>();
                }
                return this.lineItems;
            }
        }

        private IList<OrderGiftInfo> gifts;
        public IList<OrderGiftInfo> Gifts
        {
            get
            {
                if (this.gifts == null)
                {
                    this.gifts = new List<OrderGiftInfo>();
                }
                return gifts;
            }
        }

        private IList<OrderOptionInfo> orderOptions;
        public IList<OrderOptionInfo> OrderOptions
        {
            get
            {
                if (this.orderOptions == null)
                {
                    this.orderOptions = new List<OrderOptionInfo>();
                }
                return this.orderOptions;
            }
        }

        /// <summary>
        /// 参加的活动
        /// </summary>
        private string activityName;
        public string ActivityName
        {
            get { return this.activityName; }
            set { this.activityName = value; }
        }

        /// <summary>
        /// 满多少免订单手续费
        /// </summary>
        private decimal feeFreeAmount;
        public decimal FeeFreeAmount
        {
            get { return this.feeFreeAmount; }
            set { this.feeFreeAmount = value; }
        }

        /// <summary>
        /// 是否包邮
        /// </summary>
        private bool eightFree;
        public bool EightFree
        {
            get { return this.eightFree; }
            set { this.eightFree = value; }
        }

        private bool procedureFeeFree;
        public bool ProcedureFeeFree
        {
            get { return this.procedureFeeFree; }
            set { this.procedureFeeFree = value; }
        }

        private bool orderOptionFree;
        public bool OrderOptionFree
        {
            get { return this.orderOptionFree; }
            set { this.orderOptionFree = value; }
        }

        private string discountName;
        public string DiscountName
        {
            get { return this.discountName; }
            set { this.discountName = value; }
        }

        private decimal discountAmount;
        public decimal DiscountAmount
        {
            get { return this.discountAmount; }
            set { this.discountAmount = value; }
        }

        private decimal discountValue;
        public decimal DiscountValue
        {
            get { return this.discountValue; }
            set { this.discountValue = value; }
        }

        /// <summary>
        /// 时光限购采用的优惠方式
        /// </summary>
        private Lanvoza.Promotions.Components.DiscountValueType discountValueType;
        public Lanvoza.Promotions.Components.DiscountValueType DiscountValueType
        {
            get
            {
                return discountValueType;
            }
            set
            {
                this.discountValueType = value;
            }
        }

        private decimal adjustedDiscount;
        public decimal AdjustedDiscount
        {
            get
            {
                return this.adjustedDiscount;
            }
            set
            {
                this.adjustedDiscount = value;
            }
        }

        private string presentName;
        public string PresentName
        {
            get { return this.presentName; }
            set { this.presentName = value; }
        }

        private string couponName;
        public string CouponName
        {
            get { return this.couponName; }
            set { this.couponName = value; }
        }

        private string couponCode;
        public string CouponCode
        {
            get { return this.couponCode; }
            set { this.couponCode = value; }
        }

        private decimal couponAmount;
        public decimal CouponAmount
        {
            get { return this.couponAmount; }
            set { this.couponAmount = value; }
        }

        private decimal couponValue;
        /// <summary>
        /// 优惠券可抵扣订单金额
        /// </summary>
        public decimal CouponValue
        {
            get { return this.couponValue; }
            set { this.couponValue = value; }
        }

        /// <summary>
        /// Null until the setter runs. The getter uses the stored value only for Prepaid orders.
        /// </summary>
        private int? totalPoints;
        /// <summary>
        /// 买家购物可获取积分
        /// </summary>
        public int TotalPoints
        {
            get
            {
                #region 检查预存积分，如存在返回预存积分

                // A stored value is returned only when one has been set and the order is Prepaid.
                // Before payment, or if nothing was stored, points are recomputed from the current
                // total, so setting the value does not fix the figure for an unpaid order.
                if (this.totalPoints != null && this.PaymentStatus == Components.PaymentStatus.Prepaid)
                {
                    return this.totalPoints.Value;
                }

                #endregion

                // The quotient is capped at int.MaxValue before conversion so a large total cannot
                // overflow int. Math.Round on a decimal rounds halves to even: a total of 95 with
                // ProdectPointSet 10 gives 9.5 → 10, while 85 gives 8.5 → 8. The rounded value
                // then passes through ToString and Globals.SafeInt, with 0 as the second argument.
                if (this.GetTotal() / HiContext.Current.SiteSettings.ProdectPointSet > int.MaxValue)
                {
                    return int.MaxValue;
                }
                return Globals.SafeInt(Math.Round((this.GetTotal() / HiContext.Current.SiteSettings.ProdectPointSet),0).ToString(), 0);
            }
            set
            {
                this.totalPoints = value;
            }
        }

        /// <summary>
        /// When GroupBuyId is positive, returns the Quantity of the first line item, because the
        /// loop returns on its first pass and later lines are never read. With no group buy, or
        /// with no lines, the result is 0.
        /// </summary>
        public int GetGroupBuyOerderNumber()
        {
            if (this.GroupBuyId > 0)
            {
                foreach (LineItemInfo lineItem in this.LineItems)
                {
                    return lineItem.Quantity;
                }
            }
            return 0;
        }

        private int groupBuyId;
        public int GroupBuyId
        {
            get { return groupBuyId; }
            set { groupBuyId = value; }
        }

        private decimal needPrice;
        public decimal NeedPrice
        {
            get { return needPrice; }
            set { needPrice = value; }
        }

        private GroupBuyStatus status;
        public GroupBuyStatus GroupBuyStatus
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Starts false as a default bool and is assigned only in PromoteUpdated.
        /// </summary>
        private bool isPromoteUpdated;
    }
}
