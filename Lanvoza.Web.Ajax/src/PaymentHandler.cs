/*
 * Runs one of two actions chosen by the Action parameter: listing the payment modes allowed for a
 * shipping mode along with its freight, or working out the charge for a single payment mode. Which
 * payment gateways are offered depends on the current user: whether they are anonymous or a
 * manager, and whether they carry a per-user Token_ cookie. Each charge comes from the payment
 * mode's CalcPayCharge applied to the posted Total. Any exception is discarded, and an unknown
 * action writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Ajax
{
    public class PaymentHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            // Exceptions from either action are swallowed, so the client gets an empty or partial
            // body rather than an error page.
            try
            {
                string action = context.Request["Action"];
                switch (action)
                {
                    case "CreatePaymentList":
                        this.CreatePaymentList(context);
                        break;
                    case "GetPaymentPrice":
                        this.GetPaymentPrice(context);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取得支付的价格
        /// </summary>
        /// <param name="context"></param>
        private void GetPaymentPrice(HttpContext context)
        {
            StringBuilder jsonStr = new StringBuilder();
            jsonStr.Append("{");

            // A non-numeric Total becomes 0, and a PaymentId of 0 yields Status "Fail" with a
            // price of 0.
            decimal total = Globals.SafeDecimal(context.Request["Total"], 0);
            int payId = Globals.SafeInt(context.Request["PaymentId"], 0);

            decimal charge = 0;
            // Status "OK" is written before the lookup, so a PaymentId that matches no mode still
            // reports OK with a charge of 0.
            if (payId != 0)
            {
                jsonStr.Append("\"Status\":\"OK\",");
                PaymentModeInfo paymentInfo = Sales.GetPaymentMode(payId);

                if (paymentInfo != null)
                {
                    charge = paymentInfo.CalcPayCharge(total);
                }
            }
            else
            {
                jsonStr.Append("\"Status\":\"Fail\",");
            }

            // Price is the formatted charge and Price_v is the raw decimal.
            jsonStr.AppendFormat("\"Price\":\"{0}\", \"Price_v\":\"{1}\"", Sales.FormatMoney(charge), charge);
            jsonStr.Append("}");
            context.Response.ContentType = "text/plain";
            context.Response.Write(jsonStr.ToString());
        }

        private void CreatePaymentList(HttpContext context)
        {
            StringBuilder jsonStr = new StringBuilder();
            // Without ModeId, no response body is written.
            if (!string.IsNullOrEmpty(context.Request.Params["ModeId"]))
            {
                int id = Globals.SafeInt(context.Request["ModeId"], 0);
                decimal total = Globals.SafeDecimal(context.Request["Total"], 0);

                int weight = Globals.SafeInt(context.Request["Weight"], 0);
                int regionId = Globals.SafeInt(context.Request["RegionId"], 0);
                int paymentId = Globals.SafeInt(context.Request["PaymentId"], 0);



                ShippingModeInfo shippingMode = Sales.GetShippingMode(id, true);
                // Freight depends on region and weight; the formatted Price below calls
                // CalcFreight again with the same arguments instead of reusing this value.
                decimal freight = shippingMode.CalcFreight(regionId, weight);

                //加载当前配送方式的支付方式列表
                jsonStr.Append("{");

                jsonStr.Append("\"Status\":\"OK\",");
                jsonStr.AppendFormat("\"ShippingName\":\"{0}\",", shippingMode.Name);

                jsonStr.AppendFormat("\"Price\":\"{0}\", \"Price_v\":\"{1}\"", Sales.FormatMoney(shippingMode.CalcFreight(regionId, weight)), freight);


                IList<PaymentModeInfo> payments = Sales.GetPaymentModes(id);
                IList<PaymentModeInfo> offeredPayments = new List<PaymentModeInfo>();
                // Anonymous users and managers never see the advanceaccount or alipayshortcut
                // gateways; gateway comparisons here ignore case.
                if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
                {
                    foreach (var p in payments)
                    {
                        if (string.Compare(p.Gateway, "advanceaccount", true) != 0 && string.Compare(p.Gateway, "alipayshortcut", true) != 0)
                        {
                            offeredPayments.Add(p);
                        }
                    }
                }
                else
                {

                    // The cookie is named "Token_" followed by the user id, and it only counts
                    // when it has a non-empty value.
                    var tokenCookie = HiContext.Current.Context.Request.Cookies["Token_" + HiContext.Current.User.UserId.ToString()];
                    if (tokenCookie != null && !string.IsNullOrEmpty(tokenCookie.Value))
                    {
                        foreach (var p in payments)
                        {
                            // With that token present, only the four Alipay gateways listed here
                            // are offered, and every other gateway is dropped.
                            if (string.Compare(p.Gateway, "alipayshortcut", true) == 0 || string.Compare(p.Gateway, "alipaydirect", true) == 0 || string.Compare(p.Gateway, "alipayassure", true) == 0 || string.Compare(p.Gateway, "alipaystandard", true) == 0)
                            {
                                offeredPayments.Add(p);
                            }
                        }
                    }
                    else
                    {
                        foreach (var p in payments)
                        {
                            // A logged-in user without the token gets every gateway except
                            // alipayshortcut.
                            if (string.Compare(p.Gateway, "alipayshortcut", true) != 0)
                            {
                                offeredPayments.Add(p);
                            }
                        }
                    }

                }



                // The Payment key is omitted entirely when no gateway survives the filtering.
                if (offeredPayments.Count > 0)
                {
                    int writtenCount = 0;
                    jsonStr.Append(", \"Payment\":");
                    jsonStr.Append("[");
                    foreach (PaymentModeInfo item in offeredPayments)
                    {
                        // The counter puts a comma after every item except the last; for three
                        // items, commas follow the first and second.
                        writtenCount++;
                        decimal charge = item.CalcPayCharge(total);
                        if (string.IsNullOrEmpty(item.Description))
                        {
                            // This assigns the placeholder to the payment mode object itself, not
                            // to a copy.
                            item.Description = "&nbsp;";
                        }

                        jsonStr.Append("{");
                        // Line breaks are stripped from Description before HTML-encoding it, while
                        // ModeId, Gateway and Name are inserted as they are.
                        jsonStr.AppendFormat("\"ModeId\":\"{0}\", \"Gateway\":\"{1}\", \"Name\":\"{2}\", \"Charge\":\"{3}\", \"Charge_v\":\"{4}\", \"Description\":\"{5}\"", item.ModeId, item.Gateway, item.Name, Sales.FormatMoney(charge), charge, Globals.HtmlEncode(item.Description.Replace("\r\n", "").Replace("\r", "").Replace("\n", "")));
                        jsonStr.Append("}");

                        if (writtenCount < offeredPayments.Count)
                        {
                            jsonStr.Append(",");
                        }
                    }
                    jsonStr.Append("]");
                }

                jsonStr.Append("}");
                context.Response.ContentType = "text/plain";
                context.Response.Write(jsonStr.ToString());
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
