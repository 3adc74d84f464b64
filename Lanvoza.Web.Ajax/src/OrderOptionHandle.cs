/*
 * Answers a request for one order option by building a JSON-shaped array by hand that holds a
 * single object with the option's name, its surcharge and its user-input fields. The surcharge is
 * either a share of the posted carTotal or a fixed amount, and it is sent twice: formatted as
 * AppendMoney and raw as AppendMoney_v. An unknown option yields "[{}]", and a missing
 * LookupItemId yields an empty body.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Ajax
{
    public class OrderOptionHandle : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            StringBuilder sbJson = new StringBuilder();
            // When LookupItemId is absent or empty, nothing is appended, so the response is an
            // empty string.
            if (!string.IsNullOrEmpty(context.Request.Params["LookupItemId"]))
            {
                // Non-numeric input becomes 0, so a bad carTotal makes any percentage surcharge
                // come out as 0.
                int lookupItemId = Globals.SafeInt(context.Request["LookupItemId"], 0);
                decimal purchasePrice = Globals.SafeDecimal(context.Request["carTotal"], 0);

                sbJson.Append("[");
                OrderLookupItemInfo orderLookupItem = Orders.GetOrderLookupItem(lookupItemId, string.Empty);
                if (orderLookupItem != null)
                {
                    sbJson.Append("{");
                    sbJson.AppendFormat("\"Name\":\"{0}\",", orderLookupItem.Name);
                    if (orderLookupItem.AppendMoney.HasValue)
                    {
                        // CalculateMode is converted through its string form and falls back to 1,
                        // the fixed-amount branch, when that conversion fails; in percentage mode,
                        // carTotal 250 with AppendMoney 8 gives 250 * 8 / 100 = 20.
                        if (Globals.SafeDecimal(orderLookupItem.CalculateMode.ToString(), 1) == (int)CalculateModeTypes.Percentage)// 2 增值按比例 1增值按金额
                        {
                            sbJson.AppendFormat("\"AppendMoney\":\"{0}\",", Sales.FormatMoney(purchasePrice * orderLookupItem.AppendMoney.Value / 100));
                            sbJson.AppendFormat("\"AppendMoney_v\":\"{0}\",", purchasePrice * orderLookupItem.AppendMoney.Value / 100);
                        }
                        else
                        {
                            sbJson.AppendFormat("\"AppendMoney\":\"{0}\",", Sales.FormatMoney(orderLookupItem.AppendMoney.Value));
                            sbJson.AppendFormat("\"AppendMoney_v\":\"{0}\",", orderLookupItem.AppendMoney.Value);
                        }
                    }
                    else
                    {
                        // Both surcharge keys are written even without an AppendMoney value, so
                        // the object keeps the same set of keys in every case.
                        sbJson.Append("\"AppendMoney\":\"0\",");
                        sbJson.Append("\"AppendMoney_v\":\"0\",");
                    }
                    sbJson.AppendFormat("\"IsUserInputRequired\":\"{0}\",", orderLookupItem.IsUserInputRequired ? "true" : "false");
                    if(string.IsNullOrEmpty(orderLookupItem.UserInputTitle))
                    {
                        sbJson.AppendFormat("\"UserInputTitle\":\"\",");
                    }else{
                        // Double quotes are removed, not escaped, and "\/" is turned into "/"
                        // before the title is placed between quotes.
                        sbJson.Append("\"UserInputTitle\":\""+orderLookupItem.UserInputTitle.Replace("\"","").Replace("\\/","/")+"\",");
                    }
                    if (string.IsNullOrEmpty(orderLookupItem.UserInputContent))
                    {
                        // Both branches of this field also write the closing brace of the object.
                        sbJson.Append("\"UserInputContent\":\"\"}");
                    }
                    else
                    {
                        sbJson.Append("\"UserInputContent\":\"" +
                                      orderLookupItem.UserInputContent.Replace("\"", "").Replace("\\/", "/") + "\"}");
                    }
                }
                else
                {
                    sbJson.Append("{}");
                }
                sbJson.Append("]");
            }
            // The body is JSON-shaped text but is sent as text/plain.
            context.Response.ContentType = "text/plain";
            context.Response.Write(sbJson);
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
