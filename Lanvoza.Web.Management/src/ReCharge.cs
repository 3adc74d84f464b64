/*
 * Admin recharge form for one user, chosen by the userId query-string value: the first load shows
 * that user's name and usable balance, or redirects to the account summary page when userId reads
 * as 0. Submitting adds the entered amount to the user's stored balance and writes it as an
 * AdminReCharge entry through Accounts.AddBalance, then updates the shown balance on success.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Customers.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web;
	using Lanvoza.Web.Controls;
	using System;
	using System.Globalization;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true), PrivilegeCheck(Privilege.RechargeBalance)]
	public class ReCharge : AdminFramedTemplatedWebControl
	{
		private Literal litUserNames;
		private FormatedMoneyLabelForAdmin lblUseableBalance;
		private TextBox txtReCharge;
		private TextBox txtRemark;
		private IButton btnReChargeOK;
		private int userId = 0;

		protected override void AttachChildControls()
		{
			// 0 is the fallback passed to SafeInt, and it is the value the first-load branch
			// treats as no user.
			this.userId = Globals.SafeInt(this.Page.Request.QueryString["userId"], 0);
			this.litUserNames = (Literal) this.FindControl("litUserNames");
			this.lblUseableBalance = (FormatedMoneyLabelForAdmin) this.FindControl("lblUseableBalance");
			this.txtReCharge = (TextBox) this.FindControl("txtReCharge");
			this.txtRemark = (TextBox) this.FindControl("txtRemark");
			this.btnReChargeOK = ButtonManager.Create(this.FindControl("btnReChargeOK"));
			this.btnReChargeOK.Click += new System.EventHandler(this.btnReChargeOK_Click);
			if (!this.Page.IsPostBack)
			{
				if (this.userId == 0)
				{
					HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_AccountSummarys"));
				}
				else
				{
					User user = Users.GetUser(this.userId, false);
					AccountSummaryInfo accountSummary = Accounts.GetAccountSummary(this.userId);
					this.lblUseableBalance.Money = accountSummary.UseableBalance;
					// The name is decoded and then encoded again, so the literal shows it encoded
					// exactly once.
					this.litUserNames.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
				}
			}
		}

		/// <summary>
		/// Reloads the user on each click, so the new balance is built from the stored balance, not
		/// the figure on screen: a stored 100 plus an entry of 25.50 gives 125.50. That same value
		/// goes into the entry's Balance field and, on success, into the label.
		/// </summary>
		private void btnReChargeOK_Click(object sender, EventArgs e)
		{
			System.DateTime tradeTime = System.DateTime.Now;
			TradeTypes tradeType = TradeTypes.AdminReCharge;
			// 0 is the fallback passed to SafeDecimal for amount text it cannot read.
			decimal? income = new decimal?(Globals.SafeDecimal(this.txtReCharge.Text.Trim(), 0M));
            User user = Users.GetUser(userId, false);
            // An anonymous user from GetUser stops the recharge with a fixed message before
            // anything is written.
            if (user.IsAnonymous)
            {
                this.ShowMsg("该用户已经不存，所以不能加款", false);
                return;
            }
			decimal balance = user.Balance + income.Value;
			string remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
			HiCryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));
			// Payee is set to the recharged user's own ID, the same value as UserId.
			if (Accounts.AddBalance(new BalanceDetailInfo
			{
				UserId = this.userId,
				TradeDate = tradeTime,
				TradeType = tradeType,
				Income = income,
				Balance = balance,
				Remark = remark,
				Payee = new int?(this.userId)
			}))
			{
				// The entered income is the format argument of the success text.
				this.ShowMsg(string.Format((string) HttpContext.GetGlobalResourceObject("ReCharge", "IDS_Message_AddBalance_Success"), income), true);
				// The form is reset and the label set to the computed balance only when the entry
				// was written.
				this.txtReCharge.Text = string.Empty;
				this.txtRemark.Text = string.Empty;
				this.lblUseableBalance.Money = balance;
			}
			else
			{
				// On failure the form keeps what was entered and the label keeps the old balance.
				this.ShowMsg("加款失败", false);
			}
		}
	}
}
