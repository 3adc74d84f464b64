/*
 * Represents an ordinary goods gift: the shared GiftInfo fields plus a stock count. Three
 * constructors cover the cases: id only, every field including Weight and stock, or none at all
 * for serializers.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
	[Serializable]
	public class GeneralGiftInfo : GiftInfo
	{
		private int stock;
		/// <summary>
		/// Only GiftId is set here. Every other field keeps its default, so Stock is 0, prices are
		/// 0 and strings are null.
		/// </summary>
		public GeneralGiftInfo(int giftId)
		{
			base.GiftId = giftId;
		}
		public GeneralGiftInfo(int giftId, string name, string sku, string shortDescription, string unit, string longDescription, GiftTypes giftType, string title, string meta_Description, string meta_Keywords, string thumbnailsUrl, string inFocusImageUrl, decimal costPrice, decimal marketPrice, bool deleted, bool enabled, decimal salePrice, int exchangePoints, int weight, int stock)
		{
			base.GiftId = giftId;
			base.Name = name;
			base.SKU = sku;
			base.ShortDescription = shortDescription;
			base.Unit = unit;
			base.LongDescription = longDescription;
			base.GiftType = giftType;
			base.Title = title;
			base.Meta_Description = meta_Description;
			base.Meta_Keywords = meta_Keywords;
			base.ThumbnailsUrl = thumbnailsUrl;
			base.InFocusImageUrl = inFocusImageUrl;
			base.CostPrice = costPrice;
			base.MarketPrice = marketPrice;
			base.Deleted = deleted;
			base.Enabled = enabled;
			base.SalePrice = salePrice;
			base.ExchangePoints = exchangePoints;
			base.Weight = weight;
			this.stock = stock;
		}
		public GeneralGiftInfo() { }

		/// <summary>
		/// Marked [XmlIgnore] like the base properties, so XML serialization of this type leaves
		/// the stock count out.
		/// </summary>
		[XmlIgnore]
		public int Stock
		{
			get { return stock; }
			set { stock = value; }
		}
	}
}
