/*
 * Serves a product page's cart calls: ProcessRequest picks a handler by the "action" request
 * value, and each handler writes a small JSON or quoted-text body whose Status field gives the
 * outcome. For agents and administrators, the cart-adding handlers reply "OK" without adding
 * anything. The options-based handlers share GetProductAndSkuData, which writes the failure status
 * itself and returns null so the caller just stops. The provider field is created at the start of
 * every request, before dispatch, and all cart additions go through it. An exception thrown by any
 * handler becomes a Status holding the exception message.
 */
using Lanvoza.Commodities.Components;
using Lanvoza.Shopping.Components;
using Lanvoza.SystemServices;
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;

namespace Lanvoza.Web.Ajax
{
	public class ShoppingHandler : IHttpHandler
	{
		/// <summary>
		/// Replaced at the start of each request; the adding handlers use it, so they depend on
		/// ProcessRequest having set it first.
		/// </summary>
		private ShoppingCartProvider provider;

		/// <summary>
		/// False, so ASP.NET creates a new handler for each request instead of sharing one whose
		/// provider field is rewritten per request.
		/// </summary>
		public bool IsReusable
		{
			get
			{
				return false;
			}
		}

		public void ProcessRequest(HttpContext context)
		{
			try
			{
				provider = ShoppingCartProvider.CreateProvider();
				string action = context.Request["action"];
                // A missing or unknown action matches no case, and the response body stays empty.
                switch (action)
                {
                    case "AddToCartById":
                        this.ProcessAddToCartById(context);
                        break;

                    case "AddToCartByOptions":
                        this.ProcessAddToCartByOptions(context);
                        break;

                    case "HasEnoughStockByOptions":
                        this.ProcessHasEnoughStockByOptions(context);
                        break;

                    case "AddToCartBySkus":
                        this.ProcessAddToCartBySkus(context);
                        break;

                    case "FormatMoney":
                        this.FormatMoney(context);
                        break;

                    case "GetSkuByOptions":
                        this.ProcessGetSkuByOptions(context);
                        break;

                    case "IsLogin":
                        this.CheckIsLogin(context);
                        break;

					case "ClearBrowsed":
						this.ClearBrowsedProduct(context);
						break;
                }
			}
			catch (Exception ex)
			{
				// Double quotes in the message are turned into single quotes so they cannot close
				// the hand-built JSON string early.
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"" + ex.Message.Replace("\"", "'") + "\"}");
			}
		}

		private void ClearBrowsedProduct(HttpContext context)
		{
			context.Response.ContentType = "application/json";
			// Always reports success after emptying the queue; there is no failure status.
			BrowsedProductQueue.ClearQueue();
			context.Response.Write("{\"Status\":\"Succes\"}");
		}

