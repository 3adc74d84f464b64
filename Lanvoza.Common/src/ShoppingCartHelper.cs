/*
 * Stores a group-purchase order in a browser cookie and turns it back into cart items. The
 * constructor, Add and CartItems each reload cookieItems from the request cookie, and Add and
 * Clear write the whole dictionary back through Save. The cookie text holds items separated by
 * '@'. Each item is "productId,quantity$" followed by "optionId,valueId|" pairs. TotalMoney,
 * Points, IsShipping and ProductNum each call CartItems, so every read parses the cookie again and
 * looks up each product and option again through ShoppingCartHelper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lanvoza.SystemServices;
using System.Web;

namespace Lanvoza.Common
{
	public class GroupPurchaseOrderInfo
	{
		private int productId;

		public int ProductId
		{
			get { return productId; }
			set { productId = value; }
		}
		private int quantity;

		public int Quantity
		{
			get { return quantity; }
			set { quantity = value; }
		}
		private Dictionary<int, int> itemOptions;

		public Dictionary<int, int> ItemOptions
		{
			get {
				// Created on first read, so callers and FormatToCookie can add to it without a
				// null check.
				if (itemOptions == null)
				{
					itemOptions = new Dictionary<int, int>();
				}
				return itemOptions; 
			}
		}
		
	}
	[Serializable]
	public class GroupPurchaseOrderCookie
	{
		private Dictionary<int, GroupPurchaseOrderInfo> cookieItems;//团购订单项目
		private IList<ShoppingCartItemInfo> cartItems;//订单项目
		private string cartId;//订单关联的购物车Id
		private readonly string COOKIE_NAME = "GroupPurchaseOrder";//保存订单的cookie名称

		public GroupPurchaseOrderCookie()
		{
			cookieItems = new Dictionary<int, GroupPurchaseOrderInfo>();
			LoadFromCookie();
		}
		/// <summary>
		/// 将cookie中的信息加载到订单项目中
		/// </summary>
		private void LoadFromCookie()
		{
			// Clearing first means a reload replaces the items rather than merging with entries
			// loaded earlier.
			cookieItems.Clear();
			HttpCookie cookie = HiContext.Current.Context.Request.Cookies[COOKIE_NAME];
			if (cookie != null && !string.IsNullOrEmpty(cookie.Value))
			{
				string orders = cookie.Value;//获取cookie中的订单信息
				//将整个订单字符串转化为字符串数组，每一个元素代表一个订单项目
				string[] arryOrders = orders.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
				char[] arrySpliter = new char[] { '$' };
				char[] optionSpliter = new char[] { '|' };
				char[] pairSpliter = new char[] { ',' };
				int i = 0;
				foreach (string order in arryOrders)//对订单项目数组进行循环
				{
					GroupPurchaseOrderInfo orderInfo = new GroupPurchaseOrderInfo();
					if (!string.IsNullOrEmpty(order))
					{
						//将订单项目分为产品基本信息与产品属性信息两部分
						string[] arryOrder = order.Split(arrySpliter, StringSplitOptions.RemoveEmptyEntries);
						if (!string.IsNullOrEmpty(arryOrder[0]))
						{
							//将产品基本信息进行分解，其中包含 产品编号，选择的该产品的数量
							string[] productInfo = arryOrder[0].Split(pairSpliter, StringSplitOptions.RemoveEmptyEntries);
							// A value that is not a number throws FormatException, and a pair with
							// no comma throws IndexOutOfRangeException, so one bad cookie makes
							// loading fail.
							orderInfo.ProductId = int.Parse(productInfo[0]);
							orderInfo.Quantity = int.Parse(productInfo[1]);
						}
						// Only present when the item has options. An item saved as "12,2$" splits
						// to a single element.
						if (arryOrder.Length > 1 && !string.IsNullOrEmpty(arryOrder[1]))
						{
							//将产品属性信息进行分解
							string[] arryOrderOption = arryOrder[1].Split(optionSpliter, StringSplitOptions.RemoveEmptyEntries);
							foreach (string option in arryOrderOption)
							{
								if (!string.IsNullOrEmpty(option))
								{
									//将一个属性/属性值对按照","分割为属性编号和属性值编号
									string[] item = option.Split(pairSpliter, StringSplitOptions.RemoveEmptyEntries);
									// Dictionary.Add throws if the same option id appears twice in
									// one item.
									orderInfo.ItemOptions.Add(int.Parse(item[0]), int.Parse(item[1]));
								}
							}
						}
					}
					// Keys are positions in the cookie string, from 0, not product ids.
					cookieItems.Add(i, orderInfo);
					i++;
				}
			}
		}
		/// <summary>
		/// 将一个订单项目保存到cookie中
		/// </summary>
		/// <param name="item">订单项目</param>
		public void Add(GroupPurchaseOrderInfo item)
		{
			LoadFromCookie();
			// After a reload of n items the keys are 0 to n-1, so Count + 1 never collides. For
			// example, with 2 loaded items the new item gets key 3.
			cookieItems.Add(cookieItems.Count + 1, item);
			Save();
		}
		
		
		/// <summary>
		/// 获取指定产品的数量
		/// </summary>
		/// <param name="productId">产品Id</param>
		/// <returns>数量</returns>
		private int GetItemCount(int productId)
		{
			if (cookieItems.ContainsKey(productId))
			{
				return cookieItems[productId].Quantity;
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// 保存cookie
		/// </summary>
		private void Save()
		{
			HttpCookie cookie = HiContext.Current.Context.Request.Cookies[COOKIE_NAME];
			if (cookie == null)
			{
				cookie = new HttpCookie(COOKIE_NAME);
			}
			// Each Save rewrites the full cookie from cookieItems.
			cookie.Value = FormatToCookie();
			// The expiry is reset to 60 days from now on every save.
			cookie.Expires = DateTime.Now.AddDays(60);
			HttpContext.Current.Response.Cookies.Add(cookie);
		}
		/// <summary>
		/// 将订单信息更改为可以在Cookie中保存的格式
		/// </summary>
		private string FormatToCookie()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GroupPurchaseOrderInfo item in cookieItems.Values)
			{
				// For product 12, quantity 2 and option 3 with value 7, this item is written as
				// "12,2$3,7|@".
				sb.Append(item.ProductId).Append(",").Append(item.Quantity).Append("$");
				if (item.ItemOptions != null && item.ItemOptions.Count > 0)
				{
					foreach (int key in item.ItemOptions.Keys)
					{
						sb.Append(key).Append(",").Append(item.ItemOptions[key]).Append("|");
					}
				}

				sb.Append("@");
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// 获取或设置订单Id
		/// </summary>
		public string CartId
		{
			set { cartId = value; }
			get { return cartId; }
		}
		
		/// <summary>
		/// 获取订单项目
		/// </summary>
		public IList<ShoppingCartItemInfo> CartItems
		{
			get
			{
				// A new list is built on each read, so the lists returned by earlier reads are not
				// changed.
				cartItems = new List<ShoppingCartItemInfo>();
				LoadFromCookie();
				foreach (GroupPurchaseOrderInfo item in cookieItems.Values)
				{
					ShoppingCartItemInfo shopCarItem = ShoppingCartHelper.GetCartItemGroupPurchase(item.ProductId);
					if (item.ItemOptions != null && item.ItemOptions.Count > 0)
					{
						foreach (int key in item.ItemOptions.Keys)
						{
							ShoppingCartItemOptionInfo cartOption = ShoppingCartHelper.GetCartOptionGrouPurchase(item.ProductId, key, item.ItemOptions[key]);
							// The cart item from the helper is changed in place here and by the
							// quantity line below.
							shopCarItem.Options.Add(cartOption);
						}
					}
					// The quantity from the cookie replaces whatever quantity the helper returned.
					shopCarItem.Quantity = item.Quantity;
					cartItems.Add(shopCarItem);
				}
				return cartItems;
			}
		}
		
		/// <summary>
		/// 获取订单的总金额
		/// </summary>
		public decimal TotalMoney
		{
			get
			{
				decimal totalAmount = 0;
				foreach (ShoppingCartItemInfo cartItem in CartItems)
				{
					totalAmount += cartItem.Price * cartItem.Quantity;
				}
				return totalAmount;
			}
		}
		/// <summary>
		/// 获取该订单所享受的积分
		/// </summary>
		public int Points
		{
			get
			{
				int point = 0;
				foreach (ShoppingCartItemInfo cartItem in CartItems)
				{
					point += cartItem.Points * cartItem.Quantity;
				}
				return point;
			}
		}
		/// <summary>
		/// 订单中是否有需要配送的订单项目
		/// </summary>
		public bool IsShipping
		{
			get
			{
				bool isSel = false;
				foreach (ShoppingCartItemInfo cartItem in CartItems)
				{
					ProductType type = cartItem.ProductType;
					// True as soon as any item is Common. Later items cannot reset it to false.
					if (type == ProductType.Common) { isSel = true; }
				}
				return isSel;
			}
		}

		/// <summary>
		/// 清除订单
		/// </summary>
		public void Clear()
		{
			// No reload before saving, so the cookie value becomes an empty string.
			cookieItems.Clear();
			Save();
		}
		/// <summary>
		/// 获取订单中的全部产品数量
		/// </summary>
		public int ProductNum
		{
			get
			{
				int productNum = 0;
				foreach (ShoppingCartItemInfo cartItem in CartItems)
				{
					productNum += cartItem.Quantity;
				}
				return productNum;
			}
		}
		
	}
}
