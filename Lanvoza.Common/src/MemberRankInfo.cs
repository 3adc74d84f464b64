/*
 * Describes a membership rank: id, name, description, thresholds for points, spending and order
 * count, discount rate, and whether members created it or it is the default. Enterprise Library
 * validation attributes declare the rules for Name and Description. These rules take effect only
 * when a validator is run against the object, not when a property is set. Three constructors cover
 * a new rank without an id, an existing rank with a creator id, and an existing rank without one.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
	public class MemberRankInfo
	{
		private int rankId;
		/// <summary>
		/// 等级编号
		/// </summary>
		public int RankId
		{
			get { return rankId; }
			set { rankId = value; }
		}
		/// <summary>
		/// Name must be non-null and 1 to 200 characters long; a failure reports the message from
		/// resource IDS_Validation_MemberRankInfo_Name_StringLength.
		/// </summary>
		private string name;
		/// <summary>
		/// 等级名称
		/// </summary>
		[StringLengthValidator(1, 200, MessageTemplateResourceName = "IDS_Validation_MemberRankInfo_Name_StringLength", MessageTemplateResourceType = typeof(Resources)), NotNullValidator]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		/// <summary>
		/// With the Or composition, Description passes if either length rule holds. The first
		/// allows 1 to 200 characters, and StringLengthValidator(0) allows only the empty string.
		/// IgnoreNulls skips null. So a 250-character text fails both rules, while an empty string
		/// passes the second.
		/// </summary>
		private string description;
		/// <summary>
		/// 等级简介
		/// </summary>
		[ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_MemberRankInfo_Description_StringLength", MessageTemplateResourceType = typeof(Resources))]
		[StringLengthValidator(1, 200)]
		[StringLengthValidator(0), IgnoreNulls]
		public string Description
		{
			get { return description; }
			set { description = value; }
		}
		/// <summary>
		/// Point, Expenditure and OrderQuantity are all nullable, so any of the three thresholds
		/// can be left unset.
		/// </summary>
		private System.Nullable<int> point;
		/// <summary>
		/// 积分（达到改积分即可进入该等级）
		/// </summary>
		public System.Nullable<int> Point
		{
			get { return point; }
			set { point = value; }
		}
		private System.Nullable<decimal> expenditure;
		/// <summary>
		/// 历史消费总金额
		/// </summary>
		public System.Nullable<decimal> Expenditure
		{
			get { return expenditure; }
			set { expenditure = value; }
		}
		private System.Nullable<int> orderQuantity;
		/// <summary>
		/// 订单个数
		/// </summary>
		public System.Nullable<int> OrderQuantity
		{
			get { return orderQuantity; }
			set { orderQuantity = value; }
		}
		/// <summary>
		/// A plain decimal; nothing in this class checks its range.
		/// </summary>
		private decimal discountRate;
		/// <summary>
		/// 该等级用户享受的折扣率
		/// </summary>
		public decimal DiscountRate
		{
			get { return discountRate; }
			set { discountRate = value; }
		}
		private bool isMemberCreated;
		/// <summary>
		/// 该等级是否由会员创建
		/// </summary>
		public bool IsMemberCreated
		{
			get { return isMemberCreated; }
			set { isMemberCreated = value; }
		}
		/// <summary>
		/// Only the ten-argument constructor sets this; the other constructors leave it null.
		/// </summary>
		private System.Nullable<int> creatorUserId;
		/// <summary>
		/// 创建者编号
		/// </summary>
		public System.Nullable<int> CreatorUserId
		{
			get { return creatorUserId; }
			set { creatorUserId = value; }
		}
		private bool isDefault;
		/// <summary>
		/// 是否为默认等级
		/// </summary>
		public bool IsDefault
		{
			get { return isDefault; }
			set { isDefault = value; }
		}
		public MemberRankInfo()
		{ }
		/// <summary>
		/// Omits rankId and creatorUserId, so RankId stays 0 and CreatorUserId stays null.
		/// </summary>
		public MemberRankInfo(string name, string description, System.Nullable<int> point, System.Nullable<decimal> expenditure, System.Nullable<int> orderQuantity, decimal discountRate, bool isMemberCreated, bool isDefault)
		{
			this.name = name;
			this.description = description;
			this.point = point;
			this.expenditure = expenditure;
			this.orderQuantity = orderQuantity;
			this.discountRate = discountRate;
			this.isMemberCreated = isMemberCreated;
			this.isDefault = isDefault;
		}
		public MemberRankInfo(int rankId, string name, string description, System.Nullable<int> point, System.Nullable<decimal> expenditure, System.Nullable<int> orderQuantity, decimal discountRate, bool isMemberCreated, System.Nullable<int> creatorUserId, bool isDefault)
		{
			this.rankId = rankId;
			this.name = name;
			this.description = description;
			this.point = point;
			this.expenditure = expenditure;
			this.orderQuantity = orderQuantity;
			this.discountRate = discountRate;
			this.isMemberCreated = isMemberCreated;
			this.creatorUserId = creatorUserId;
			this.isDefault = isDefault;
		}
		/// <summary>
		/// Same as the previous constructor without creatorUserId, which therefore stays null.
		/// </summary>
		public MemberRankInfo(int rankId, string name, string description, System.Nullable<int> point, System.Nullable<decimal> expenditure, System.Nullable<int> orderQuantity, decimal discountRate, bool isMemberCreated, bool isDefault)
		{
			this.rankId = rankId;
			this.name = name;
			this.description = description;
			this.point = point;
			this.expenditure = expenditure;
			this.orderQuantity = orderQuantity;
			this.discountRate = discountRate;
			this.isMemberCreated = isMemberCreated;
			this.isDefault = isDefault;
		}


	}
}
