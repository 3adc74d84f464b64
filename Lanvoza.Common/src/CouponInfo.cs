/*
 * Holds one coupon definition as a plain mutable record: its id, name, allowed use count, closing
 * time, description, an optional amount and a discount value. The Enterprise Library validation
 * attributes on Name and EnabledTimes only take effect when a validator is run over the object,
 * not when a property is set. The two full constructors differ only in whether couponId is set;
 * the shorter one leaves it at 0.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
	public class CouponInfo
	{
		private int couponId;
		private string name;
		private int enabledTimes;
		private DateTime closingTime;
		private string description;
		private decimal discountValue;
		private decimal? amount;
		public int CouponId
		{
			get
			{
				return this.couponId;
			}
			set
			{
				this.couponId = value;
			}
		}
		/// <summary>
		/// A validator rejects a null Name and any length outside 1 to 100 characters, so "" and a
		/// 101-character name both fail; the message text is looked up in Resources under the named
		/// key.
		/// </summary>
		[StringLengthValidator(1, 100, MessageTemplateResourceName = "IDS_Validation_CouponInfo_Name_StringLength", MessageTemplateResourceType = typeof(Resources)), NotNullValidator]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		/// <summary>
		/// The range check accepts 1 through int.MaxValue inclusive, so 0 or any negative count
		/// fails validation; an int is never null, so only the range rule can fail here.
		/// </summary>
		[NotNullValidator, RangeValidator(1, RangeBoundaryType.Inclusive, 0x7fffffff, RangeBoundaryType.Inclusive, MessageTemplateResourceName = "IDS_Validation_CouponInfo_EnabledTimes_StringLength", MessageTemplateResourceType = typeof(Resources))]
		public int EnabledTimes
		{
			get
			{
				return this.enabledTimes;
			}
			set
			{
				this.enabledTimes = value;
			}
		}
		public DateTime ClosingTime
		{
			get
			{
				return this.closingTime;
			}
			set
			{
				this.closingTime = value;
			}
		}
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}
		/// <summary>
		/// Amount is nullable and may be left unset, while DiscountValue is always a plain decimal
		/// that defaults to 0.
		/// </summary>
		public decimal? Amount
		{
			get
			{
				return this.amount;
			}
			set
			{
				this.amount = value;
			}
		}
		public decimal DiscountValue
		{
			get
			{
				return this.discountValue;
			}
			set
			{
				this.discountValue = value;
			}
		}

		public CouponInfo()
		{
		}
		/// <summary>
		/// couponId is not assigned here, so it keeps its default of 0 until the CouponId setter is
		/// called.
		/// </summary>
		public CouponInfo(string name, int enabledTimes, DateTime closingTime, string description, decimal? amount, decimal discountValue)
		{
			this.name = name;
			this.enabledTimes = enabledTimes;
			this.closingTime = closingTime;
			this.description = description;
			this.amount = amount;
			this.discountValue = discountValue;
		}
		public CouponInfo(int couponId, string name, int enabledTimes, DateTime closingTime, string description, decimal? amount, decimal discountValue)
		{
			this.couponId = couponId;
			this.name = name;
			this.enabledTimes = enabledTimes;
			this.closingTime = closingTime;
			this.description = description;
			this.amount = amount;
			this.discountValue = discountValue;
		}
	
	}
}
