/*
 * Shows either a login panel or a logged-in summary from the Skin-Common_Login skin.
 * AttachChildControls finds every child control and sets panel and list-item visibility from the
 * current user's role on every request. On the first request, it also fills in the account
 * balance, rank name, points, cart total and unread message count. accountMeney and UserInfo each
 * read the current user from HiContext and query account or rank data for that user.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Comments.Components;
    using Lanvoza.Customers.Components;
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.Shopping.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class Common_LoginDecide : AscxTemplatedWebControl
    {
        private Panel pnlLogout;
        private Panel pnlLogin;
        private Common_Login_Validate txtNumber;
        private Literal litAccount;
        private Literal litUserRank;
        private Literal litPoint;
        private Literal litShoppingCartMoney;
        private Literal ltrMessage;
        private HtmlControl htmLiShoppingCartMoney;
        private HtmlControl htmLiPoint;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_Login.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.pnlLogin = (Panel)this.FindControl("pnlLogin");
            this.pnlLogout = (Panel)this.FindControl("pnlLogout");
            this.txtNumber = (Common_Login_Validate)this.FindControl("txt_Common_Login_Validate");
            this.litShoppingCartMoney = (Literal)this.FindControl("litShoppingCartMoney");
            this.litAccount = (Literal)this.FindControl("litAccount");
            this.litUserRank = (Literal)this.FindControl("litUserRank");
            this.litPoint = (Literal)this.FindControl("litPoint");
            this.ltrMessage = (Literal)this.FindControl("ltrMessage");
            this.htmLiShoppingCartMoney = (HtmlControl)this.FindControl("htmLiShoppingCartMoney");
            this.htmLiPoint = (HtmlControl)this.FindControl("htmLiPoint");
            // Agents and members see the logout panel; any other user, including an anonymous one,
            // sees the login panel, because the two flags are set as opposites.
            this.pnlLogout.Visible = HiContext.Current.User.IsAgent || HiContext.Current.User.IsMember;
            this.pnlLogin.Visible = !this.pnlLogout.Visible;
            // The cart total and points items are shown only to members, so an agent sees the
            // logout panel without them.
            this.htmLiShoppingCartMoney.Visible = HiContext.Current.User.IsMember;
            this.htmLiPoint.Visible = HiContext.Current.User.IsMember;
            if (!base.Page.IsPostBack)
            {
                // litAccount and litUserRank are filled only when the skin contains them;
                // litPoint, litShoppingCartMoney and ltrMessage are expected to exist in the skin.
                if (this.litAccount != null)
                {
                    this.litAccount.Text = Sales.FormatMoney(this.accountMeney());
                }
                if (this.litUserRank != null)
                {
                    // The rank name is HTML-decoded before it is written into the literal.
                    this.litUserRank.Text = Globals.HtmlDecode(this.UserInfo());
                }
                // The user is loaded again by id to read the point total; if no user is found,
                // litPoint keeps its markup value.
                User user1 = Users.GetUser(HiContext.Current.User.UserId, false);
                if (user1 != null)
                {
                    this.litPoint.Text = user1.Points.ToString();
                }
                ShoppingCartInfo shoppingCart = ShoppingCartProvider.CreateProvider().GetShoppingCart();
                this.litShoppingCartMoney.Text = Sales.FormatMoney(shoppingCart.GetTotal());
                this.ltrMessage.Text = Notices.GetUnReadMessageNum().ToString();
            }
        }

        /// <summary>
        /// Returns AccountAmount from the current user's account summary, which litAccount then
        /// formats as money.
        /// </summary>
        private decimal accountMeney()
        {
            AccountSummaryInfo accountSummary = Accounts.GetAccountSummary(HiContext.Current.User.UserId);
            return accountSummary.AccountAmount;
        }

        /// <summary>
        /// Returns the rank name for an agent or a member, or an empty string for any other user.
        /// Agent ranks come from AgentManager and member ranks from MemberManager. For a user
        /// flagged as both, the member rank wins because it is checked second.
        /// </summary>
        private string UserInfo()
        {
            string str = string.Empty;
            User user = HiContext.Current.User;
            if (user.IsAgent)
            {
                int? userRank = user.UserRank;
                UserRankInfo agentialRank = AgentManager.GetAgentialRank(userRank.Value);
                if (agentialRank != null)
                {
                    str = agentialRank.Name;
                }
            }
            if (user.IsMember)
            {
                int? nullable2 = user.UserRank;
                UserRankInfo memberRank = MemberManager.GetMemberRank(nullable2.Value);
                if (memberRank != null)
                {
                    str = memberRank.Name;
                }
            }
            return str;
        }
    }
}
