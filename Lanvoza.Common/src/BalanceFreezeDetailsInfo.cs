/*
 * Plain data holder for one balance freeze record: serial number, freeze time and type, frozen
 * amount, user id, remark and verification string. One constructor fills every field, and the
 * other leaves them all at their defaults.
 */
using System;


namespace Lanvoza.Common
{
	public class BalanceFreezeDetailsInfo
	{
		
		private long journalNumber;
		/// <summary>
		/// 获取或设置流水号
		/// </summary>
		public long JournalNumber
		{
			get { return journalNumber; }
			set { journalNumber = value; }
		}

		private DateTime freezeTime;
		/// <summary>
		/// 获取或设置冻结时间
		/// </summary>
		public DateTime FreezeTime
		{
			get { return freezeTime; }
			set { freezeTime = value; }
		}

		private FreezeTypes freezeType;
		/// <summary>
		/// 获取或设置冻结类型
		/// </summary>
		public FreezeTypes FreezeType
		{
			get { return freezeType; }
			set { freezeType = value; }
		}
		private decimal amount;
		/// <summary>
		/// 获取或设置余额冻结金额
		/// </summary>
		public decimal Amount
		{
			get { return amount; }
			set { amount = value; }
		}
		private int userId;
		/// <summary>
		/// 获取或设置用户id
		/// </summary>
		public int UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		private string remark;
		/// <summary>
		/// 获取或设置备注
		/// </summary>
		public string Remark
		{
			get { return remark; }
			set { remark = value; }
		}

		private string verifyCode;
		/// <summary>
		/// 获取或设置验证串
		/// </summary>
		public string VerifyCode
		{
			get { return verifyCode; }
			set { verifyCode = value; }
		}
		/// <summary>
		/// The empty constructor leaves all fields at their defaults, for callers that set
		/// properties one at a time.
		/// </summary>
		public BalanceFreezeDetailsInfo()
		{}
		/// <summary>
		/// The parameter order puts freezeType before freezeTime, unlike the field order above, so
		/// positional calls must follow this signature.
		/// </summary>
		public BalanceFreezeDetailsInfo(long journalNumber,FreezeTypes freezeType, DateTime freezeTime, decimal amount,
			int userId, string remark,string verifyCode)
		{
		
			
			this.journalNumber = journalNumber;
			this.freezeType = freezeType;
			this.freezeTime = freezeTime;
			this.amount = amount;
			this.userId = userId;
			this.remark = remark;
			this.verifyCode = verifyCode;
		}
		
	}
}
