/*
 * Describes one issued coupon instance: it links a claim code to a coupon id and may also link it
 * to a user, an email address and a generation time. EmailAddress is the only property with a
 * validation rule.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
namespace Lanvoza.Common
{
	public class CouponItemInfo
	{
		private int couponId;
		private string claimCode;
		/// <summary>
		/// Nullable, so an item can exist without being tied to a user.
		/// </summary>
		private int? userId;
		private string emailAddress;
		private DateTime generateTime;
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
		public string ClaimCode
		{
			get
			{
				return this.claimCode;
			}
			set
			{
				this.claimCode = value;
			}
		}
		public int? UserId
		{
			get
			{
				return this.userId;
			}
			set
			{
				this.userId = value;
			}
		}
		[IgnoreNulls, RegexValidator(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", MessageTemplateResourceName = "IDS_Validation_CouponItemInfo_EmailAddress_Error", MessageTemplateResourceType = typeof(Resources))]
		public string EmailAddress
		{
			get
			{
				return this.emailAddress;
			}
			set
			{
				this.emailAddress = value;
			}
		}
		public DateTime GenerateTime
		{
			get
			{
				return this.generateTime;
			}
			set
			{
				this.generateTime = value;
			}
		}

		public CouponItemInfo()
		{
		}
		public CouponItemInfo(int couponId, string claimCode, int? userId, string emailAddress, DateTime generateTime)
		{
			this.couponId = couponId;
			this.claimCode = claimCode;
			this.userId = userId;
			this.emailAddress = emailAddress;
			this.generateTime = generateTime;
		}
		
	}
}
