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
		private ShoppingCartProvider provider;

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
				string text = context.Request["action"];
				string text2 = text;
                switch (text2)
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
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"" + ex.Message.Replace("\"", "'") + "\"}");
			}
		}

		private void ClearBrowsedProduct(HttpContext context)
		{
			context.Response.ContentType = "application/json";
			BrowsedProductQueue.ClearQueue();
			context.Response.Write("{\"Status\":\"Succes\"}");
		}

		private void CheckIsLogin(HttpContext context)
		{
			if (!HiContext.Current.User.IsMember)
			{
				context.Response.ContentType = "application/json";
				context.Response.Write("{\"Status\":\"False\"}");
			}
		}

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
			int intFromQueryString = current.GetIntFromQueryString("productId", 0);
			context.Response.ContentType = "application/json";
			DataTable productAndSku = ShoppingCartHelper.GetProductAndSku(intFromQueryString);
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
			if ((bool)productAndSku.Rows[0]["Upselling"] == false)
			{
				context.Response.Write("{\"Status\":\"1\"}"); //表示新增失败商品不能上架！
				return;
			}
			int num = 0;
			for (int i = 0; i < productAndSku.Rows.Count; i++)
			{
				num += (int)productAndSku.Rows[i]["Stock"];
			}
			if (num <= 0 || num < (int)productAndSku.Rows[0]["MinQuantity"])
			{
				context.Response.Write("{\"Status\":\"3\"}"); //表示商品库存不足
				return;
			}
			SKUItemCollection skus = new SKUItemCollection();
			foreach (DataRow row in productAndSku.Rows)
			{
				string text = string.Empty;
				string text2 = string.Empty;
				if (row["AttributeNames"] != DBNull.Value)
				{
					text = (string)row["AttributeNames"];
				}
				if (row["AttributeValues"] != DBNull.Value)
				{
					text2 = (string)row["AttributeValues"];
				}
				string[] akeys = text.Split(',');
				string[] avalues = text2.Split(',');
				SKUItem sKUItem = new SKUItem(akeys, avalues)
				{
					SKU = (string)row["SKU"]
				};
				if (row["Stock"] != DBNull.Value)
				{
					sKUItem.Stock = (int)row["Stock"];
				}
				if (row["SKUPrice"] != DBNull.Value)
				{
					sKUItem.Price = (decimal)row["SKUPrice"];
				}
				skus.Add(sKUItem);
			}
			if (skus.Count > 1)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("{\"Status\":\"s\",").Append(Environment.NewLine);
				stringBuilder.Append("\"ImageUrl\":\"" + productAndSku.Rows[0]["ThumbnailsUrl"] + "\",").Append(Environment.NewLine);
				stringBuilder.Append("\"Skus\":[");
				string[] allKeys = skus[0].SkuValues.AllKeys;
				foreach (string text3 in allKeys)
				{
					stringBuilder.Append("{\"FieldName\":\"" + text3 + "\",");
					ArrayList arrayList = new ArrayList();
					string text4 = "";
					foreach (SKUItem sku in skus)
					{
						if (!arrayList.Contains(sku.SkuValues[text3]))
						{
							arrayList.Add(sku.SkuValues[text3]);
							text4 = text4 + sku.SkuValues[text3] + ",";
						}
					}
					if (text4.Length > 0)
					{
						text4 = text4.Substring(0, text4.Length - 1);
					}
					stringBuilder.Append("\"Options\":\"" + text4 + "\"");
					stringBuilder.Append("},");
				}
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
				shoppingCartItemInfo.Identity = productAndSku.Rows[0]["SKU"];
				shoppingCartItemInfo.ItemId = intFromQueryString;
				provider.AddLineItem(shoppingCartItemInfo);
				context.Response.Write("{\"Status\":\"OK\"}");
			}
		}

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
			if (decimal.TryParse(context.Request["value"], out decimal num))
			{
				context.Response.Write("\"" + Lanvoza.SalesManagement.Components.Sales.FormatMoney(num) + "\"");
				return;
			}
			context.Response.Write("\"错误的货币格式!\"");
		}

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
            context.Response.ContentType = "application/json";
			int intFromQueryString = Globals.SafeInt(context.Request["productId"], 0);
			string text = context.Request["options"];
			if (string.IsNullOrEmpty(text))
			{
				context.Response.Write("{\"Status\":\"0\"}"); //表示商品规格选择不正确
				return null;
			}
			if (text.EndsWith(","))
			{
				text = text.Substring(0, text.Length - 1);
			}
			DataTable productAndSku = ShoppingCartHelper.GetProductAndSku(intFromQueryString, text); //根据productId和选项的值获取本商品的某个sku
			if (productAndSku == null || productAndSku.Rows.Count == 0)
			{
				context.Response.Write("{\"Status\":\"1\"}"); //表示无货
				return null;
			}
			bool flag = (bool)productAndSku.Rows[0]["UpSelling"];
			int num = (int)productAndSku.Rows[0]["Stock"];
			int num2 = (int)productAndSku.Rows[0]["MinQuantity"];
			if (!flag)
			{
				context.Response.Write("{\"Status\":\"2\"}"); //表示该商品没有上架
				return null;
			}
			if (num <= 0 || num < num2)
			{
				context.Response.Write("{\"Status\":\"3\"}"); //表示库存不足
				return null;
			}
			return productAndSku;
		}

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
			int num = Globals.SafeInt(context.Request["quantity"], 0);
			string text = context.Request["productSku"];
			string text2 = context.Request["accessorySkus"];
			string text3 = context.Request["AttributeFill"];
			DataTable productListBySkus = ShoppingCartHelper.GetProductListBySkus(string.IsNullOrEmpty(text2) ? text : (text + "," + text2)); //根据sku列表信息返回商品数据
			bool flag = (bool)productListBySkus.Rows[0]["UpSelling"];
			int num2 = (int)productListBySkus.Rows[0]["Stock"];
			if (!flag)
			{
				context.Response.Write("{\"Status\":\"0\"}"); //表示新增失败商品不能上架！
				return;
			}
			if (num2 <= 0 || num2 < num)
			{
				context.Response.Write("{\"Status\":\"1\"}"); //表示商品库存不足
				return;
			}
			ArrayList arrayList = new ArrayList();
			for (int i = 1; i < productListBySkus.Rows.Count; i++)
			{
				flag = (bool)productListBySkus.Rows[i]["UpSelling"];
				num2 = (int)productListBySkus.Rows[i]["Stock"];
				if (!flag || num2 <= 0 || num2 < num)
				{
					string text4 = (string)productListBySkus.Rows[i]["ProductName"];
					if (productListBySkus.Rows[i]["AttributeValues"] != DBNull.Value && !string.IsNullOrEmpty((string)productListBySkus.Rows[i]["AttributeValues"]))
					{
						text4 = text4 + " [" + (string)productListBySkus.Rows[i]["AttributeValues"] + "]";
					}
					arrayList.Add(text4);
				}
			}
			if (arrayList.Count > 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("{");
				stringBuilder.Append("\"Status\":\"2\",");
				stringBuilder.Append("\"Items\":[");
				foreach (string item in arrayList)
				{
					stringBuilder.Append("{");
					stringBuilder.AppendFormat("\"DisplayName\":\"{0}\"", item);
					stringBuilder.Append("},");
				}
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				stringBuilder.Append("]}");
				arrayList.Clear();
				context.Response.Write(stringBuilder.ToString());
			}
			else
			{
				for (int j = 0; j < productListBySkus.Rows.Count; j++)
				{
					ShoppingCartItemInfo shoppingCartItemInfo = new ShoppingCartItemInfo();
					shoppingCartItemInfo.Quantity = num;
					shoppingCartItemInfo.ItemType = default(CartItemType);
					shoppingCartItemInfo.Identity = (string)productListBySkus.Rows[j]["SKU"];
					shoppingCartItemInfo.ItemId = (int)productListBySkus.Rows[j]["ProductId"];
					if (j == 0)
					{
						shoppingCartItemInfo.AttributeFill = Globals.HtmlEncode(text3);
					}
					provider.AddLineItem(shoppingCartItemInfo);
				}
				context.Response.Write("{\"Status\":\"OK\"}");
			}
		}
	}
}
