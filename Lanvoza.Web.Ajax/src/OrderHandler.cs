/*
 * Looks up one order by the OrderId request value and answers with its shipping state as a
 * hand-built JSON array holding a single object. The status text comes from the global "Resources"
 * resource file and is chosen by the order's ShippingStatus. The reply is sent as text/plain. Any
 * exception is swallowed, so a failure before the write produces an empty response.
 */
using System;
using System.Web;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Ajax
{
    public class OrderHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                string strJson = string.Empty;
                // The array and object are opened before any check. A missing OrderId, an unknown
                // order or any other shipping status therefore still yields "[{}]".
                strJson = "[{";
                if (!string.IsNullOrEmpty(context.Request.Params["OrderId"]))
                {
                    string orderId = context.Request["OrderId"];
                    OrderInfo orderInfo = Orders.GetOrderInfo(orderId);

                    if (orderInfo != null)
                    {
                        if (orderInfo.ShippingStatus == ShippingStatus.HasShipping)
                        {
                            // Shipped orders report the real ship order number and RealModeName.
                            // The other branches send an empty ShipOrderNumber and fall back to
                            // ModeName.
                            strJson = strJson + "\"OrderId\":\"" + orderInfo.OrderId + "\"" + ",\"ShippingStatus\":\"" + Convert.ToString(HttpContext.GetGlobalResourceObject("Resources", "Utilty_ShippingStatus_Delivered")) + "\"" + ",\"ShipOrderNumber\":\"" + orderInfo.ShipOrderNumber + "\",\"ShipModeName\":\"" + orderInfo.RealModeName + "\"";
                        }
                        else if (orderInfo.ShippingStatus == ShippingStatus.UnShipping)
                        {
                            strJson = strJson + "\"OrderId\":\"" + orderInfo.OrderId + "\"" + ",\"ShippingStatus\":\"" + Convert.ToString(HttpContext.GetGlobalResourceObject("Resources", "Utilty_ShippingStatus_NotYet")) + "\"" + ",\"ShipOrderNumber\":\"\",\"ShipModeName\":\"" + orderInfo.ModeName + "\"";
                        }
                        else if (orderInfo.ShippingStatus == ShippingStatus.Refunded)
                        {
                            strJson = strJson + "\"OrderId\":\"" + orderInfo.OrderId + "\"" + ",\"ShippingStatus\":\"" + Convert.ToString(HttpContext.GetGlobalResourceObject("Resources", "Utilty_ShippingStatus_Packing")) + "\"" + ",\"ShipOrderNumber\":\"\",\"ShipModeName\":\"" + orderInfo.ModeName + "\"";
                        }
                    }
                }
                // This closing text is appended on every path that reaches it, so the output stays
                // balanced whichever branch ran.
                strJson += "}]";
                context.Response.ContentType = "text/plain";
                context.Response.Write(strJson);
            }
            catch
            { }
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request
                // instead of reusing one.
                return false;
            }
        }
    }
}
