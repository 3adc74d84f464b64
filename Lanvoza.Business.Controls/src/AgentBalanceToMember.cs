/*
 * Lets an agent move money from their own account into the account of one of their members. The
 * member comes from the userId query-string value. On first load, the member's name and rank are
 * shown only when the member's ParentUserId is the current user; otherwise the page redirects to
 * the member management page. The button handler reads the amount and remark, attempts the
 * transfer and reports success or failure through ShowMessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class AgentBalanceToMember : AgentTemplatedWebControl
    {
        private Literal litUser;
        private TextBox txtReCharge;
        private TextBox txtRemark;
        private IButton btnReChargeToMember;

        private int userId;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Agent/Skin-AgentBalanceToMember.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // A missing or unreadable userId is passed through SafeInt with 0 as its fallback
            // argument.
            this.userId = Globals.SafeInt(Page.Request.QueryString["userId"],0);
            this.litUser = (Literal)this.FindControl("litUser");
            this.txtReCharge = (TextBox)this.FindControl("txtReCharge");
            this.txtRemark = (TextBox)this.FindControl("txtRemark");
            this.btnReChargeToMember = ButtonManager.Create(this.FindControl("btnReChargeToMember"));
            this.btnReChargeToMember.Click += new EventHandler(btnReChargeToMember_Click);
            if (!this.Page.IsPostBack)
            {
                UserMember member = Users.GetUserMember(this.userId, false);

                if (member != null && member.ParentUserId == HiContext.Current.User.UserId)
                {
                    MemberRankInfo memberRank = Member.GetMemberRank(Globals.SafeInt(member.UserRank.ToString(),0));
                    // The stored name is decoded and then HTML-encoded for display, followed by
                    // the rank name in parentheses, giving text of the form name(rank).
                    this.litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(member.Username)) + "(" + memberRank.Name.ToString() + ")";
                }
                else
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManageMembers"));
                }
            }
        }

        private void btnReChargeToMember_Click(object sender, EventArgs e)
        {
            int userId = Globals.SafeInt(Page.Request.QueryString["userId"], 0);
            decimal reCharge = Globals.SafeDecimal(this.txtReCharge.Text, 0);
            // The amount must be above 0 before the transfer is attempted. An entry of 0 or a
            // negative value such as -5 skips the call and shows the failure message, as does a
            // transfer that returns false.
            if (reCharge > 0 && AgentControlPanel.AgentBalanceToMember(HiContext.Current.User.UserId, userId, reCharge, this.txtRemark.Text))
            {
                ShowMessage("成功的把你的账转入到该会员的账户中", true);
            }
            else
            {
                ShowMessage("转账失败,请查看你的预付款是否充足", false);
            }
        }
    }
}
