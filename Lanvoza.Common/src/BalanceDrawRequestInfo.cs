/*
 * Holds one balance withdrawal request: serial number, request time, amount, applicant id, status,
 * payment platform account, remark and verification string. The class is marked Serializable, and
 * BalanceDrawRequestCookie stores it as a string in a cookie. That cookie path overwrites every
 * field except JournalNumber.
 */
using System;

namespace Lanvoza.Common
{
	[Serializable]
	public  class BalanceDrawRequestInfo
	{
		private long journalNumber;
		/// <summary>
		/// 流水号
		/// </summary>
		public long JournalNumber
		{
			get { return journalNumber; }
			set { journalNumber = value; }
		}

		

		private  DateTime requestTime;
		/// <summary>
		/// 提现申请时间
		/// </summary>
		public DateTime RequestTime
		{
			get { return requestTime; }
			set { requestTime = value; }
		}

		private decimal amount;
		/// <summary>
		/// 申请金额
		/// </summary>
		public decimal Amount
		{
			get { return amount; }
			set { amount = value; }
		}

		/// <summary>
		/// The applicant is stored as an integer identifier, not as a name.
		/// </summary>
		private int applicant;
		/// <summary>
		/// 申请人
		/// </summary>
		public int Applicant
		{
			get { return applicant; }
			set { applicant = value; }
		}

		private BalanceDrawRequestStatus requestStatus;
		/// <summary>
		/// 余额提现请求状态
		/// </summary>
		public BalanceDrawRequestStatus RequestStatus
		{
			get { return requestStatus; }
			set { requestStatus = value; }
		}
		private string merchantCode;
		/// <summary>
		/// 支付平台账号
		/// </summary>
		public string MerchantCode
		{
			get { return merchantCode; }
			set { merchantCode = value; }
		}
		private string remark;
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			get { return remark; }
			set { remark = value; }
		}
		private string verifyCode;
		/// <summary>
		/// 验证串
		/// </summary>
		public string VerifyCode
		{
			get { return verifyCode; }
			set { verifyCode = value; }
		}
		/// <summary>
		/// Leaves every field at its default: ids and amount 0, RequestTime DateTime.MinValue,
		/// status the enum's zero value and strings null; LoadFromCookie uses this when no cookie
		/// exists.
		/// </summary>
		public BalanceDrawRequestInfo()
		{}
		public BalanceDrawRequestInfo(long journalNumber, DateTime requestTime, decimal amount,int applicant,
			BalanceDrawRequestStatus requestStatus,string merchantCode,string remark,string verifyCode)
		{
		
			
			this.journalNumber = journalNumber;
			this.requestTime = requestTime;
			this.amount = amount;
			this.applicant = applicant;
			this.requestStatus = requestStatus;
			this.merchantCode = merchantCode;
			this.remark = remark;
			this.verifyCode = verifyCode;
		}
		/// <summary>
		/// Sets only the serial number and status and leaves the rest at their defaults, for
		/// callers that need just those two values.
		/// </summary>
		public BalanceDrawRequestInfo(long journalNumber,BalanceDrawRequestStatus requestStatus)
		{
			this.journalNumber = journalNumber;
			this.requestStatus = requestStatus;
		}
		
	}
}
