/*
 * Abstract base for the gift types, holding catalogue, SEO, image, price and status fields behind
 * virtual properties. Every property here carries [XmlIgnore], so when a subclass goes through
 * XmlSerializer only the members the subclass declares without that attribute are written.
 * Validation Application Block attributes on the text properties define the length rules that a
 * validator built for the type enforces.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
	[Serializable]
	public abstract class GiftInfo
	{
		private int giftId;
		private string name;
		private string sku;
		private string shortDescription;
		private string unit;
		private string longDescription;
		private GiftTypes giftType;
		private string title;
		private string meta_Description;
		private string meta_Keywords;
		private string thumbnailsUrl;
		private string inFocusImageUrl;
		private decimal costPrice;
		private decimal marketPrice;
		private bool deleted;
		private decimal salePrice;
		private int exchangePoints;
		private bool enabled;
		private int weight;

		/// <summary>
		/// Protected, so instances can only come from subclasses such as the digital and general
		/// gift types.
		/// </summary>
		protected GiftInfo() { }

		[XmlIgnore]
		public virtual int GiftId
		{
			get { return giftId; }
			set { giftId = value; }
		}
		/// <summary>
		/// Name is required. NotNull and a length of 1 to 100 must both hold, so null and an empty
		/// string both fail, with the message taken from the IDS_Validation_Gift_Name_StringLength
		/// resource.
		/// </summary>
		[NotNullValidatorAttribute]
		[StringLengthValidator(1, 100, MessageTemplateResourceName = "IDS_Validation_Gift_Name_StringLength", MessageTemplateResourceType = typeof(Resources))]
		[XmlIgnore]
		public virtual string Name
		{
			get { return name; }
			set { name = value; }
		}
        /// <summary>
        /// The Or composition joins the two length validators, and IgnoreNulls skips validation for
        /// null. So SKU passes when it is null, empty (length at most 0) or 1 to 50 characters
        /// long. A 51-character SKU fails with the resource message.
        /// </summary>
        [StringLengthValidator(1, 50)]
		[ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Gift_Sku_StringLength", MessageTemplateResourceType = typeof(Resources))]
		[StringLengthValidator(0)]
        [IgnoreNulls]
		[XmlIgnore]
		public virtual string SKU
		{
			get { return sku; }
			set { sku = value; }
		}
        /// <summary>
        /// Follows the same optional pattern as SKU with an upper bound of 1000 characters: null,
        /// empty or 1 to 1000 characters pass.
        /// </summary>
        [StringLengthValidator(1, 1000)]
		[ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Gift_ShorDescription_StringLength", MessageTemplateResourceType = typeof(Resources))]
		[StringLengthValidator(0)]
		[XmlIgnore]
		[IgnoreNulls]
		public virtual string ShortDescription
		{
			get { return shortDescription; }
			set { shortDescription = value; }
		}
		[XmlIgnore]
		public virtual string Unit
		{
			get { return unit; }
			set { unit = value; }
		}
		[XmlIgnore]
		public virtual string LongDescription
		{
			get { return longDescription; }
			set { longDescription = value; }
		}
		[XmlIgnore]
		public virtual GiftTypes GiftType
		{
			get { return giftType; }
			set { giftType = value; }
		}
		/// <summary>
		/// Optional like SKU: null, an empty string or 1 to 100 characters pass, and 101 characters
		/// fail.
		/// </summary>
		[ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Gift_Title_StringLength", MessageTemplateResourceType = typeof(Resources))]
		[StringLengthValidator(0)]
		[StringLengthValidator(1, 100)]
		[XmlIgnore]
		[IgnoreNulls]
		public virtual string Title
		{
			get { return title; }
			set { title = value; }
		}
		/// <summary>
		/// Optional: null, empty or up to 1000 characters.
		/// </summary>
		[StringLengthValidator(1, 1000)]
		[ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Gift_Meta_Description_StringLength", MessageTemplateResourceType = typeof(Resources))]
		[StringLengthValidator(0)]
		[XmlIgnore]
		[IgnoreNulls]
		public virtual string Meta_Description
		{
			get { return meta_Description; }
			set { meta_Description = value; }
		}
		/// <summary>
		/// Optional with the same 1000-character limit as Meta_Description.
		/// </summary>
		[StringLengthValidator(1, 1000)]
		[ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Gift_Meta_Keywords_StringLength", MessageTemplateResourceType = typeof(Resources))]
		[StringLengthValidator(0)]
		[XmlIgnore]
		[IgnoreNulls]
		public virtual string Meta_Keywords
		{
			get { return meta_Keywords; }
			set { meta_Keywords = value; }
		}
		[XmlIgnore]
		public virtual string ThumbnailsUrl
		{
			get { return thumbnailsUrl; }
			set { thumbnailsUrl = value; }
		}
		[XmlIgnore]
		public virtual string InFocusImageUrl
		{
			get { return inFocusImageUrl; }
			set { inFocusImageUrl = value; }
		}
		[XmlIgnore]
		public virtual decimal CostPrice
		{
			get { return costPrice; }
			set { costPrice = value; }
		}
		[XmlIgnore]
		public virtual decimal MarketPrice
		{
			get { return marketPrice; }
			set { marketPrice = value; }
		}
		[XmlIgnore]
		public virtual bool Deleted
		{
			get { return deleted; }
			set { deleted = value; }
		}
		[XmlIgnore]
		public virtual bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
		[XmlIgnore]
		public virtual decimal SalePrice
		{
			get { return salePrice; }
			set { salePrice = value; }
		}
		[XmlIgnore]
		public virtual int ExchangePoints
		{
			get { return exchangePoints; }
			set { exchangePoints = value; }
		}
		[XmlIgnore]
		public virtual int Weight
		{
			get { return weight; }
			set { weight = value; }
		}
	}
}
