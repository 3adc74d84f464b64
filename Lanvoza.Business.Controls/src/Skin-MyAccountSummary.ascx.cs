/*
 * Shows the signed-in member's total, frozen and usable account balances, each in its own balance
 * display control found in the skin. On first load non-members are redirected to login with the
 * current URL. GetAccountSummary then loads the summary for the current user id and fills the
 * three values.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class MyAccountSummary : UserTemplatedWebControl
	{
		private Common_Advance_BalanceMoney litAccountAmount;
		private Common_Advance_UsableBalance litUseableBalance;
        private Common_Advance_FrozenMoney litFreezeBalance;

		
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-MyAccountSummary.ascx";
			}
			else
			{
				// An explicitly set SkinName replaces the default user skin path.
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.litAccountAmount = (Common_Advance_BalanceMoney)FindControl("lit_Common_Advance_BalanceMoney");
			this.litUseableBalance = (Common_Advance_UsableBalance)FindControl("lit_Common_Advance_UsableBalance");
            this.litFreezeBalance = (Common_Advance_FrozenMoney)FindControl("lit_Common_Advance_FrozenMoney");
			
			PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("MyAccountSummary", "IDS_PageTitle"), HiContext.Current.Context);
            
			if (!this.Page.IsPostBack)
			{
				if (!HiContext.Current.User.IsMember)
				{
					// Passing true ends the request, so GetAccountSummary is reached only for
					// members.
					base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[]
					{
						base.Page.Request.RawUrl
					}), true);
				}
				GetAccountSummary();
			}


		}


		public void GetAccountSummary()
		{
			Lanvoza.Common.AccountSummaryInfo accountSummary = null;
			// One call returns all three amounts for the current user.
			accountSummary = UserControlPanel.GetAccountSummary(HiContext.Current.User.UserId);
			this.litAccountAmount.Balance = accountSummary.AccountAmount;
            this.litFreezeBalance.Balance = accountSummary.FreezeBalance;
			this.litUseableBalance.Balance = accountSummary.UseableBalance;

		}
	}
}
