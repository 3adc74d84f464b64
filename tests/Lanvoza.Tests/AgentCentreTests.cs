/*
 * Runs end-to-end HTTP tests of the agent centre against the shop installed earlier in the run.
 * Each test makes a fresh agent through the administrator's add-agent form, signs it in, drives
 * one centre page, then checks both the returned HTML and the database rows. Every request goes
 * through the shared fixture's Send with a cookie container. Direct SQL seeds state that no page
 * under test sets and reads back what the pages saved. AddMember and PostBack reuse the agent
 * session in this instance's cookie container, so SignInAsAgent has to run before either of them.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Lanvoza.Tests
{
    // The agent (distributor) centre over HTTP, on the shop the installer test set up in the same run: the administrator
    // adds an agent on the back office's AddAgent page, the agent signs in and does one job on each page.
    [Collection("Installed shop")]
    public class AgentCentreTests
    {
        /// <summary>
        /// Fixture shared by the "Installed shop" collection and handed in by xUnit. Beyond Send,
        /// the tests use its SqlPort and Database to reach the shop's tables directly.
        /// </summary>
        private readonly InstalledShop shop;
        /// <summary>
        /// The agent's session. xUnit builds a new instance for each test, so each test starts with
        /// an empty container. Other sessions (administrator, member, a second window) get
        /// containers of their own so they never replace the agent's sign-in cookie.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        /// <summary>
        /// The agent's user name is "a" plus the last eight digits of the clock ticks, zero padded.
        /// For example, a remainder of 1234567 gives "a01234567". The member is this name plus "m",
        /// and emails, order ids and seeded rows are built from it so queries can find this test's
        /// rows. Ticks are 100-nanosecond units, so the remainder runs through its whole range
        /// every ten seconds.
        /// </summary>
        private readonly string name = "a" + (DateTime.Now.Ticks % 100000000).ToString("D8");

        /// <summary>
        /// Only keeps the fixture; no request is made here, since each test signs in for itself.
        /// </summary>
        public AgentCentreTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void AgentAddedByTheAdministratorSignsInAndSeesItsAccountSummary()
        {
            // The returned id is the shop's profile UserId (not the membership key), which the SQL
            // below filters on.
            int agentId = this.SignInAsAgent();
            // RequestBalance is seeded beside Balance so the page has to subtract it: 300 − 50
            // gives the 250.00 expected as available balance.
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 300, RequestBalance = 50 WHERE UserId = @P0", agentId);
            string html = this.shop.Send(this.cookies, "user/AgentAccountSummary.aspx", null);
            // "普通代理商" is the agent rank that SignInAsAgent picks on the add-agent form, shown
            // after the name.
            Assert.Contains(this.name + "(普通代理商)", html);
            Assert.Matches("账户余额：[^<]*300\\.00", html);
            Assert.Matches("可用余额：[^<]*250\\.00", html);
        }

        [Fact]
        public void AgentWhoseSiteHasExpiredIsRefusedAtSignIn()
        {
            // Expiry set to yesterday; the sign-in response is expected to carry the same message
            // as a wrong password.
            this.SignInAsAgent(DateTime.Today.AddDays(-1), "用户名或密码错误");
            // The same container then opens the centre, and the missing greeting shows that no
            // session was made.
            Assert.DoesNotContain("您好，" + this.name, this.shop.Send(this.cookies, "user/AgentAccountSummary.aspx", null));
        }

        [Fact]
        public void AgentEditsProfile()
        {
            this.SignInAsAgent();
            string html = this.shop.Send(this.cookies, "user/AgentProfile.aspx", null);
            // Arguments after the fetched page run in name/value pairs, the names read from that
            // page by AdminTests.Field. Passing the fetched HTML lets the form's state go back
            // with the post.
            html = this.shop.Send(this.cookies, "user/AgentProfile.aspx", html, AdminTests.Field(html, "txt_Common_Userinfo_Name"), "王五",
                AdminTests.Field(html, "txt_Common_Userinfo_Email"), this.name + "@example.net", AdminTests.Field(html, "radio_Common_Userinfo_Sex"), "2",
                AdminTests.Field(html, "calendar_Common_Userinfo_Birthday"), "1990-05-20", AdminTests.Field(html, "btn_Common_Userinfo_AffirmButton"), "保存");
            Assert.Contains("编辑资料成功", html);
            // RealName is read through the membership table by lowered user name; the generated
            // name is already lower case.
            Assert.Equal("王五", this.Sql("SELECT RealName FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.LoweredUserName = @P0", this.name));
            // Gender and birthday are kept and shown again.
            html = this.shop.Send(this.cookies, "user/AgentProfile.aspx", null);
            // The checked radio may render its attributes in either order, so both are accepted.
            Assert.Matches("value=\"2\" checked=\"checked\"|checked=\"checked\" value=\"2\"", html);
            Assert.Contains("1990-05-20", html);
        }

        [Fact]
        public void AgentChangesPasswordAndSignsInWithIt()
        {
            this.SignInAsAgent();
            string html = this.shop.Send(this.cookies, "user/AgentUpdatePassword.aspx", null);
            // The old password is the one SignInAsAgent gave on the add-agent form.
            html = this.shop.Send(this.cookies, "user/AgentUpdatePassword.aspx", html, AdminTests.Field(html, "txt_Common_ChangePassword_OldPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_ChangePassword_NewPassword"), "newpass456", AdminTests.Field(html, "txt_Common_ChangePassword_AffirmPassword"), "newpass456",
                AdminTests.Field(html, "btn_Common_ChangePassword_OkButton1"), "确定");
            Assert.Contains("编辑会员密码成功", html);
            // A new container signs in from scratch, so the greeting proves the new password works
            // rather than reusing the open session.
            Assert.Contains("您好，" + this.name, this.SignIn(new CookieContainer(), this.name, "newpass456"));
        }

        [Fact]
        public void AgentAddsMemberRank()
        {
            int agentId = this.SignInAsAgent();
            string html = this.shop.Send(this.cookies, "user/AgentMemberRanks.aspx", null);
            // Rank with discount 9 and the default box ticked; "True" is what the checkbox posts.
            html = this.shop.Send(this.cookies, "user/AgentMemberRanks.aspx", html, AdminTests.Field(html, "txtRankName"), "金牌会员", AdminTests.Field(html, "txtDiscountRate"), "9",
                AdminTests.Field(html, "chkIsDefault"), "True", AdminTests.Field(html, "btnSubmitMemberRanks"), "添加");
            Assert.Contains("添加会员等级成功", html);
            Assert.Contains(">金牌会员</td>", html);
            // Counted by the agent's CreatorUserId, so exactly one row means the rank belongs to
            // this agent and was not added twice.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_MemberRanks WHERE Name = '金牌会员' AND CreatorUserId = @P0", agentId)));

            // A member the agent adds in it (its default rank) pays 9 out of 10: 演示手机 A (1699) at 1529.10, on its page and in the cart.
            this.AddMember();
            CookieContainer member = new CookieContainer();
            // The member signs in with its own container, leaving the agent's session as it was.
            this.SignIn(member, this.name + "m", "pass123");
            Assert.Contains("￥1529.10", this.shop.Send(member, "ProductDetails.aspx?productId=1", null));
            Assert.Contains("￥1529.10", this.shop.Send(member, "ShoppingCart.aspx?productId=1", null));
        }

        [Fact]
        public void AgentAddsPriceTemplet()
        {
            int agentId = this.SignInAsAgent();
            string html = this.shop.Send(this.cookies, "user/AgentManagePriceTemplets.aspx", null);
            html = this.shop.Send(this.cookies, "user/AgentManagePriceTemplets.aspx", html, AdminTests.Field(html, "txtAddTempletName"), "批发价",
                AdminTests.Field(html, "btnAddAgentManagePriceTemplets"), "添加");
            Assert.Contains("添加代理商管理价格模板成功", html);
            // Fetched again so the HTML used for the delete holds the new row and its checkbox.
            html = this.shop.Send(this.cookies, "user/AgentManagePriceTemplets.aspx", null);
            Assert.Contains("批发价", html);
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_PriceTemplets WHERE Name = '批发价' AND CreatorUserId = @P0", agentId)));

            // A member on it: the checked templet is deleted (its member is set back to none) and the page says so.
            int memberId = this.AddMember();
            // The scalar subquery is valid here because the agent has just this one templet; a
            // second one would make SQL Server reject the UPDATE.
            this.Sql("UPDATE Lanvoza_Members SET TempletId = (SELECT TempletId FROM Lanvoza_PriceTemplets WHERE CreatorUserId = @P0) WHERE UserId = @P1", agentId, memberId);
            // Fires the list's delete link with the row checkbox set to "on".
            html = this.PostBack("user/AgentManagePriceTemplets.aspx", html, "lkbDeleteCheck", AdminTests.Field(html, "checkboxCol"), "on");
            Assert.Contains("删除选择成功", html);
            // Zero rows left for the agent shows the templet went even though a member still
            // referred to it.
            Assert.Equal(0, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_PriceTemplets WHERE CreatorUserId = @P0", agentId)));
        }

        [Fact]
        public void AgentAddsMember()
        {
            int agentId = this.SignInAsAgent();
            // The ranks offered are the agent's own (the one AddAgent made), not the shop's.
            string html = this.shop.Send(this.cookies, "user/AgentAddMember.aspx", null);
            // "初级会员" is the rank created with the agent; "普通会员" belongs to the shop and must not
            // be offered.
            Assert.Contains(">初级会员<", html);
            Assert.DoesNotContain(">普通会员<", html);
            int memberId = this.AddMember();
            // The new member is linked to the agent through ParentUserId.
            Assert.Equal(agentId, Convert.ToInt32(this.Sql("SELECT ParentUserId FROM Lanvoza_Members WHERE UserId = @P0", memberId)));
            Assert.Contains(">" + this.name + "m</td>", this.shop.Send(this.cookies, "user/AgentManageMembers.aspx", null));
        }

        [Fact]
        public void AgentSetsMemberRankAndPriceTemplet()
        {
            int agentId = this.SignInAsAgent();
            int memberId = this.AddMember();
            // Seeded straight into the table with IsMemberCreated 1 so the list's dropdowns have a
            // rank and a templet of the agent's to choose.
            this.Sql("INSERT INTO Lanvoza_MemberRanks(Name, CreatorUserId, IsMemberCreated, DiscountRate) VALUES('银牌会员', @P0, 1, 9)", agentId);
            this.Sql("INSERT INTO Lanvoza_PriceTemplets(Name, CreatorUserId, IsMemberCreated) VALUES('零售价', @P0, 1)", agentId);
            string html = this.shop.Send(this.cookies, "user/AgentManageMembers.aspx", null);
            // Option values are read from the rendered dropdowns so the post carries the ids the
            // page itself offers.
            string rank = Regex.Match(html, "<option value=\"(\\d+)\">银牌会员<").Groups[1].Value;
            string templet = Regex.Match(html, "<option value=\"(\\d+)\">零售价<").Groups[1].Value;
            // With one member row, its checkbox plus the two dropdowns (named dropdownCol and
            // dropdownCol6 on the page) are posted together with the save link.
            html = this.shop.Send(this.cookies, "user/AgentManageMembers.aspx", html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, "dropdownCol"), rank,
                AdminTests.Field(html, "dropdownCol6"), templet, AdminTests.Field(html, "lkbtnSave"), "保存会员等级");
            Assert.Contains("保存资料成功", html);
            // The stored ids are compared as strings because the option values were taken from
            // HTML.
            Assert.Equal(rank, this.Sql("SELECT UserRank FROM Lanvoza_Members WHERE UserId = @P0", memberId).ToString());
            Assert.Equal(templet, this.Sql("SELECT TempletId FROM Lanvoza_Members WHERE UserId = @P0", memberId).ToString());
            // The list shows the member's rank as saved.
            Assert.Contains("<option selected=\"selected\" value=\"" + rank + "\">银牌会员<", this.shop.Send(this.cookies, "user/AgentManageMembers.aspx", null));
        }

        [Fact]
        public void AgentTransfersBalanceToMember()
        {
            int agentId = this.SignInAsAgent();
            int memberId = this.AddMember();
            // Seeds the agent's balance so the transfer has something to move.
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 100 WHERE UserId = @P0", agentId);
            string html = this.shop.Send(this.cookies, "user/AgentBalanceToMember.aspx?userId=" + memberId, null);
            // The transfer page heads with the member's name and rank, showing it found the member
            // from the userId in the query.
            Assert.Contains(this.name + "m(初级会员)", html);
            html = this.shop.Send(this.cookies, "user/AgentBalanceToMember.aspx?userId=" + memberId, html, AdminTests.Field(html, "txtReCharge"), "30",
                AdminTests.Field(html, "txtRemark"), "转给会员", AdminTests.Field(html, "btnReChargeToMember"), "转账");
            Assert.Contains("成功的把你的账转入到该会员的账户中", html);
            // 100 − 30 leaves 70 for the agent, and the member, starting from nothing, holds 30.
            Assert.Equal(70m, Convert.ToDecimal(this.Sql("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = @P0", agentId)));
            Assert.Equal(30m, Convert.ToDecimal(this.Sql("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = @P0", memberId)));
            // The agent's balance detail row reads income 0.00, expense 30.00, balance 70.00 and
            // the remark entered.
            Assert.Matches("<td>0\\.00</td><td>30\\.00</td><td>70\\.00</td><td>转给会员</td>", this.shop.Send(this.cookies, "user/AgentBalanceDetails.aspx", null));
        }

        [Fact]
        public void AgentSetsMemberPriceOfAProduct()
        {
            int agentId = this.SignInAsAgent();
            this.Sql("INSERT INTO Lanvoza_MemberRanks(Name, CreatorUserId, IsMemberCreated, DiscountRate) VALUES('铜牌会员', @P0, 1, 9)", agentId);
            // MAX(RankId) picks the rank just inserted, assuming ids grow.
            object rankId = this.Sql("SELECT MAX(RankId) FROM Lanvoza_MemberRanks WHERE CreatorUserId = @P0", agentId);
            string html = this.shop.Send(this.cookies, "user/AgentSetProductMemberPrice.aspx?rankId=" + rankId, null);
            Assert.Contains("铜牌会员", html);
            // Only the first checkbox name is posted, so one product is ticked; the message below
            // counts exactly one.
            html = this.shop.Send(this.cookies, "user/AgentSetProductMemberPrice.aspx?rankId=" + rankId, html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, "txtPrice"), "88.50",
                AdminTests.Field(html, "btnOk"), "保存");
            Assert.Contains("成功设置了1个商品的会员价格", html);
            Assert.Equal(88.5m, Convert.ToDecimal(this.Sql("SELECT SalePrice FROM Lanvoza_ProductMemberPrices WHERE RankId = @P0", rankId)));
        }

        [Fact]
        public void AgentRequestsWithdrawal()
        {
            int agentId = this.SignInAsAgent();
            // Seeds 300 so a 150 withdrawal fits within the balance.
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 300 WHERE UserId = @P0", agentId);
            string html = this.shop.Send(this.cookies, "user/AgentBalanceDraw.aspx", null);
            // First step: card number, amount, the trade password set at creation and a remark.
            // The page answers with a confirmation that repeats the card number.
            html = this.shop.Send(this.cookies, "user/AgentBalanceDraw.aspx", html, AdminTests.Field(html, "txt_Common_Advance_AddRequestCode"), "6222000011112222",
                AdminTests.Field(html, "txt_Common_Advance_AddRequestDrawAmount"), "150", AdminTests.Field(html, "txt_Common_Advance_AddRequestTradePassword"), "pass123",
                AdminTests.Field(html, "txt_Common_Advance_AddRequestRemark"), "提现测试", AdminTests.Field(html, "btn_Common_Advance_AddRequestNextButton"), "下一步");
            Assert.Contains("6222000011112222", html);
            // Second step posts the confirmation page's form to the confirm address to file the
            // request.
            html = this.shop.Send(this.cookies, "user/AgentBalanceDrawConfirm.aspx", html, AdminTests.Field(html, "btn_Common_Advance_AddRequestDrawButton"), "确认提现");
            // The new request shows as in progress with its amount and remark.
            Assert.Matches("<td>150\\.00</td><td>处理中</td><td>提现测试</td>", html);
            Assert.Equal(150m, Convert.ToDecimal(this.Sql("SELECT Amount FROM Lanvoza_BalanceDrawRequest WHERE Applicant = @P0", agentId)));
            // The same 150 also appears among the agent's frozen funds.
            Assert.Matches("<td>150\\.00</td><td>提现测试</td>", this.shop.Send(this.cookies, "user/AgentBalanceFreezeDetails.aspx", null));
        }

        [Fact]
        public void AgentAddsShippingAddress()
        {
            int agentId = this.SignInAsAgent();
            string html = this.shop.Send(this.cookies, "user/AgentShippingAddresses.aspx", null);
            html = this.shop.Send(this.cookies, "user/AgentShippingAddresses.aspx", html, AdminTests.Field(html, "txt_Common_Consignee_Name"), "赵六",
                AdminTests.Field(html, "txt_Common_Consignee_Street"), "解放路9号", AdminTests.Field(html, "txt_Common_Consignee_Postalcode"), "310000",
                AdminTests.Field(html, "txt_Common_Consignee_Handset"), "13900000000", AdminTests.Field(html, "btn_Common_Consignee_SaveButton"), "保存");
            Assert.Contains("添加收货地址成功", html);
            // The region text sits in a span between consignee and street, so the pattern lets any
            // span through. The fetched list is kept in html for the edit step.
            Assert.Matches("赵六[^<]*<span[^>]*>[^<]*</span> 解放路9号", html = this.shop.Send(this.cookies, "user/AgentShippingAddresses.aspx", null));
            // The agent edits the address while the same page, open in another window, is cleared: the save still updates it.
            html = this.PostBack("user/AgentShippingAddresses.aspx", html, "dtlstRegionsSelect\\$ctl00\\$ctl00");
            CookieContainer other = new CookieContainer();
            this.SignIn(other, this.name, "pass123");
            string page = this.shop.Send(other, "user/AgentShippingAddresses.aspx", null);
            // A second session of the same agent presses the form's clear button, standing for the
            // other window.
            this.shop.Send(other, "user/AgentShippingAddresses.aspx", page, AdminTests.Field(page, "btn_Common_Consignee_ClearButton"), "清空");
            // The first window then saves a new street on the form it still holds.
            this.shop.Send(this.cookies, "user/AgentShippingAddresses.aspx", html, AdminTests.Field(html, "txt_Common_Consignee_Street"), "解放路10号",
                AdminTests.Field(html, "btn_Common_Consignee_SaveButton"), "保存");
            // One row with the new street means the save updated the existing address instead of
            // adding another.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_UserShippingAddresses WHERE UserId = @P0", agentId)));
            Assert.Equal("解放路10号", this.Sql("SELECT Address FROM Lanvoza_UserShippingAddresses WHERE UserId = @P0", agentId));
        }

        [Fact]
        public void AgentSeesMemberBalanceDetails()
        {
            this.SignInAsAgent();
            int memberId = this.AddMember();
            // Seeds one balance detail for the member directly; the row's numbers are what the
            // page has to show.
            this.Sql("INSERT INTO Lanvoza_BalanceDetails(UserId, TradeDate, TradeType, Income, Expenses, Balance, Remark) VALUES(@P0, @P1, 3, 20, 0, 20, '会员充值')", memberId, DateTime.UtcNow);
            string html = this.shop.Send(this.cookies, "user/AgentSearchMemberBalanceDetails.aspx?userId=" + memberId, null);
            Assert.Contains(this.name + "m(初级会员)", html);
            Assert.Matches("<td>20\\.00</td><td>0\\.00</td><td>20\\.00</td><td>会员充值</td>", html);
        }

        [Fact]
        public void AgentOpensNoBalancePageOfAUserWhoIsNotItsMember()
        {
            this.SignInAsAgent();
            int memberId = this.AddMember();
            // ParentUserId is cleared in both tables so neither link ties the member to the agent.
            this.Sql("UPDATE Lanvoza_Members SET ParentUserId = 0 WHERE UserId = @P0", memberId);
            this.Sql("UPDATE Lanvoza_UserProfile SET ParentUserId = 0 WHERE UserId = @P0", memberId);
            // Every one of these member pages opened with the unlinked user's id must leave out
            // the member's name-and-rank header.
            foreach (string page in new[] { "AgentBalanceToMember", "AgentSearchMemberBalanceDetails", "AgentSearchMemberBalanceDrawDetails", "AgentSearchMemberBalanceFreezeDetails" })
            {
                Assert.DoesNotContain(this.name + "m(初级会员)", this.shop.Send(this.cookies, "user/" + page + ".aspx?userId=" + memberId, null));
            }
        }

        [Fact]
        public void AgentSeesCommissionRecords()
        {
            int agentId = this.SignInAsAgent();
            int memberId = this.AddMember();
            // Commission row for this agent naming the member as KidUserId; 12.5 is expected
            // formatted as 12.50.
            this.Sql("INSERT INTO Lanvoza_DeductRequest(DeductDate, DeductType, DeductValues, KidUserId, OrderId, UserId) VALUES(@P0, 1, 12.5, @P1, 'T20261215', @P2)", DateTime.UtcNow, memberId, agentId);
            Assert.Matches("<td>T20261215</td><td>" + this.name + "m</td><td>12\\.50</td>", this.shop.Send(this.cookies, "user/AgentTakePercentageRecords.aspx", null));
        }

        [Fact]
        public void AgentEditsMember()
        {
            this.SignInAsAgent();
            int memberId = this.AddMember();
            string html = this.shop.Send(this.cookies, "user/AgentEditMember.aspx?userId=" + memberId, null);
            // The edit form is filled from the member's profile, here the email AddMember gave.
            Assert.Contains("value=\"" + this.name + "m@example.com\"", html);
            html = this.shop.Send(this.cookies, "user/AgentEditMember.aspx?userId=" + memberId, html, AdminTests.Field(html, "txtRealName"), "孙七",
                AdminTests.Field(html, "txtprivateEmail"), this.name + "m@example.org", AdminTests.Field(html, "btnEditProfile"), "保存");
            Assert.Contains("编辑资料成功", html);
            Assert.Equal("孙七", this.Sql("SELECT RealName FROM Lanvoza_UserProfile WHERE UserId = @P0", memberId));
        }

        [Fact]
        public void AgentEditsNoUserWhoIsNotItsMember()
        {
            this.SignInAsAgent();
            int memberId = this.AddMember();
            // The page is fetched while the user is still the agent's member, so its form carries
            // the member.
            string html = this.shop.Send(this.cookies, "user/AgentEditMember.aspx?userId=" + memberId, null);
            // The user becomes a member of the shop's own: the page still open on it saves nothing, and it opens no more.
            this.Sql("UPDATE Lanvoza_Members SET ParentUserId = 0 WHERE UserId = @P0", memberId);
            this.Sql("UPDATE Lanvoza_UserProfile SET ParentUserId = 0 WHERE UserId = @P0", memberId);
            // The response is not checked; the database read below decides the outcome.
            this.shop.Send(this.cookies, "user/AgentEditMember.aspx?userId=" + memberId, html, AdminTests.Field(html, "txtRealName"), "孙七", AdminTests.Field(html, "btnEditProfile"), "保存");
            // NotEqual holds whatever RealName is, so long as it is not the posted name.
            Assert.NotEqual("孙七", this.Sql("SELECT RealName FROM Lanvoza_UserProfile WHERE UserId = @P0", memberId));
            Assert.DoesNotContain(this.name + "m@example.com", this.shop.Send(this.cookies, "user/AgentEditMember.aspx?userId=" + memberId, null));
        }

        [Fact]
        public void AgentChangesSubSiteSettings()
        {
            int agentId = this.SignInAsAgent();
            // Seeds profile fields the settings form does not show, to check the save leaves them
            // alone.
            this.Sql("UPDATE Lanvoza_UserProfile SET BirthDate = '1990-05-20', Address = '解放路9号' WHERE UserId = @P0", agentId);
            string html = this.shop.Send(this.cookies, "user/AgentSettings.aspx", null);
            // Sent as multipart because this page's form carries a file input; see PostForm.
            html = this.PostForm("user/AgentSettings.aspx", html, AdminTests.Field(html, "txtSiteName"), "新分站", AdminTests.Field(html, "txtSiteDescription"), "分站描述",
                AdminTests.Field(html, "fkFooter"), "<p>分站页脚</p>", AdminTests.Field(html, "btnChangeSiteSet"), "保存");
            // The response form shows the new site name again.
            Assert.Contains("value=\"新分站\"", html);
            // The footer is stored as the HTML markup that was posted.
            Assert.Equal("<p>分站页脚</p>", this.Sql("SELECT Agent_Footer FROM Lanvoza_UserProfile WHERE UserId = @P0", agentId));
            // The agent's profile stays as it was.
            Assert.Equal("解放路9号", this.Sql("SELECT Address FROM Lanvoza_UserProfile WHERE UserId = @P0 AND BirthDate = '1990-05-20'", agentId));
        }

        [Fact]
        public void AgentSetsTempletPriceOfAProduct()
        {
            int agentId = this.SignInAsAgent();
            this.Sql("INSERT INTO Lanvoza_PriceTemplets(Name, CreatorUserId, IsMemberCreated) VALUES('团购价', @P0, 1)", agentId);
            // MAX(TempletId) finds the templet just inserted for this agent.
            object templetId = this.Sql("SELECT MAX(TempletId) FROM Lanvoza_PriceTemplets WHERE CreatorUserId = @P0", agentId);
            string html = this.shop.Send(this.cookies, "user/AgentSetProductTempletPrice.aspx?templetId=" + templetId, null);
            Assert.Contains("团购价", html);
            // Ticks one product and sets 66.00; the message below counts that one product.
            html = this.shop.Send(this.cookies, "user/AgentSetProductTempletPrice.aspx?templetId=" + templetId, html, AdminTests.Field(html, "checkboxCol"), "on",
                AdminTests.Field(html, "txtTempletPrice"), "66.00", AdminTests.Field(html, "btnSetProductTempletPrice"), "保存");
            Assert.Contains("成功保存了1个商品的价格", html);
            Assert.Equal(66m, Convert.ToDecimal(this.Sql("SELECT SalePrice FROM Lanvoza_ProductTempletPrices WHERE TempletId = @P0", templetId)));
        }

        [Fact]
        public void AgentAddsOnlineServiceContact()
        {
            int agentId = this.SignInAsAgent();
            string html = this.shop.Send(this.cookies, "user/AgentOnlineService.aspx", null);
            // Name, account and display order of a new service item.
            html = this.shop.Send(this.cookies, "user/AgentOnlineService.aspx", html, AdminTests.Field(html, "txtServiceName"), "售前客服", AdminTests.Field(html, "txtServiceAccount"), "12345678",
                AdminTests.Field(html, "txtaddDisplaySequence"), "1", AdminTests.Field(html, "btnSubmit"), "添加");
            Assert.Contains("添加在线客服项成功", html);
            // The account shows up in the refreshed list.
            Assert.Contains(">12345678</td>", this.shop.Send(this.cookies, "user/AgentOnlineService.aspx", null));
            Assert.Equal("售前客服", this.Sql("SELECT ServiceName FROM Lanvoza_OnlineServiceItem WHERE UserId = @P0", agentId));
        }

        [Fact]
        public void AgentTopsUpOnlineAndComesBackUnpaid()
        {
            int agentId = this.SignInAsAgent();
            // The payment mode is named after the test so its id can be found again below.
            // AllowRecharge 1 lets it appear on the top-up form.
            this.Sql("INSERT INTO Lanvoza_PaymentModes (Name, Gateway, MerchantCode, DisplaySequence, Charge, IsPercent, AllowRecharge) VALUES (@P0, 'alipaydirect', 'm001', 1, 0, 0, 1)", this.name);
            // Read as a string because it is posted as the radio value and put into the URL.
            string modeId = this.Sql("SELECT MAX(ModeId) FROM Lanvoza_PaymentModes WHERE Name = @P0", this.name).ToString();
            string html = this.shop.Send(this.cookies, "user/AgentReCharge.aspx", null);
            html = this.shop.Send(this.cookies, "user/AgentReCharge.aspx", html, AdminTests.Field(html, "radio_Common_Advance_InpourPayMentMode"), modeId,
                AdminTests.Field(html, "txt_Common_Advance_InpourAmont"), "80", AdminTests.Field(html, "btn_Common_Advance_InpourButton"), "充值");
            // The confirmation page shows the agent with its rank and the amount chosen.
            Assert.Contains(this.name + "(普通代理商)", html);
            Assert.Contains("充值金额：￥80.00", html);
            // The gateway's stand-in sends the agent back unpaid: the top-up request stays, the balance does not grow.
            html = this.shop.Send(this.cookies, "user/AgentRechargeConfirm.aspx?modeId=" + modeId + "&blance=80", html, AdminTests.Field(html, "btn_Common_Advance_InpourConfirmButton"), "确认");
            Assert.Contains("支付接口返回数据验证失败，操作已经终止", html);
            // One request of 80 through this gateway stays recorded for the agent.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_InpourRequest WHERE InpourBlance = 80 AND PaymentGateway = 'alipaydirect' AND UserId = @P0", agentId)));
            // The agent's balance was never seeded, so 0 shows the failed payment credited
            // nothing.
            Assert.Equal(0m, Convert.ToDecimal(this.Sql("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = @P0", agentId)));
        }

        [Fact]
        public void AgentPaysMemberOrderFromBalance()
        {
            int agentId = this.SignInAsAgent();
            int memberId = this.AddMember();
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 100 WHERE UserId = @P0", agentId);
            // Prefix plus test name keeps the order id unique per test.
            string orderId = "A" + this.name;
            // A member's unpaid order as the checkout leaves it: the order, its status change and its line.
            this.Sql("INSERT INTO Lanvoza_Orders (OrderId, OrderDate, UserId, UserName, Amount, OrderType, IsTemporary, StatusCode) VALUES (@P0, @P1, @P2, @P3, 30, 0, 0, 'WAIT_BUYER_PAY')", orderId, DateTime.Now, memberId, this.name + "m");
            this.Sql("INSERT INTO Lanvoza_OrderStatusChanges (OrderId, StatusCode, StatusDate) VALUES (@P0, 'WAIT_BUYER_PAY', @P1)", orderId, DateTime.Now);
            this.Sql("INSERT INTO Lanvoza_OrderItems (OrderId, ProductId, SKU, AuctionType, Quantity, ShipmentQuantity, CostPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription)"
                + " VALUES (@P0, 1, 'S1', 0, 1, 1, 20, 30, 30, '会员商品')", orderId);
            string html = this.shop.Send(this.cookies, "user/AgentMemberOrders.aspx", null);
            Assert.Contains("订单 " + orderId + " 会员：" + this.name + "m", html);
            // Fires the list's pay button for the order.
            html = this.PostBack("user/AgentMemberOrders.aspx", html, "btnPay");
            Assert.Contains("已经成功的为该会员付款", html);
            // 100 − 30 leaves 70 on the agent, and the order moves on to waiting for shipment.
            Assert.Equal(70m, Convert.ToDecimal(this.Sql("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = @P0", agentId)));
            Assert.Equal("WAIT_SELLER_SEND_GOODS", this.Sql("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = @P0", orderId));
        }

        [Fact]
        public void AgentChoosesTheSiteTheme()
        {
            int agentId = this.SignInAsAgent();
            // Clears the theme so the saved value has to come from this post.
            this.Sql("UPDATE Lanvoza_Agents SET Theme = NULL WHERE UserId = @P0", agentId);
            // The centre's menu leads to the page, which opens within the menu.
            string html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "user/AgentAccountSummary.aspx", null), "子站模板"), null);
            // The page's own menu links to itself under the same label.
            Assert.Equal("user/AgentManageThemes.aspx", AdminTests.Link(html, "子站模板"));
            Assert.Contains(">默认模板</label>", html);
            // The radio is posted under its raw name with the value of the first theme the page
            // lists.
            html = this.shop.Send(this.cookies, "user/AgentManageThemes.aspx", html, "rbCheckThemes", Regex.Match(html, "name=\"rbCheckThemes\" value=\"([^\"]+)\"").Groups[1].Value,
                AdminTests.Field(html, "btnManageThemesOK"), "使用选中的模板");
            Assert.Equal("default", this.Sql("SELECT Theme FROM Lanvoza_Agents WHERE UserId = @P0", agentId));
            // The storefront still opens and greets the signed-in agent after the theme change.
            Assert.Contains("您好，" + this.name, this.shop.Send(this.cookies, "Default.aspx", null));
        }

        [Fact]
        public void AgentSeesMemberWithdrawalsAndFrozenFunds()
        {
            this.SignInAsAgent();
            int memberId = this.AddMember();
            // A withdrawal the member asked for, its amount frozen.
            this.Sql("INSERT INTO Lanvoza_BalanceDrawRequest(Amount, Applicant, MerchantCode, Remark, RequestStatus, RequestTime) VALUES(40, @P0, '6222', '会员提现', 1, @P1)", memberId, DateTime.Now);
            // Parameters bind by name, so @P1 before @P0 in the text still puts the time in
            // FreezeTime and the member in UserId.
            this.Sql("INSERT INTO Lanvoza_BalanceFreezeDetails(Amount, FreezeTime, UserId, FreezeType, Remark) VALUES(40, @P1, @P0, 1, '提现冻结')", memberId, DateTime.Now);
            string html = this.shop.Send(this.cookies, "user/AgentSearchMemberBalanceDrawDetails.aspx?userId=" + memberId, null);
            Assert.Contains(this.name + "m(初级会员)", html);
            Assert.Matches("<td>40\\.00</td><td>处理中</td><td>会员提现</td>", html);
            Assert.Matches("<td>40\\.00</td><td>提现冻结</td>", this.shop.Send(this.cookies, "user/AgentSearchMemberBalanceFreezeDetails.aspx?userId=" + memberId, null));
        }

        [Fact]
        public void AgentSeesMemberCardOrder()
        {
            int agentId = this.SignInAsAgent();
            int memberId = this.AddMember();
            string orderId = "C" + this.name;
            // Card orders are told apart by OrderType 5; the page is expected to list its item and
            // total.
            this.Sql("INSERT INTO Lanvoza_Orders (OrderId, OrderDate, UserId, UserName, Amount, OrderType, IsTemporary, StatusCode, PaymentType) VALUES (@P0, @P1, @P2, @P3, 30, 5, 0, 'WAIT_BUYER_PAY', '预付款账户')", orderId, DateTime.Now, memberId, this.name + "m");
            this.Sql("INSERT INTO Lanvoza_OrderStatusChanges (OrderId, StatusCode, StatusDate) VALUES (@P0, 'WAIT_BUYER_PAY', @P1)", orderId, DateTime.Now);
            this.Sql("INSERT INTO Lanvoza_OrderItems (OrderId, ProductId, SKU, AuctionType, Quantity, ShipmentQuantity, CostPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription)"
                + " VALUES (@P0, 1, 'S1', 0, 1, 1, 20, 30, 30, '游戏点卡')", orderId);
            string html = this.shop.Send(this.cookies, "user/AgentCardOrderDetails.aspx?orderId=" + orderId, null);
            Assert.Contains("订单编号：" + orderId, html);
            Assert.Contains("<p>游戏点卡 × 1</p>", html);
            Assert.Contains("订单总额：￥30.00", html);
            // A card order of a user who is not the agent's member is reported missing, as an unknown order is.
            this.Sql("UPDATE Lanvoza_Orders SET UserId = (SELECT MIN(UserId) FROM Lanvoza_UserProfile WHERE UserId <> @P1 AND UserId <> @P2 AND (ParentUserId IS NULL OR ParentUserId <> @P1)) WHERE OrderId = @P0",
                orderId, agentId, memberId);
            // The page answers with an error status, so the request throws. The error text is read
            // from the exception's response.
            WebException refused = Assert.Throws<WebException>(() => this.shop.Send(this.cookies, "user/AgentCardOrderDetails.aspx?orderId=" + orderId, null));
            Assert.Contains("订单“" + orderId + "”不存在", new StreamReader(refused.Response.GetResponseStream()).ReadToEnd());
        }

        [Fact]
        public void AgentSetsMemberPriceOfAProductOption()
        {
            int agentId = this.SignInAsAgent();
            this.Sql("INSERT INTO Lanvoza_MemberRanks(Name, CreatorUserId, IsMemberCreated, DiscountRate) VALUES('选项会员', @P0, 1, 9)", agentId);
            object rankId = this.Sql("SELECT MAX(RankId) FROM Lanvoza_MemberRanks WHERE CreatorUserId = @P0", agentId);
            // PriceOption seeds a product option and saves 8 on the rank's option page.
            this.PriceOption("user/AgentSetPLLMemberPrices.aspx?rankId=" + rankId, "选项会员", "txtLookupListItemPrice");
            // The 8 posted by PriceOption is stored as the member price of the option value for
            // this rank.
            Assert.Equal(8m, Convert.ToDecimal(this.Sql("SELECT SalePrice FROM Lanvoza_ProductOptionMemberPrices WHERE RankId = @P0", rankId)));
        }

        [Fact]
        public void AgentSetsTempletPriceOfAProductOption()
        {
            int agentId = this.SignInAsAgent();
            this.Sql("INSERT INTO Lanvoza_PriceTemplets(Name, CreatorUserId, IsMemberCreated) VALUES('选项模板', @P0, 1)", agentId);
            object templetId = this.Sql("SELECT MAX(TempletId) FROM Lanvoza_PriceTemplets WHERE CreatorUserId = @P0", agentId);
            // The same helper, pointed at the templet page and its own price field.
            this.PriceOption("user/AgentSetPLLTempletPrices.aspx?templetId=" + templetId, "选项模板", "txtTempletPrice");
            Assert.Equal(8m, Convert.ToDecimal(this.Sql("SELECT SalePrice FROM Lanvoza_ProductOptionTempletPrices WHERE TempletId = @P0", templetId)));
        }

        // A product with one option valued 10 (its SKU this test's name); on the option-price page named after the rank or
        // templet, the agent finds it by its SKU, ticks the option value and saves the price 8.
        private void PriceOption(string path, string title, string priceField)
        {
            // A product whose SKU is the test name, so the page's SKU search finds just this one.
            this.Sql("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('选项商品', @P0, 1, 100, 999)", this.name);
            this.Sql("INSERT INTO Lanvoza_Options (CategoryId, Name) VALUES (1, @P0)", this.name);
            // The option value XL at 10 is tied to the option found by the test's name.
            this.Sql("INSERT INTO Lanvoza_OptionItems (CLListId, ItemValue, SalePrice) SELECT CLListId, 'XL', 10 FROM Lanvoza_Options WHERE Name = @P0", this.name);
            // The cross join of products and option items, narrowed by SKU and option name (both
            // the test name), yields the single row linking the product to XL.
            this.Sql("INSERT INTO Lanvoza_ProductOptions (ProductId, CLListId, CLLItemId, SalePrice) SELECT p.ProductId, i.CLListId, i.CLLItemId, 10 FROM Lanvoza_Products p, Lanvoza_OptionItems i"
                + " INNER JOIN Lanvoza_Options o ON o.CLListId = i.CLListId WHERE p.SKU = @P0 AND o.Name = @P0", this.name);
            string html = this.shop.Send(this.cookies, path, null);
            Assert.Contains(title, html);
            // Searching by the SKU narrows the list to the product seeded above.
            html = this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "txtSKU"), this.name, AdminTests.Field(html, "btnSearch"), "查询");
            Assert.Contains("<td>XL</td>", html);
            // No check of the response here; callers read the saved price from the table.
            this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, priceField), "8", AdminTests.Field(html, "btnSave"), "保存选中选项的价格");
        }

        [Fact]
        public void AgentIsCreditedWhenItsMemberConfirmsReceipt()
        {
            int agentId = this.SignInAsAgent();
            int memberId = this.AddMember();
            // 演示手机 B costs the member 2599 and the agent 2000 (the price of an agent rank of its own): 599 for the agent.
            this.Sql("INSERT INTO Lanvoza_UserRanks (Name, DiscountRate, IsAgentRank) VALUES (@P0, 10, 1)", this.name);
            // The rank is looked up by that name in Lanvoza_AgentialRanks and given to the agent.
            this.Sql("UPDATE Lanvoza_Agents SET AgentRank = (SELECT RankId FROM Lanvoza_AgentialRanks WHERE Name = @P0) WHERE UserId = @P1", this.name, agentId);
            // The administrator sets the rank's price on its agent price page; the agent buys at it.
            string html;
            // The administrator uses its own container; html receives its sign-in page and is
            // overwritten below.
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            // The rank id is read back from the agent row, so the price page opens for the rank
            // just assigned.
            string prices = "admin/product/SetProductAgentPrice.aspx?rankId=" + this.Sql("SELECT AgentRank FROM Lanvoza_Agents WHERE UserId = @P0", agentId);
            html = this.shop.Send(admin, prices, null);
            html = this.shop.Send(admin, prices, html, AdminTests.Field(html, "txtSKU"), "DEMO-B", AdminTests.Field(html, "btnSearch"), "查询");
            // Sets 2000 on the DEMO-B product found by the search.
            this.shop.Send(admin, prices, html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, "txtPrice"), "2000", AdminTests.Field(html, "btnOk"), "保存选中商品的价格");
            // The agent sees the rank price on product 2, so later orders are costed at it.
            Assert.Contains("￥2000.00", this.shop.Send(this.cookies, "ProductDetails.aspx?productId=2", null));
            // The member's order, paid and sent by the shop; the member (no referrer) confirms receipt.
            string orderId = "R" + this.name;
            // Order of 2599 already sent and waiting for the member to confirm receipt.
            this.Sql("INSERT INTO Lanvoza_Orders (OrderId, OrderDate, UserId, UserName, Amount, OrderType, IsTemporary, StatusCode) VALUES (@P0, @P1, @P2, @P3, 2599, 0, 0, 'WAIT_BUYER_CONFIRM_GOODS')", orderId, DateTime.Now, memberId, this.name + "m");
            this.Sql("INSERT INTO Lanvoza_OrderStatusChanges (OrderId, StatusCode, StatusDate) VALUES (@P0, 'WAIT_BUYER_CONFIRM_GOODS', @P1)", orderId, DateTime.Now);
            this.Sql("INSERT INTO Lanvoza_OrderItems (OrderId, ProductId, SKU, AuctionType, Quantity, ShipmentQuantity, CostPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription)"
                + " VALUES (@P0, 2, 'DEMO-B', 0, 1, 1, 2000, 2599, 2599, '演示手机 B')", orderId);
            CookieContainer member = new CookieContainer();
            this.SignIn(member, this.name + "m", "pass123");
            html = this.shop.Send(member, "user/ConfirmGoods.aspx?OrderId=" + orderId, null);
            this.shop.Send(member, "user/ConfirmGoods.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "btnConfirmGoods"), "确认收货");

            // The agent balance started at 0, so 599.00 is the whole commission: 2599 − 2000.
            Assert.Matches("账户余额：[^<]*599\\.00", this.shop.Send(this.cookies, "user/AgentAccountSummary.aspx", null));
            Assert.Matches("<td>" + orderId + "</td><td>" + this.name + "m</td><td>599\\.00</td>", this.shop.Send(this.cookies, "user/AgentTakePercentageRecords.aspx", null));
            // The administrator's commission page for the agent lists the same order and 599.00.
            Assert.Contains("<td>" + orderId + "</td><td>599.00</td>", this.shop.Send(admin, "admin/member/DeductRequestDetails.aspx?userId=" + agentId, null));
        }

        // The agent adds the member this test's name + "m" (password pass123) on the add-member page; gives its id.
        [Fact]
        public void AgentReachesTheCentreAndTheMemberPagesFromTheStorefront()
        {
            this.SignInAsAgent();
            int memberId = this.AddMember();
            // The empty path is the storefront's home page; its "我的账户" link leads into the agent
            // centre.
            string html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "", null), "我的账户"), null);
            Assert.Contains(this.name + "(普通代理商)", html);

            // The member list links the pages the agent runs on each member and the member's price pages.
            html = this.shop.Send(this.cookies, AdminTests.Link(html, "我的会员"), null);
            Assert.Contains(">" + this.name + "m</td>", html);
            Assert.Contains("value=\"" + this.name + "m@example.com\"", this.shop.Send(this.cookies, AdminTests.Link(html, "编辑"), null));
            Assert.Contains(this.name + "m(初级会员)", this.shop.Send(this.cookies, AdminTests.Link(html, "转账"), null));
            // The balance link must carry this member's id.
            Assert.Equal("user/AgentSearchMemberBalanceDetails.aspx?userId=" + memberId, AdminTests.Link(html, "会员余额"));
            Assert.Contains(this.name + "m(初级会员)", this.shop.Send(this.cookies, AdminTests.Link(html, "会员余额"), null));
            // The price link goes to a rank page; only its start is fixed because the rank id is
            // not read here.
            Assert.StartsWith("user/AgentSetProductMemberPrice.aspx?rankId=", AdminTests.Link(html, "等级价格"));
            Assert.Contains("checkboxCol", this.shop.Send(this.cookies, AdminTests.Link(html, "等级价格"), null));
        }

        private int AddMember()
        {
            // Fetched first so the form and its preselected rank are at hand.
            string html = this.shop.Send(this.cookies, "user/AgentAddMember.aspx", null);
            // The first option the page renders as selected is posted as the rank, which is the
            // agent's default. A later default rank therefore changes the member's rank.
            html = this.shop.Send(this.cookies, "user/AgentAddMember.aspx", html, AdminTests.Field(html, "txtUserName"), this.name + "m", AdminTests.Field(html, "txtPassword"), "pass123",
                AdminTests.Field(html, "txtPasswordagain"), "pass123", AdminTests.Field(html, "txtEmail"), this.name + "m@example.com",
                AdminTests.Field(html, "dropMember"), Regex.Match(html, "<option selected=\"selected\" value=\"(\\d+)\">").Groups[1].Value, AdminTests.Field(html, "btnCreate"), "添加");
            Assert.Contains("创建成功", html);
            // The member's profile UserId, found through the membership table by the lowered
            // member name.
            return Convert.ToInt32(this.Sql("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.LoweredUserName = @P0", this.name + "m"));
        }

        // The administrator adds this test's user as an agent of the shop's agent rank on AddAgent (password and trade password
        // pass123, its site running a year ahead); the agent signs in. Gives its user id.
        private int SignInAsAgent()
        {
            // The expiry is a year ahead, and a greeting with the agent's name is expected after
            // sign-in.
            return this.SignInAsAgent(DateTime.Today.AddYears(1), "您好，" + this.name);
        }

        private int SignInAsAgent(DateTime expires, string signedIn)
        {
            string html;
            // The administrator signs in with a container of its own, so the agent's session stays
            // separate.
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.shop.Send(admin, "admin/member/AddAgent.aspx", null);
            html = this.shop.Send(admin, "admin/member/AddAgent.aspx", html, AdminTests.Field(html, "txtUserName"), this.name,
                AdminTests.Field(html, "txtPassword"), "pass123", AdminTests.Field(html, "txtPasswordagain"), "pass123", AdminTests.Field(html, "txtEmail"), this.name + "@example.com",
                AdminTests.Field(html, "dropAgent"), Regex.Match(html, "<option (?:selected=\"selected\" )?value=\"(\\d+)\">普通代理商<").Groups[1].Value,
                AdminTests.Field(html, "calendrExpires"), expires.ToString("yyyy-MM-dd"), AdminTests.Field(html, "btnCreate"), "添加");
            Assert.Contains("创建成功", html);
            // The expected text is checked in the sign-in response: the greeting for a valid site,
            // or the error for an expired one.
            Assert.Contains(signedIn, this.SignIn(this.cookies, this.name, "pass123"));
            // Read after a successful create, so the query finds the agent just added.
            return Convert.ToInt32(this.Sql("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.LoweredUserName = @P0", this.name));
        }

        private string SignIn(CookieContainer jar, string user, string password)
        {
            // Login page fetched with the same container the sign-in is posted from.
            string html = this.shop.Send(jar, "Login.aspx", null);
            // The verification code is asked for with the same container. The HTML returned is the
            // sign-in response that callers search.
            return this.shop.Send(jar, "Login.aspx", html, AdminTests.Field(html, "txt_Common_Login_UserName"), user,
                AdminTests.Field(html, "txt_Common_Login_Password"), password, AdminTests.Field(html, "txt_Common_Login_Validate"), AdminTests.VerifyCode(this.shop, jar),
                AdminTests.Field(html, "btn_Common_Login_Button"), "登录");
        }

        // Posts the page's form back as a link button of the given id does (the page's __doPostBack), with the fields set.
        private string PostBack(string path, string previous, string linkId, params string[] fields)
        {
            // Finds the __doPostBack call, whose quotes the page writes as &#39;, for the control
            // whose id ends with linkId, and captures the whole id. linkId is part of the pattern,
            // so characters such as $ have to come in escaped.
            string target = Regex.Match(previous, "__doPostBack\\(&#39;([^&]*" + linkId + ")&#39;").Groups[1].Value;
            // Puts the captured id into the empty __EVENTTARGET hidden field of the page copy, so
            // the post reads as a click on that control. This needs the field to render as
            // value="" exactly.
            return this.shop.Send(this.cookies, path, previous.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + target + "\""), fields);
        }

        // Posts the page's form back as a browser does for a form with a file input (multipart, the file input left empty).
        private string PostForm(string path, string previous, params string[] fields)
        {
            // The port comes from LANVOZA_PORT, or 8080 when it is unset.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/" + path);
            // Uses the agent's cookies, so the post runs in its session.
            request.CookieContainer = this.cookies;
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=LanvozaTestBoundary";
            StringBuilder body = new StringBuilder();
            // Copies the hidden inputs whose attributes come in name, id, value order. Values are
            // HTML-decoded, so "&amp;" in the page is sent as "&".
            foreach (Match hidden in Regex.Matches(previous, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                body.Append("--LanvozaTestBoundary\r\nContent-Disposition: form-data; name=\"" + hidden.Groups[1].Value + "\"\r\n\r\n" + System.Web.HttpUtility.HtmlDecode(hidden.Groups[2].Value) + "\r\n");
            }
            // The extra fields come as name/value pairs, each written as a part of its own.
            for (int i = 0; i < fields.Length; i += 2)
            {
                body.Append("--LanvozaTestBoundary\r\nContent-Disposition: form-data; name=\"" + fields[i] + "\"\r\n\r\n" + fields[i + 1] + "\r\n");
            }
            // The file input goes as an empty part with a blank filename, as a browser sends it
            // with no file chosen, followed by the closing boundary.
            body.Append("--LanvozaTestBoundary\r\nContent-Disposition: form-data; name=\"" + AdminTests.Field(previous, "fileUpload") + "\"; filename=\"\"\r\nContent-Type: application/octet-stream\r\n\r\n\r\n--LanvozaTestBoundary--\r\n");
            // Encoded as UTF-8 so the Chinese values and page state arrive intact.
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            // GetResponse throws WebException on an error status, so a failed save ends the test
            // here.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private object Sql(string text, params object[] values)
        {
            // A new connection is opened for each call and closed when the block ends.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(text, connection);
                for (int i = 0; i < values.Length; i++)
                {
                    // Values bind by position as @P0, @P1 and so on, which the query text must
                    // use.
                    command.Parameters.AddWithValue("@P" + i, values[i]);
                }
                // Gives the first column of the first row. Statements without a result set give
                // null, and a NULL column gives DBNull.
                return command.ExecuteScalar();
            }
        }


    }
}
