/*
 * Admin recharge form for one user, chosen by the userId query-string value, that works like
 * ReCharge but writes the entry through Accounts.AddBalanceForAgent. The first load shows the
 * user's name and usable balance, or redirects to the account summary page when userId reads as 0.
 * Submitting adds the entered amount to the user's stored balance, records it as an AdminReCharge
 * entry and updates the shown balance on success.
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
	public class ReChargeForAgent : AdminFramedTemplatedWebControl
	{
		private Literal litUserNames;
		private FormatedMoneyLabelForAdmin lblUseableBalance;
		private TextBox txtReCharge;
		private TextBox txtRemark;
		private IButton btnReChargeOK;
		private int userId = 0;

		protected override void AttachChildControls()
		{
			// SafeInt is given 0 as its fallback, and 0 is the value the first-load branch treats
			// as no user.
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
					// Decoding before encoding means the literal shows the name encoded exactly
					// once.
					this.litUserNames.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
					AccountSummaryInfo accountSummary = Accounts.GetAccountSummary(this.userId);
					this.lblUseableBalance.Money = accountSummary.UseableBalance;
				}
			}
		}

		/// <summary>
		/// The user is read again on each click, so the new balance comes from the stored balance:
		/// a stored 40 plus an entry of 10 gives 50. That value is written as the entry's Balance
		/// and, on success, shown in the label.
		/// </summary>
		private void btnReChargeOK_Click(object sender, EventArgs e)
		{
			System.DateTime tradeTime = System.DateTime.Now;
			TradeTypes tradeType = TradeTypes.AdminReCharge;
			// 0 is the fallback passed to SafeDecimal when the amount text cannot be read.
			decimal? income = new decimal?(Globals.SafeDecimal(this.txtReCharge.Text.Trim(), 0M));
            User user = Users.GetUser(userId, false);
            // When GetUser returns an anonymous user, a fixed message is shown and nothing is
            // written.
            if (user.IsAnonymous)
            {
                this.ShowMsg("该用户已经不存，所以不能加款", false);
                return;
            }
			decimal balance = user.Balance + income.Value;
			string remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
			HiCryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));
			// Payee and UserId both carry the recharged user's ID.
			if (Accounts.AddBalanceForAgent(new BalanceDetailInfo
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
				// The success text is formatted with the entered income.
				this.ShowMsg(string.Format((string) HttpContext.GetGlobalResourceObject("ReCharge", "IDS_Message_AddBalance_Success"), income), true);
				// The form is reset and the label set to the computed balance only when the entry
				// was written.
				this.txtReCharge.Text = string.Empty;
				this.txtRemark.Text = string.Empty;
				this.lblUseableBalance.Money = balance;
			}
			else
			{
				// A failed write leaves the entered values in the form and the old balance in the
				// label.
				this.ShowMsg("加款失败", false);
			}
		}
	}
}
