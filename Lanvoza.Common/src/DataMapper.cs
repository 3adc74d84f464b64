/*
 * Maps one row of an ADO.NET data record onto a matching info object, with one static method per
 * entity: cart items, orders, gifts, articles, help pages, shipping, promotions, ranks, balances,
 * products, adverts and statistics. Each method reads named columns through the record's string
 * indexer and unboxes them with direct casts. Nullable columns are copied only when they are not
 * DBNull, so a null column leaves the property at its default. Most methods return null for a null
 * reader, while some have no guard and need a non-null record. The class holds no state and never
 * advances the reader, so the caller must position it on a row before each call. Gift mapping
 * alone goes through two private helpers that choose or deserialize a concrete subtype.
 */
using Lanvoza.SystemServices;
using System;
using System.Data;
using System.Web;

namespace Lanvoza.Common
{
	/// <summary>
	/// Has no fields. Every method works only on the record passed in and the objects it creates,
	/// so the methods can be called in any order. A required column that is missing makes the
	/// indexer throw. A required column that holds DBNull or a value of another CLR type makes the
	/// unboxing cast throw InvalidCastException.
	/// </summary>
	public sealed class DataMapper
	{
		/// <summary>
		/// Builds a cart line from a product row. ProductId, Name, AuctionType, ProductType and
		/// ParticipateInDiscount are read without a null check, so they must be present and
		/// non-null. Cost, weight, points, SKU, image and market price are copied only when
		/// present, otherwise they stay at the item's defaults.
		/// </summary>
		public static ShoppingCartItemInfo PopupCartItem(IDataRecord reader)
		{
			ShoppingCartItemInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ShoppingCartItemInfo shoppingCartItemInfo = new ShoppingCartItemInfo();
				shoppingCartItemInfo.ProductId = (int)reader["ProductId"];
				shoppingCartItemInfo.Name = (string)reader["Name"];
				// Unboxing straight to an enum works only when the boxed value has the enum's
				// underlying type. For example, a boxed int 2 becomes the member whose value is 2,
				// while a boxed short or long throws.
				shoppingCartItemInfo.AuctionType = (AuctionType)reader["AuctionType"];
				shoppingCartItemInfo.ProductType = (ProductType)reader["ProductType"];
				if (reader["CostPrice"] != System.DBNull.Value)
				{
					shoppingCartItemInfo.ItemCostPrice = (decimal)reader["CostPrice"];
				}
				if (reader["Weight"] != System.DBNull.Value)
				{
					shoppingCartItemInfo.ItemWeight = (int)reader["Weight"];
				}
				if (reader["Points"] != System.DBNull.Value)
				{
					shoppingCartItemInfo.Points = (int)reader["Points"];
				}
				if (reader["SKU"] != System.DBNull.Value)
				{
					shoppingCartItemInfo.SKU = (string)reader["SKU"];
				}
				if (reader["ImageUrl"] != System.DBNull.Value)
				{
					shoppingCartItemInfo.ImageUrl = (string)reader["ImageUrl"];
				}
				if (reader["MarketPrice"] != System.DBNull.Value)
				{
					shoppingCartItemInfo.ItemMarketPrice = (decimal)reader["MarketPrice"];
				}
				// The flag is read before the price is chosen because it decides whether
				// DiscountPrice may be used. The column must be a non-null bit.
				bool participateInDiscount = (bool)reader["ParticipateInDiscount"];
				// The price is chosen in this order: TemplatePrice, then RankPrice, then
				// DiscountPrice only when ParticipateInDiscount is true, then SalePrice. For
				// example, with no template or rank price, DiscountPrice 80 and SalePrice 100, the
				// item gets 80 when the flag is true and 100 when it is false.
				if (reader["TemplatePrice"] != System.DBNull.Value)
				{
					shoppingCartItemInfo.ItemPrice = (decimal)reader["TemplatePrice"];
				}
				else
				{
					if (reader["RankPrice"] != System.DBNull.Value)
					{
						shoppingCartItemInfo.ItemPrice = (decimal)reader["RankPrice"];
					}
					else
					{
						if (participateInDiscount && (reader["DiscountPrice"] != System.DBNull.Value))
						{
							shoppingCartItemInfo.ItemPrice = (decimal)reader["DiscountPrice"];
						}
						else
						{
							// SalePrice is the last fallback and is unboxed with no null check. A
							// row with no template, rank or usable discount price must therefore
							// carry a SalePrice, or the cast throws.
							shoppingCartItemInfo.ItemPrice = (decimal)reader["SalePrice"];
						}
					}
				}
				// The adjusted price starts equal to the chosen price. For example, a
				// TemplatePrice of 45.00 gives 45.00 for both. Any later change to it is made by
				// whoever receives the item.
				shoppingCartItemInfo.ItemAdjustedPrice = shoppingCartItemInfo.ItemPrice;
				result = shoppingCartItemInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an attribute row. AttributeId, Name, CategoryId and AllowSearch are required.
		/// LookupListId and CustomerHelp are optional and keep their defaults when the column is
		/// null.
		/// </summary>
		public static AttributeInfo PopupAttribute(IDataRecord reader)
		{
			AttributeInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				AttributeInfo attributeInfo = new AttributeInfo();
				attributeInfo.AttributeId = (int)reader["AttributeId"];
				attributeInfo.Name = (string)reader["Name"];
				// Putting DBNull.Value on the left of != compares the same two references as the
				// other order, so this test behaves the same as the reader["X"] != DBNull.Value
				// form used elsewhere.
				if (System.DBNull.Value != reader["LookupListId"])
				{
					attributeInfo.LookupListId = (int)reader["LookupListId"];
				}
				attributeInfo.CategoryId = (int)reader["CategoryId"];
				if (System.DBNull.Value != reader["CustomerHelp"])
				{
					attributeInfo.CustomerHelp = (string)reader["CustomerHelp"];
				}
				attributeInfo.AllowSearch = (bool)reader["AllowSearch"];
				result = attributeInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps one item of an attribute's value list. All three columns are required. AttributeId
		/// ties the item back to the attribute mapped by PopupAttribute.
		/// </summary>
		public static AttributeListItemInfo PopupAttributeListItem(IDataRecord reader)
		{
			AttributeListItemInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				AttributeListItemInfo attributeListItemInfo = new AttributeListItemInfo();
				attributeListItemInfo.DisplayName = (string)reader["DisplayName"];
				attributeListItemInfo.AttributeId = (int)reader["AttributeId"];
				attributeListItemInfo.ListItemId = (int)reader["ListItemId"];
				result = attributeListItemInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a cart option. It uses the same price order as PopupCartItem, with one difference:
		/// SalePrice is null-checked here too. If every price column is null, Price keeps its
		/// default instead of throwing.
		/// </summary>
		public static ShoppingCartItemOptionInfo PopupCartItemOption(IDataRecord reader)
		{
			ShoppingCartItemOptionInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ShoppingCartItemOptionInfo shoppingCartItemOptionInfo = new ShoppingCartItemOptionInfo();
				shoppingCartItemOptionInfo.CLListId = (int)reader["CLListId"];
				shoppingCartItemOptionInfo.CLLItemId = (int)reader["CLLItemId"];
				shoppingCartItemOptionInfo.CLLItemName = (string)reader["CLLItemName"];
				shoppingCartItemOptionInfo.CLListName = (string)reader["CLListName"];
				// As in the cart item, the discount flag must be read first because it gates the
				// DiscountPrice branch below.
				bool participateInDiscount = (bool)reader["ParticipateInDiscount"];
				if (reader["TemplatePrice"] != System.DBNull.Value)
				{
					shoppingCartItemOptionInfo.Price = (decimal)reader["TemplatePrice"];
				}
				else
				{
					if (reader["RankPrice"] != System.DBNull.Value)
					{
						shoppingCartItemOptionInfo.Price = (decimal)reader["RankPrice"];
					}
					else
					{
						if (participateInDiscount && (reader["DiscountPrice"] != System.DBNull.Value))
						{
							shoppingCartItemOptionInfo.Price = (decimal)reader["DiscountPrice"];
						}
						else
						{
							if (reader["SalePrice"] != System.DBNull.Value)
							{
								shoppingCartItemOptionInfo.Price = (decimal)reader["SalePrice"];
							}
						}
					}
				}
				// AdjustedPrice is copied only after the whole chain has run, so it always equals
				// whichever price won. If no price column was set, it gets the default as well.
				shoppingCartItemOptionInfo.AdjustedPrice = shoppingCartItemOptionInfo.Price;
				if (reader["CostPrice"] != System.DBNull.Value)
				{
					shoppingCartItemOptionInfo.CostPrice = (decimal)reader["CostPrice"];
				}
				if (System.DBNull.Value != reader["Weight"])
				{
					shoppingCartItemOptionInfo.Weight = (int)reader["Weight"];
				}
				if (System.DBNull.Value != reader["MarketPrice"])
				{
					shoppingCartItemOptionInfo.MarketPrice = (decimal)reader["MarketPrice"];
				}
				if (System.DBNull.Value != reader["ImageUrl"])
				{
					shoppingCartItemOptionInfo.ImageUrl = (string)reader["ImageUrl"];
				}
				result = shoppingCartItemOptionInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a fee-free promotion applied to an order. Every column, including the two bool
		/// flags and Amount, is unboxed without a null check, so all of them must be non-null.
		/// </summary>
		public static OrderChargeFreeInfo PopupOrderChargeFree(IDataRecord reader)
		{
			OrderChargeFreeInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				OrderChargeFreeInfo orderChargeFreeInfo = new OrderChargeFreeInfo();
				orderChargeFreeInfo.OrderId = (string)reader["OrderId"];
				orderChargeFreeInfo.ActivityId = (int)reader["ActivityId"];
				orderChargeFreeInfo.ActivityName = (string)reader["ActivityName"];
				orderChargeFreeInfo.Amount = (decimal)reader["Amount"];
				orderChargeFreeInfo.EightFree = (bool)reader["EightFree"];
				orderChargeFreeInfo.ProcedureFeeFree = (bool)reader["ProcedureFeeFree"];
				result = orderChargeFreeInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a gift attached to an order. AdjustedPrice is required. CostPrice is optional and
		/// stays unset when null.
		/// </summary>
		public static OrderGiftInfo PopupOrderGift(IDataRecord reader)
		{
			OrderGiftInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				OrderGiftInfo orderGiftInfo = new OrderGiftInfo();
				orderGiftInfo.OrderId = (string)reader["OrderId"];
				orderGiftInfo.GiftId = (int)reader["GiftId"];
				orderGiftInfo.GiftName = (string)reader["GiftName"];
				orderGiftInfo.AdjustedPrice = (decimal)reader["AdjustedPrice"];
				if (System.DBNull.Value != reader["CostPrice"])
				{
					orderGiftInfo.CostPrice = (decimal)reader["CostPrice"];
				}
				// Unlike CostPrice, a null Weight is turned into an explicit 0 by the conditional
				// rather than left unassigned. For example, a DBNull weight gives 0 and a weight
				// of 350 gives 350.
				orderGiftInfo.Weight = ((reader["Weight"] == System.DBNull.Value) ? 0 : ((int)reader["Weight"]));
				result = orderGiftInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an order message. All six columns are required. AddedDate must box a DateTime, so a
		/// string date column would make the cast throw.
		/// </summary>
		public static OrderMessageInfo PopupOrderMessage(IDataRecord reader)
		{
			OrderMessageInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				OrderMessageInfo orderMessageInfo = new OrderMessageInfo();
				orderMessageInfo.OrderId = (string)reader["OrderId"];
				orderMessageInfo.MessageId = (int)reader["MessageId"];
				orderMessageInfo.Title = (string)reader["Title"];
				orderMessageInfo.Content = (string)reader["Content"];
				orderMessageInfo.AddedDate = (DateTime)reader["AddedDate"];
				orderMessageInfo.UserId = (int)reader["UserId"];
				result = orderMessageInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an option chosen on an order. The ids, the two descriptions and AdjustedPrice are
		/// required. The customer-entered title and description are copied only when present.
		/// </summary>
		public static OrderOptionInfo PopupOrderOption(IDataRecord reader)
		{
			OrderOptionInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				OrderOptionInfo orderOptionInfo = new OrderOptionInfo();
				orderOptionInfo.OrderId = (string)reader["OrderId"];
				orderOptionInfo.LookupListId = (int)reader["LookupListId"];
				orderOptionInfo.LookupItemId = (int)reader["LookupItemId"];
				orderOptionInfo.ListDescription = (string)reader["ListDescription"];
				orderOptionInfo.ItemDescription = (string)reader["ItemDescription"];
				orderOptionInfo.AdjustedPrice = (decimal)reader["AdjustedPrice"];
				if (reader["CustomerTitle"] != System.DBNull.Value)
				{
					orderOptionInfo.CustomerTitle = (string)reader["CustomerTitle"];
				}
				if (reader["CustomerDescription"] != System.DBNull.Value)
				{
					orderOptionInfo.CustomerDescription = (string)reader["CustomerDescription"];
				}
				result = orderOptionInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an option value on a line item. This method has no null guard, so a null reader
		/// throws on the first indexer access. ItemId is unboxed as long, so the column must be a
		/// 64-bit integer.
		/// </summary>
		public static OrderItemLookupListItemInfo PopupOrderItemLookupListItem(IDataRecord reader)
		{
			OrderItemLookupListItemInfo orderItemLookupListItemInfo = new OrderItemLookupListItemInfo();
			orderItemLookupListItemInfo.ItemId = (long)reader["ItemId"];
			orderItemLookupListItemInfo.CLLItemId = (int)reader["CLLItemId"];
			orderItemLookupListItemInfo.ListDescription = (string)reader["ListDescription"];
			orderItemLookupListItemInfo.ItemDescription = (string)reader["ItemDescription"];
			if (reader["ImageUrl"] != System.DBNull.Value)
			{
				orderItemLookupListItemInfo.ImageUrl = (string)reader["ImageUrl"];
			}
			// The three price columns are optional and each stays at its default when null.
			// AdjustedPrice is not derived from ListPrice here.
			if (System.DBNull.Value != reader["CostPrice"])
			{
				orderItemLookupListItemInfo.CostPrice = (decimal)reader["CostPrice"];
			}
			if (System.DBNull.Value != reader["ListPrice"])
			{
				orderItemLookupListItemInfo.ListPrice = (decimal)reader["ListPrice"];
			}
			if (System.DBNull.Value != reader["AdjustedPrice"])
			{
				orderItemLookupListItemInfo.AdjustedPrice = (decimal)reader["AdjustedPrice"];
			}
			// A null Weight becomes 0, the same rule PopupOrderGift and PopupLineItem use.
			orderItemLookupListItemInfo.Weight = ((reader["Weight"] == System.DBNull.Value) ? 0 : ((int)reader["Weight"]));
			return orderItemLookupListItemInfo;
		}
		/// <summary>
		/// Maps the order header. OrderId, OrderDate, UserId, IsManagerCreated, OrderType and
		/// IsTemporary are required. Every address, payment, freight, discount, coupon and status
		/// column is optional and stays at the default when null.
		/// </summary>
		public static OrderInfo PopupOrder(IDataRecord reader)
		{
			OrderInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				OrderInfo orderInfo = new OrderInfo();
				orderInfo.OrderId = (string)reader["OrderId"];
				orderInfo.OrderDate = (DateTime)reader["OrderDate"];
				if (System.DBNull.Value != reader["ShippingRegion"])
				{
					orderInfo.ShippingRegion = (string)reader["ShippingRegion"];
				}
				if (System.DBNull.Value != reader["Address"])
				{
					orderInfo.Address = (string)reader["Address"];
				}
				if (System.DBNull.Value != reader["ShipTo"])
				{
					orderInfo.ShipTo = (string)reader["ShipTo"];
				}
				if (System.DBNull.Value != reader["ZipCode"])
				{
					orderInfo.ZipCode = (string)reader["ZipCode"];
				}
				if (System.DBNull.Value != reader["TelPhone"])
				{
					orderInfo.TelPhone = (string)reader["TelPhone"];
				}
				if (System.DBNull.Value != reader["CellPhone"])
				{
					orderInfo.CellPhone = (string)reader["CellPhone"];
				}
				if (System.DBNull.Value != reader["PaymentGateway"])
				{
					orderInfo.PaymentGateway = (string)reader["PaymentGateway"];
				}
				if (System.DBNull.Value != reader["PaymentType"])
				{
					orderInfo.PaymentType = (string)reader["PaymentType"];
				}
				if (System.DBNull.Value != reader["CurrencyCode"])
				{
					orderInfo.CurrencyCode = (string)reader["CurrencyCode"];
				}
				if (System.DBNull.Value != reader["CurrencyName"])
				{
					orderInfo.CurrencyName = (string)reader["CurrencyName"];
				}
				if (System.DBNull.Value != reader["ShippingModeId"])
				{
					orderInfo.ShippingModeId = (int)reader["ShippingModeId"];
				}
				if (System.DBNull.Value != reader["ModeName"])
				{
					orderInfo.ModeName = (string)reader["ModeName"];
				}
				if (System.DBNull.Value != reader["RegionId"])
				{
					orderInfo.RegionId = (int)reader["RegionId"];
				}
				// Freight and PayCharge are copied apart from AdjustedFreight and
				// AdjustedPayCharge below. Each pair comes from its own column, and one value is
				// never computed from the other here.
				if (System.DBNull.Value != reader["Freight"])
				{
					orderInfo.Freight = (decimal)reader["Freight"];
				}
				if (System.DBNull.Value != reader["EmailAddress"])
				{
					orderInfo.EmailAddress = (string)reader["EmailAddress"];
				}
				if (System.DBNull.Value != reader["PayCharge"])
				{
					orderInfo.PayCharge = (decimal)reader["PayCharge"];
				}
				// UserId is unboxed without a check, so even an order with no user name needs a
				// non-null user id.
				orderInfo.UserId = (int)reader["UserId"];
				if (System.DBNull.Value != reader["UserName"])
				{
					orderInfo.Username = (string)reader["Username"];
				}
				if (System.DBNull.Value != reader["ShipOrderNumber"])
				{
					orderInfo.ShipOrderNumber = (string)reader["ShipOrderNumber"];
				}
				if (System.DBNull.Value != reader["AdjustedFreight"])
				{
					orderInfo.AdjustedFreight = (decimal)reader["AdjustedFreight"];
				}
				if (System.DBNull.Value != reader["AdjustedPayCharge"])
				{
					orderInfo.AdjustedPayCharge = (decimal)reader["AdjustedPayCharge"];
				}
				if (System.DBNull.Value != reader["AdjustedDiscount"])
				{
					orderInfo.AdjustedDiscount = (decimal)reader["AdjustedDiscount"];
				}
				if (System.DBNull.Value != reader["Remark"])
				{
					orderInfo.Remark = (string)reader["Remark"];
				}
				if (System.DBNull.Value != reader["VerifyCode"])
				{
					orderInfo.VerifyCode = (string)reader["VerifyCode"];
				}
				if (System.DBNull.Value != reader["Amount"])
				{
					orderInfo.Amount = (decimal)reader["Amount"];
				}
				// These three columns have no null check and must be non-null. OrderType is
				// unboxed straight to the enum, so the column must box the enum's underlying type.
				orderInfo.IsManagerCreated = (bool)reader["IsManagerCreated"];
				orderInfo.OrderType = (OrderType)reader["OrderType"];
				orderInfo.IsTemporary = (bool)reader["IsTemporary"];
				if (System.DBNull.Value != reader["ActivityName"])
				{
					orderInfo.ActivityName = (string)reader["ActivityName"];
				}
				if (System.DBNull.Value != reader["FeeFreeAmount"])
				{
					orderInfo.FeeFreeAmount = (decimal)reader["FeeFreeAmount"];
				}
				// These flags are optional on the order, while PopupOrderChargeFree requires the
				// same-named columns. A null here leaves the flag at false, which is the bool
				// default.
				if (System.DBNull.Value != reader["EightFree"])
				{
					orderInfo.EightFree = (bool)reader["EightFree"];
				}
				if (System.DBNull.Value != reader["ProcedureFeeFree"])
				{
					orderInfo.ProcedureFeeFree = (bool)reader["ProcedureFeeFree"];
				}
				if (System.DBNull.Value != reader["OrderOptionFree"])
				{
					orderInfo.OrderOptionFree = (bool)reader["OrderOptionFree"];
				}
				if (System.DBNull.Value != reader["DiscountName"])
				{
					orderInfo.DiscountName = (string)reader["DiscountName"];
				}
				// A null discount or coupon column leaves the amount or value at 0.
				if (System.DBNull.Value != reader["DiscountAmount"])
				{
					orderInfo.DiscountAmount = (decimal)reader["DiscountAmount"];
				}
				if (System.DBNull.Value != reader["DiscountValue"])
				{
					orderInfo.DiscountValue = (decimal)reader["DiscountValue"];
				}
				if (System.DBNull.Value != reader["DiscountValueType"])
				{
					// The enum is unboxed from the raw column. The
					// column must hold the enum's underlying type whenever it is not null.
					orderInfo.DiscountValueType = (DiscountValueType)reader["DiscountValueType"];
				}
				if (System.DBNull.Value != reader["CouponName"])
				{
					orderInfo.CouponName = (string)reader["CouponName"];
				}
				if (System.DBNull.Value != reader["CouponCode"])
				{
					orderInfo.CouponCode = (string)reader["CouponCode"];
				}
				if (System.DBNull.Value != reader["CouponAmount"])
				{
					orderInfo.CouponAmount = (decimal)reader["CouponAmount"];
				}
				if (System.DBNull.Value != reader["CouponValue"])
				{
					orderInfo.CouponValue = (decimal)reader["CouponValue"];
				}
				if (System.DBNull.Value != reader["StatusCode"])
				{
					orderInfo.StatusCode = (string)reader["StatusCode"];
				}
				// OrderType and IsTemporary are assigned a second time from the same columns. This
				// OrderType read unboxes to int and then converts, so the column must box exactly
				// an int, and the result overwrites the earlier assignment.
				orderInfo.OrderType = (OrderType)((int)reader["OrderType"]);
				orderInfo.IsTemporary = (bool)reader["IsTemporary"];
				result = orderInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an order option list. Name, LookupListId and SelectMode are required, and
		/// SelectMode is unboxed to SelectModeTypes. Description is optional.
		/// </summary>
		public static OrderLookupListInfo PopupOrderLookupList(IDataRecord reader)
		{
			OrderLookupListInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				OrderLookupListInfo orderLookupListInfo = new OrderLookupListInfo();
				orderLookupListInfo.Name = (string)reader["Name"];
				orderLookupListInfo.LookupListId = (int)reader["LookupListId"];
				orderLookupListInfo.SelectMode = (SelectModeTypes)reader["SelectMode"];
				if (System.DBNull.Value != reader["Description"])
				{
					orderLookupListInfo.Description = (string)reader["Description"];
				}
				result = orderLookupListInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps one selectable item of an order option list. There is no null guard, so the reader
		/// must not be null. The two bool flags are required.
		/// </summary>
		public static OrderLookupItemInfo PopupOrderLookupItem(IDataRecord reader)
		{
			OrderLookupItemInfo orderLookupItemInfo = new OrderLookupItemInfo();
			orderLookupItemInfo.LookupListId = (int)reader["LookupListId"];
			orderLookupItemInfo.LookupItemId = (int)reader["LookupItemId"];
			orderLookupItemInfo.Name = (string)reader["Name"];
			orderLookupItemInfo.IsUserInputRequired = (bool)reader["IsUserInputRequired"];
			orderLookupItemInfo.AllowInputNothing = (bool)reader["AllowInputNothing"];
			if (System.DBNull.Value != reader["UserInputTitle"])
			{
				orderLookupItemInfo.UserInputTitle = (string)reader["UserInputTitle"];
			}
			// AppendMoney and CalculateMode are wrapped in nullable values. A null column leaves
			// them unset instead of setting 0, so callers can tell "no charge configured" apart
			// from a charge of zero.
			if (System.DBNull.Value != reader["AppendMoney"])
			{
				orderLookupItemInfo.AppendMoney = new decimal?((decimal)reader["AppendMoney"]);
			}
			if (System.DBNull.Value != reader["CalculateMode"])
			{
				orderLookupItemInfo.CalculateMode = new int?((int)reader["CalculateMode"]);
			}
			if (System.DBNull.Value != reader["Remark"])
			{
				orderLookupItemInfo.Remark = (string)reader["Remark"];
			}
			return orderLookupItemInfo;
		}
		/// <summary>
		/// Maps an order line. Unlike the cart item, AuctionType is kept as a plain int, and
		/// CostPrice, ItemListPrice and ItemAdjustedPrice are required. Quantity and
		/// ShipmentQuantity are both required and read independently.
		/// </summary>
		public static LineItemInfo PopupLineItem(IDataRecord reader)
		{
			LineItemInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				LineItemInfo lineItemInfo = new LineItemInfo();
				lineItemInfo.OrderId = (string)reader["OrderId"];
				lineItemInfo.ItemId = (long)reader["ItemId"];
				lineItemInfo.ProductId = (int)reader["ProductId"];
				if (System.DBNull.Value != reader["SKU"])
				{
					lineItemInfo.SKU = (string)reader["SKU"];
				}
				// AuctionType is unboxed as int, not as the enum, so the property receives the raw
				// number.
				lineItemInfo.AuctionType = (int)reader["AuctionType"];
				lineItemInfo.Quantity = (int)reader["Quantity"];
				lineItemInfo.ShipmentQuantity = (int)reader["ShipmentQuantity"];
				lineItemInfo.ItemCostPrice = (decimal)reader["CostPrice"];
				// A null Weight and a null Points both become 0. For example, a line whose product
				// has no weight recorded reports 0 grams rather than leaving the value unassigned.
				lineItemInfo.ItemWeight = ((reader["Weight"] == System.DBNull.Value) ? 0 : ((int)reader["Weight"]));
				lineItemInfo.ItemListPrice = (decimal)reader["ItemListPrice"];
				lineItemInfo.ItemAdjustedPrice = (decimal)reader["ItemAdjustedPrice"];
				lineItemInfo.ItemDescription = (string)reader["ItemDescription"];
				if (reader["ThumbnailsUrl"] != System.DBNull.Value)
				{
					lineItemInfo.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
				}
				if (System.DBNull.Value != reader["Remark"])
				{
					lineItemInfo.Remark = (string)reader["Remark"];
				}
				lineItemInfo.Points = ((reader["Points"] == System.DBNull.Value) ? 0 : ((int)reader["Points"]));
				result = lineItemInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a logistics company. Id and name are required, and Gateway is optional.
		/// </summary>
		public static LogisticsInfo PopupLogistics(IDataRecord reader)
		{
			LogisticsInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				LogisticsInfo logisticsInfo = new LogisticsInfo();
				logisticsInfo.LogisticsId = (int)reader["LogisticsId"];
				logisticsInfo.Name = (string)reader["Name"];
				if (reader["Gateway"] != System.DBNull.Value)
				{
					logisticsInfo.Gateway = (string)reader["Gateway"];
				}
				result = logisticsInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a payment mode. ModeId, Name, MerchantCode, DisplaySequence, Charge and IsPercent
		/// are required. The gateway credential and description columns are copied only when
		/// present. Charge and IsPercent are stored side by side, and how they combine into a fee
		/// is left to the code that uses the object.
		/// </summary>
		public static PaymentModeInfo PopupPayment(IDataRecord reader)
		{
			PaymentModeInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				PaymentModeInfo paymentModeInfo = new PaymentModeInfo();
				paymentModeInfo.ModeId = (int)reader["ModeId"];
				paymentModeInfo.Name = (string)reader["Name"];
				paymentModeInfo.MerchantCode = (string)reader["MerchantCode"];
				paymentModeInfo.DisplaySequence = (int)reader["DisplaySequence"];
				paymentModeInfo.Charge = (decimal)reader["Charge"];
				paymentModeInfo.IsPercent = (bool)reader["IsPercent"];
				if (reader["EmailAddress"] != System.DBNull.Value)
				{
					paymentModeInfo.EmailAddress = (string)reader["EmailAddress"];
				}
				if (reader["SecretKey"] != System.DBNull.Value)
				{
					paymentModeInfo.SecretKey = (string)reader["SecretKey"];
				}
				if (reader["SecondKey"] != System.DBNull.Value)
				{
					paymentModeInfo.SecondKey = (string)reader["SecondKey"];
				}
				if (reader["Password"] != System.DBNull.Value)
				{
					paymentModeInfo.Password = (string)reader["Password"];
				}
				if (reader["Partner"] != System.DBNull.Value)
				{
					paymentModeInfo.Partner = (string)reader["Partner"];
				}
				if (reader["Description"] != System.DBNull.Value)
				{
					paymentModeInfo.Description = (string)reader["Description"];
				}
				if (reader["Gateway"] != System.DBNull.Value)
				{
					paymentModeInfo.Gateway = (string)reader["Gateway"];
				}
				result = paymentModeInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a shipping formula. Expression is stored as text and is not parsed or checked here.
		/// </summary>
		public static ShippingFormulaInfo PopupShippingFormula(IDataRecord reader)
		{
			ShippingFormulaInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ShippingFormulaInfo shippingFormulaInfo = new ShippingFormulaInfo();
				shippingFormulaInfo.FormulaId = (int)reader["FormulaId"];
				shippingFormulaInfo.Name = (string)reader["Name"];
				if (System.DBNull.Value != reader["Expression"])
				{
					shippingFormulaInfo.Expression = (string)reader["Expression"];
				}
				result = shippingFormulaInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a shipping mode. Weight and Price are required. AddWeight and AddPrice are wrapped
		/// as nullable, so a null column leaves them unset rather than zero.
		/// </summary>
		public static ShippingModeInfo PopupShippingMode(IDataRecord reader)
		{
			ShippingModeInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ShippingModeInfo shippingModeInfo = new ShippingModeInfo();
				shippingModeInfo.ModeId = (int)reader["ModeId"];
				shippingModeInfo.Name = (string)reader["Name"];
				shippingModeInfo.Weight = (int)reader["Weight"];
				if (System.DBNull.Value != reader["AddWeight"])
				{
					shippingModeInfo.AddWeight = new int?((int)reader["AddWeight"]);
				}
				shippingModeInfo.Price = (decimal)reader["Price"];
				if (System.DBNull.Value != reader["AddPrice"])
				{
					shippingModeInfo.AddPrice = new decimal?((decimal)reader["AddPrice"]);
				}
				if (reader["Description"] != System.DBNull.Value)
				{
					shippingModeInfo.Description = (string)reader["Description"];
				}
				shippingModeInfo.DisplaySequence = (int)reader["DisplaySequence"];
				result = shippingModeInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a gift row to a concrete GiftInfo subtype. The type column picks the subtype.
		/// Stored XML is tried first, and a fresh instance is the fallback. Table columns are then
		/// laid over the object. The method takes an IDataReader and returns null both for a null
		/// reader and for a gift type the helpers do not know.
		/// </summary>
		public static GiftInfo PopupGift(IDataReader reader)
		{
			GiftInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				// GiftType is read first because every later step depends on it. Casting the
				// unboxed int to the enum accepts any integer, even one with no named member, and
				// such a value falls through to null in both helpers.
				GiftTypes giftTypes = (GiftTypes)((int)reader["GiftType"]);
				GiftInfo giftInfo = null;
				// Non-null XML is handed to ReSerializerGift. That helper returns null for an
				// unknown type, for a deserialization failure, or for a result of the wrong type.
				if (System.DBNull.Value != reader["AttributeXml"])
				{
					giftInfo = DataMapper.ReSerializerGift((string)reader["AttributeXml"], giftTypes);
				}
				// If the XML was null or could not be turned into the right subtype, a blank
				// instance of that subtype is created instead. For example, a General gift with
				// broken XML still becomes a GeneralGiftInfo.
				if (giftInfo == null)
				{
					giftInfo = DataMapper.GetByGiftType(giftTypes);
				}
				// If both paths gave null, the column copying is skipped and null is returned even
				// though the reader held a row.
				if (giftInfo != null)
				{
					// These assignments overwrite whatever the deserialized XML set for the same
					// properties, so the table columns always win over the XML for these fields.
					giftInfo.GiftId = (int)reader["GiftId"];
					giftInfo.Name = ((System.DBNull.Value == reader["Name"]) ? null : ((string)reader["Name"]));
					giftInfo.SKU = ((System.DBNull.Value == reader["SKU"]) ? null : ((string)reader["SKU"]));
					giftInfo.ShortDescription = ((System.DBNull.Value == reader["ShortDescription"]) ? null : ((string)reader["ShortDescription"]));
					giftInfo.Unit = ((System.DBNull.Value == reader["Unit"]) ? null : ((string)reader["Unit"]));
					giftInfo.LongDescription = ((System.DBNull.Value == reader["LongDescription"]) ? null : ((string)reader["LongDescription"]));
					giftInfo.Title = ((System.DBNull.Value == reader["Title"]) ? null : ((string)reader["Title"]));
					giftInfo.Meta_Description = ((System.DBNull.Value == reader["Meta_Description"]) ? null : ((string)reader["Meta_Description"]));
					giftInfo.Meta_Keywords = ((System.DBNull.Value == reader["Meta_Keywords"]) ? null : ((string)reader["Meta_Keywords"]));
					giftInfo.ThumbnailsUrl = ((System.DBNull.Value == reader["ThumbnailsUrl"]) ? null : ((string)reader["ThumbnailsUrl"]));
					giftInfo.InFocusImageUrl = ((System.DBNull.Value == reader["InFocusImageUrl"]) ? null : ((string)reader["InFocusImageUrl"]));
					// Null prices become 0m rather than staying unset. For example, a gift with no
					// market price reports 0.
					giftInfo.CostPrice = ((System.DBNull.Value == reader["CostPrice"]) ? 0m : ((decimal)reader["CostPrice"]));
					giftInfo.MarketPrice = ((System.DBNull.Value == reader["MarketPrice"]) ? 0m : ((decimal)reader["MarketPrice"]));
					giftInfo.SalePrice = ((System.DBNull.Value == reader["SalePrice"]) ? 0m : ((decimal)reader["SalePrice"]));
					giftInfo.GiftType = giftTypes;
					// Stock exists only on the general subtype. The cast is sound because, for
					// GiftTypes.General, both creation paths produce a GeneralGiftInfo: the XML
					// path through an as-cast to that type, and the fallback through a new
					// GeneralGiftInfo.
					switch (giftTypes)
					{
					case GiftTypes.General:
						((GeneralGiftInfo)giftInfo).Stock = ((System.DBNull.Value == reader["Stock"]) ? 0 : ((int)reader["Stock"]));
						break;
					}
					giftInfo.Weight = ((System.DBNull.Value == reader["Weight"]) ? 0 : ((int)reader["Weight"]));
					// Deleted, Enabled and ExchangePoints have no null check, so every gift row
					// must carry them.
					giftInfo.Deleted = (bool)reader["Deleted"];
					giftInfo.Enabled = (bool)reader["Enabled"];
					giftInfo.ExchangePoints = (int)reader["ExchangePoints"];
				}
				result = giftInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a shipping price group within a mode. ModeId, GroupId and Price are required, and
		/// AddPrice is optional.
		/// </summary>
		public static ShippingModeGroupInfo PopupShippingModeGroup(IDataRecord reader)
		{
			ShippingModeGroupInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ShippingModeGroupInfo shippingModeGroupInfo = new ShippingModeGroupInfo();
				shippingModeGroupInfo.ModeId = (int)reader["ModeId"];
				shippingModeGroupInfo.GroupId = (int)reader["GroupId"];
				shippingModeGroupInfo.Price = (decimal)reader["Price"];
				if (System.DBNull.Value != reader["AddPrice"])
				{
					shippingModeGroupInfo.AddPrice = (decimal)reader["AddPrice"];
				}
				result = shippingModeGroupInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a region that belongs to a shipping group. The RegionName column is stored in the
		/// property spelled RegionNmae.
		/// </summary>
		public static ShippingRegionInfo PopupShippingRegion(IDataRecord reader)
		{
			ShippingRegionInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ShippingRegionInfo shippingRegionInfo = new ShippingRegionInfo();
				shippingRegionInfo.ModeId = (int)reader["ModeId"];
				shippingRegionInfo.GroupId = (int)reader["GroupId"];
				shippingRegionInfo.RegionId = (int)reader["RegionId"];
				if (System.DBNull.Value != reader["RegionName"])
				{
					shippingRegionInfo.RegionNmae = (string)reader["RegionName"];
				}
				result = shippingRegionInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a saved shipping address. ShipTo, Address, Zipcode and EmailAddress are unboxed
		/// without a check and must be non-null. Only the two phone numbers are optional.
		/// </summary>
		public static ShippingAddressInfo PopupShippingAddress(IDataRecord reader)
		{
			ShippingAddressInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ShippingAddressInfo shippingAddressInfo = new ShippingAddressInfo();
				shippingAddressInfo.ShippingId = (int)reader["ShippingId"];
				shippingAddressInfo.ShipTo = (string)reader["ShipTo"];
				shippingAddressInfo.RegionId = (int)reader["RegionId"];
				shippingAddressInfo.UserId = (int)reader["UserId"];
				shippingAddressInfo.Address = (string)reader["Address"];
				shippingAddressInfo.Zipcode = (string)reader["Zipcode"];
				shippingAddressInfo.EmailAddress = (string)reader["EmailAddress"];
				if (reader["TelPhone"] != System.DBNull.Value)
				{
					shippingAddressInfo.TelPhone = (string)reader["TelPhone"];
				}
				if (reader["CellPhone"] != System.DBNull.Value)
				{
					shippingAddressInfo.CellPhone = (string)reader["CellPhone"];
				}
				result = shippingAddressInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a shipping area to its id and name. Both columns are required.
		/// </summary>
		public static ShippingAreaInfo PopupShippingArea(IDataRecord reader)
		{
			ShippingAreaInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ShippingAreaInfo shippingAreaInfo = new ShippingAreaInfo();
				shippingAreaInfo.AreaId = (int)reader["AreaId"];
				shippingAreaInfo.Name = (string)reader["Name"];
				result = shippingAreaInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an article category. The icon and description are optional, while the id, name and
		/// display order are required.
		/// </summary>
		public static ArticleCategoryInfo PopupArticleCategory(IDataRecord reader)
		{
			ArticleCategoryInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ArticleCategoryInfo articleCategoryInfo = new ArticleCategoryInfo();
				articleCategoryInfo.CategoryId = (int)reader["CategoryId"];
				articleCategoryInfo.Name = (string)reader["Name"];
				articleCategoryInfo.DisplaySequence = (int)reader["DisplaySequence"];
				if (reader["IconUrl"] != System.DBNull.Value)
				{
					articleCategoryInfo.IconUrl = (string)reader["IconUrl"];
				}
				if (reader["Description"] != System.DBNull.Value)
				{
					articleCategoryInfo.Description = (string)reader["Description"];
				}
				result = articleCategoryInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an article. Title, Content, AddedDate and UserId are required, and only Description
		/// is optional.
		/// </summary>
		public static ArticleInfo PopupArticle(IDataRecord reader)
		{
			ArticleInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ArticleInfo articleInfo = new ArticleInfo();
				articleInfo.ArticleId = (int)reader["ArticleId"];
				articleInfo.CategoryId = (int)reader["CategoryId"];
				articleInfo.Title = (string)reader["Title"];
				if (reader["Description"] != System.DBNull.Value)
				{
					articleInfo.Description = (string)reader["Description"];
				}
				articleInfo.Content = (string)reader["Content"];
				articleInfo.AddedDate = (DateTime)reader["AddedDate"];
				articleInfo.UserId = (int)reader["UserId"];
				result = articleInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a help page. It takes an IDataReader, and IDataReader extends IDataRecord, so a
		/// bare record cannot be passed. The IsShowFooter flag is required.
		/// </summary>
		public static HelpInfo PopupHelp(IDataReader reader)
		{
			HelpInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				HelpInfo helpInfo = new HelpInfo();
				helpInfo.CategoryId = (int)reader["CategoryId"];
				helpInfo.HelpId = (int)reader["HelpId"];
				helpInfo.Title = (string)reader["Title"];
				if (reader["Description"] != System.DBNull.Value)
				{
					helpInfo.Description = (string)reader["Description"];
				}
				helpInfo.Content = (string)reader["Content"];
				helpInfo.AddedDate = (DateTime)reader["AddedDate"];
				helpInfo.IsShowFooter = (bool)reader["IsShowFooter"];
				helpInfo.UserId = (int)reader["UserId"];
				result = helpInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a help page together with its category. The Name column is the category name that
		/// comes with the row, and the other columns match PopupHelp.
		/// </summary>
		public static HelpBrowseInfo PopupHelpBrose(IDataReader reader)
		{
			HelpBrowseInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				HelpBrowseInfo helpBrowseInfo = new HelpBrowseInfo();
				helpBrowseInfo.CategoryId = (int)reader["CategoryId"];
				helpBrowseInfo.Name = (string)reader["Name"];
				helpBrowseInfo.HelpId = (int)reader["HelpId"];
				helpBrowseInfo.Title = (string)reader["Title"];
				if (reader["Description"] != System.DBNull.Value)
				{
					helpBrowseInfo.Description = (string)reader["Description"];
				}
				helpBrowseInfo.Content = (string)reader["Content"];
				helpBrowseInfo.AddedDate = (DateTime)reader["AddedDate"];
				helpBrowseInfo.IsShowFooter = (bool)reader["IsShowFooter"];
				helpBrowseInfo.UserId = (int)reader["UserId"];
				result = helpBrowseInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an announcement. All five columns are required.
		/// </summary>
		public static AfficheInfo PopupAffiche(IDataReader reader)
		{
			AfficheInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				AfficheInfo afficheInfo = new AfficheInfo();
				afficheInfo.AfficheId = (int)reader["AfficheId"];
				afficheInfo.Title = (string)reader["Title"];
				afficheInfo.Content = (string)reader["Content"];
				afficheInfo.AddedDate = (DateTime)reader["AddedDate"];
				afficheInfo.UserId = (int)reader["UserId"];
				result = afficheInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an article with its category. The Name column goes into CategoryName. CategoryId is
		/// wrapped as nullable but is read with no null check, so a null category id still throws.
		/// </summary>
		public static ArticleBrowseInfo PopubArticleBrowse(IDataReader reader)
		{
			ArticleBrowseInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ArticleBrowseInfo articleBrowseInfo = new ArticleBrowseInfo();
				articleBrowseInfo.ArticleId = (int)reader["ArticleId"];
				articleBrowseInfo.CategoryName = (string)reader["Name"];
				articleBrowseInfo.CategoryId = new int?((int)reader["CategoryId"]);
				articleBrowseInfo.Title = (string)reader["Title"];
				if (reader["Description"] != System.DBNull.Value)
				{
					articleBrowseInfo.Description = (string)reader["Description"];
				}
				articleBrowseInfo.Content = (string)reader["Content"];
				articleBrowseInfo.AddedDate = (DateTime)reader["AddedDate"];
				articleBrowseInfo.UserId = (int)reader["UserId"];
				result = articleBrowseInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a help category. CategoryId is wrapped as nullable yet read unconditionally, so the
		/// column must be non-null. Icon, index character and description are optional.
		/// </summary>
		public static HelpCategoryInfo PopubHelpCategory(IDataReader reader)
		{
			HelpCategoryInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				HelpCategoryInfo helpCategoryInfo = new HelpCategoryInfo();
				helpCategoryInfo.CategoryId = new int?((int)reader["CategoryId"]);
				helpCategoryInfo.Name = (string)reader["Name"];
				helpCategoryInfo.DisplaySequence = (int)reader["DisplaySequence"];
				if (reader["IconUrl"] != System.DBNull.Value)
				{
					helpCategoryInfo.IconUrl = (string)reader["IconUrl"];
				}
				if (reader["IndexChar"] != System.DBNull.Value)
				{
					helpCategoryInfo.IndexChar = (string)reader["IndexChar"];
				}
				if (reader["Description"] != System.DBNull.Value)
				{
					helpCategoryInfo.Description = (string)reader["Description"];
				}
				helpCategoryInfo.IsShowFooter = (bool)reader["IsShowFooter"];
				result = helpCategoryInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an agent rank. The three count columns and IsMemberCreated are required.
		/// CreatorUserId is optional and stays unset when null.
		/// </summary>
		public static AgentialRankInfo PopupAgentRank(IDataRecord reader)
		{
			AgentialRankInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				AgentialRankInfo agentialRankInfo = new AgentialRankInfo();
				agentialRankInfo.RankId = (int)reader["RankId"];
				agentialRankInfo.Name = (string)reader["Name"];
				if (reader["Description"] != System.DBNull.Value)
				{
					agentialRankInfo.Description = (string)reader["Description"];
				}
				// Convert.ToDecimal accepts any IConvertible numeric type, such as a float, double
				// or int column, and parses strings with the invariant culture. For example, a
				// boxed double 0.85 becomes 0.85m. A DBNull value throws InvalidCastException.
				agentialRankInfo.DiscountRate = System.Convert.ToDecimal(reader["DiscountRate"], System.Globalization.CultureInfo.InvariantCulture);
				agentialRankInfo.NumberOfAgentialRanks = (int)reader["NumberOfAgentialRanks"];
				agentialRankInfo.NumberOfMemberRanks = (int)reader["NumberOfMemberRanks"];
				agentialRankInfo.NumberOfPriceTemplets = (int)reader["NumberOfPriceTemplets"];
				agentialRankInfo.IsMemberCreated = (bool)reader["IsMemberCreated"];
				if (reader["CreatorUserId"] != System.DBNull.Value)
				{
					agentialRankInfo.CreatorUserId = new int?((int)reader["CreatorUserId"]);
				}
				result = agentialRankInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a member rank. Point, Expenditure and OrderQuantity are each optional and wrapped
		/// as nullable. DiscountRate, IsMemberCreated and IsDefault are required.
		/// </summary>
		public static MemberRankInfo PopupMemberRank(IDataRecord reader)
		{
			MemberRankInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				MemberRankInfo memberRankInfo = new MemberRankInfo();
				memberRankInfo.RankId = (int)reader["RankId"];
				memberRankInfo.Name = (string)reader["Name"];
				if (reader["Description"] != System.DBNull.Value)
				{
					memberRankInfo.Description = (string)reader["Description"];
				}
				if (reader["Point"] != System.DBNull.Value)
				{
					memberRankInfo.Point = new int?((int)reader["Point"]);
				}
				if (reader["Expenditure"] != System.DBNull.Value)
				{
					memberRankInfo.Expenditure = new decimal?((decimal)reader["Expenditure"]);
				}
				if (reader["OrderQuantity"] != System.DBNull.Value)
				{
					memberRankInfo.OrderQuantity = new int?((int)reader["OrderQuantity"]);
				}
				// DiscountRate goes through the same invariant-culture conversion as the agent
				// rank, so both rank kinds accept the same range of column types.
				memberRankInfo.DiscountRate = System.Convert.ToDecimal(reader["DiscountRate"], System.Globalization.CultureInfo.InvariantCulture);
				memberRankInfo.IsMemberCreated = (bool)reader["IsMemberCreated"];
				if (reader["CreatorUserId"] != System.DBNull.Value)
				{
					memberRankInfo.CreatorUserId = new int?((int)reader["CreatorUserId"]);
				}
				memberRankInfo.IsDefault = (bool)reader["IsDefault"];
				result = memberRankInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a region node. AreaId and ParentId are nullable and left unset when the column is
		/// null. Name, display order, Path and Depth are required.
		/// </summary>
		public static RegionsInfo PopupRegion(IDataRecord reader)
		{
			RegionsInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				RegionsInfo regionsInfo = new RegionsInfo();
				if (reader["AreaId"] != System.DBNull.Value)
				{
					regionsInfo.AreaId = new int?((int)reader["AreaId"]);
				}
				regionsInfo.RegionId = (int)reader["RegionId"];
				if (reader["ParentId"] != System.DBNull.Value)
				{
					regionsInfo.ParentId = new int?((int)reader["ParentId"]);
				}
				regionsInfo.RegionName = (string)reader["RegionName"];
				regionsInfo.DisplaySequence = (int)reader["DisplaySequence"];
				regionsInfo.Path = (string)reader["Path"];
				regionsInfo.Depth = (int)reader["Depth"];
				result = regionsInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a product category. The id is read from the column named Category, so the query
		/// must return that name. ParentCategoryId is optional. Depth, Path and the four display
		/// flags are required.
		/// </summary>
		public static CategoryInfo PopupProductCategory(IDataRecord reader)
		{
			CategoryInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				CategoryInfo categoryInfo = new CategoryInfo();
				categoryInfo.CategoryId = (int)reader["Category"];
				categoryInfo.Name = (string)reader["Name"];
				categoryInfo.DisplaySequence = (int)reader["DisplaySequence"];
				if (reader["IconUrl"] != System.DBNull.Value)
				{
					categoryInfo.IconUrl = (string)reader["IconUrl"];
				}
				if (reader["IndexChar"] != System.DBNull.Value)
				{
					categoryInfo.IndexChar = (string)reader["IndexChar"];
				}
				if (reader["Meta_Description"] != System.DBNull.Value)
				{
					categoryInfo.Meta_Description = (string)reader["Meta_Description"];
				}
				if (reader["Meta_Keywords"] != System.DBNull.Value)
				{
					categoryInfo.Meta_Keywords = (string)reader["Meta_Keywords"];
				}
				if (reader["Description"] != System.DBNull.Value)
				{
					categoryInfo.Description = (string)reader["Description"];
				}
				if (reader["Notes"] != System.DBNull.Value)
				{
					categoryInfo.Notes = (string)reader["Notes"];
				}
				if (reader["ParentCategoryId"] != System.DBNull.Value)
				{
					categoryInfo.ParentCategoryId = new int?((int)reader["ParentCategoryId"]);
				}
				categoryInfo.Depth = (int)reader["Depth"];
				categoryInfo.Path = (string)reader["Path"];
				categoryInfo.DisplayRecommend = (bool)reader["DisplayRecommend"];
				categoryInfo.DisplayLatest = (bool)reader["DisplayLatest"];
				categoryInfo.DisplayHotsale = (bool)reader["DisplayHotsale"];
				categoryInfo.DisplaySpecial = (bool)reader["DisplaySpecial"];
				result = categoryInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a supplier. Only the id and name are required, and every contact column is
		/// optional.
		/// </summary>
		public static SupplierInfo PopupSupplier(IDataRecord reader)
		{
			SupplierInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				SupplierInfo supplierInfo = new SupplierInfo();
				supplierInfo.SupplierId = (int)reader["SupplierId"];
				supplierInfo.Name = (string)reader["Name"];
				if (reader["TelPhone"] != System.DBNull.Value)
				{
					supplierInfo.TelPhone = (string)reader["TelPhone"];
				}
				if (reader["CellPhone"] != System.DBNull.Value)
				{
					supplierInfo.CellPhone = (string)reader["CellPhone"];
				}
				if (reader["Address"] != System.DBNull.Value)
				{
					supplierInfo.Address = (string)reader["Address"];
				}
				if (reader["Remark"] != System.DBNull.Value)
				{
					supplierInfo.Remark = (string)reader["Remark"];
				}
				if (reader["Contact"] != System.DBNull.Value)
				{
					supplierInfo.Contact = (string)reader["Contact"];
				}
				result = supplierInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a coupon definition. EnabledTimes, ClosingTime and DiscountValue are required.
		/// Amount is wrapped as nullable, so a coupon with no amount column leaves it unset.
		/// </summary>
		public static CouponInfo PopupCoupon(IDataRecord reader)
		{
			CouponInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				CouponInfo couponInfo = new CouponInfo();
				couponInfo.CouponId = (int)reader["CouponId"];
				couponInfo.Name = (string)reader["Name"];
				couponInfo.EnabledTimes = (int)reader["EnabledTimes"];
				couponInfo.ClosingTime = (DateTime)reader["ClosingTime"];
				if (reader["Description"] != System.DBNull.Value)
				{
					couponInfo.Description = (string)reader["Description"];
				}
				if (reader["Amount"] != System.DBNull.Value)
				{
					couponInfo.Amount = new decimal?((decimal)reader["Amount"]);
				}
				couponInfo.DiscountValue = (decimal)reader["DiscountValue"];
				result = couponInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an issued coupon. CouponId and ClaimCode are required. The owner id, email and
		/// generation time are optional.
		/// </summary>
		public static CouponItemInfo PopupCouponItem(IDataRecord reader)
		{
			CouponItemInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				CouponItemInfo couponItemInfo = new CouponItemInfo();
				couponItemInfo.CouponId = (int)reader["CouponId"];
				couponItemInfo.ClaimCode = (string)reader["ClaimCode"];
				if (reader["UserId"] != System.DBNull.Value)
				{
					couponItemInfo.UserId = new int?((int)reader["UserId"]);
				}
				if (reader["EmailAddress"] != System.DBNull.Value)
				{
					couponItemInfo.EmailAddress = (string)reader["EmailAddress"];
				}
				if (reader["GenerateTime"] != System.DBNull.Value)
				{
					couponItemInfo.GenerateTime = (DateTime)reader["GenerateTime"];
				}
				result = couponItemInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a discount promotion. Every column except Description is required. PromoteType and
		/// ValueType are both unboxed straight to their enums.
		/// </summary>
		public static DiscountInfo PopupDiscount(IDataRecord reader)
		{
			DiscountInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				DiscountInfo discountInfo = new DiscountInfo();
				discountInfo.ActivityId = (int)reader["ActivityId"];
				discountInfo.Name = (string)reader["Name"];
				discountInfo.PromoteType = (PromoteType)reader["PromoteType"];
				if (reader["Description"] != System.DBNull.Value)
				{
					discountInfo.Description = (string)reader["Description"];
				}
				discountInfo.StartTime = (DateTime)reader["StartTime"];
				discountInfo.ClosingTime = (DateTime)reader["ClosingTime"];
				discountInfo.Amount = (decimal)reader["Amount"];
				discountInfo.DiscountValue = (decimal)reader["DiscountValue"];
				discountInfo.ValueType = (DiscountValueType)reader["ValueType"];
				result = discountInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a fee-free promotion. The three free flags and Amount are required, and the dates
		/// must box DateTime.
		/// </summary>
		public static FeeFreeInfo PopupFeeFree(IDataRecord reader)
		{
			FeeFreeInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				FeeFreeInfo feeFreeInfo = new FeeFreeInfo();
				feeFreeInfo.ActivityId = (int)reader["ActivityId"];
				feeFreeInfo.Name = (string)reader["Name"];
				feeFreeInfo.PromoteType = (PromoteType)reader["PromoteType"];
				if (reader["Description"] != System.DBNull.Value)
				{
					feeFreeInfo.Description = (string)reader["Description"];
				}
				feeFreeInfo.StartTime = (DateTime)reader["StartTime"];
				feeFreeInfo.ClosingTime = (DateTime)reader["ClosingTime"];
				feeFreeInfo.Amount = (decimal)reader["Amount"];
				feeFreeInfo.ShipChargeFree = (bool)reader["ShipChargeFree"];
				feeFreeInfo.ServiceChargeFree = (bool)reader["ServiceChargeFree"];
				feeFreeInfo.PackingChargeFree = (bool)reader["PackingChargeFree"];
				result = feeFreeInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a buy-and-give promotion. BuyQuantity and GiveQuantity are required ints read
		/// independently, and no ratio between them is checked here.
		/// </summary>
		public static GiveInfo PopupGive(IDataRecord reader)
		{
			GiveInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				GiveInfo giveInfo = new GiveInfo();
				giveInfo.ActivityId = (int)reader["ActivityId"];
				giveInfo.Name = (string)reader["Name"];
				giveInfo.PromoteType = (PromoteType)reader["PromoteType"];
				if (reader["Description"] != System.DBNull.Value)
				{
					giveInfo.Description = (string)reader["Description"];
				}
				giveInfo.StartTime = (DateTime)reader["StartTime"];
				giveInfo.ClosingTime = (DateTime)reader["ClosingTime"];
				giveInfo.BuyQuantity = (int)reader["BuyQuantity"];
				giveInfo.GiveQuantity = (int)reader["GiveQuantity"];
				result = giveInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a present promotion. PresentCount is filled from the column spelled PresenteCount.
		/// </summary>
		public static PresentInfo PopupPresent(IDataRecord reader)
		{
			PresentInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				PresentInfo presentInfo = new PresentInfo();
				presentInfo.ActivityId = (int)reader["ActivityId"];
				presentInfo.Name = (string)reader["Name"];
				presentInfo.PromoteType = (PromoteType)reader["PromoteType"];
				if (reader["Description"] != System.DBNull.Value)
				{
					presentInfo.Description = (string)reader["Description"];
				}
				presentInfo.StartTime = (DateTime)reader["StartTime"];
				presentInfo.ClosingTime = (DateTime)reader["ClosingTime"];
				presentInfo.Amount = (decimal)reader["Amount"];
				presentInfo.PresentCount = (int)reader["PresenteCount"];
				result = presentInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a gift linked to a promotion. ActivityId, GiftId and GiftPrice are all required.
		/// </summary>
		public static PromoteSalesGiftInfo PopupPromoteSalesGift(IDataRecord reader)
		{
			PromoteSalesGiftInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				PromoteSalesGiftInfo promoteSalesGiftInfo = new PromoteSalesGiftInfo();
				promoteSalesGiftInfo.ActivityId = (int)reader["ActivityId"];
				promoteSalesGiftInfo.GiftId = (int)reader["GiftId"];
				promoteSalesGiftInfo.GiftPrice = (decimal)reader["GiftPrice"];
				result = promoteSalesGiftInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a product linked to a promotion. ProductType is unboxed to PromoteSalesProductType.
		/// </summary>
		public static PromoteSalesProductInfo PopupPromoteSalesProduct(IDataRecord reader)
		{
			PromoteSalesProductInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				PromoteSalesProductInfo promoteSalesProductInfo = new PromoteSalesProductInfo();
				promoteSalesProductInfo.ActivityId = (int)reader["ActivityId"];
				promoteSalesProductInfo.ProductId = (int)reader["ProductId"];
				promoteSalesProductInfo.ProductType = (PromoteSalesProductType)reader["ProductType"];
				result = promoteSalesProductInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an agent-rank price for one product option value. It is keyed by rank, product,
		/// list and item.
		/// </summary>
		public static ProductLookupListAgentPriceInfo PopupProductLookupListAgentPrice(IDataRecord reader)
		{
			ProductLookupListAgentPriceInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ProductLookupListAgentPriceInfo productLookupListAgentPriceInfo = new ProductLookupListAgentPriceInfo();
				productLookupListAgentPriceInfo.RankId = (int)reader["RankId"];
				productLookupListAgentPriceInfo.ProductId = (int)reader["ProductId"];
				productLookupListAgentPriceInfo.CLListId = (int)reader["CLListId"];
				productLookupListAgentPriceInfo.CLLItemId = (int)reader["CLLItemId"];
				// SalePrice is unboxed as int here, so the column must box a 32-bit integer. The
				// member-price mapper below unboxes the same-named column as decimal.
				productLookupListAgentPriceInfo.SalePrice = (int)reader["SalePrice"];
				result = productLookupListAgentPriceInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a member-rank price for one product option value, with the same key shape as the
		/// agent price.
		/// </summary>
		public static ProductLookupListMemberPriceInfo PopupProductLookupListMemberPrice(IDataRecord reader)
		{
			ProductLookupListMemberPriceInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ProductLookupListMemberPriceInfo productLookupListMemberPriceInfo = new ProductLookupListMemberPriceInfo();
				productLookupListMemberPriceInfo.RankId = (int)reader["RankId"];
				productLookupListMemberPriceInfo.ProductId = (int)reader["ProductId"];
				productLookupListMemberPriceInfo.CLListId = (int)reader["CLListId"];
				productLookupListMemberPriceInfo.CLLItemId = (int)reader["CLLItemId"];
				productLookupListMemberPriceInfo.SalePrice = (decimal)reader["SalePrice"];
				result = productLookupListMemberPriceInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a balance summary. The two amounts go through their string forms into
		/// Globals.SafeDecimal with 0m as the second argument.
		/// </summary>
		public static AccountSummaryInfo PopupAccountSummary(IDataRecord reader)
		{
			AccountSummaryInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				AccountSummaryInfo accountSummaryInfo = new AccountSummaryInfo();
				accountSummaryInfo.AccountAmount = Globals.SafeDecimal(reader["AccountAmount"].ToString(), 0m);
				accountSummaryInfo.FreezeBalance = Globals.SafeDecimal(reader["FreezeBalance"].ToString(), 0m);
				// The usable balance is derived rather than read. For example, an account amount
				// of 500 with 120 frozen gives 380.
				accountSummaryInfo.UseableBalance = accountSummaryInfo.AccountAmount - accountSummaryInfo.FreezeBalance;
				result = accountSummaryInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps one balance journal entry. Income, Expenses, Payer and Payee are each optional and
		/// nullable. Balance and VerifyCode are required, and JournalNumber must box a long.
		/// </summary>
		public static BalanceDetailsInfo PopupBalanceDetails(IDataRecord reader)
		{
			BalanceDetailsInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				BalanceDetailsInfo balanceDetailsInfo = new BalanceDetailsInfo();
				balanceDetailsInfo.JournalNumber = (long)reader["JournalNumber"];
				balanceDetailsInfo.TradeDate = (DateTime)reader["TradeDate"];
				balanceDetailsInfo.TradeType = (TradeTypes)reader["TradeType"];
				if (reader["Income"] != System.DBNull.Value)
				{
					balanceDetailsInfo.Income = new decimal?((decimal)reader["Income"]);
				}
				if (reader["Expenses"] != System.DBNull.Value)
				{
					balanceDetailsInfo.Expenses = new decimal?((decimal)reader["Expenses"]);
				}
				balanceDetailsInfo.Balance = (decimal)reader["Balance"];
				if (reader["Payer"] != System.DBNull.Value)
				{
					balanceDetailsInfo.Payer = new int?((int)reader["Payer"]);
				}
				if (reader["Payee"] != System.DBNull.Value)
				{
					balanceDetailsInfo.Payee = new int?((int)reader["Payee"]);
				}
				if (reader["Remark"] != System.DBNull.Value)
				{
					balanceDetailsInfo.Remark = (string)reader["Remark"];
				}
				balanceDetailsInfo.VerifyCode = (string)reader["VerifyCode"];
				result = balanceDetailsInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a withdrawal request. Every column except Remark is required. RequestStatus is
		/// unboxed to BalanceDrawRequestStatus.
		/// </summary>
		public static BalanceDrawRequestInfo PopupBalanceDrawRequest(IDataRecord reader)
		{
			BalanceDrawRequestInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				BalanceDrawRequestInfo balanceDrawRequestInfo = new BalanceDrawRequestInfo();
				balanceDrawRequestInfo.JournalNumber = (long)reader["JournalNumber"];
				balanceDrawRequestInfo.RequestTime = (DateTime)reader["RequestTime"];
				balanceDrawRequestInfo.Amount = (decimal)reader["Amount"];
				balanceDrawRequestInfo.Applicant = (int)reader["Applicant"];
				balanceDrawRequestInfo.RequestStatus = (BalanceDrawRequestStatus)reader["RequestStatus"];
				balanceDrawRequestInfo.MerchantCode = (string)reader["MerchantCode"];
				if (reader["Remark"] != System.DBNull.Value)
				{
					balanceDrawRequestInfo.Remark = (string)reader["Remark"];
				}
				balanceDrawRequestInfo.VerifyCode = (string)reader["VerifyCode"];
				result = balanceDrawRequestInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a balance freeze entry. FreezeType is unboxed to FreezeTypes, and only Remark is
		/// optional.
		/// </summary>
		public static BalanceFreezeDetailsInfo PopupBalanceFreezeDetails(IDataRecord reader)
		{
			BalanceFreezeDetailsInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				BalanceFreezeDetailsInfo balanceFreezeDetailsInfo = new BalanceFreezeDetailsInfo();
				balanceFreezeDetailsInfo.JournalNumber = (long)reader["JournalNumber"];
				balanceFreezeDetailsInfo.FreezeType = (FreezeTypes)reader["FreezeType"];
				balanceFreezeDetailsInfo.FreezeTime = (DateTime)reader["FreezeTime"];
				balanceFreezeDetailsInfo.Amount = (decimal)reader["Amount"];
				balanceFreezeDetailsInfo.UserId = (int)reader["UserId"];
				if (reader["Remark"] != System.DBNull.Value)
				{
					balanceFreezeDetailsInfo.Remark = (string)reader["Remark"];
				}
				balanceFreezeDetailsInfo.VerifyCode = (string)reader["VerifyCode"];
				result = balanceFreezeDetailsInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a customer option list for a category. Name is optional, and the two ids are
		/// required.
		/// </summary>
		public static CustomerLookupListInfo PopupCustomerLookupList(IDataRecord reader)
		{
			CustomerLookupListInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				CustomerLookupListInfo customerLookupListInfo = new CustomerLookupListInfo();
				customerLookupListInfo.CategoryId = (int)reader["CategoryId"];
				customerLookupListInfo.CLListId = (int)reader["CLListId"];
				if (reader["Name"] != System.DBNull.Value)
				{
					customerLookupListInfo.Name = (string)reader["Name"];
				}
				result = customerLookupListInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a customer option value. ItemValue is required. Weight, Stock and the three prices
		/// are wrapped as nullable and left unset when null.
		/// </summary>
		public static CustomerLookupItemInfo PopupCustomerLookupItem(IDataRecord reader)
		{
			CustomerLookupItemInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				CustomerLookupItemInfo customerLookupItemInfo = new CustomerLookupItemInfo();
				customerLookupItemInfo.CLListId = (int)reader["CLListId"];
				customerLookupItemInfo.CLLItemId = (int)reader["CLLItemId"];
				customerLookupItemInfo.ItemValue = (string)reader["ItemValue"];
				if (reader["ImageUrl"] != System.DBNull.Value)
				{
					customerLookupItemInfo.ImageUrl = (string)reader["ImageUrl"];
				}
				if (reader["Weight"] != System.DBNull.Value)
				{
					customerLookupItemInfo.Weight = new int?((int)reader["Weight"]);
				}
				if (reader["Stock"] != System.DBNull.Value)
				{
					customerLookupItemInfo.Stock = new int?((int)reader["Stock"]);
				}
				if (reader["CostPrice"] != System.DBNull.Value)
				{
					customerLookupItemInfo.CostPrice = new decimal?((decimal)reader["CostPrice"]);
				}
				if (reader["MarketPrice"] != System.DBNull.Value)
				{
					customerLookupItemInfo.MarketPrice = new decimal?((decimal)reader["MarketPrice"]);
				}
				if (reader["SalePrice"] != System.DBNull.Value)
				{
					customerLookupItemInfo.SalePrice = new decimal?((decimal)reader["SalePrice"]);
				}
				result = customerLookupItemInfo;
			}
			return result;
		}
		/// <summary>
		/// Builds a product option from a reader. The ids, the discount flag, IsDefault and a
		/// nullable SalePrice go into the constructor. The remaining fields are filled inside a try
		/// block whose empty catch swallows any failure. If one of those columns is missing or has
		/// the wrong type, the fields assigned before it keep their values and the rest stay at
		/// defaults, and the partly filled object is still returned.
		/// </summary>
		public static ProductLookupListInfo PopulateOptionFromDataReader(IDataReader reader)
		{
			ProductLookupListInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				decimal? salePrice = null;
				if (reader["SalePrice"] != System.DBNull.Value)
				{
					salePrice = new decimal?((decimal)reader["SalePrice"]);
				}
				// A null Description is passed to the constructor as string.Empty rather than
				// null.
				string description = (reader["Description"] == System.DBNull.Value) ? string.Empty : ((string)reader["Description"]);
				// The constructor arguments are read outside the try, so a missing or null
				// ProductId, CLListId, CLLItemId, ParticipateInDiscount or IsDefault column throws
				// to the caller instead of being swallowed.
				ProductLookupListInfo productLookupListInfo = new ProductLookupListInfo((int)reader["ProductId"], (int)reader["CLListId"], (int)reader["CLLItemId"], salePrice, (bool)reader["ParticipateInDiscount"], description, (bool)reader["IsDefault"]);
				try
				{
					if (System.DBNull.Value != reader["ItemValue"])
					{
						productLookupListInfo.ItemValue = (string)reader["ItemValue"];
					}
					if (System.DBNull.Value != reader["LookupListDisplayName"])
					{
						productLookupListInfo.DisplayName = (string)reader["LookupListDisplayName"];
					}
					if (System.DBNull.Value != reader["Weight"])
					{
						productLookupListInfo.Weight = new int?((int)reader["Weight"]);
					}
					if (System.DBNull.Value != reader["Stock"])
					{
						productLookupListInfo.Stock = new int?((int)reader["Stock"]);
					}
					if (System.DBNull.Value != reader["ImageUrl"])
					{
						productLookupListInfo.ImageUrl = (string)reader["ImageUrl"];
					}
					if (System.DBNull.Value != reader["MarketPrice"])
					{
						productLookupListInfo.MarketPrice = new decimal?((decimal)reader["MarketPrice"]);
					}
					// The price uses the same order as the cart and browse mappers. The discount
					// test reads the object's ParticipateInDiscount property rather than the
					// column again. With every price column null, Price stays unset.
					if (reader["TemplatePrice"] != System.DBNull.Value)
					{
						productLookupListInfo.Price = new decimal?((decimal)reader["TemplatePrice"]);
					}
					else
					{
						if (reader["RankPrice"] != System.DBNull.Value)
						{
							productLookupListInfo.Price = new decimal?((decimal)reader["RankPrice"]);
						}
						else
						{
							if (productLookupListInfo.ParticipateInDiscount && (reader["DiscountPrice"] != System.DBNull.Value))
							{
								productLookupListInfo.Price = new decimal?((decimal)reader["DiscountPrice"]);
							}
							else
							{
								if (reader["SalePrice"] != System.DBNull.Value)
								{
									productLookupListInfo.Price = new decimal?((decimal)reader["SalePrice"]);
								}
							}
						}
					}
				}
				catch
				{
				}
				result = productLookupListInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a related-product type to its id and name. Both columns are required.
		/// </summary>
		public static RelatedTypeInfo PopupRelatedType(IDataRecord reader)
		{
			RelatedTypeInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				RelatedTypeInfo relatedTypeInfo = new RelatedTypeInfo();
				relatedTypeInfo.RelatedTypeId = (int)reader["RelatedTypeId"];
				relatedTypeInfo.Name = (string)reader["Name"];
				result = relatedTypeInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an image type to its id and name. Both columns are required.
		/// </summary>
		public static ImageTypeInfo PopupImageType(IDataRecord reader)
		{
			ImageTypeInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ImageTypeInfo imageTypeInfo = new ImageTypeInfo();
				imageTypeInfo.ImageTypeId = (int)reader["ImageTypeId"];
				imageTypeInfo.Name = (string)reader["Name"];
				result = imageTypeInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a price template. Remark and CreatorUserId are optional, and IsMemberCreated is
		/// required.
		/// </summary>
		public static PriceTempletInfo PopupPriceTemplet(IDataRecord reader)
		{
			PriceTempletInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				PriceTempletInfo priceTempletInfo = new PriceTempletInfo();
				priceTempletInfo.TempletId = (int)reader["TempletId"];
				priceTempletInfo.Name = (string)reader["Name"];
				if (reader["Remark"] != System.DBNull.Value)
				{
					priceTempletInfo.Remark = (string)reader["Remark"];
				}
				priceTempletInfo.IsMemberCreated = (bool)reader["IsMemberCreated"];
				if (reader["CreatorUserId"] != System.DBNull.Value)
				{
					priceTempletInfo.CreatorUserId = new int?((int)reader["CreatorUserId"]);
				}
				result = priceTempletInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a template price for one product option value. SalePrice is unboxed as int, so the
		/// column must box a 32-bit integer.
		/// </summary>
		public static ProductLookupListTempletPriceInfo PopupProductLookupListTempletPrice(IDataRecord reader)
		{
			ProductLookupListTempletPriceInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ProductLookupListTempletPriceInfo productLookupListTempletPriceInfo = new ProductLookupListTempletPriceInfo();
				productLookupListTempletPriceInfo.TempletId = (int)reader["TempletId"];
				productLookupListTempletPriceInfo.ProductId = (int)reader["ProductId"];
				productLookupListTempletPriceInfo.CLListId = (int)reader["CLListId"];
				productLookupListTempletPriceInfo.CLLItemId = (int)reader["CLLItemId"];
				productLookupListTempletPriceInfo.SalePrice = (int)reader["SalePrice"];
				result = productLookupListTempletPriceInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a product-wide template price. SalePrice is again unboxed as int.
		/// </summary>
		public static ProductTempletPriceInfo PopupProductTempletPrice(IDataRecord reader)
		{
			ProductTempletPriceInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ProductTempletPriceInfo productTempletPriceInfo = new ProductTempletPriceInfo();
				productTempletPriceInfo.TempletId = (int)reader["TempletId"];
				productTempletPriceInfo.ProductId = (int)reader["ProductId"];
				productTempletPriceInfo.SalePrice = (int)reader["SalePrice"];
				result = productTempletPriceInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a top-up request. All six columns are required. InpourId must box a long, and the
		/// amount goes into the property spelled InpourBlance.
		/// </summary>
		public static InpourRequestInfo PopulateInpourRequest(IDataRecord reader)
		{
			InpourRequestInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				InpourRequestInfo inpourRequestInfo = new InpourRequestInfo();
				inpourRequestInfo.InpourId = (long)reader["InpourId"];
				inpourRequestInfo.TradeDate = (DateTime)reader["TradeDate"];
				inpourRequestInfo.UserId = (int)reader["UserId"];
				inpourRequestInfo.PaymentGateway = (string)reader["PaymentGateway"];
				inpourRequestInfo.InpourBlance = (decimal)reader["InpourBlance"];
				inpourRequestInfo.VerifyCode = (string)reader["VerifyCode"];
				result = inpourRequestInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a group-purchase record with product details. There is no null guard. UserName and
		/// ThumbnailsUrl are optional. The status comes from the GroupPurchaseStatus column, and
		/// every other column is required.
		/// </summary>
		public static GroupPurchaseRecordsInfo PopulateGroupPurchaseRecords(IDataRecord reader)
		{
			GroupPurchaseRecordsInfo groupPurchaseRecordsInfo = new GroupPurchaseRecordsInfo();
			if (reader["UserName"] != System.DBNull.Value)
			{
				groupPurchaseRecordsInfo.UserName = (string)reader["UserName"];
			}
			groupPurchaseRecordsInfo.TradeTime = (DateTime)reader["TradeTime"];
			groupPurchaseRecordsInfo.Quantity = (int)reader["Quantity"];
			groupPurchaseRecordsInfo.Price = (decimal)reader["Price"];
			groupPurchaseRecordsInfo.ProductName = (string)reader["ProductName"];
			groupPurchaseRecordsInfo.ProductId = (int)reader["ProductId"];
			if (reader["ThumbnailsUrl"] != System.DBNull.Value)
			{
				groupPurchaseRecordsInfo.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
			}
			groupPurchaseRecordsInfo.Status = (GroupPurchaseStatus)reader["GroupPurchaseStatus"];
			groupPurchaseRecordsInfo.ClosingTime = (DateTime)reader["ClosingTime"];
			return groupPurchaseRecordsInfo;
		}
		/// <summary>
		/// Maps a group-purchase record for the all-site listing. It reads UserId instead of
		/// UserName and does not read ProductName or ClosingTime, so those properties stay at their
		/// defaults.
		/// </summary>
		public static GroupPurchaseRecordsInfo PopupGroupPurchaseAllSiteRecord(IDataRecord reader)
		{
			GroupPurchaseRecordsInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				GroupPurchaseRecordsInfo groupPurchaseRecordsInfo = new GroupPurchaseRecordsInfo();
				groupPurchaseRecordsInfo.UserId = (int)reader["UserId"];
				groupPurchaseRecordsInfo.TradeTime = (DateTime)reader["TradeTime"];
				groupPurchaseRecordsInfo.Quantity = (int)reader["Quantity"];
				groupPurchaseRecordsInfo.Price = (decimal)reader["Price"];
				groupPurchaseRecordsInfo.ProductId = (int)reader["ProductId"];
				groupPurchaseRecordsInfo.Status = (GroupPurchaseStatus)reader["GroupPurchaseStatus"];
				// TradeTime is assigned a second time from the same column, so the value does not
				// change.
				groupPurchaseRecordsInfo.TradeTime = (DateTime)reader["TradeTime"];
				if (reader["ThumbnailsUrl"] != System.DBNull.Value)
				{
					groupPurchaseRecordsInfo.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
				}
				result = groupPurchaseRecordsInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a product for its detail page. There is no null guard. Compared with
		/// PopulateProductBrowseItem, it also reads Meta_Description, Meta_Keywords, Title and
		/// InFocusImageUrl, and it does not read TotalReview or Rate, so the query must supply
		/// exactly these columns.
		/// </summary>
		public static ProductBrowseItem PopulateProductDetailsBrowseItem(IDataRecord reader)
		{
			ProductBrowseItem productBrowseItem = new ProductBrowseItem();
			productBrowseItem.AuctionType = (AuctionType)reader["AuctionType"];
			// The GroupQuantity column fills MinQuantity. A null leaves the minimum at its
			// default.
			if (reader["GroupQuantity"] != System.DBNull.Value)
			{
				productBrowseItem.MinQuantity = (int)reader["GroupQuantity"];
			}
			if (reader["BrandId"] != System.DBNull.Value)
			{
				productBrowseItem.BrandId = new int?((int)reader["BrandId"]);
			}
			// CategoryId is unboxed here with no check, so a null column throws before the later
			// null-checked read of the same column is reached.
			productBrowseItem.CategoryId = (int)reader["CategoryId"];
			if (reader["CategoryName"] != System.DBNull.Value)
			{
				productBrowseItem.CategoryName = (string)reader["CategoryName"];
			}
			if (reader["Meta_Description"] != System.DBNull.Value)
			{
				productBrowseItem.Meta_Description = (string)reader["Meta_Description"];
			}
			if (reader["Meta_Keywords"] != System.DBNull.Value)
			{
				productBrowseItem.Meta_Keywords = (string)reader["Meta_Keywords"];
			}
			if (reader["Title"] != System.DBNull.Value)
			{
				productBrowseItem.Title = (string)reader["Title"];
			}
			if (reader["ClosingTime"] != System.DBNull.Value)
			{
				productBrowseItem.ClosingTime = new DateTime?((DateTime)reader["ClosingTime"]);
			}
			if (reader["Description"] != System.DBNull.Value)
			{
				productBrowseItem.Description = (string)reader["Description"];
			}
			productBrowseItem.Hotsale = (bool)reader["Hotsale"];
			productBrowseItem.Latest = (bool)reader["Latest"];
			if (reader["MarketPrice"] != System.DBNull.Value)
			{
				productBrowseItem.MarketPrice = new decimal?((decimal)reader["MarketPrice"]);
			}
			if (reader["OriginalPrice"] != System.DBNull.Value)
			{
				productBrowseItem.OriginalPrice = new decimal?((decimal)reader["OriginalPrice"]);
			}
			if (reader["CategoryId"] != System.DBNull.Value)
			{
				productBrowseItem.CategoryId = (int)reader["CategoryId"];
			}
			if (reader["Points"] != System.DBNull.Value)
			{
				productBrowseItem.Points = new int?((int)reader["Points"]);
			}
			// The discount flag is stored on the item before the price chain runs, because the
			// chain reads it from the item.
			productBrowseItem.ParticipateInDiscount = (bool)reader["ParticipateInDiscount"];
			// The price order is TemplatePrice, RankPrice, DiscountPrice when discounts apply,
			// then SalePrice. For example, a row with only RankPrice 70 and SalePrice 90 gets 70.
			// SalePrice is unboxed unchecked as the final fallback.
			if (reader["TemplatePrice"] != System.DBNull.Value)
			{
				productBrowseItem.Price = (decimal)reader["TemplatePrice"];
			}
			else
			{
				if (reader["RankPrice"] != System.DBNull.Value)
				{
					productBrowseItem.Price = (decimal)reader["RankPrice"];
				}
				else
				{
					if (productBrowseItem.ParticipateInDiscount && (reader["DiscountPrice"] != System.DBNull.Value))
					{
						productBrowseItem.Price = (decimal)reader["DiscountPrice"];
					}
					else
					{
						productBrowseItem.Price = (decimal)reader["SalePrice"];
					}
				}
			}
			productBrowseItem.ProductId = (int)reader["ProductId"];
			productBrowseItem.ProductName = (string)reader["ProductName"];
			productBrowseItem.ProductType = (ProductType)reader["ProductType"];
			if (reader["QuantityLimit"] != System.DBNull.Value)
			{
				productBrowseItem.QuantityLimit = new int?((int)reader["QuantityLimit"]);
			}
			productBrowseItem.Recommended = (bool)reader["Recommended"];
			if (reader["ShortDescription"] != System.DBNull.Value)
			{
				productBrowseItem.ShortDescription = (string)reader["ShortDescription"];
			}
			if (reader["SKU"] != System.DBNull.Value)
			{
				productBrowseItem.SKU = (string)reader["SKU"];
			}
			productBrowseItem.SpecialOffer = (bool)reader["SpecialOffer"];
			if (reader["StartTime"] != System.DBNull.Value)
			{
				productBrowseItem.StartTime = new DateTime?((DateTime)reader["StartTime"]);
			}
			if (reader["Stock"] != System.DBNull.Value)
			{
				productBrowseItem.Stock = new int?((int)reader["Stock"]);
			}
			if (reader["ThumbnailsUrl"] != System.DBNull.Value)
			{
				productBrowseItem.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
			}
			if (reader["InFocusImageUrl"] != System.DBNull.Value)
			{
				productBrowseItem.InFocusImageUrl = (string)reader["InFocusImageUrl"];
			}
			if (reader["Unit"] != System.DBNull.Value)
			{
				productBrowseItem.Unit = (string)reader["Unit"];
			}
			if (reader["Weight"] != System.DBNull.Value)
			{
				productBrowseItem.Weight = new int?((int)reader["Weight"]);
			}
			if (reader["AddedDate"] != System.DBNull.Value)
			{
				productBrowseItem.AddedDate = new DateTime?((DateTime)reader["AddedDate"]);
			}
			if (reader["VistiCounts"] != System.DBNull.Value)
			{
				productBrowseItem.VistiCounts = (int)reader["VistiCounts"];
			}
			// The && short-circuits, so PurchaseQuantity is looked up only for group-purchase
			// products. For other auction types, the query does not need to return that column.
			if (productBrowseItem.AuctionType == AuctionType.GroupPurchase && (reader["PurchaseQuantity"] != System.DBNull.Value))
			{
				productBrowseItem.PurchaseQuantity = new int?((int)reader["PurchaseQuantity"]);
			}
			return productBrowseItem;
		}
		/// <summary>
		/// Maps a product for list pages. There is no null guard. Apart from the detail-only
		/// columns, it reads TotalReview and Rate, both nullable, and it uses the same price order
		/// as the detail mapper.
		/// </summary>
		public static ProductBrowseItem PopulateProductBrowseItem(IDataRecord reader)
		{
			ProductBrowseItem productBrowseItem = new ProductBrowseItem();
			productBrowseItem.AuctionType = (AuctionType)reader["AuctionType"];
			if (reader["GroupQuantity"] != System.DBNull.Value)
			{
				productBrowseItem.MinQuantity = (int)reader["GroupQuantity"];
			}
			if (reader["BrandId"] != System.DBNull.Value)
			{
				productBrowseItem.BrandId = new int?((int)reader["BrandId"]);
			}
			productBrowseItem.CategoryId = (int)reader["CategoryId"];
			if (reader["CategoryName"] != System.DBNull.Value)
			{
				productBrowseItem.CategoryName = (string)reader["CategoryName"];
			}
			if (reader["ClosingTime"] != System.DBNull.Value)
			{
				productBrowseItem.ClosingTime = new DateTime?((DateTime)reader["ClosingTime"]);
			}
			if (reader["Description"] != System.DBNull.Value)
			{
				productBrowseItem.Description = (string)reader["Description"];
			}
			productBrowseItem.Hotsale = (bool)reader["Hotsale"];
			productBrowseItem.Latest = (bool)reader["Latest"];
			if (reader["MarketPrice"] != System.DBNull.Value)
			{
				productBrowseItem.MarketPrice = new decimal?((decimal)reader["MarketPrice"]);
			}
			if (reader["OriginalPrice"] != System.DBNull.Value)
			{
				productBrowseItem.OriginalPrice = new decimal?((decimal)reader["OriginalPrice"]);
			}
			if (reader["CategoryId"] != System.DBNull.Value)
			{
				productBrowseItem.CategoryId = (int)reader["CategoryId"];
			}
			if (reader["Points"] != System.DBNull.Value)
			{
				productBrowseItem.Points = new int?((int)reader["Points"]);
			}
			productBrowseItem.ParticipateInDiscount = (bool)reader["ParticipateInDiscount"];
			if (reader["TemplatePrice"] != System.DBNull.Value)
			{
				productBrowseItem.Price = (decimal)reader["TemplatePrice"];
			}
			else
			{
				if (reader["RankPrice"] != System.DBNull.Value)
				{
					productBrowseItem.Price = (decimal)reader["RankPrice"];
				}
				else
				{
					if (productBrowseItem.ParticipateInDiscount && (reader["DiscountPrice"] != System.DBNull.Value))
					{
						productBrowseItem.Price = (decimal)reader["DiscountPrice"];
					}
					else
					{
						productBrowseItem.Price = (decimal)reader["SalePrice"];
					}
				}
			}
			productBrowseItem.ProductId = (int)reader["ProductId"];
			productBrowseItem.ProductName = (string)reader["ProductName"];
			productBrowseItem.ProductType = (ProductType)reader["ProductType"];
			if (reader["QuantityLimit"] != System.DBNull.Value)
			{
				productBrowseItem.QuantityLimit = new int?((int)reader["QuantityLimit"]);
			}
			productBrowseItem.Recommended = (bool)reader["Recommended"];
			if (reader["ShortDescription"] != System.DBNull.Value)
			{
				productBrowseItem.ShortDescription = (string)reader["ShortDescription"];
			}
			if (reader["SKU"] != System.DBNull.Value)
			{
				productBrowseItem.SKU = (string)reader["SKU"];
			}
			productBrowseItem.SpecialOffer = (bool)reader["SpecialOffer"];
			if (reader["StartTime"] != System.DBNull.Value)
			{
				productBrowseItem.StartTime = new DateTime?((DateTime)reader["StartTime"]);
			}
			if (reader["Stock"] != System.DBNull.Value)
			{
				productBrowseItem.Stock = new int?((int)reader["Stock"]);
			}
			if (reader["ThumbnailsUrl"] != System.DBNull.Value)
			{
				productBrowseItem.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
			}
			// TotalReview and Rate are wrapped as nullable, so a product with no reviews keeps
			// them unset rather than 0.
			if (reader["TotalReview"] != System.DBNull.Value)
			{
				productBrowseItem.TotalReview = new int?((int)reader["TotalReview"]);
			}
			if (reader["Rate"] != System.DBNull.Value)
			{
				productBrowseItem.Rate = new int?((int)reader["Rate"]);
			}
			if (reader["Unit"] != System.DBNull.Value)
			{
				productBrowseItem.Unit = (string)reader["Unit"];
			}
			if (reader["Weight"] != System.DBNull.Value)
			{
				productBrowseItem.Weight = new int?((int)reader["Weight"]);
			}
			if (reader["AddedDate"] != System.DBNull.Value)
			{
				productBrowseItem.AddedDate = new DateTime?((DateTime)reader["AddedDate"]);
			}
			// PurchaseQuantity is read only for group-purchase items, for the same short-circuit
			// reason as in the detail mapper.
			if (productBrowseItem.AuctionType == AuctionType.GroupPurchase && (reader["PurchaseQuantity"] != System.DBNull.Value))
			{
				productBrowseItem.PurchaseQuantity = new int?((int)reader["PurchaseQuantity"]);
			}
			if (reader["VistiCounts"] != System.DBNull.Value)
			{
				productBrowseItem.VistiCounts = (int)reader["VistiCounts"];
			}
			return productBrowseItem;
		}
		/// <summary>
		/// Maps a friendly link. ImageUrl is required. Title and LinkUrl are optional, so an
		/// image-only or text-only link maps without error.
		/// </summary>
		public static FriendlyLinksInfo PopupFriendlyLink(IDataRecord reader)
		{
			FriendlyLinksInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				FriendlyLinksInfo friendlyLinksInfo = new FriendlyLinksInfo();
				friendlyLinksInfo.LinkId = new int?((int)reader["LinkId"]);
				friendlyLinksInfo.ImageUrl = (string)reader["ImageUrl"];
				friendlyLinksInfo.Visible = (bool)reader["Visible"];
				friendlyLinksInfo.DisplaySequence = (int)reader["DisplaySequence"];
				if (reader["Title"] != System.DBNull.Value)
				{
					friendlyLinksInfo.Title = (string)reader["Title"];
				}
				if (reader["LinkUrl"] != System.DBNull.Value)
				{
					friendlyLinksInfo.LinkUrl = (string)reader["LinkUrl"];
				}
				result = friendlyLinksInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a product consultation. The question fields are required. The reply text, date and
		/// user are optional, so an unanswered question leaves them unset.
		/// </summary>
		public static ProductConsultationInfo PopupProductConsultation(IDataRecord reader)
		{
			ProductConsultationInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ProductConsultationInfo productConsultationInfo = new ProductConsultationInfo();
				productConsultationInfo.ConsultationId = (int)reader["ConsultationId"];
				productConsultationInfo.ProductId = (int)reader["ProductId"];
				productConsultationInfo.UserId = (int)reader["UserId"];
				productConsultationInfo.UserName = (string)reader["UserName"];
				productConsultationInfo.ConsultationText = (string)reader["ConsultationText"];
				productConsultationInfo.ConsultationDate = (DateTime)reader["ConsultationDate"];
				if (System.DBNull.Value != reader["UserEmail"])
				{
					productConsultationInfo.UserEmail = (string)reader["UserEmail"];
				}
				if (System.DBNull.Value != reader["ReplyText"])
				{
					productConsultationInfo.ReplyText = (string)reader["ReplyText"];
				}
				if (System.DBNull.Value != reader["ReplyDate"])
				{
					productConsultationInfo.ReplyDate = new DateTime?((DateTime)reader["ReplyDate"]);
				}
				if (System.DBNull.Value != reader["ReplyUserId"])
				{
					productConsultationInfo.ReplyUserId = new int?((int)reader["ReplyUserId"]);
				}
				result = productConsultationInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a reply to a review. ReviewId and ReplyId must box long, and ReplyType is unboxed
		/// to its enum.
		/// </summary>
		public static ProductReviewReplyInfo PopupReviewReply(IDataRecord reader)
		{
			ProductReviewReplyInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ProductReviewReplyInfo productReviewReplyInfo = new ProductReviewReplyInfo();
				productReviewReplyInfo.ReviewId = (long)reader["ReviewId"];
				productReviewReplyInfo.ReplyId = (long)reader["ReplyId"];
				productReviewReplyInfo.UserId = (int)reader["UserId"];
				productReviewReplyInfo.ReplyContent = (string)reader["ReplyContent"];
				productReviewReplyInfo.ReplyType = (ReplyType)reader["ReplyType"];
				productReviewReplyInfo.ReplyDate = (DateTime)reader["ReplyDate"];
				result = productReviewReplyInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a product review. Every column except RatingValue is required. RatingValue is
		/// wrapped as nullable, so an unrated review leaves it unset.
		/// </summary>
		public static ProductReviewInfo PopupProductReview(IDataRecord reader)
		{
			ProductReviewInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				ProductReviewInfo productReviewInfo = new ProductReviewInfo();
				productReviewInfo.ReviewId = (long)reader["ReviewId"];
				productReviewInfo.ProductId = (int)reader["ProductId"];
				productReviewInfo.UserId = (int)reader["UserId"];
				productReviewInfo.ReviewText = (string)reader["ReviewText"];
				productReviewInfo.ReviewTitle = (string)reader["ReviewTitle"];
				productReviewInfo.ReviewDate = (DateTime)reader["ReviewDate"];
				productReviewInfo.ReviewType = (ReviewType)reader["ReviewType"];
				productReviewInfo.IsTopReview = (bool)reader["IsTopReview"];
				productReviewInfo.ReviewLastDate = (DateTime)reader["ReviewLastDate"];
				if (reader["RatingValue"] != System.DBNull.Value)
				{
					productReviewInfo.RatingValue = new int?((int)reader["RatingValue"]);
				}
				result = productReviewInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps an online service entry. ServiceId must box a long, and ServiceType is unboxed to
		/// OnlineServiceItemType.
		/// </summary>
		public static OnlineServiceInfo PopupOnlineServiceItem(IDataRecord reader)
		{
			OnlineServiceInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				OnlineServiceInfo onlineServiceInfo = new OnlineServiceInfo();
				onlineServiceInfo.ServiceId = (long)reader["ServiceId"];
				onlineServiceInfo.ServiceAccount = (string)reader["ServiceAccount"];
				onlineServiceInfo.ServiceType = (OnlineServiceItemType)reader["ServiceType"];
				onlineServiceInfo.DisplaySequence = (int)reader["DisplaySequence"];
				onlineServiceInfo.IsShowItem = (bool)reader["IsShowItem"];
				onlineServiceInfo.ServiceName = (string)reader["ServiceName"];
				result = onlineServiceInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a gift top-up card. There is no null guard. The number and password are optional.
		/// CardId, GiftId and both times are required, and CardId must box a long.
		/// </summary>
		public static GiftRechargeableCardInfo PopupGiftRechargeableCard(IDataRecord reader)
		{
			GiftRechargeableCardInfo giftRechargeableCardInfo = new GiftRechargeableCardInfo();
			if (System.DBNull.Value != reader["Numero"])
			{
				giftRechargeableCardInfo.Numero = (string)reader["Numero"];
			}
			if (System.DBNull.Value != reader["Password"])
			{
				giftRechargeableCardInfo.Password = (string)reader["Password"];
			}
			giftRechargeableCardInfo.CardId = (long)reader["CardId"];
			giftRechargeableCardInfo.GiftId = (int)reader["GiftId"];
			giftRechargeableCardInfo.WarehousingTime = (DateTime)reader["WarehousingTime"];
			giftRechargeableCardInfo.DueTime = (DateTime)reader["DueTime"];
			return giftRechargeableCardInfo;
		}
		/// <summary>
		/// Maps a quantity discount promotion. Quantity and DiscountValue are required, and
		/// Description is optional.
		/// </summary>
		public static QuantityDiscountInfo PopupQuantityDiscount(IDataRecord reader)
		{
			QuantityDiscountInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				QuantityDiscountInfo quantityDiscountInfo = new QuantityDiscountInfo();
				quantityDiscountInfo.ActivityId = (int)reader["ActivityId"];
				quantityDiscountInfo.Name = (string)reader["Name"];
				if (System.DBNull.Value != reader["Description"])
				{
					quantityDiscountInfo.Description = (string)reader["Description"];
				}
				quantityDiscountInfo.PromoteType = (PromoteType)reader["PromoteType"];
				quantityDiscountInfo.StartTime = (DateTime)reader["StartTime"];
				quantityDiscountInfo.ClosingTime = (DateTime)reader["ClosingTime"];
				quantityDiscountInfo.Quantity = (int)reader["Quantity"];
				quantityDiscountInfo.DiscountValue = (decimal)reader["DiscountValue"];
				result = quantityDiscountInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps the shared fields of a promotion: id, name, type, optional description and the two
		/// times. It does not read any amount or value columns.
		/// </summary>
		public static PromoteSalesInfo PopupPromoteSale(IDataRecord reader)
		{
			PromoteSalesInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				PromoteSalesInfo promoteSalesInfo = new PromoteSalesInfo();
				promoteSalesInfo.ActivityId = (int)reader["ActivityId"];
				promoteSalesInfo.Name = (string)reader["Name"];
				promoteSalesInfo.PromoteType = (PromoteType)reader["PromoteType"];
				if (System.DBNull.Value != reader["Description"])
				{
					promoteSalesInfo.Description = (string)reader["Description"];
				}
				promoteSalesInfo.StartTime = (DateTime)reader["StartTime"];
				promoteSalesInfo.ClosingTime = (DateTime)reader["ClosingTime"];
				result = promoteSalesInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a vote through an object initializer with no null guard. The columns are read in
		/// the listed order, and a failing cast throws before any object is returned.
		/// </summary>
		public static VoteInfo PopupVote(IDataRecord reader)
		{
			return new VoteInfo
			{
				VoteId = (long)reader["VoteId"],
				VoteName = (string)reader["VoteName"],
				IsBackup = (bool)reader["IsBackup"],
				MaxCheck = (int)reader["MaxCheck"],
				VoteCounts = (int)reader["VoteCounts"]
			};
		}
		/// <summary>
		/// Maps one vote option. VoteId and VoteItemId must box long, and ItemCount must box an
		/// int.
		/// </summary>
		public static VoteItemInfo PopupVoteItem(IDataRecord reader)
		{
			return new VoteItemInfo
			{
				VoteId = (long)reader["VoteId"],
				VoteItemId = (long)reader["VoteItemId"],
				VoteItemName = (string)reader["VoteItemName"],
				ItemCount = (int)reader["ItemCount"]
			};
		}
		/// <summary>
		/// Maps an advert slot. There is no null guard. RepeatColumns is nullable and optional, and
		/// AdvHtml is optional. Width and Height are required ints.
		/// </summary>
		public static AdvPositionInfo PopupAdvPosition(IDataRecord reader)
		{
			AdvPositionInfo advPositionInfo = new AdvPositionInfo();
			advPositionInfo.AdvPositionId = (long)reader["AdvPositionId"];
			advPositionInfo.AdvPositionName = (string)reader["AdvPositionName"];
			advPositionInfo.ShowType = (AdvPositionType)reader["ShowType"];
			if (reader["RepeatColumns"] != System.DBNull.Value)
			{
				advPositionInfo.RepeatColumns = new int?((int)reader["RepeatColumns"]);
			}
			advPositionInfo.Width = (int)reader["Width"];
			advPositionInfo.Height = (int)reader["Height"];
			if (reader["AdvHtml"] != System.DBNull.Value)
			{
				advPositionInfo.AdvHtml = (string)reader["AdvHtml"];
			}
			return advPositionInfo;
		}
		/// <summary>
		/// Maps an advert. There is no null guard. ImageUrl and Impressions are required, while
		/// AlternateText and NavigateUrl are optional.
		/// </summary>
		public static AdvertisementInfo PopupAdvertisement(IDataRecord reader)
		{
			AdvertisementInfo advertisementInfo = new AdvertisementInfo();
			advertisementInfo.AdvPositionId = (long)reader["AdvPositionId"];
			advertisementInfo.AdvertisementId = (long)reader["AdvertisementId"];
			advertisementInfo.AdvertisementName = (string)reader["AdvertisementName"];
			if (reader["AlternateText"] != System.DBNull.Value)
			{
				advertisementInfo.AlternateText = (string)reader["AlternateText"];
			}
			advertisementInfo.ImageUrl = (string)reader["ImageUrl"];
			if (reader["NavigateUrl"] != System.DBNull.Value)
			{
				advertisementInfo.NavigateUrl = (string)reader["NavigateUrl"];
			}
			advertisementInfo.Impressions = (int)reader["Impressions"];
			return advertisementInfo;
		}
		/// <summary>
		/// Maps a statistics snapshot. All fourteen columns are read without null checks, so the
		/// source row must supply every count as a non-null int and DateCreated as a DateTime.
		/// </summary>
		public static StatisticsInfo PopupStatistics(IDataRecord reader)
		{
			return new StatisticsInfo
			{
				DateCreated = (DateTime)reader["DateCreated"],
				TotalUsers = (int)reader["TotalUsers"],
				NewUsersInPast24Hours = (int)reader["NewUsersInPast24Hours"],
				NewestUserId = (int)reader["NewestUserId"],
				WaitConfirms = (int)reader["WaitConfirms"],
				WaitSendGoods = (int)reader["WaitSendGoods"],
				BuyerRefunds = (int)reader["BuyerRefunds"],
				OrderMessages = (int)reader["OrderMessages"],
				ProductReviews = (int)reader["ProductReviews"],
				ReviewReports = (int)reader["ReviewReports"],
				ProductConsultations = (int)reader["ProductConsultations"],
				ProductArrivalNotices = (int)reader["ProductArrivalNotices"],
				StockWarns = (int)reader["StockWarns"],
				DrawRequests = (int)reader["DrawRequests"]
			};
		}
		/// <summary>
		/// Maps per-region user counts. Usercounts must box an int. AllUserCounts goes through its
		/// string form into Globals.SafeDecimal with 0m as the second argument.
		/// </summary>
		public static UserStatisticsInfo PopupUserStatistics(IDataRecord reader)
		{
			return new UserStatisticsInfo
			{
				RegionId = (int)reader["RegionId"],
				RegionName = (string)reader["RegionName"],
				Usercounts = (int)reader["Usercounts"],
				AllUserCounts = Globals.SafeDecimal(reader["AllUserCounts"].ToString(), 0m)
			};
		}
		/// <summary>
		/// Maps a refund record. There is no null guard. IsOrderRefund and TotalBalance are
		/// required, and Remark is optional.
		/// </summary>
		public static RefundOrderInfo PopupRefundOrder(IDataRecord reader)
		{
			RefundOrderInfo refundOrderInfo = new RefundOrderInfo();
			refundOrderInfo.OrderId = (string)reader["OrderId"];
			refundOrderInfo.IsOrderRefund = (bool)reader["IsOrderRefund"];
			refundOrderInfo.TotalBalance = (decimal)reader["TotalBalance"];
			if (reader["Remark"] != System.DBNull.Value)
			{
				refundOrderInfo.Remark = (string)reader["Remark"];
			}
			return refundOrderInfo;
		}
		/// <summary>
		/// Maps a card handed out for an order line. ItemId must box a long. The number, password
		/// and DueTime are optional.
		/// </summary>
		public static TakeCardRecordInfo PopupCartRecord(IDataRecord reader)
		{
			TakeCardRecordInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				TakeCardRecordInfo takeCardRecordInfo = new TakeCardRecordInfo();
				takeCardRecordInfo.RecordId = (int)reader["RecordId"];
				takeCardRecordInfo.ItemId = (long)reader["ItemId"];
				if (System.DBNull.Value != reader["Numero"])
				{
					takeCardRecordInfo.Numero = (string)reader["Numero"];
				}
				if (System.DBNull.Value != reader["Password"])
				{
					takeCardRecordInfo.Password = (string)reader["Password"];
				}
				if (reader["DueTime"] != System.DBNull.Value)
				{
					takeCardRecordInfo.DueTime = (DateTime)reader["DueTime"];
				}
				result = takeCardRecordInfo;
			}
			return result;
		}
		/// <summary>
		/// Maps a stored top-up card. The CardId column goes into the property spelled CarderId.
		/// WarehousingTime is required, while DueTime is optional.
		/// </summary>
		public static RechargeableCardInfo PopupRechargeableCard(IDataRecord reader)
		{
			RechargeableCardInfo result;
			if (reader == null)
			{
				result = null;
			}
			else
			{
				RechargeableCardInfo rechargeableCardInfo = new RechargeableCardInfo();
				rechargeableCardInfo.CarderId = (long)reader["CardId"];
				rechargeableCardInfo.ProductId = (int)reader["ProductId"];
				if (reader["Numero"] != System.DBNull.Value)
				{
					rechargeableCardInfo.Numero = (string)reader["Numero"];
				}
				if (reader["Password"] != System.DBNull.Value)
				{
					rechargeableCardInfo.Password = (string)reader["Password"];
				}
				rechargeableCardInfo.WarehousingTime = (DateTime)reader["WarehousingTime"];
				if (reader["DueTime"] != System.DBNull.Value)
				{
					rechargeableCardInfo.DueTime = (DateTime)reader["DueTime"];
				}
				result = rechargeableCardInfo;
			}
			return result;
		}
		/// <summary>
		/// Returns a blank instance for the two known gift types and null for any other value.
		/// PopupGift relies on that null to return no gift.
		/// </summary>
		private static GiftInfo GetByGiftType(GiftTypes giftType)
		{
			GiftInfo result;
			switch (giftType)
			{
			case GiftTypes.General:
				result = new GeneralGiftInfo();
				break;
			case GiftTypes.Digit:
				result = new DigitGiftInfo();
				break;
			default:
				result = null;
				break;
			}
			return result;
		}
		/// <summary>
		/// Turns stored XML into the subtype that matches the gift type, through
		/// Serializer.ConvertToObject. Any exception is caught and gives null, and the as-cast also
		/// gives null when the result has a different type. For example, General XML that does not
		/// convert to a GeneralGiftInfo gives null, and PopupGift then falls back to a new
		/// instance.
		/// </summary>
		private static GiftInfo ReSerializerGift(string xml, GiftTypes giftType)
		{
			GiftInfo result;
			// A null string gives null without calling the serializer. PopupGift passes only
			// non-null values here, so this branch serves other callers.
			if (xml == null)
			{
				result = null;
			}
			else
			{
				try
				{
					switch (giftType)
					{
					case GiftTypes.General:
						result = (Serializer.ConvertToObject(xml, typeof(GeneralGiftInfo)) as GeneralGiftInfo);
						break;
					case GiftTypes.Digit:
						result = (Serializer.ConvertToObject(xml, typeof(DigitGiftInfo)) as DigitGiftInfo);
						break;
					// Unknown gift types give null without trying to deserialize, which matches
					// GetByGiftType so the two helpers agree on which types are supported.
					default:
						result = null;
						break;
					}
				}
				catch
				{
					result = null;
				}
			}
			return result;
		}
	}
}
