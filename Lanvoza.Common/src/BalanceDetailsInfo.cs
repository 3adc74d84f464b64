/*
 * Holds one balance journal entry: entry number, user, trade time and type, income or expense
 * amount, running balance, payer and payee ids, remark and a verification code. It has an empty
 * constructor and one that sets every field. It has no validation attributes, so any combination
 * of values is stored as given.
 */
using System;

namespace Lanvoza.Common
{
	/// <summary>
	/// 表Hishop_BalanceDetails的实体类
	/// </summary>
	public class BalanceDetailsInfo
    {
        public BalanceDetailsInfo() { }

        public BalanceDetailsInfo
            (
                long journalNumber,
	            int userId,
	            DateTime tradeDate,
	            TradeTypes tradeType,
	            decimal? income,
	            decimal? expenses,
	            decimal balance,
	            int? payer,
	            int? payee,
	            string remark,
	            string verifyCode
            )
        {
            this.journalNumber = journalNumber;
            this.userId = userId;
            this.tradeDate = tradeDate;
            this.tradeType = tradeType;
            this.income = income;
            this.expenses = expenses;
            this.balance = balance;
            this.payer = payer;
            this.payee = payee;
            this.remark = remark;
            this.verifyCode = verifyCode;
        }


		#region Model

		/// <summary>
		/// A long rather than an int, so entry numbers beyond int's range fit.
		/// </summary>
		private long journalNumber;
		private int userId;
		private DateTime tradeDate;
		private TradeTypes tradeType;
		/// <summary>
		/// Income and Expenses are both nullable, so an entry can leave either one null; the class
		/// does not require exactly one of them.
		/// </summary>
		private decimal? income;
		private decimal? expenses;
		/// <summary>
		/// Not nullable, unlike Income and Expenses, and it stays 0 when the empty constructor is
		/// used.
		/// </summary>
		private decimal balance;
		/// <summary>
		/// Payer and Payee are nullable user ids, so an entry may have neither party set.
		/// </summary>
		private int? payer;
		private int? payee;
		private string remark;
		private string verifyCode;
		public long JournalNumber
		{
			set{ journalNumber=value;}
			get{return journalNumber;}
		}
		public int UserId
		{
			set{ userId=value;}
			get{return userId;}
		}
		public DateTime TradeDate
		{
			set{ tradeDate=value;}
			get{return tradeDate;}
		}
		public TradeTypes TradeType
		{
			set{ tradeType=value;}
			get{return tradeType;}
		}
		public decimal? Income
		{
			set{ income=value;}
			get{return income;}
		}
		public decimal? Expenses
		{
			set{ expenses=value;}
			get{return expenses;}
		}
		public decimal Balance
		{
			set{ balance=value;}
			get{return balance;}
		}
		public int? Payer
		{
			set{ payer=value;}
			get{return payer;}
		}
		public int? Payee
		{
			set{ payee=value;}
			get{return payee;}
		}
		public string Remark
		{
			set{ remark=value;}
			get{return remark;}
		}
		public string VerifyCode
		{
			set{ verifyCode=value;}
			get{return verifyCode;}
		}
		#endregion Model
	}
}
