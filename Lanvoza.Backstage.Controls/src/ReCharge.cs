/*
 * Records a recharge for the member named by the userId query string. On first load it redirects
 * to the account summary list when no valid userId is present, and otherwise shows that member's
 * username. The OK button adds the entered amount to the member's current account amount, hashes
 * the new balance, and submits one Recharge balance record through MemberManager.AddBalance.
 * Access is gated by the ManageBalanceDetails privilege attribute.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Resource.ManageBalanceDetails), ParseChildren(true)]
    public class ReCharge : AdminFramedTemplatedWebControl
    {
        private Literal litUserNames;
        private TextBox txtReCharge;
        private TextBox txtRemark;
        private IButton btnReChargeOK;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Membership/Skin-ReCharge.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.litUserNames = (Literal) this.FindControl("litUserNames");
            this.txtReCharge = (TextBox) this.FindControl("txtReCharge");
            this.txtRemark = (TextBox) this.FindControl("txtRemark");
            this.btnReChargeOK = ButtonManager.Create(this.FindControl("btnReChargeOK"));
            this.btnReChargeOK.Click += new EventHandler(this.btnReChargeOK_Click);
            if (!this.Page.IsPostBack)
            {
                // GetUserId returns 0 for a missing or non-numeric userId, which sends the user
                // back to the account summary list.
                if (this.GetUserId == 0)
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_AccountSummarys"));
                }
                else
                {
                    SystemServices.User user = Users.GetUser(this.GetUserId, false);
                    // The stored username is decoded and then encoded, so an already-encoded name
                    // is not encoded twice before it goes into the Literal.
                    this.litUserNames.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
                }
            }
        }

        private void btnReChargeOK_Click(object sender, EventArgs e)
        {
            DateTime now = DateTime.UtcNow;
            Lanvoza.Common.TradeTypes recharge = Lanvoza.Common.TradeTypes.Recharge;
            // Text that cannot be parsed becomes a recharge of 0.
            decimal? nullable = new decimal?(Globals.SafeDecimal(this.txtReCharge.Text.Trim(), 0M));
            Lanvoza.Common.AccountSummaryInfo accountSummary = Lanvoza.Common.Member.GetAccountSummary(this.GetUserId);
            // The new balance is the current account amount plus the entered amount, for example
            // 100.00 + 25.50 = 125.50.
            decimal balance = accountSummary.AccountAmount + nullable.Value;
            string remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
            // The balance is hashed in invariant culture, so 125.50 is hashed as "125.50" and
            // never as "125,50", whatever the server culture.
            string str3 = Cryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));
            // The record ID is passed as 0. The recharge amount goes in the income position and
            // the other nullable amounts are left null.
            Lanvoza.Common.BalanceDetailsInfo info = new Lanvoza.Common.BalanceDetailsInfo(0L, this.GetUserId, now, recharge, nullable, null, balance, null, null, remark, str3);
            BalanceDetailsActionStatus status = BalanceDetailsActionStatus.UnknownError;
            status = MemberManager.AddBalance(info);
            if (status == BalanceDetailsActionStatus.Success)
            {
                this.ShowMsg(string.Format((string) HttpContext.GetGlobalResourceObject("ReCharge", "IDS_Message_AddBalance_Success"), nullable.ToString()), true);
                // Inputs are cleared only when AddBalance succeeded.
                this.txtReCharge.Text = string.Empty;
                this.txtRemark.Text = string.Empty;
            }
            else
            {
                // On failure the enum name of the status is shown as is, not a localised resource
                // string.
                this.ShowMsg(status.ToString(), false);
            }
        }

        protected int GetUserId
        {
            get
            {
                return Globals.SafeInt(this.Page.Request.QueryString["userId"], 0);
            }
        }
    }
}
