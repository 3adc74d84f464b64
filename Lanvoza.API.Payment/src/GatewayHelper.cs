/*
 * Pulls the order id and the paid amount out of a payment gateway's callback parameters. Both
 * public methods first call ParseGateway, which takes the gateway name from whichever of several
 * pass-through fields is filled. They then read that gateway's own field for the value. When the
 * name matches no case, or the matched field is empty, each method falls back to a short list of
 * common field names. The class holds no state beyond two static key arrays, so calls can come in
 * any order.
 */
using System.Collections.Specialized;

namespace Lanvoza.API.Payment
{
    public sealed class GatewayHelper
    {
        /// <summary>
        /// Fallback keys for the order id, tried in this order after the gateway-specific lookup
        /// finds nothing; the first non-empty one wins.
        /// </summary>
        private static string[] ORDERID_PARAMS = new string[] { "out_trade_no", "v_oid" };
        /// <summary>
        /// Fallback keys for the amount, parsed as is with no division, so a total_fee of "1999" on
        /// an unrecognized gateway yields 1999 rather than 19.99.
        /// </summary>
        private static string[] AMOUNT_PARAMS = new string[] { "total_fee", "v_amount" };
        /// <summary>
        /// Private constructor keeps the class from being instantiated; every member is static.
        /// </summary>
        private GatewayHelper() { }

        /// <summary>
        /// Returns string.Empty when no gateway name is found and no fallback key is set. Returns
        /// null when a gateway matched but its field was missing and no fallback key is set,
        /// because the switch then stores the null indexer result.
        /// </summary>
        public static string GetOrderId(NameValueCollection parameters)
        {
            // An empty gateway skips the switch, leaving value as string.Empty.
            string gateway = ParseGateway(parameters);
            string value = string.Empty;
            if (!string.IsNullOrEmpty(gateway))
            {
                // Names are matched exactly and case-sensitively, so "tenpay" or an unknown name
                // falls through to the fallback keys.
                switch (gateway)
                {
                    case "99Bill":
                        value = parameters["orderId"];
                        break;
                    case "Allbuy":
                        value = parameters["billno"];
                        break;
                    case "Chinabank":
                        value = parameters["v_oid"];
                        break;
                    case "Cncard":
                        value = parameters["c_order"];
                        break;
                    case "IPS":
                        value = parameters["billno"];
                        break;
                    case "IPSExpress":
                        value = parameters["BillNo"];
                        break;
                    case "PayPalStandard":
                        value = parameters["item_number"];
                        break;
                    case "Tenpay":
                        value = parameters["sp_billno"];
                        break;
                    case "TenpayAssure":
                        value = parameters["mch_vno"];
                        break;
                    case "xpay":
                        value = parameters["bid"];
                        break;
                    case "YeePay":
                        value = parameters["r6_Order"];
                        break;
                }
            }
            // Also reached when the gateway's own field is present but empty.
            if (string.IsNullOrEmpty(value))
            {
                for (int i = 0; i < ORDERID_PARAMS.Length; i++)
                {
                    if (!string.IsNullOrEmpty(parameters[ORDERID_PARAMS[i]]))
                    {
                        value = parameters[ORDERID_PARAMS[i]];
                        break;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Returns null when no field yields a value; a non-numeric value makes decimal.Parse throw
        /// FormatException, which is not caught here.
        /// </summary>
        public static decimal? GetAmount(NameValueCollection parameters)
        {
            string gateway = ParseGateway(parameters);
            decimal? amount = null;
            if (!string.IsNullOrEmpty(gateway))
            {
                switch (gateway)
                {
                    // 99Bill, Tenpay and TenpayAssure send amounts in hundredths, so they are
                    // divided by 100: payAmount "1250" becomes 12.50.
                    case "99Bill":
                        if (!string.IsNullOrEmpty(parameters["payAmount"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["payAmount"]) / 100M);
                        }
                        break;
                    case "Allbuy":
                        if (!string.IsNullOrEmpty(parameters["amount"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["amount"]));
                        }
                        break;
                    case "Chinabank":
                        if (!string.IsNullOrEmpty(parameters["v_amount"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["v_amount"]));
                        }
                        break;
                    case "Cncard":
                        if (!string.IsNullOrEmpty(parameters["c_orderamount"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["c_orderamount"]));
                        }
                        break;
                    case "IPS":
                        if (!string.IsNullOrEmpty(parameters["amount"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["amount"]));
                        }
                        break;
                    case "IPSExpress":
                        if (!string.IsNullOrEmpty(parameters["Amount"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["Amount"]));
                        }
                        break;
                    case "PayPalStandard":
                        if (!string.IsNullOrEmpty(parameters["mc_gross"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["mc_gross"]));
                        }
                        break;
                    case "Tenpay":
                        if (!string.IsNullOrEmpty(parameters["total_fee"]))
                        {
                            // Same scaling: total_fee "1999" gives 19.99.
                            amount = new decimal?(decimal.Parse(parameters["total_fee"]) / 100M);
                        }
                        break;
                    case "TenpayAssure":
                        if (!string.IsNullOrEmpty(parameters["total_fee"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["total_fee"]) / 100M);
                        }
                        break;
                    case "xpay":
                        if (!string.IsNullOrEmpty(parameters["prc"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["prc"]));
                        }
                        break;
                    case "YeePay":
                        if (!string.IsNullOrEmpty(parameters["r3_Amt"]))
                        {
                            amount = new decimal?(decimal.Parse(parameters["r3_Amt"]));
                        }
                        break;
                }
            }
            // Only runs when the gateway case set nothing, including when the gateway's amount
            // field was empty.
            if (amount == null)
            {
                for (int i = 0; i < AMOUNT_PARAMS.Length; i++)
                {
                    if (!string.IsNullOrEmpty(parameters[AMOUNT_PARAMS[i]]))
                    {
                        amount = new decimal?(decimal.Parse(parameters[AMOUNT_PARAMS[i]]));
                        break;
                    }
                }
            }
            return amount;
        }

        /// <summary>
        /// Returns the first non-empty value among nine pass-through fields, checked in a fixed
        /// order, so if both ext1 and custom are set, ext1 decides the gateway. Returns
        /// string.Empty when none is set, which makes both callers skip the switch.
        /// </summary>
        private static string ParseGateway(NameValueCollection parameters)
        {
            if (!string.IsNullOrEmpty(parameters["ext1"]))
            {
                return parameters["ext1"];
            }
            if (!string.IsNullOrEmpty(parameters["remark1"]))
            {
                return parameters["remark1"];
            }
            if (!string.IsNullOrEmpty(parameters["c_memo1"]))
            {
                return parameters["c_memo1"];
            }
            if (!string.IsNullOrEmpty(parameters["custom"]))
            {
                return parameters["custom"];
            }
            if (!string.IsNullOrEmpty(parameters["attach"]))
            {
                return parameters["attach"];
            }
            if (!string.IsNullOrEmpty(parameters["r8_MP"]))
            {
                return parameters["r8_MP"];
            }
            if (!string.IsNullOrEmpty(parameters["sMctProperties"]))
            {
                return parameters["sMctProperties"];
            }
            if (!string.IsNullOrEmpty(parameters["Remark"]))
            {
                return parameters["Remark"];
            }
            // This lookup only differs from the "Remark" one above when the collection compares
            // keys case-sensitively.
            if (!string.IsNullOrEmpty(parameters["remark"]))
            {
                return parameters["remark"];
            }
            return string.Empty;
        }
    }
}