		private void CheckIsLogin(HttpContext context)
		{
			// Only non-members get a body; for a member nothing is written, so an empty reply
			// means the user is a member.
			if (!HiContext.Current.User.IsMember)
			{
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"False\"}");
			}
		}

		/// <summary>
		/// Adds a product by id only when it has exactly one SKU; with several SKUs it instead
		/// returns each attribute's distinct options with status "s" so the shopper can choose, and
		/// no cart change is made.
		/// </summary>
		private void ProcessAddToCartById(HttpContext context)
		{
			if (HiContext.Current.User.IsAgent)
			{
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"OK\"}");
				return;
			}
			if (HiContext.Current.User.IsAdministrator)
			{
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"OK\"}");
				return;
			}
			HiContext current = HiContext.Current;
			int productId = current.GetIntFromQueryString("productId", 0);
			context.Response.ContentType = "application/json";
			DataTable productAndSku = ShoppingCartHelper.GetProductAndSku(productId);
			// A null table and an empty table are told apart: no product gives 0, a product
			// without SKU rows gives 2.
			if (productAndSku == null)
			{
				context.Response.Write("{\"Status\":\"0\"}"); //表示新增失败！找不指定商品
				return;
			}
			if (productAndSku.Rows.Count == 0)
			{
				context.Response.Write("{\"Status\":\"2\"}"); //表示该商品没有货品
				return;
			}
			// Upselling, MinQuantity and ThumbnailsUrl are read from the first row only, so they
			// are used as values for the whole product.
			if ((bool)productAndSku.Rows[0]["Upselling"] == false)
			{
				context.Response.Write("{\"Status\":\"1\"}"); //表示新增失败商品不能上架！
				return;
			}
			// Stock is summed over all SKUs: rows with 0, 2 and 3 give 5, which passes a
			// MinQuantity of 4 even though no single SKU holds 4.
			int totalStock = 0;
			for (int i = 0; i < productAndSku.Rows.Count; i++)
			{
				totalStock += (int)productAndSku.Rows[i]["Stock"];
			}
			if (totalStock <= 0 || totalStock < (int)productAndSku.Rows[0]["MinQuantity"])
			{
				context.Response.Write("{\"Status\":\"3\"}"); //表示商品库存不足
				return;
			}
			SKUItemCollection skus = new SKUItemCollection();
			foreach (DataRow row in productAndSku.Rows)
			{
				string attributeNames = string.Empty;
				string attributeValues = string.Empty;
				if (row["AttributeNames"] != DBNull.Value)
				{
					attributeNames = (string)row["AttributeNames"];
				}
				if (row["AttributeValues"] != DBNull.Value)
				{
					attributeValues = (string)row["AttributeValues"];
				}
				// A null column becomes an empty string, and splitting an empty string on commas
				// yields one empty entry, not an empty array.
				string[] akeys = attributeNames.Split(',');
				string[] avalues = attributeValues.Split(',');
				SKUItem skuItem = new SKUItem(akeys, avalues)
				{
					SKU = (string)row["SKU"]
				};
				if (row["Stock"] != DBNull.Value)
				{
					skuItem.Stock = (int)row["Stock"];
				}
				if (row["SKUPrice"] != DBNull.Value)
				{
					skuItem.Price = (decimal)row["SKUPrice"];
				}
				skus.Add(skuItem);
			}
			// More than one SKU means the shopper must pick options first.
			if (skus.Count > 1)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("{\"Status\":\"s\",").Append(Environment.NewLine);
				stringBuilder.Append("\"ImageUrl\":\"" + productAndSku.Rows[0]["ThumbnailsUrl"] + "\",").Append(Environment.NewLine);
				stringBuilder.Append("\"Skus\":[");
				// Field names come from the first SKU; each field's options are the distinct
				// values across all SKUs in first-seen order, so colors Red, Blue, Red give
				// "Red,Blue".
				string[] allKeys = skus[0].SkuValues.AllKeys;
				foreach (string fieldName in allKeys)
				{
					stringBuilder.Append("{\"FieldName\":\"" + fieldName + "\",");
					ArrayList fieldValues = new ArrayList();
					string options = "";
					foreach (SKUItem sku in skus)
					{
						if (!fieldValues.Contains(sku.SkuValues[fieldName]))
						{
							fieldValues.Add(sku.SkuValues[fieldName]);
							options = options + sku.SkuValues[fieldName] + ",";
						}
					}
					// Drops the comma after the last collected value.
					if (options.Length > 0)
					{
						options = options.Substring(0, options.Length - 1);
					}
					stringBuilder.Append("\"Options\":\"" + options + "\"");
					stringBuilder.Append("},");
				}
				// Drops the comma after the last field object before the array and the object are
				// closed.
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				stringBuilder.Append("]}");
				context.Response.Write(stringBuilder.ToString());
			}
			else
			{
				if (current.User.IsAgent)
				{
					context.Response.ContentType = "application/json";
					context.Response.Write("{\"Status\":\"OK\"}");
					return;
				}
				ShoppingCartItemInfo shoppingCartItemInfo = new ShoppingCartItemInfo();
				shoppingCartItemInfo.Quantity = (int)productAndSku.Rows[0]["MinQuantity"]; //首次加入购物车数量为商品的起始购买数量
				shoppingCartItemInfo.ItemType = default(CartItemType);
				// Identity is the SKU of the only row, and ItemId is the requested product id
				// rather than a column value.
				shoppingCartItemInfo.Identity = productAndSku.Rows[0]["SKU"];
				shoppingCartItemInfo.ItemId = productId;
				provider.AddLineItem(shoppingCartItemInfo);
				context.Response.Write("{\"Status\":\"OK\"}");
			}
		}

		/// <summary>
		/// Adds the single SKU matched by productId and options once GetProductAndSkuData's checks
		/// pass; on null that method has already written the status, so nothing more is sent here.
		/// </summary>
		private void ProcessAddToCartByOptions(HttpContext context)
		{
			if (HiContext.Current.User.IsAgent)
			{
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"OK\"}");
				return;
			}
			if (HiContext.Current.User.IsAdministrator)
			{
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"OK\"}");
				return;
			}
			DataTable productAndSkuData = GetProductAndSkuData(context);
			if (productAndSkuData == null)
			{
				return;
			}
			var shoppingCartItemInfo = new ShoppingCartItemInfo();
			shoppingCartItemInfo.Quantity = (int)productAndSkuData.Rows[0]["MinQuantity"]; //首次加入购物车数量为商品的起始购买数量
			shoppingCartItemInfo.ItemType = default(CartItemType);
			shoppingCartItemInfo.Identity = (string)productAndSkuData.Rows[0]["SKU"];
			shoppingCartItemInfo.ItemId = (int)productAndSkuData.Rows[0]["ProductId"];
			provider.AddLineItem(shoppingCartItemInfo);
			context.Response.ContentType = "application/json";
			context.Response.Write("{\"Status\":\"OK\"}");
		}

		/// <summary>
		/// Runs the same lookup and checks as adding by options but changes nothing; "OK" means the
		/// chosen SKU is on sale and has at least its minimum stock.
		/// </summary>
		private void ProcessHasEnoughStockByOptions(HttpContext context)
		{
			DataTable productAndSkuData = GetProductAndSkuData(context);
			if (productAndSkuData == null)
			{
				return;
			}
			context.Response.ContentType = "application/json";
			context.Response.Write("{\"Status\":\"OK\"}");
		}

		private void FormatMoney(HttpContext context)
		{
			context.Response.ContentType = "plain/text";
			// decimal.TryParse uses the current culture; input that does not parse gets a fixed
			// quoted error text.
			if (decimal.TryParse(context.Request["value"], out decimal money))
			{
				context.Response.Write("\"" + Lanvoza.SalesManagement.Components.Sales.FormatMoney(money) + "\"");
				return;
			}
			context.Response.Write("\"错误的货币格式!\"");
		}

		/// <summary>
		/// Sends SKU, stock and price of the option-matched SKU, all as JSON strings; stock is
		/// written with the invariant culture and the price goes through Sales.ScaleMoney.
		/// </summary>
		private void ProcessGetSkuByOptions(HttpContext context)
		{
			DataTable productAndSkuData = GetProductAndSkuData(context);
			if (productAndSkuData == null)
			{
				return;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("{");
			stringBuilder.Append("\"Status\":\"OK\",");
			stringBuilder.AppendFormat("\"SKU\":\"{0}\",", (string)productAndSkuData.Rows[0]["SKU"]);
			stringBuilder.AppendFormat("\"Stock\":\"{0}\",", ((int)productAndSkuData.Rows[0]["Stock"]).ToString(System.Globalization.CultureInfo.InvariantCulture));
			stringBuilder.AppendFormat("\"SKUPrice\":\"{0}\"", Lanvoza.SalesManagement.Components.Sales.ScaleMoney((decimal)productAndSkuData.Rows[0]["SKUPrice"]));
			stringBuilder.Append("}");
			context.Response.ContentType = "application/json";
			context.Response.Write(stringBuilder.ToString());
		}

		/// <summary>
		/// 获取商品 sku观察
		/// </summary>
		private DataTable GetProductAndSkuData(HttpContext context)
		{
            _ = HiContext.Current;
            // Set here so that the failure bodies written below go out as JSON; callers that
            // succeed set it again before their own reply.
            context.Response.ContentType = "application/json";
			int productId = Globals.SafeInt(context.Request["productId"], 0);
			string options = context.Request["options"];
			if (string.IsNullOrEmpty(options))
			{
				context.Response.Write("{\"Status\":\"0\"}"); //表示商品规格选择不正确
				return null;
			}
			// A single trailing comma is dropped, so "12,34," becomes "12,34" before the SKU
			// lookup.
			if (options.EndsWith(","))
			{
				options = options.Substring(0, options.Length - 1);
			}
			DataTable productAndSku = ShoppingCartHelper.GetProductAndSku(productId, options); //根据productId和选项的值获取本商品的某个sku
			if (productAndSku == null || productAndSku.Rows.Count == 0)
			{
				context.Response.Write("{\"Status\":\"1\"}"); //表示无货
				return null;
			}
			// Only the first returned row is checked, and callers also read only that row.
			bool upSelling = (bool)productAndSku.Rows[0]["UpSelling"];
			int stock = (int)productAndSku.Rows[0]["Stock"];
			int minQuantity = (int)productAndSku.Rows[0]["MinQuantity"];
			if (!upSelling)
			{
				context.Response.Write("{\"Status\":\"2\"}"); //表示该商品没有上架
				return null;
			}
			// Stock 2 with MinQuantity 5 fails here, and so does any stock of zero or less, even
			// when the minimum is 0.
			if (stock <= 0 || stock < minQuantity)
			{
				context.Response.Write("{\"Status\":\"3\"}"); //表示库存不足
				return null;
			}
			return productAndSku;
		}

		/// <summary>
		/// Adds a main SKU plus optional accessory SKUs, all with the same quantity; every row must
		/// pass its checks before any line is added.
		/// </summary>
		private void ProcessAddToCartBySkus(HttpContext context)
		{
            var hiContext = HiContext.Current;
            if (hiContext.User.IsAgent)
			{
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"OK\"}");
				return;
			}
			if (hiContext.User.IsAdministrator)
			{
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"OK\"}");
				return;
			}
			context.Response.ContentType = "application/json";
			int quantity = Globals.SafeInt(context.Request["quantity"], 0);
			string productSku = context.Request["productSku"];
			string accessorySkus = context.Request["accessorySkus"];
			string attributeFill = context.Request["AttributeFill"];
			// The SKUs are sent as one comma list: productSku A1 with accessories "B2,C3" gives
			// "A1,B2,C3".
			DataTable productListBySkus = ShoppingCartHelper.GetProductListBySkus(string.IsNullOrEmpty(accessorySkus) ? productSku : (productSku + "," + accessorySkus)); //根据sku列表信息返回商品数据
			// Row 0 is treated as the main product: its failures stop the request at once with
			// status 0 or 1, while later rows are checked together below.
			bool upSelling = (bool)productListBySkus.Rows[0]["UpSelling"];
			int stock = (int)productListBySkus.Rows[0]["Stock"];
			if (!upSelling)
			{
				context.Response.Write("{\"Status\":\"0\"}"); //表示新增失败商品不能上架！
				return;
			}
			if (stock <= 0 || stock < quantity)
			{
				context.Response.Write("{\"Status\":\"1\"}"); //表示商品库存不足
				return;
			}
			ArrayList unavailableItems = new ArrayList();
			// Starts at 1 because row 0 was checked above; each failing row is collected by name
			// instead of ending the loop.
			for (int i = 1; i < productListBySkus.Rows.Count; i++)
			{
				upSelling = (bool)productListBySkus.Rows[i]["UpSelling"];
				stock = (int)productListBySkus.Rows[i]["Stock"];
				if (!upSelling || stock <= 0 || stock < quantity)
				{
					string displayName = (string)productListBySkus.Rows[i]["ProductName"];
					// The display name gets its attribute values in brackets when it has any, e.g.
					// "Shirt [Red,L]".
					if (productListBySkus.Rows[i]["AttributeValues"] != DBNull.Value && !string.IsNullOrEmpty((string)productListBySkus.Rows[i]["AttributeValues"]))
					{
						displayName = displayName + " [" + (string)productListBySkus.Rows[i]["AttributeValues"] + "]";
					}
					unavailableItems.Add(displayName);
				}
			}
			if (unavailableItems.Count > 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("{");
				stringBuilder.Append("\"Status\":\"2\",");
				stringBuilder.Append("\"Items\":[");
				foreach (string item in unavailableItems)
				{
					stringBuilder.Append("{");
					// JavaScriptStringEncode escapes quotes and control characters so product
					// names cannot break the JSON string.
					stringBuilder.AppendFormat("\"DisplayName\":\"{0}\"", HttpUtility.JavaScriptStringEncode(item));
					stringBuilder.Append("},");
				}
				// This branch has at least one item, so the last character is always the comma
				// after the final object.
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				stringBuilder.Append("]}");
				unavailableItems.Clear();
				context.Response.Write(stringBuilder.ToString());
			}
			else
			{
				// Every row, row 0 included, gets the requested quantity; only row 0 also carries
				// the HTML-encoded AttributeFill text.
				for (int j = 0; j < productListBySkus.Rows.Count; j++)
				{
					ShoppingCartItemInfo shoppingCartItemInfo = new ShoppingCartItemInfo();
					shoppingCartItemInfo.Quantity = quantity;
					shoppingCartItemInfo.ItemType = default(CartItemType);
					shoppingCartItemInfo.Identity = (string)productListBySkus.Rows[j]["SKU"];
					shoppingCartItemInfo.ItemId = (int)productListBySkus.Rows[j]["ProductId"];
					if (j == 0)
					{
						shoppingCartItemInfo.AttributeFill = Globals.HtmlEncode(attributeFill);
					}
					provider.AddLineItem(shoppingCartItemInfo);
				}
				context.Response.Write("{\"Status\":\"OK\"}");
			}
		}
	}
}
