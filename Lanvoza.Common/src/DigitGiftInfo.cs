/*
 * Represents a digital card gift: the shared gift fields plus a face value. The full constructor
 * copies each argument into the matching GiftInfo property one at a time. The empty constructor
 * leaves every field at its default so the object can be filled property by property.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
	[Serializable]
	public class DigitGiftInfo : GiftInfo
	{
		public DigitGiftInfo(int giftId, string name, string sku, string shortDescription, string unit, string longDescription, GiftTypes giftType, string title, string meta_Description, string meta_Keywords, string thumbnailsUrl, string inFocusImageUrl, decimal costPrice, decimal marketPrice, bool deleted, bool enabled, decimal salePrice, int exchangePoints)
		{
			// Weight is not a parameter of this constructor, so it stays 0 unless it is assigned
			// later.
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
		}
		/// <summary>
		/// XmlSerializer can only create types that have a public parameterless constructor. This
		/// one sets nothing, so FaceValue starts at 0.
		/// </summary>
		public DigitGiftInfo() { }

		private decimal faceValue;
		/// <summary>
		/// The card's face value. Unlike the base properties it is not [XmlIgnore], so it is kept
		/// in the gift's AttributeXml.
		/// </summary>
		public decimal FaceValue
		{
			get { return faceValue; }
			set { faceValue = value; }
		}
	}
}
