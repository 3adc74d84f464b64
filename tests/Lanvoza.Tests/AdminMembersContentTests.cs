/*
 * Drives the shop's back office over HTTP as a signed-in administrator, then checks each job
 * through the returned HTML and through SQL run directly on the shop's database. The constructor
 * signs in once per InstalledShop fixture and shares that cookie container across test instances
 * through two static fields. Most tests go through Submit, which fetches a page, turns short
 * control ids into posted field names with AdminTests.Field and posts the page back; pages that
 * hold a file box go through SendMultipart and PostFile instead. NewMember and NewAgent create
 * users through the same admin pages and return their profile ids. Scalar, Text and Query each
 * open a fresh connection and run one command that takes a single parameter, @p.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Microsoft.Practices.EnterpriseLibrary.Security.Cryptography;
using Xunit;

namespace Lanvoza.Tests
{
    // The administrator's member, agent, account, content, site/system and statistics jobs over HTTP, on the
    // installed shop: signed in once (AdminTests.SignIn), the administrator fills a back-office form and the
    // test checks what the job leaves on the page and in the database.
    [Collection("Installed shop")]
    public class AdminMembersContentTests
    {
        /// <summary>
        /// The fixture that the shared cookies belong to. The constructor compares it by reference,
        /// so a different InstalledShop instance causes a fresh sign-in.
        /// </summary>
        private static InstalledShop signedInShop;
        /// <summary>
        /// Cookies from the last sign-in. Every instance built for the same fixture reuses them, so
        /// all tests in the class act in one administrator session.
        /// </summary>
        private static CookieContainer signedIn;
        private readonly InstalledShop shop;
        private readonly CookieContainer cookies;

        /// <summary>
        /// xUnit builds a new instance for every test, so signing in here without the static cache
        /// would repeat the whole login, verify code included, for each test.
        /// </summary>
        public AdminMembersContentTests(InstalledShop shop)
        {
            this.shop = shop;
            // Only one constructor at a time may read or replace the shared pair. Without the
            // lock, two tests built at once could both sign in, or one could read signedIn before
            // signedInShop matches it.
            lock (typeof(AdminMembersContentTests))
            {
                if (signedInShop != shop)
                {
                    // SignIn also hands back the page it landed on; that page is not needed here,
                    // only the cookies.
                    string html;
                    signedIn = AdminTests.SignIn(shop, out html);
                    // signedInShop is set only after SignIn returns. If the sign-in throws, the
                    // cache stays unset and the next construction tries again.
                    signedInShop = shop;
                }
                // The assignment is inside the lock, so the cookies taken always come from the
                // sign-in made for this same shop.
                this.cookies = signedIn;
            }
        }

        [Fact]
        public void AddMemberCreatesAMemberOfTheChosenRank()
        {
            // Values sit at odd positions after their control ids. dropMember "1" chooses the rank
            // whose id is 1, and btnCreate carries the button's caption as a browser posts it.
            string html = this.Submit("admin/member/AddMember.aspx", "txtUserName", "am1", "txtPassword", "pass123",
                "txtPasswordagain", "pass123", "txtEmail", "am1@example.com", "dropMember", "1", "btnCreate", "添加");

            Assert.Contains("创建成功", html);
            // The user name must be new to the database for the count to be exactly 1. The view's
            // UserRank column shows which rank the page stored.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM vw_Users_FullUser WHERE UserName = @p AND UserRank = 1", "am1"));
        }

        [Fact]
        public void AddMemberGivesTheDefaultRankTheListOpensOn()
        {
            // The administrator leaves the rank list as it opens; a browser posts the option it shows chosen (else its first).
            string html = this.shop.Send(this.cookies, "admin/member/AddMember.aspx", null);
            // Singleline lets .*? run across line breaks. Being lazy, it stops at the first
            // closing select tag, so only this list's options are searched, not any later select
            // on the page.
            string list = Regex.Match(html, "<select name=\"[^\"]*dropMember\".*?</select>", RegexOptions.Singleline).Value;
            // The pattern expects the selected attribute before value, in the order the page
            // renders them. If a page wrote them the other way round, the match fails and the
            // fallback below applies.
            Match chosen = Regex.Match(list, "<option selected=\"selected\" value=\"([^\"]*)\"");
            // Without a selected option a browser posts the first one. For a list whose options
            // are 1 and 3 with none marked, rank becomes "1".
            string rank = chosen.Success ? chosen.Groups[1].Value : Regex.Match(list, "<option value=\"([^\"]*)\"").Groups[1].Value;
            // The post is built by hand rather than through Submit because the rank value comes
            // from the page just read. Each field name is resolved from that same response.
            html = this.shop.Send(this.cookies, "admin/member/AddMember.aspx", html, AdminTests.Field(html, "txtUserName"), "am2", AdminTests.Field(html, "txtPassword"), "pass123",
                AdminTests.Field(html, "txtPasswordagain"), "pass123", AdminTests.Field(html, "txtEmail"), "am2@example.com", AdminTests.Field(html, "dropMember"), rank,
                AdminTests.Field(html, "btnCreate"), "添加");

            Assert.Contains("创建成功", html);
            // Both sides go through Scalar, so a missing row reads as 0 on that side. @p is bound
            // to 1, so this selects the member rank flagged as default that is neither an agent
            // rank nor one created by a member.
            Assert.Equal(this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE IsAgentRank = 0 AND IsMemberCreated = 0 AND IsDefault = @p", 1),
                this.Scalar("SELECT UserRank FROM vw_Users_FullUser WHERE UserName = @p", "am2"));
        }

        [Fact]
        public void MemberRanksAddsARank()
        {
            // The price rule here is SalePrice multiplied by 0.9. chkIsDefault is posted with the
            // value False.
            string html = this.Submit("admin/member/MemberRanks.aspx", "txtRankName", "金牌会员", "txtRankDesc", "金牌会员",
                "txtPoint", "500", "dropPriceType", "SalePrice", "dropPriceOperateions", "*", "txtValue", "0.9", "chkIsDefault", "False",
                "btnSubmitMemberRanks", "添加");

            Assert.Contains("添加会员等级成功", html);
            // The rank's name appears as its own table cell in the list the answering page shows,
            // which proves the list was rebuilt after the add.
            Assert.Contains("<td>金牌会员</td>", html);
        }

        [Fact]
        public void AgentialRanksAddsAnAgentRank()
        {
            // txtNumberOfMemberRanks is the number of member ranks the agent may set up; here it
            // is 3. The price rule is SalePrice multiplied by 0.8.
            string html = this.Submit("admin/member/AgentialRanks.aspx", "txtRankName", "一级代理", "txtRankDesc", "一级代理",
                "txtNumberOfMemberRanks", "3", "dropPriceType", "SalePrice", "dropPriceOperateions", "*", "txtValue", "0.8",
                "btnSubmitAgentialRanks", "添加");

            Assert.Contains("添加代理商等级成功", html);
            // The name and the count sit in adjacent cells, so this checks that the 3 was stored
            // with this rank and not taken from another row.
            Assert.Contains("<td>一级代理</td><td>3</td>", html);
            // The one rank row is found where the older parts read agent ranks too, and its price page opens on it.
            int rankId = this.Scalar("SELECT RankId FROM Lanvoza_AgentialRanks WHERE Name = @p", "一级代理");
            // The agent price page is opened with that rank id; it must show the rank's name.
            Assert.Contains("一级代理", this.shop.Send(this.cookies, "admin/product/SetProductAgentPrice.aspx?rankId=" + rankId, null));
        }

        // On page 2 of the agent price page's products, the administrator picks a category of one product: the list shows it.
        [Fact]
        public void AgentPricePageShowsTheCategoryPickedFromALaterPage()
        {
            // The category is created through the admin page, then found by its name so its id can
            // be used in SQL.
            this.Submit("admin/product/AddProductCategory.aspx", "txtCategoryName", "单品分类", "btnSaveCategory", "保存");
            int categoryId = this.Scalar("SELECT CategoryId FROM Lanvoza_Categories WHERE Name = @p", "单品分类");
            // Exactly one product goes into the new category; its SKU ONE-1 is what the filtered
            // page must show.
            this.Query("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('单品', 'ONE-1', 1, 10, @p)", categoryId);
            // Eleven more products go into category 999, so the unfiltered product list runs past
            // its first page and a second page exists to pick.
            for (int i = 1; i <= 11; i++)
            {
                this.Query("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('多品', @p, 1, 10, 999)", "MANY-" + i);
            }
            // "0 = @p" bound to 0 is always true; it only gives the single parameter that Scalar
            // always binds something to refer to. MIN picks the agent rank with the lowest id.
            string path = "admin/product/SetProductAgentPrice.aspx?rankId=" + this.Scalar("SELECT MIN(RankId) FROM Lanvoza_AgentialRanks WHERE 0 = @p", 0);
            string html = this.shop.Send(this.cookies, path, null);
            // Click builds the pager's postback. The Replace then puts 2 into __EVENTARGUMENT,
            // which asks for page 2. The Replace works only if the hidden field renders with id
            // before value and with an empty value; otherwise the post goes out with no page
            // number.
            html = this.shop.Send(this.cookies, path, AdminCatalogueTests.Click(html, "pager").Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"2\""));
            // A browser posts the pager's own fields too: the page it shows.
            html = this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "pager_PageIndex"), "2", AdminTests.Field(html, "dropCategoriesSet"), categoryId.ToString());
            Assert.Contains("<td>ONE-1</td>", html);
        }

        [Fact]
        public void RankPagesRefuseARankInWords()
        {
            // A member rank without a name and with points that are no number, an agent rank whose count of member ranks
            // is no number: the pages say what is wrong and save neither.
            string html = this.Submit("admin/member/MemberRanks.aspx", "txtRankName", "", "txtRankDesc", "无名等级", "txtPoint", "很多",
                "dropPriceType", "SalePrice", "dropPriceOperateions", "*", "txtValue", "0.9", "chkIsDefault", "False", "btnSubmitMemberRanks", "添加");
            // The empty name and the non-numeric points are posted together, so one answer must
            // hold both messages.
            Assert.Contains("会员等级名称不能为空，长度限制在200个字符以内", html);
            Assert.Contains("积分错误", html);
            html = this.Submit("admin/member/AgentialRanks.aspx", "txtRankName", "无数代理", "txtRankDesc", "无数代理", "txtNumberOfMemberRanks", "几个",
                "dropPriceType", "SalePrice", "dropPriceOperateions", "*", "txtValue", "0.8", "btnSubmitAgentialRanks", "添加");
            // The agent page rejects the member rank count given as words, with its own message.
            Assert.Contains("可设置的会员等级数必须是大于0的整数", html);
            // Lanvoza_UserRanks holds member and agent ranks alike, so one count over both
            // descriptions shows that neither rank was stored. The first description is written
            // into the SQL as text, the second is bound through @p.
            Assert.Equal(0, this.Scalar("SELECT COUNT(*) FROM Lanvoza_UserRanks WHERE Description IN ('无名等级', @p)", "无数代理"));
        }

        [Fact]
        public void AddAgentCreatesAnAgentWithItsOwnMemberRank()
        {
            string name = "agent1";
            // dropAgent "2" is the agent rank id that NewAgent also uses by default;
            // calendrExpires sets the agent's expiry date.
            string html = this.Submit("admin/member/AddAgent.aspx", "txtUserName", name, "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", name + "@example.com", "dropAgent", "2", "calendrExpires", "2030-01-01", "btnCreate", "添加");

            // The agent's own default member rank is found by joining its profile to aspnet_Users
            // by MembershipUserId and matching the rank's CreatorUserId to the profile id.
            Assert.Contains("创建成功", html);
            // The new agent owns a default member rank of its own.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_UserRanks r INNER JOIN Lanvoza_UserProfile p ON p.UserId = r.CreatorUserId"
                + " INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @p AND r.IsDefault = 1", name));
        }

        [Fact]
        public void MemberUpgradedToAnAgentSignsInToTheAgentCentre()
        {
            // NewMember returns the Lanvoza_UserProfile UserId, which is the id the member list's
            // links and dialogs carry, not the aspnet_Users id.
            int userId = this.NewMember("toagent1");
            // The member list, searched for the member, links to the upgrade dialog, which makes the member an agent.
            string html = this.Submit("admin/member/ManageMembers.aspx", "txtSearchText", "toagent1", "btnSearchButton", "查询");
            Assert.Contains("javascript:ToAgent('" + userId + "');", html);
            // The dialog's fields are posted back on the search answer. txtUserId names the member
            // to upgrade, dropAgent "2" the agent rank, and calendrExpires the expiry date.
            html = this.shop.Send(this.cookies, "admin/member/ManageMembers.aspx", html, AdminTests.Field(html, "txtUserId"), userId.ToString(),
                AdminTests.Field(html, "dropAgent"), "2", AdminTests.Field(html, "calendrExpires"), "2030-01-01", AdminTests.Field(html, "btnToAgent"), "确定");
            Assert.Contains("会员到代理商成功", html);

            // A fresh container keeps the member's session apart from the administrator's cookies.
            CookieContainer agent = new CookieContainer();
            html = this.shop.Send(agent, "Login.aspx", null);
            // VerifyCode is fetched with the same container the login posts with, so the code and
            // the login share one session.
            html = this.shop.Send(agent, "Login.aspx", html, AdminTests.Field(html, "txt_Common_Login_UserName"), "toagent1", AdminTests.Field(html, "txt_Common_Login_Password"), "pass123",
                AdminTests.Field(html, "txt_Common_Login_Validate"), AdminTests.VerifyCode(this.shop, agent), AdminTests.Field(html, "btn_Common_Login_Button"), "登录");
            // The agent centre's summary shows the name followed by the agent rank's name in
            // brackets, which proves the upgrade holds for a real sign-in.
            Assert.Contains("toagent1(普通代理商)", this.shop.Send(agent, "user/AgentAccountSummary.aspx", null));
        }

        [Fact]
        public void ReChargeAddsToAMembersBalance()
        {
            int userId = this.NewMember("rc1");
            // The member is chosen through the query string; 100 is the amount added.
            string html = this.Submit("admin/member/ReCharge.aspx?userId=" + userId, "txtReCharge", "100", "txtRemark", "加款", "btnReChargeOK", "确定");

            Assert.Contains("加款成功", html);
            Assert.Contains("￥100.00", html);
            // The member is new, so the detail row with Income 100 must show a running Balance of
            // 100. Had anything been credited earlier, the Balance would be higher and Scalar
            // would not return 100.
            Assert.Equal(100, this.Scalar("SELECT Balance FROM Lanvoza_BalanceDetails WHERE UserId = @p AND Income = 100", userId));
        }

        [Fact]
        public void ReChargeForAgentAddsToAnAgentsBalance()
        {
            int agentId = this.NewAgent("agent3");

            // The agent recharge page takes the same field ids as the member one, but runs on the
            // agent's profile id.
            string html = this.Submit("admin/member/ReChargeForAgent.aspx?userId=" + agentId, "txtReCharge", "50", "txtRemark", "代理加款", "btnReChargeOK", "确定");
            Assert.Contains("加款成功", html);
            Assert.Contains("￥50.00", html);
            // The agent's account summary must show the same 50.00, so the amount reached the
            // balance as well as the answering page.
            Assert.Contains("￥50.00", this.shop.Send(this.cookies, "admin/member/AccountSummarys.aspx?userId=" + agentId, null));
        }

        [Fact]
        public void BalanceDrawRequestPaidOfflineRecordsTheExpense()
        {
            int userId = this.NewMember("dr1");
            // Scalar is used only to run the INSERT. ExecuteScalar gives null for it, which Scalar
            // turns into 0, and that result is ignored. RequestStatus 1 marks the request as still
            // in hand.
            this.Scalar("INSERT INTO Lanvoza_BalanceDrawRequest (Amount, Applicant, Remark, RequestStatus, RequestTime) VALUES (30, @p, '提现', 1, NOW())", userId);

            // Listed among the requests in hand (status 1), the request is marked paid offline.
            string html = this.Submit("admin/member/BalanceDrawRequest.aspx?DrawRequestStatus=1", "btnReCharge", "线下已付款");

            // Once the request is paid, the page that answers no longer offers any pay button.
            Assert.DoesNotContain("btnReCharge", html);
            // Paying offline must write an expense of 30 against the member, the request's amount.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_BalanceDetails WHERE UserId = @p AND Expenses = 30", userId));
            // The draw request statistics list the member's name as a link followed by the amount
            // paid.
            Assert.Contains(">dr1</a></td><td>30.00</td>", this.shop.Send(this.cookies, "admin/member/BalanceDrawRequestStatistics.aspx", null));
        }

        [Fact]
        public void BalanceDrawRequestsPaidAndRefusedShowTheirStatesAndLeaveNothingFrozen()
        {
            int userId = this.NewMember("dr2");
            // The balance is set directly to 100 so that both requests have funds to freeze.
            this.Query("UPDATE Lanvoza_UserProfile SET Balance = 100 WHERE UserId = @p", userId);
            // Two requests as the member's withdrawal page makes them, each with its frozen amount.
            this.Query("CALL spf_BalanceDraw_Request(NOW(), 31, @p, 1, '', '提现', '', @s)", userId);
            this.Query("CALL spf_BalanceDraw_Request(NOW(), 21, @p, 1, '', '提现', '', @s)", userId);

            // Among the member's requests in hand, the 31 is paid offline and the 21 refused.
            string path = "admin/member/BalanceDrawRequest.aspx?userId=" + userId + "&DrawRequestStatus=1";
            // Only this member's requests in hand are listed, so the two rows found below are
            // these two.
            string html = this.shop.Send(this.cookies, path, null);
            // (?s) lets dots cross lines, and (?:(?!</tr>).)* never passes a row's end. So the
            // button name captured is the pay button in the same row as the 31.00 cell, not one in
            // a later row.
            html = this.shop.Send(this.cookies, path, html, Regex.Match(html, "(?s)<td>31\\.00</td>(?:(?!</tr>).)*name=\"([^\"]*btnReCharge)\"").Groups[1].Value, "线下已付款");
            // The refuse post uses the answer to the pay post, whose hidden state already reflects
            // that the 31 request was paid.
            this.shop.Send(this.cookies, path, html, Regex.Match(html, "(?s)<td>21\\.00</td>(?:(?!</tr>).)*name=\"([^\"]*btnRefuse)\"").Groups[1].Value, "拒绝");

            // The status list reads 2 提现成功 and 3 提现失败.
            html = this.shop.Send(this.cookies, "admin/member/BalanceDrawRequest.aspx?userId=" + userId + "&DrawRequestStatus=2", null);
            Assert.Contains("<td>31.00</td>", html);
            Assert.DoesNotContain("<td>21.00</td>", html);
            // Status 3 lists the refused ones: the 21 appears, the 31 does not.
            html = this.shop.Send(this.cookies, "admin/member/BalanceDrawRequest.aspx?userId=" + userId + "&DrawRequestStatus=3", null);
            Assert.Contains("<td>21.00</td>", html);
            Assert.DoesNotContain("<td>31.00</td>", html);
            // 100 less the 31 paid is 69; the refused 21 comes back to the balance. The row
            // matches only if RequestBalance, the amount held, is back at 0; otherwise Scalar
            // gives 0 and the assertion fails.
            Assert.Equal(69, this.Scalar("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = @p AND RequestBalance = 0", userId));
            // Neither request leaves a freeze record behind, whether it was paid or refused.
            Assert.Equal(0, this.Scalar("SELECT COUNT(*) FROM Lanvoza_BalanceFreezeDetails WHERE UserId = @p", userId));
        }

        [Fact]
        public void EditMemberSetsTheMembersPasswordAndTheMemberSignsInWithIt()
        {
            int userId = this.NewMember("pw1");
            // The administrator is asked for no old password.
            string html = this.Submit("admin/member/EditMember.aspx?userId=" + userId, "txtNewPassWord", "newpass456", "btnEditPassWordOK", "修改登录密码");
            Assert.Contains("编辑密码成功", html);

            // A fresh container signs the member in with the new password, apart from the
            // administrator's session.
            CookieContainer member = new CookieContainer();
            html = this.shop.Send(member, "Login.aspx", null);
            html = this.shop.Send(member, "Login.aspx", html, AdminTests.Field(html, "txt_Common_Login_UserName"), "pw1", AdminTests.Field(html, "txt_Common_Login_Password"), "newpass456",
                AdminTests.Field(html, "txt_Common_Login_Validate"), AdminTests.VerifyCode(this.shop, member), AdminTests.Field(html, "btn_Common_Login_Button"), "登录");
            // The storefront greets the member by name only after a successful sign-in, so this
            // proves the new password works.
            Assert.Contains("您好，pw1", html);
        }

        [Fact]
        public void ArticleCategoryAndArticleAreAddedAndListed()
        {
            // The field ids are used exactly as the page names them; txtDisplaySequence sets the
            // category's position in lists.
            string html = this.Submit("admin/comment/ArticleCategories.aspx", "txtArticleCategoryiesName", "新闻中心", "txtDisplaySequence", "1",
                "txtArticleCategoryiesDesc", "店铺新闻", "btnSubmitArticleCategory", "添加");
            Assert.Contains("<td>新闻中心</td>", html);

            // MAX picks the newest category of that name, in case the database already holds one
            // from an earlier run.
            int categoryId = this.Scalar("SELECT MAX(CategoryId) FROM Lanvoza_ArticleCategories WHERE Name = @p", "新闻中心");
            // fcContent carries the article body as HTML, the way the page's editor posts it.
            html = this.Submit("admin/comment/AddArticle.aspx", "dropArticleCategory", categoryId.ToString(), "txtArticleTitle", "开业公告",
                "txtShortDesc", "开业", "fcContent", "<p>本店开业</p>", "btnAddArticle", "添加");
            Assert.Contains("添加文章成功", html);

            html = this.shop.Send(this.cookies, "admin/comment/ArticleList.aspx", null);
            // The article list shows the title and its category name in adjacent cells, which ties
            // the article to the category just made.
            Assert.Contains("<td>开业公告</td><td>新闻中心</td>", html);

            int articleId = this.Scalar("SELECT MAX(ArticleId) FROM Lanvoza_Articles WHERE Title = @p", "开业公告");
            // The edit page is read first because SendMultipart copies that page's hidden fields
            // into the post.
            html = this.shop.Send(this.cookies, "admin/comment/EditArticle.aspx?articleId=" + articleId, null);
            // With a null file, SendMultipart sends the file box with an empty name and no bytes,
            // as a browser does when no file is chosen.
            html = this.SendMultipart("admin/comment/EditArticle.aspx?articleId=" + articleId, html, AdminTests.Field(html, "fileUpload"), null,
                AdminTests.Field(html, "txtArticleTitle"), "开业大吉", AdminTests.Field(html, "fcContent"), "<p>开业</p>", AdminTests.Field(html, "btnAddArticle"), "保存");
            Assert.Contains("编辑文章成功", html);

            // An icon saved with the article stays when the article is saved again from the page that answered.
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
            // This second save posts the picture and starts from the answer to the first save, not
            // from a fresh page.
            html = this.SendMultipart("admin/comment/EditArticle.aspx?articleId=" + articleId, html, AdminTests.Field(html, "fileUpload"), png,
                AdminTests.Field(html, "txtArticleTitle"), "开业大吉", AdminTests.Field(html, "fcContent"), "<p>开业</p>", AdminTests.Field(html, "btnAddArticle"), "保存");
            // Text turns a NULL IconUrl or a missing row into an empty string, so the NotEqual
            // below catches both cases.
            string icon = this.Text("SELECT IconUrl FROM Lanvoza_Articles WHERE ArticleId = @p", articleId);
            Assert.NotEqual(string.Empty, icon);
            // Saved again with no file, from the page that answered. If the page dropped the
            // stored icon when no file is sent, IconUrl would change and the check below would
            // fail.
            html = this.SendMultipart("admin/comment/EditArticle.aspx?articleId=" + articleId, html, AdminTests.Field(html, "fileUpload"), null,
                AdminTests.Field(html, "txtArticleTitle"), "开业大吉", AdminTests.Field(html, "fcContent"), "<p>开业</p>", AdminTests.Field(html, "btnAddArticle"), "保存");
            Assert.Contains("编辑文章成功", html);
            Assert.Equal(icon, this.Text("SELECT IconUrl FROM Lanvoza_Articles WHERE ArticleId = @p", articleId));
        }

        [Fact]
        public void HelpCategoryAndHelpAreAddedAndListed()
        {
            // radioShowFooter True asks for the category to be shown in the page footer.
            string html = this.Submit("admin/comment/HelpCategories.aspx", "txtHelpCategoryName", "购物指南", "txtDisplaySequence", "1",
                "radioShowFooter", "True", "txtHelpCategoryDesc", "购物", "btnSubmitHelpCategory", "添加");
            Assert.Contains("添加帮助分类成功", html);

            int categoryId = this.Scalar("SELECT MAX(CategoryId) FROM Lanvoza_HelpCategories WHERE Name = @p", "购物指南");
            // The help page names its button btnAddArticle, and the success message below reads
            // the same as for articles.
            html = this.Submit("admin/comment/AddHelp.aspx", "dropHelpCategory", categoryId.ToString(), "txtHelpTitle", "如何购物",
                "txtShortDesc", "购物", "fcContent", "<p>先注册</p>", "radioShowFooter", "True", "btnAddArticle", "添加");
            Assert.Contains("添加文章成功", html);

            html = this.shop.Send(this.cookies, "admin/comment/HelpList.aspx", null);
            // Title and category name sit in adjacent cells, linking the help entry to the new
            // category.
            Assert.Contains("<td>如何购物</td><td>购物指南</td>", html);

            // MAX picks the newest entry with that title; EditHelp takes that id in its query
            // string.
            int helpId = this.Scalar("SELECT MAX(HelpId) FROM Lanvoza_Helps WHERE Title = @p", "如何购物");
            html = this.Submit("admin/comment/EditHelp.aspx?helpId=" + helpId, "txtHelpTitle", "怎样购物", "fcContent", "<p>先注册</p>",
                "radioShowFooter", "True", "btnEditHelp", "保存");
            // Exactly one entry now carries the new title, so the edit renamed the entry and did
            // not add a second one.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_Helps WHERE Title = @p", "怎样购物"));
        }

        [Fact]
        public void AddAfficheCreatesANoticeThatEditAfficheShows()
        {
            string html = this.Submit("admin/comment/AddAffiche.aspx", "txtAfficheTitle", "春节放假", "fcContent", "<p>放假七天</p>", "btnAddAffiche", "添加");
            Assert.Contains("添加公告成功", html);

            // The notice is found by its title; EditAffiche takes the id in its query string.
            int afficheId = this.Scalar("SELECT MAX(AfficheId) FROM Lanvoza_Affiche WHERE Title = @p", "春节放假");
            html = this.shop.Send(this.cookies, "admin/comment/EditAffiche.aspx?afficheId=" + afficheId, null);
            // The edit page fills the title box with the stored title, which proves the notice was
            // saved.
            Assert.Contains("value=\"春节放假\"", html);
        }

        [Fact]
        public void FriendlyLinksAddsALink()
        {
            // txtaddDisplaySequence orders the link in the list; radioShowLinks True shows it.
            string html = this.Submit("admin/store/FriendlyLinks.aspx", "txtaddTitle", "示例网站", "txtaddLinkUrl", "http://example.com",
                "txtaddDisplaySequence", "1", "radioShowLinks", "True", "btnSubmitLinks", "添加");

            Assert.Contains("添加友情链接成功", html);
            Assert.Contains("<td>示例网站</td>", html);
        }

        [Fact]
        public void VotesAddsAPollWithItsItems()
        {
            // txtValues holds one poll item per line, here two items separated by a line feed.
            string html = this.Submit("admin/store/Votes.aspx", "txtAddVoteName", "您喜欢哪种手机", "txtMaxCheck", "1", "txtValues", "直板\n翻盖", "btnAddVote", "添加");

            Assert.Contains("添加投票成功", html);
            // The second item appearing as a cell of its own shows that the text was split into
            // separate items.
            Assert.Contains("<td>翻盖</td>", html);
        }

        [Fact]
        public void VotesRefusesAPollWithoutANameInWords()
        {
            // Everything matches the successful add except the empty name.
            string html = this.Submit("admin/store/Votes.aspx", "txtAddVoteName", "", "txtMaxCheck", "1", "txtValues", "直板\n翻盖", "btnAddVote", "添加");

            Assert.Contains("投票名称不能为空", html);
            // The success message must be absent, so a page that showed both messages would still
            // fail.
            Assert.DoesNotContain("添加投票成功", html);
        }

        [Fact]
        public void SiteContentSavesTheSearchKeywords()
        {
            // SiteContent holds a file box, so its form is posted as multipart, with no file
            // chosen.
            string html = this.shop.Send(this.cookies, "admin/store/SiteContent.aspx", null);
            html = this.SendMultipart("admin/store/SiteContent.aspx", html, AdminTests.Field(html, "fileUpload"), null,
                AdminTests.Field(html, "txtSiteName"), "测试网店", AdminTests.Field(html, "txtSearchMetaKeywords"), "演示手机网店",
                AdminTests.Field(html, "btnChangeSiteSet"), "保存站点设置");

            Assert.Contains("class=\"success\"", html);
            // Settings are stored as XML in Lanvoza_SiteSettings. The LIKE pattern, wrapped in %,
            // is bound through @p and finds the keywords anywhere in that XML.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_SiteSettings WHERE SettingsXml LIKE @p", "%演示手机网店%"));
        }

        [Fact]
        public void SalesSettingsSavesTheReferralDeduct()
        {
            // Orders stay unconfirmed (as a new shop has it), so the checkout tests' orders still wait for payment.
            this.Submit("admin/sales/SalesSettings.aspx", "ynrblAutoConfirmOrder", "False", "txtReferralDeduct", "5", "btnChangeSalesSettings", "保存");

            // A fresh load shows the saved deduct formatted with two decimals, so 5 reads back as
            // 5.00.
            string html = this.shop.Send(this.cookies, "admin/sales/SalesSettings.aspx", null);
            Assert.Contains("value=\"5.00\"", html);
        }

        [Fact]
        public void RegistrationSettingsSavesTheMinimumWithdrawal()
        {
            // Besides the minimum withdrawal, the page takes the password recovery mode and the
            // terms of service text, which are posted too.
            string html = this.Submit("admin/store/RegistrationSettings.aspx", "txtMinDrawMoney", "50", "dropPasswordRecovery", "EmailPassword",
                "fkTermsOfService", "<p>服务条款</p>", "btnChangeRegistrationSettings", "保存");
            Assert.Contains("class=\"success\"", html);

            html = this.shop.Send(this.cookies, "admin/store/RegistrationSettings.aspx", null);
            // The minimum reads back without decimals, unlike the deduct on the sales settings
            // page.
            Assert.Contains("value=\"50\"", html);
        }

        [Fact]
        public void DisallowedNamesAddsAName()
        {
            string html = this.Submit("admin/store/ManageDisallowedNames.aspx", "txtName", "kefu", "btnCreate", "添加");

            Assert.Contains("创建成功", html);
            // The saved name appears in a label whose id ends in an underscore and a row number.
            Assert.Matches("lblName_\\d+\">kefu<", html);
        }

        [Fact]
        public void RolesAddsADepartmentWithPermissionsAndAManagerInIt()
        {
            string html = this.Submit("admin/store/Roles.aspx", "txtRoleName", "客服部", "txtRoleDesc", "客服", "btnSubmitRoles", "添加");
            Assert.Contains("添加角色成功", html);

            // The role id is read with Text rather than Scalar because it is not fetched as an
            // integer.
            string roleId = this.Text("SELECT RoleId FROM aspnet_Roles WHERE RoleName = @p", "客服部");
            // "on" is what a browser posts for a ticked checkbox that has no value attribute.
            html = this.Submit("admin/store/RolePermissions.aspx?roleId=" + roleId, "cbSummary", "on", "btnSet", "保存");
            Assert.Contains("设置成功", html);
            // After the save, the answering page renders the summary checkbox with the checked
            // attribute following its name.
            Assert.Matches("id=\"[^\"]*cbSummary\" type=\"checkbox\" name=\"[^\"]*\" checked", html);

            // dropRole takes the id of the department just created.
            html = this.Submit("admin/store/AddManager.aspx", "txtUserName", "kefu1", "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", "kefu1@example.com", "dropRole", roleId, "btnCreate", "添加");
            Assert.Contains("创建成功", html);
            // The new manager must sit in two roles, the general Manager role and the new
            // department, so the count is 2.
            Assert.Equal(2, this.Scalar("SELECT COUNT(*) FROM aspnet_Users u INNER JOIN aspnet_UsersInRoles ur ON ur.UserId = u.UserId"
                + " INNER JOIN aspnet_Roles r ON r.RoleId = ur.RoleId WHERE u.UserName = @p AND r.RoleName IN ('Manager', '客服部')", "kefu1"));
            // The department's member list shows the new manager as a cell of its own.
            Assert.Contains("<td>kefu1</td>", this.shop.Send(this.cookies, "admin/store/UserInRoles.aspx?roleId=" + roleId, null));

            // EditManager takes the profile UserId, found by joining the profile to aspnet_Users
            // by MembershipUserId.
            string path = "admin/store/EditManager.aspx?userid=" + this.Scalar("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @p", "kefu1");
            html = this.shop.Send(this.cookies, path, null);
            // The profile form holds an avatar file box, so it is posted as multipart with no
            // file; gender "1" picks that option.
            html = this.SendMultipart(path, html, AdminTests.Field(html, "uploadedAvatar"), null, AdminTests.Field(html, "txtRealName"), "客服小李",
                AdminTests.Field(html, "txtprivateEmail"), "kefu1@example.com", AdminTests.Field(html, "gender"), "1", AdminTests.Field(html, "btnEditProfile"), "保存个人资料");
            Assert.Contains("编辑管理员资料成功", html);

            // The administrator sets its password without the old one; an empty one is refused.
            html = this.shop.Send(this.cookies, path, null);
            Assert.Contains("更新密码失败", this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "txtNewPassWord"), "", AdminTests.Field(html, "btnEditPassWordOK"), "修改密码"));
            Assert.Contains("编辑管理员密码成功", this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "txtNewPassWord"), "newpass456", AdminTests.Field(html, "btnEditPassWordOK"), "修改密码"));
        }

        [Fact]
        public void RolesRefusesAnEditedNameTooLongInWords()
        {
            // A department is added first so that there is a row whose name can be edited.
            this.Submit("admin/store/Roles.aspx", "txtRoleName", "售后部", "txtRoleDesc", "售后", "btnSubmitRoles", "添加");
            string html = this.shop.Send(this.cookies, "admin/store/Roles.aspx", null);
            // Click is given the row's text, so the edit link it uses is the one in the row of
            // this department.
            html = this.shop.Send(this.cookies, "admin/store/Roles.aspx", AdminCatalogueTests.Click(html, "lkbEdit", ">售后部<"));
            // The update is clicked on the page in edit mode, with a name of 101 characters posted
            // in the edit box.
            html = this.shop.Send(this.cookies, "admin/store/Roles.aspx", AdminCatalogueTests.Click(html, "lkbUpdate"), AdminTests.Field(html, "txtRoleNames"), new string('x', 101));

            Assert.Contains("角色名称错误", html);
            // The department keeps its old name exactly once, so the long name was not saved.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM aspnet_Roles WHERE RoleName = @p", "售后部"));
        }

        [Fact]
        public void EditMemberSavesTheProfile()
        {
            int userId = this.NewMember("em1");
            // gender "1" picks that option; the address text contains a comma on purpose.
            string html = this.Submit("admin/member/EditMember.aspx?userId=" + userId, "txtRealName", "张三", "txtprivateEmail", "em1@example.com",
                "txtAddress", "1 Jianguo Road, Beijing", "gender", "1", "btnEditProfile", "保存个人资料");

            Assert.Contains("编辑资料成功", html);
            // The user name is written into the SQL as text, while the real name is bound through
            // @p.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM vw_Users_FullUser WHERE UserName = 'em1' AND RealName = @p", "张三"));
            // The member list's export writes the address with its comma as one field.
            html = this.Submit("admin/member/ManageMembers.aspx", "txtSearchText", "em1", "exportFieldsCheckBoxList\\$0", "UserName", "exportFieldsCheckBoxList\\$7", "Address",
                "btnExport", "导出");
            // The line sits between CRLFs, with each field in double quotes, so the comma inside
            // the address stays within one field.
            Assert.Contains("\r\n\"em1\",\"1 Jianguo Road, Beijing\"\r\n", html);
        }

        [Fact]
        public void AgentListAndMembersUnderAnAgentShowThem()
        {
            // The agent is added without an expiry date, unlike NewAgent.
            this.Submit("admin/member/AddAgent.aspx", "txtUserName", "agent2", "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", "agent2@example.com", "dropAgent", "2", "btnCreate", "添加");
            Assert.Contains("<td>agent2</td>", this.shop.Send(this.cookies, "admin/member/ManageAgents.aspx", null));
            // The agent list's export writes an address with a comma as one field.
            this.Query("UPDATE Lanvoza_UserProfile SET Address = '1 Jianguo Road, Beijing' WHERE MembershipUserId = (SELECT UserId FROM aspnet_Users WHERE UserName = @p)", "agent2");
            string exported = this.Submit("admin/member/ManageAgents.aspx", "txtSearchText", "agent2", "exportFieldsCheckBoxList\\$0", "UserName", "exportFieldsCheckBoxList\\$7", "Address",
                "btnExport", "导出");
            // The export quotes each field, as the member export does, so the address stays one
            // field.
            Assert.Contains("\r\n\"agent2\",\"1 Jianguo Road, Beijing\"\r\n", exported);

            // A member of the agent: under it, of the member rank the agent owns.
            int memberId = this.NewMember("km1");
            // The agent's profile id is looked up so that its own member rank can be found by
            // CreatorUserId.
            int agentId = this.Scalar("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @p", "agent2");
            // This expects one rank created by the agent, the one the AddAgent page made for it.
            int rankId = this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE CreatorUserId = @p", agentId);
            // Only ids taken from the database are joined into the SQL text; the member's id goes
            // through @p.
            this.Query("UPDATE Lanvoza_UserProfile SET ParentUserId = " + agentId + ", UserRank = " + rankId + " WHERE UserId = @p", memberId);
            // The page of members under agents lists the member once it has a parent agent and
            // that agent's rank.
            string html = this.shop.Send(this.cookies, "admin/member/ManageMembersForAgent.aspx", null);
            Assert.Contains("<td>km1</td>", html);
        }

        [Fact]
        public void BalanceDetailsListAMembersRecharge()
        {
            int userId = this.NewMember("bd1");
            // 88 is added through the recharge page, with "充值" as the remark.
            this.Submit("admin/member/ReCharge.aspx?userId=" + userId, "txtReCharge", "88", "txtRemark", "充值", "btnReChargeOK", "确定");

            // Up to today, as the page fills the end date in: today's trades are in.
            string html = this.Submit("admin/member/BalanceDetails.aspx?userId=" + userId, "calendarEnd", DateTime.Today.ToString("yyyy-MM-dd"),
                "btnQueryBalanceDetails", "查询");
            // The cells read income, an empty expense cell, the balance after the trade, and the
            // remark.
            Assert.Contains("<td>88.00</td><td>&nbsp;</td><td>88.00</td><td>充值</td>", html);
            Assert.Contains(">bd1</a></td>", this.shop.Send(this.cookies, "admin/member/BalanceDetailsStatistics.aspx", null));
            // The report comes back as text, one line per member starting with the name and a
            // comma.
            Assert.Contains("\r\nbd1,", this.Submit("admin/member/BalanceDetailsStatistics.aspx", "btnCreateReport", "生成报表"));
        }

        [Fact]
        public void DeductRequestDetailsListAnAgentsCommission()
        {
            // As the commission modules write them: type 1 an agent's commission, type 2 a referrer's.
            int userId = this.NewMember("dd1");
            // Type 1 with 12.5 on order T1001 is what the agent commission page must list.
            this.Query("INSERT INTO Lanvoza_DeductRequest (DeductDate, DeductType, DeductValues, OrderId, UserId) VALUES (NOW(), 1, 12.5, 'T1001', @p)", userId);

            // Type 2 with 3.5 on order T2002 must appear only on the other commission page.
            this.Query("INSERT INTO Lanvoza_DeductRequest (DeductDate, DeductType, DeductValues, OrderId, UserId) VALUES (NOW(), 2, 3.5, 'T2002', @p)", userId);

            string html = this.shop.Send(this.cookies, "admin/member/DeductRequestDetails.aspx?userId=" + userId, null);
            // Amounts are shown with two decimals, so 12.5 reads as 12.50.
            Assert.Contains("<td>T1001</td><td>12.50</td>", html);
            Assert.DoesNotContain("T2002", html);
            // DeductDetails shows the type 2 entry, formatted the same way.
            Assert.Contains("<td>T2002</td><td>3.50</td>", this.shop.Send(this.cookies, "admin/member/DeductDetails.aspx?userId=" + userId, null));
        }

        [Fact]
        public void ManagersListTheAdministrator()
        {
            // The installer's administrator name, as the fixture reports it, appears in a span in
            // the managers list.
            Assert.Contains(">" + this.shop.Admin + "</span>", this.shop.Send(this.cookies, "admin/store/Managers.aspx", null));
        }

        [Fact]
        public void DateTimeSettingsSavesTheTimeFormat()
        {
            // dropTimeFormat takes the format string itself as its option value.
            string html = this.Submit("admin/store/DateTimeSettings.aspx", "dropTimeFormat", "HH:mm:ss", "btnChangeDateTimeSettings", "保存");

            Assert.Contains("class=\"success\"", html);
            // A fresh load marks the saved format as the selected option.
            Assert.Contains("<option selected=\"selected\" value=\"HH:mm:ss\">", this.shop.Send(this.cookies, "admin/store/DateTimeSettings.aspx", null));
        }

        [Fact]
        public void EmailSettingsSavesTheSmtpServer()
        {
            // Port, sender address and throttle are posted along with the SMTP server.
            string html = this.Submit("admin/tools/EmailSettings.aspx", "txtSmtpServer", "smtp.example.com", "txtSmtpPortNumber", "25",
                "txtAdminEmailAddress", "shop@example.com", "txtEmailThrottle", "10", "btnChangeEmailSettings", "保存");

            Assert.Contains("class=\"success\"", html);
            // The server name is found anywhere in the stored settings XML.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_SiteSettings WHERE SettingsXml LIKE @p", "%smtp.example.com%"));
        }

        [Fact]
        public void IPBanningsBansAnAddress()
        {
            // The address is posted as text in the ban box.
            string html = this.Submit("admin/store/IPBannings.aspx", "txtIPAddress", "10.1.2.3", "btnAddIPAddress", "添加");

            Assert.Contains("添加禁止IP成功", html);
            // The dots in the pattern match any character, so the check is loose on the address
            // text.
            Assert.Matches("lblIPAddress_\\d+\">10.1.2.3<", html);
        }

        [Fact]
        public void OperationLogShowsWhatTheAdministratorDid()
        {
            // Creating a notice is an action that the operation log records under the notice's
            // title.
            this.Submit("admin/comment/AddAffiche.aspx", "txtAfficheTitle", "日志测试", "fcContent", "<p>日志</p>", "btnAddAffiche", "添加");

            // The log shows the action and the title in one cell.
            Assert.Contains("<td>创建公告：日志测试</td>", this.shop.Send(this.cookies, "admin/tools/ManageLogs.aspx", null));
        }

        [Fact]
        public void OperationLogFindsTodaysEntryBetweenTodaysDates()
        {
            this.Submit("admin/comment/AddAffiche.aspx", "txtAfficheTitle", "日期日志", "fcContent", "<p>日志</p>", "btnAddAffiche", "添加");

            // Both ends of the range are today's date, yyyy-MM-dd, so the query covers exactly
            // today's entries.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.Contains("<td>创建公告：日期日志</td>", this.Submit("admin/tools/ManageLogs.aspx", "calenderFromDate", today, "calenderToDate", today, "btnQueryLogs", "查询"));
        }

        [Fact]
        public void SystemLogsJobsAndExceptionsAreShown()
        {
            // Each page is checked for its grid or section by the id it renders with, including
            // its control prefix.
            Assert.Contains("id=\"ctl03___grdSystemLogs\"", this.shop.Send(this.cookies, "admin/tools/SystemLogs.aspx", null));
            Assert.Contains("id=\"ctl03___grdSharedThreadJob\"", this.shop.Send(this.cookies, "admin/tools/JobsReports.aspx", null));
            Assert.Contains("class=\"exceptionsreports\"", this.shop.Send(this.cookies, "admin/tools/ExceptionsReports.aspx", null));
        }

        [Fact]
        public void DeletingTheTickedExceptionsWithNoneTickedKeepsTheLog()
        {
            // The exception row is identified by its hash, passed through @p, so it can be counted
            // afterwards.
            this.Query("INSERT INTO Lanvoza_Exceptions (ExceptionHash, Category, ExceptionMessage, PathAndQuery, DateCreated, DateLastOccurred) VALUES (@p, 0, '未勾选', '/none.aspx', NOW(), NOW())", "none-ticked");

            string html = this.shop.Send(this.cookies, "admin/tools/ExceptionsReports.aspx", null);
            // The delete link is clicked with no row ticked.
            this.shop.Send(this.cookies, "admin/tools/ExceptionsReports.aspx", AdminCatalogueTests.Click(html, "lkbtnDeleteCheck"));

            // The row is still there, so a delete with nothing ticked removes nothing.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_Exceptions WHERE ExceptionHash = @p", "none-ticked"));
        }

        [Fact]
        public void SaleStatisticsShowTheShopsVisitsAndOrders()
        {
            // The analysis page shows the total of product visits and the count of non-temporary
            // orders.
            string html = this.shop.Send(this.cookies, "admin/sales/SaleTargetAnalyse.aspx", null);

            // IFNULL makes an empty product table sum to 0, not NULL, since Scalar would throw on
            // a NULL value.
            Assert.Contains("<td>" + this.Scalar("SELECT IFNULL(SUM(VistiCounts), 0) FROM Lanvoza_Products", null) + "</td><td>"
                + this.Scalar("SELECT COUNT(*) FROM Lanvoza_Orders WHERE IsTemporary = 0", null) + "</td>", html);
            Assert.Contains("id=\"ctl03___grdOrderLineItem\"", this.shop.Send(this.cookies, "admin/sales/SaleList.aspx", null));
            // The monthly totals grid lists months, and a cell holding 12 must appear somewhere
            // after the grid's name.
            Assert.Matches("grdMonthSaleTotalStatistics(?s:.*)<td>12</td>", this.shop.Send(this.cookies, "admin/sales/SaleTotalStatistics.aspx", null));
        }

        [Fact]
        public void AdminSummaryCountsWhatAwaitsAnAnswer()
        {
            // The counts are read before and after the inserts, so rows that other tests leave
            // behind cancel out.
            string before = this.shop.Send(this.cookies, "admin/AdminSummary.aspx", null);
            // A question, a guestbook entry and a message to the shop each wait for an answer; one more of each is answered or read.
            this.Query("INSERT INTO Lanvoza_ProductConsultations (ProductId, UserId, UserName, ConsultationText, ConsultationDate) VALUES (1, 0, @p, '有货吗', NOW())", "问者");
            // The second question has reply text, user and date, so it counts as answered.
            this.Query("INSERT INTO Lanvoza_ProductConsultations (ProductId, UserId, UserName, ConsultationText, ConsultationDate, ReplyText, ReplyUserId, ReplyDate)"
                + " VALUES (1, 0, @p, '包邮吗', NOW(), '包邮', 1, NOW())", "问者");
            this.Query("INSERT INTO Lanvoza_LeaveComments (UserId, UserName, Title, PublishContent, PublishDate) VALUES (0, @p, '待回复', '何时到货', NOW())", "访客");
            this.Query("INSERT INTO Lanvoza_LeaveComments (UserId, UserName, Title, PublishContent, PublishDate) VALUES (0, @p, '已回复', '何时发货', NOW())", "访客");
            // The reply row is tied to the newest guestbook entry titled 已回复 by MAX(LeaveId), so
            // only that one entry counts as answered.
            this.Query("INSERT INTO Lanvoza_LeaveCommentReplys (LeaveId, UserId, ReplyTitle, ReplyContent, ReplyDate) SELECT MAX(LeaveId), 1, '回复', '明天', NOW() FROM Lanvoza_LeaveComments WHERE Title = @p", "已回复");
            // Two messages in one statement, one unread and one read; @p fills both titles.
            this.Query("INSERT INTO Lanvoza_ReceivedMessages (AddresserId, AddresseeId, Title, PublishContent, PublishDate, IsRead) VALUES (1, 0, @p, '未读', NOW(), 0), (1, 0, @p, '已读', NOW(), 1)", "来信");

            string after = this.shop.Send(this.cookies, "admin/AdminSummary.aspx", null);
            foreach (string figure in new string[] { "待回复留言", "待回复咨询", "未读站内信" })
            {
                // Each figure rises by exactly 1: only the new unanswered or unread item counts,
                // not its answered or read twin.
                Assert.Equal(Figure(before, figure) + 1, Figure(after, figure));
            }
        }

        // A count the dashboard shows (0 when it shows none).
        private static int Figure(string summary, string label)
        {
            // The number in its red span is optional in the pattern. A label shown with no red
            // span leaves the group empty, and the method then returns 0.
            string value = Regex.Match(summary, label + "：(?:<span class=\"colorRed\">(\\d+)</span>)?").Groups[1].Value;
            // A label missing from the page also gives an empty group, and so also 0.
            return value.Length == 0 ? 0 : int.Parse(value);
        }

        [Fact]
        public void ProductSaleStatisticsListTheDemoProducts()
        {
            // The first row (by buy percentage; other tests' orders may rank their products first) names a catalogue product.
            string first = Regex.Match(this.shop.Send(this.cookies, "admin/sales/ProductSaleStatistics.aspx", null), "<td>([^<]+)</td><td>\\d+</td>").Groups[1].Value;
            // HtmlDecode undoes the page's entity encoding before the name is compared with the
            // catalogue.
            Assert.NotEqual(0, this.Scalar("SELECT COUNT(*) FROM Lanvoza_Products WHERE ProductName = @p", HttpUtility.HtmlDecode(first)));
            // The ranking page renders its grid with the same id as the statistics grid, and that
            // id is what is checked.
            Assert.Contains("id=\"ctl03___grdProductSaleStatistics\"", this.shop.Send(this.cookies, "admin/sales/ProductSaleRanking.aspx", null));
        }

        [Fact]
        public void UserStatisticsCountTheShopsUsers()
        {
            // Adding a member makes sure today's count includes at least the one created here.
            this.NewMember("us1");
            string html = this.shop.Send(this.cookies, "admin/sales/UserStatistics.aspx", null);

            // Members only, as 客户 > 会员 lists them: not the installer's admin (added today too) nor the agents.
            Assert.Matches("<td>\\d+</td><td>" + this.Scalar("SELECT COUNT(*) FROM Lanvoza_Members", null) + "</td>\\s*</tr>", html);
            // 最近七天新增会员: seven bars up to today's, which counts the members added today (us1 among them).
            Match chart = Regex.Match(html, "lables=([^&\"]*)&(?:amp;)?values=([^\"]*)\" id=\"[^\"]*imgChartOfSevenDay\"");
            // Both parameters are lists separated by '|', one entry per day, the oldest first.
            string[] days = chart.Groups[1].Value.Split('|'), counts = chart.Groups[2].Value.Split('|');
            Assert.Equal(7, days.Length);
            // The seventh label is today's date as MM-dd.
            Assert.Equal(DateTime.Today.ToString("MM-dd"), days[6]);
            // The last value must equal the count of members created since midnight, which proves
            // the chart includes today.
            Assert.Equal(this.Scalar("SELECT COUNT(*) FROM Lanvoza_Members m INNER JOIN vw_Users_FullUser f ON f.hi_UserId = m.UserId WHERE f.CreateDate >= CURDATE()", null).ToString(), counts[6]);
            Assert.Contains("id=\"ctl03___grdProductSaleStatistics\"", this.shop.Send(this.cookies, "admin/sales/MemberRanking.aspx", null));
            // The order statistics page states the total order count in its sentence.
            Assert.Contains("查询结果共" + this.Scalar("SELECT COUNT(*) FROM Lanvoza_Orders", null) + "个订单", this.shop.Send(this.cookies, "admin/sales/UserOrderStatistics.aspx", null));
        }

        [Fact]
        public void OnlineServiceAddsAContact()
        {
            // dropShopType "1" picks the contact type; the account number is posted as text.
            string html = this.Submit("admin/store/OnlineService.aspx", "txtServiceName", "小王", "dropShopType", "1", "txtServiceAccount", "12345678",
                "txtaddDisplaySequence", "1", "radioShowLinks", "True", "btnSubmit", "添加");

            // The list shows the name and the account in adjacent cells.
            Assert.Contains("<td>小王</td><td>12345678</td>", html);
        }

        [Fact]
        public void SendMessageReachesTheChosenMember()
        {
            int userId = this.NewMember("ms1");
            // The content holds a plus sign, which the check further down follows through the
            // query string.
            string html = this.Submit("admin/comment/SendMessage.aspx", "txtTitle", "新品通知", "txtContent", "买一+送一", "btnRefer", "下一步");

            // The next step finds the member; the message goes to the one ticked.
            string path = "admin/comment/" + HttpUtility.HtmlDecode(Regex.Match(html, "action=\"(SendMessageSelectUser.aspx[^\"]*)\"").Groups[1].Value);
            html = this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "txtSearchUserName"), "ms1", AdminTests.Field(html, "btnSearchButton"), "查询");
            // The checkbox's name is taken from the row whose user cell reads ms1, so only this
            // member is ticked.
            string box = Regex.Match(html, "name=\"([^\"]*checkboxCol)\" /></td><td>ms1</td>").Groups[1].Value;
            // "on" is posted as a browser does for the ticked box, with the send-to-selected
            // button.
            html = this.shop.Send(this.cookies, path, html, box, "on", AdminTests.Field(html, "btnSendSelect"), "发送给选中会员");

            Assert.Contains("class=\"success\"", html);
            // The member receives exactly one message with this title.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_ReceivedMessages WHERE Title = '新品通知' AND AddresseeId = @p", userId));
            // The content comes through the query string as typed: the plus sign stays.
            Assert.Equal("买一+送一", this.Text("SELECT PublishContent FROM Lanvoza_ReceivedMessages WHERE Title = '新品通知' AND AddresseeId = @p", userId));
            // The sent list shows the title and the addressee in adjacent cells.
            Assert.Contains("<td>新品通知</td><td>ms1</td>", this.shop.Send(this.cookies, "admin/comment/SendedMessages.aspx", null));
        }

        // Eleven members found by the user picker fill its first page of ten; page 2, picked on its pager, shows the eleventh.
        [Fact]
        public void UserPickerShowsThePagePickedOnItsPager()
        {
            // The "00" format gives pick01 to pick11, so each name has exactly two digits and
            // matches the pattern below.
            for (int i = 1; i <= 11; i++)
            {
                this.NewMember("pick" + i.ToString("00"));
            }
            string path = "admin/sales/SelectUser.aspx?target=txtUserId";
            // The search text "pick" finds all eleven new members.
            string html = this.Submit(path, "txtUserName", "pick", "btnSearch", "查询");
            // The first page holds ten of them.
            Assert.Equal(10, Regex.Matches(html, "<td>pick\\d\\d</td>").Count);
            // As on the agent price page, the pager's postback is sent with 2 as its event
            // argument.
            html = this.shop.Send(this.cookies, path, AdminCatalogueTests.Click(html, "pager").Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"2\""));
            // The second page holds the one left over.
            Assert.Single(Regex.Matches(html, "<td>pick\\d\\d</td>"));
        }

        [Fact]
        public void EmailTempletIsEditedAndListed()
        {
            // emailType in the query string picks the template; the subject, body and priority are
            // posted.
            string html = this.Submit("admin/tools/EditEmailTemplet.aspx?emailType=OrderPay", "txtEmailSubject", "订单已付款通知",
                "fcContent", "<p>已付款</p>", "priority", "Normal", "btnSaveEmailTemplet", "保存");
            Assert.Contains("保存邮件模板成功", html);

            // The template list shows the type and the new subject in adjacent cells.
            Assert.Contains("<td>OrderPay</td><td>订单已付款通知</td>", this.shop.Send(this.cookies, "admin/tools/EmailTemplets.aspx", null));
        }

        [Fact]
        public void EtaoFeedSavesTheSellerId()
        {
            string html = this.shop.Send(this.cookies, "admin/tools/EtaoFeedIndex.aspx", null);
            // The page holds a file box for a verify file, so it is posted as multipart with no
            // file.
            html = this.SendMultipart("admin/tools/EtaoFeedIndex.aspx", html, AdminTests.Field(html, "fudVerifyFile"), null,
                AdminTests.Field(html, "txtSellerId"), "seller123", AdminTests.Field(html, "rdobltIsCreateFeed"), "False", AdminTests.Field(html, "btnSave"), "保存");

            Assert.Contains("保存成功。", html);
            // A fresh load shows the saved seller id in its box.
            Assert.Contains("value=\"seller123\"", this.shop.Send(this.cookies, "admin/tools/EtaoFeedIndex.aspx", null));
        }

        [Fact]
        public void CnzzStatisticsWithoutAnAccountGoesToItsSetUpPage()
        {
            // The page answers with an error status once its redirect is followed, so the fetch
            // throws a WebException.
            WebException e = Assert.Throws<WebException>(() => this.shop.Send(this.cookies, "admin/tools/FindCnzzStatistics.aspx", null));
            // The request follows redirects, so ResponseUri is the page finally reached, the
            // set-up page.
            Assert.EndsWith("/admin/tools/CnzzStatistics.aspx", e.Response.ResponseUri.AbsolutePath);
        }

        [Fact]
        public void OpenIdServicesOfferTheQQPlugin()
        {
            Assert.Contains("<td>QQOpenNotify</td>", this.shop.Send(this.cookies, "admin/tools/OpenIdServices.aspx", null));
        }

        [Fact]
        public void MemberAddedWithTheForumConfiguredIsInTheForumAndSignsIntoIt()
        {
            string html = this.shop.Send(this.cookies, "admin/tools/IntegrationForum.aspx", null);
            // The forum integration page lists the forum type as a cell.
            Assert.Contains("<td>DISCUZ!NT</td>", html);
            // The ticks make the name new on each run; the same name prefixed with "a" names the
            // agent.
            string name = "fm" + DateTime.Now.Ticks % 100000000;
            int agentId = this.NewAgent("a" + name);

            // The forum's database as the stand-in holds it (stubs/DiscuzNTForum), integration on.
            int forumId = this.Scalar("SELECT MIN(IntegrationForumId) FROM Lanvoza_IntegrationForum", null);
            // The forum's database address uses the SQL port the fixture reports; rblIsOff "1" is
            // posted with the other settings.
            html = this.Submit("admin/tools/IntegrationDZSetting.aspx?IntegrationForumId=" + forumId, "txtForumName", "本店论坛", "txtForumURL", "http://127.0.0.1/forum/",
                "txtDataSource", "127.0.0.1," + this.shop.SqlPort, "txtInitialCatalog", "DiscuzNT", "txtUserID", "lanvoza", "txtPassword", "lanvoza",
                "txtTableprefix", "dnt_", "txtPasswordkey", "forumkey", "rblIsOff", "1", "btnIntegrationDZSetting", "保存");
            Assert.Contains("成功设置DISCUZ!NT论坛整合信息", html);

            // The member is added after integration is set up, so adding it must also create the
            // forum user.
            int memberId = this.NewMember(name);
            // Each call opens its own connection to the forum database. That lets the same lookup
            // run once before the delete and once after it.
            Func<object> forumUid = () =>
            {
                using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=DiscuzNT"))
                {
                    connection.Open();
                    SqlCommand command = new SqlCommand("SELECT uid FROM dnt_users WHERE username = @p", connection);
                    command.Parameters.AddWithValue("@p", name);
                    // The first uid whose user name matches, or null when no row does.
                    return command.ExecuteScalar();
                }
            };
            object uid = forumUid();
            Assert.NotNull(uid);

            // Signing in on the storefront signs into the forum too (its cookie "dnt"): the login page's form posts to
            // ValidateLogin.ashx first.
            CookieContainer member = new CookieContainer();
            Assert.Contains("request.open(\"POST\", \"/ValidateLogin.ashx\"", this.shop.Send(member, "Login.aspx", null));
            // ValidateLogin.ashx answers with a small JSON object. The post is built from the name
            // and password alone, with an empty previous page.
            Assert.Equal("{\"Status\":\"OK\"}", this.shop.Send(member, "ValidateLogin.ashx", "", "username", name, "password", "pass123"));
            // The cookie is looked up under the site's base address, built from LANVOZA_PORT or
            // 8080, as PostFile builds it.
            Cookie dnt = member.GetCookies(new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/"))["dnt"];
            // The dnt cookie holds the forum's uid for the member, followed by an ampersand.
            Assert.Contains("userid=" + uid + "&", dnt.Value);

            // As a member of an agent, deleted by its row on the agents' members page, it leaves the forum too.
            this.Query("UPDATE Lanvoza_UserProfile SET ParentUserId = " + agentId + ", UserRank = (SELECT RankId FROM Lanvoza_UserRanks WHERE CreatorUserId = "
                + agentId + ") WHERE UserId = @p", memberId);
            // Searching by name leaves the member as the grid's first row.
            html = this.Submit("admin/member/ManageMembersForAgent.aspx", "txtUserName", name, "btnSearchButton", "查询");
            // Delete$0 is the grid's delete command for row 0, that first row.
            html = this.shop.Send(this.cookies, "admin/member/ManageMembersForAgent.aspx", AdminCatalogueTests.Click(html, "grdMemberList")
                .Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"Delete$0\""));
            Assert.Contains("删除成功", html);
            // After the delete, the forum holds no user of that name either.
            Assert.Null(forumUid());
        }

        [Fact]
        public void SiteKeyIsBackedUpAndRestoredAndCertificatePageSaysThereIsNone()
        {
            // The backup is the key the installer wrote (web.config's Key, then IV), under the password given.
            string html = this.shop.Send(this.cookies, "admin/store/BackUpKey.aspx", null);
            // PostFile returns the raw bytes of the answer, which here is the backup file itself.
            byte[] backup = this.PostFile("admin/store/BackUpKey.aspx", html, null, null, null, AdminTests.Field(html, "txtBackupPassWord"), "keypass", AdminTests.Field(html, "btnBackupOK"), "备份");
            string config = File.ReadAllText(this.shop.WebConfig);
            // The installed key is the base64 Key value from web.config, followed by the IV.
            List<byte> key = new List<byte>(Convert.FromBase64String(Regex.Match(config, "key=\"Key\" value=\"([^\"]+)\"").Groups[1].Value));
            key.AddRange(Convert.FromBase64String(Regex.Match(config, "key=\"IV\" value=\"([^\"]+)\"").Groups[1].Value));
            // KeyManager.RestoreKey reads the backup stream with the password, and DecryptedKey
            // gives the bytes archived in it.
            byte[] archived = KeyManager.RestoreKey(new MemoryStream(backup), "keypass", DataProtectionScope.CurrentUser).DecryptedKey;
            Assert.Equal(key.ToArray(), archived);

            // Restored with a wrong password it is refused; with its own it is the site's key again.
            html = this.shop.Send(this.cookies, "admin/store/RestoreKey.aspx", null);
            // The wrong password gets the failure message. The answer is decoded as UTF-8 because
            // PostFile returns bytes.
            Assert.Contains("恢复密钥失败", Encoding.UTF8.GetString(this.PostFile("admin/store/RestoreKey.aspx", html, AdminTests.Field(html, "keyFileUpLoad"), "shop.key", backup,
                AdminTests.Field(html, "txtRestorePassWord"), "wrong", AdminTests.Field(html, "btnRestoreOK"), "恢复")));
            // Both restore posts use the same page read earlier, so the second does not depend on
            // the state left by the first.
            Assert.Contains("恢复密钥成功", Encoding.UTF8.GetString(this.PostFile("admin/store/RestoreKey.aspx", html, AdminTests.Field(html, "keyFileUpLoad"), "shop.key", backup,
                AdminTests.Field(html, "txtRestorePassWord"), "keypass", AdminTests.Field(html, "btnRestoreOK"), "恢复")));
            html = this.shop.Send(this.cookies, "admin/store/BackUpKey.aspx", null);
            // A second backup under another password must hold the same key, so the restore put
            // back the site's own key.
            backup = this.PostFile("admin/store/BackUpKey.aspx", html, null, null, null, AdminTests.Field(html, "txtBackupPassWord"), "again", AdminTests.Field(html, "btnBackupOK"), "备份");
            Assert.Equal(archived, KeyManager.RestoreKey(new MemoryStream(backup), "again", DataProtectionScope.CurrentUser).DecryptedKey);

            // The page read here is also the one the certificate upload posts back on.
            Assert.Contains("当前网店还没有证书", html = this.shop.Send(this.cookies, "admin/store/Certificate.aspx", null));

            // A certificate restored through the upload is backed up byte for byte, bytes that are no text included.
            byte[] certificate = { 0x30, 0x82, 0xFF, 0xFE, 0x80, 0x00, 0xC3, 0x28 };
            try
            {
                html = Encoding.UTF8.GetString(this.PostFile("admin/store/Certificate.aspx", html, AdminTests.Field(html, "cerFileUpLoad"), "shop.cer", certificate,
                    AdminTests.Field(html, "btnRestore"), "恢复证书"));
                // The backup is read with PostFile, so its bytes come back untouched by any text
                // decoding.
                Assert.Equal(certificate, this.PostFile("admin/store/Certificate.aspx", html, null, null, null, AdminTests.Field(html, "btnBackup"), "备份证书"));
            }
            finally
            {
                // The stored certificate file beside web.config is deleted even when an assertion
                // fails, so the shop is left without a certificate, as the check above expects.
                File.Delete(Path.Combine(Path.GetDirectoryName(this.shop.WebConfig), "Storage", "Certificates.cer"));
            }
        }

        [Fact]
        public void AdPositionAndAnAdInItAreAdded()
        {
            // dropShopType "5" picks the position's kind; fcContent holds its HTML.
            string html = this.Submit("admin/store/AddAdvPositions.aspx", "txtUpdateAdvPositionName", "首页横幅", "dropShopType", "5",
                "fcContent", "<p>广告</p>", "btnAddAdvPosition", "添加");
            Assert.Contains("成功的添加了广告位", html);
            // The positions list writes the name followed by a space inside the cell.
            Assert.Contains("<td>首页横幅 </td>", this.shop.Send(this.cookies, "admin/store/AdvPositions.aspx", null));

            // A one-pixel PNG as the ad's picture.
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
            // The newest position of that name is the one the ads are added to.
            string path = "admin/store/Advertisements.aspx?advPositionId=" + this.Scalar("SELECT MAX(AdvPositionId) FROM Lanvoza_AdvPositions WHERE AdvPositionName = @p", "首页横幅");
            html = this.shop.Send(this.cookies, path, null);
            // The picture goes in the uploadedImageUrl file box, named ad.png by SendMultipart.
            html = this.SendMultipart(path, html, AdminTests.Field(html, "uploadedImageUrl"), png, AdminTests.Field(html, "txtAddAdvertisementName"), "夏季促销",
                AdminTests.Field(html, "txtNavigateUrl"), "http://example.com", AdminTests.Field(html, "btnAddAdvertisement"), "添加");
            Assert.Contains("添加广告成功", html);
            Assert.Contains("<td>夏季促销</td>", html);
            // The list binds the picture column through the ad's ImageUrl.
            Assert.Matches("src=\"/Storage/master/ad/[^\"]+\\.png\"", html);
        }

        [Fact]
        public void GuestbookReplyIsSavedThroughTheCallback()
        {
            this.Query("INSERT INTO Lanvoza_LeaveComments (UserId, UserName, Title, PublishContent, PublishDate) VALUES (0, @p, '发货时间', '什么时候发货', NOW())", "访客");
            // MAX picks the entry just inserted, by its title.
            int leaveId = this.Scalar("SELECT MAX(LeaveId) FROM Lanvoza_LeaveComments WHERE Title = @p", "发货时间");
            string html = this.shop.Send(this.cookies, "admin/comment/ManageLeaveComments.aspx", null);
            // The guestbook page shows the entry's title in bold.
            Assert.Contains("<strong>发货时间</strong>", html);

            // The page's reply dialog calls back the list with the leave id, the title and the content.
            html = this.shop.Send(this.cookies, "admin/comment/ManageLeaveComments.aspx", html, "__ASPNETCALLBACKID", "ctl03$_$CB_dlstLeaveComments",
                AdminTests.Field(html, "leave"), "radiobtnOpenLeave", "__ASPNETCALLBACKPARAM", "ReplyRefer", "__ASPNETCALLBACKPARAM", leaveId.ToString(),
                "__ASPNETCALLBACKPARAM", "回复：发货时间", "__ASPNETCALLBACKPARAM", "今天发货");
            // Exactly one reply with that content is stored against the entry.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_LeaveCommentReplys WHERE ReplyContent = '今天发货' AND LeaveId = @p", leaveId));
        }

        [Fact]
        public void AddGlobalManagerCreatesASystemAdministrator()
        {
            // No role list is posted; the page gives the user its roles itself.
            string html = this.Submit("admin/store/AddGlobalManager.aspx", "txtUserName", "boss1", "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", "boss1@example.com", "btnCreate", "添加");

            Assert.Contains("创建成功", html);
            // The user must be in both the Manager and the SystemAdministrator roles, so the count
            // is 2.
            Assert.Equal(2, this.Scalar("SELECT COUNT(*) FROM aspnet_Users u INNER JOIN aspnet_UsersInRoles ur ON ur.UserId = u.UserId"
                + " INNER JOIN aspnet_Roles r ON r.RoleId = ur.RoleId WHERE u.UserName = @p AND r.RoleName IN ('Manager', 'SystemAdministrator')", "boss1"));
        }

        [Fact]
        public void ReceivedMessageIsAnsweredThroughTheCallback()
        {
            int userId = this.NewMember("rm1");
            // The message is from the member, addressed to 0, and unread.
            this.Query("INSERT INTO Lanvoza_ReceivedMessages (AddresserId, AddresseeId, Title, PublishContent, PublishDate, IsRead) VALUES (@p, 0, '咨询', '有货吗', NOW(), 0)", userId);
            int messageId = this.Scalar("SELECT MAX(ReceiveMessageId) FROM Lanvoza_ReceivedMessages WHERE AddresserId = @p", userId);
            string html = this.shop.Send(this.cookies, "admin/comment/ReceivedMessages.aspx", null);
            Assert.Contains("<td>咨询</td><td>有货吗</td>", html);

            // The grid's callback takes MessageRefer, the message id, the reply title, the reply
            // content and the member's id, in that order.
            this.shop.Send(this.cookies, "admin/comment/ReceivedMessages.aspx", html, "__ASPNETCALLBACKID", "ctl03$_$GridCallBack",
                "__ASPNETCALLBACKPARAM", "MessageRefer", "__ASPNETCALLBACKPARAM", messageId.ToString(), "__ASPNETCALLBACKPARAM", "回复：咨询",
                "__ASPNETCALLBACKPARAM", "有货", "__ASPNETCALLBACKPARAM", userId.ToString());
            // The reply is stored as a sent message linked to the received message's id.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_SendedMessages WHERE PublishContent = '有货' AND ReceiveMessageId = @p", messageId));
        }

        [Fact]
        public void KidMemberRanksRenamesAnAgentsMemberRank()
        {
            // An agent of an agent rank at 8 (the older parts' discount rate out of 10): the member rank AddAgent made for it is renamed.
            this.Query("INSERT INTO Lanvoza_UserRanks (Name, IsAgentRank, DiscountRate) VALUES (@p, 1, 8)", "金牌代理");
            // The rank's id is found through Lanvoza_AgentialRanks and passed as NewAgent's rank.
            int agentId = this.NewAgent("agent4", this.Scalar("SELECT RankId FROM Lanvoza_AgentialRanks WHERE Name = @p", "金牌代理"));
            string path = "admin/member/KidMemberRanks.aspx?userId=" + agentId;
            string html = this.shop.Send(this.cookies, path, null);
            // The edit link's name is resolved from the page, and its caption is posted as the
            // value.
            html = this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "lkbEdit"), "编辑");
            // The rank is given a new name and a discount of 9, and is set as default.
            html = this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "txtRankName"), "银牌会员", AdminTests.Field(html, "txtDiscountRate"), "9",
                AdminTests.Field(html, "chkIsDefault"), "True", AdminTests.Field(html, "btnSubmitMemberRanks"), "添加");

            Assert.Contains("<td>银牌会员</td>", html);
            // The renamed rank belongs to the agent, found by CreatorUserId in
            // Lanvoza_MemberRanks.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_MemberRanks WHERE Name = '银牌会员' AND CreatorUserId = @p", agentId));
            // Its default is among the agent's ranks: the shop's default member rank stays the default.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_UserRanks WHERE IsDefault = 1 AND Name = @p", "普通会员"));
        }

        [Fact]
        public void EditAgentSavesTheExpiryOfAgentsThatBindNoDomain()
        {
            // Two agents that bind no domain: neither holds a site url, so saving one is not refused as the other's.
            int[] agents = { this.NewAgent("agent5"), this.NewAgent("agent6") };
            foreach (int agentId in agents)
            {
                // radlIsUrlBindApproved False leaves the domain unbound; the expiry is set to a
                // fixed date.
                string html = this.Submit("admin/member/EditAgent.aspx?userId=" + agentId, "calExpires", "2031-06-30", "radlIsUrlBindApproved", "False",
                    "btnEditManagerAccount", "保存账号信息");

                Assert.Contains("编辑账户成功", html);
                // The saved row must have the new expiry and an empty or NULL site url; IFNULL
                // makes both read as empty.
                Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_UserProfile WHERE Agent_Expires = '2031-06-30' AND IFNULL(Agent_SiteUrl, '') = '' AND UserId = @p", agentId));
            }
        }

        // The rank lists of EditMember and EditAgent hold the shop's member ranks and agent ranks.
        [Fact]
        public void EditMemberAndEditAgentListTheRanks()
        {
            string html = this.shop.Send(this.cookies, "admin/member/EditMember.aspx?userId=" + this.NewMember("rank1"), null);
            // Any options may come before it, but the list must contain option 1 named 普通会员.
            Assert.Matches("name=\"[^\"]*drpMemberRankList\"[^>]*>(\\s*<option[^>]*>[^<]*</option>)*\\s*<option value=\"1\">普通会员</option>", html);
            html = this.shop.Send(this.cookies, "admin/member/EditAgent.aspx?userId=" + this.NewAgent("rankagent1"), null);
            // The agent page's list must contain option 2 named 普通代理商.
            Assert.Matches("name=\"[^\"]*drpAgentRankList\"[^>]*>(\\s*<option[^>]*>[^<]*</option>)*\\s*<option value=\"2\">普通代理商</option>", html);
        }

        [Fact]
        public void AccountSummaryShowsAMembersBalance()
        {
            int userId = this.NewMember("as1");
            // 66 is added through the recharge page.
            this.Submit("admin/member/ReCharge.aspx?userId=" + userId, "txtReCharge", "66", "txtRemark", "加款", "btnReChargeOK", "确定");

            string html = this.shop.Send(this.cookies, "admin/member/AccountSummarys.aspx?userId=" + userId, null);
            // The summary shows the name followed by an opening bracket, as on the agent centre.
            Assert.Contains("as1(", html);
            // The balance appears with the currency sign and two decimals.
            Assert.Contains("￥66.00", html);
        }

        [Fact]
        public void EmailToUserQueuesAMailOnceEmailIsSetUp()
        {
            this.NewMember("eu1");
            // AdminTests.SetUpEmail configures the mail settings before the send, with the same
            // cookies.
            AdminTests.SetUpEmail(this.shop, this.cookies);

            // radSendOne sends to the one user found by the search text.
            string html = this.Submit("admin/tools/EmailToUser.aspx", "sendTo", "radSendOne", "txtSearchText", "eu1", "txtSubject", "新品上市",
                "fcEmailContent", "<p>欢迎选购</p>", "btnSendButton", "发送");
            // The page reports one user mailed.
            Assert.Contains("成功向1个用户发送了邮件", html);
        }

        [Fact]
        public void SetIndexHtmlWritesTheHomePageAndRemovesIt()
        {
            string html = this.Submit("admin/store/SetIndexHtml.aspx", "btnOpenIndexHtml", "生成静态首页");
            Assert.Contains("首页真静态开通成功", html);
            // The static home page is written as index.htm beside web.config.
            string file = Path.Combine(Path.GetDirectoryName(this.shop.WebConfig), "index.htm");
            // The file holds a complete page, ending with its closing html tag.
            Assert.Contains("</html>", File.ReadAllText(file));

            // Closing posts back on the answer to the opening, with the close button.
            html = this.shop.Send(this.cookies, "admin/store/SetIndexHtml.aspx", html, AdminTests.Field(html, "btnCloseIndexHtml"), "关闭静态首页");
            Assert.Contains("关闭首页真静态成功", html);
            // Closing removes the file.
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void TQOnLineServerSetSavesTheCode()
        {
            // The code is enabled and saved in the settings XML.
            string html = this.Submit("admin/store/TQOnLineServerSet.aspx", "ynrblEnableTQ", "True", "txtTQCode", "TQ-10001", "btnSet", "保存");

            Assert.Contains("设置成功", html);
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_SiteSettings WHERE SettingsXml LIKE @p", "%TQ-10001%"));

            // The second code holds a backslash; the C# string escapes it as two.
            html = this.Submit("admin/store/TQOnLineServerSet.aspx", "ynrblEnableTQ", "True", "txtTQCode", "TQ\\10002", "btnSet", "保存");
            // The answer shows the code with its backslash in the textarea.
            Assert.Contains("TQ\\10002</textarea>", html);
        }

        [Fact]
        public void AddManagerListsTheNewManager()
        {
            this.Submit("admin/store/Roles.aspx", "txtRoleName", "售后部", "txtRoleDesc", "售后", "btnSubmitRoles", "添加");
            // The role id is read back by the department's name.
            string roleId = this.Text("SELECT RoleId FROM aspnet_Roles WHERE RoleName = @p", "售后部");
            string html = this.Submit("admin/store/AddManager.aspx", "txtUserName", "kefu2", "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", "kefu2@example.com", "dropRole", roleId, "btnCreate", "添加");

            Assert.Contains("创建成功", html);
            // The managers list shows the new manager in a span.
            Assert.Contains(">kefu2</span>", this.shop.Send(this.cookies, "admin/store/Managers.aspx", null));
        }

        [Fact]
        public void PollOptionIsAddedToAPoll()
        {
            // The poll is inserted directly, with one answer allowed.
            this.Query("INSERT INTO Lanvoza_Votes (VoteName, IsBackup, MaxCheck) VALUES (@p, 0, 1)", "您用哪种系统");
            // VoteItems takes the poll's id in its query string.
            string path = "admin/store/VoteItems.aspx?VoteId=" + this.Scalar("SELECT MAX(VoteId) FROM Lanvoza_Votes WHERE VoteName = @p", "您用哪种系统");
            string html = this.Submit(path, "txtAddVoteItemName", "安卓", "btnAddVoteItem", "添加");

            Assert.Contains("添加投票项成功", html);
            Assert.Contains("<td>安卓</td>", html);
            // A fresh load names the poll in the page's heading.
            Assert.Contains("投票“您用哪种系统”的选项", this.shop.Send(this.cookies, path, null));
        }

        [Fact]
        public void AdPositionIsRenamedAndResized()
        {
            // The position starts at 100 by 50.
            this.Query("INSERT INTO Lanvoza_AdvPositions (AdvPositionName, ShowType, Width, Height) VALUES (@p, 1, 100, 50)", "侧栏广告");
            int id = this.Scalar("SELECT MAX(AdvPositionId) FROM Lanvoza_AdvPositions WHERE AdvPositionName = @p", "侧栏广告");
            // The new name, the show type and a size of 200 by 300 are posted.
            string html = this.Submit("admin/store/EditAdvPositions.aspx?AdvPositionId=" + id, "txtUpdateAdvPositionName", "右侧栏广告", "dropShopType", "1",
                "txtWidth", "200", "txtHeight", "300", "btnUpdateAdvPosition", "保存");

            Assert.Contains("更新广告位置成功", html);
            // The position, found by its new name, now has a width of 200.
            Assert.Equal(200, this.Scalar("SELECT Width FROM Lanvoza_AdvPositions WHERE AdvPositionName = @p", "右侧栏广告"));
        }

        [Fact]
        public void ChosenThemeIsSavedAndTheStorefrontKeepsItsSkins()
        {
            string html = this.shop.Send(this.cookies, "admin/store/ManageThemes.aspx", null);
            // The theme list offers the default theme by its label.
            Assert.Contains(">默认主题</label>", html);

            // The stored theme is set apart from the one the site holds in memory, so that only the page's save puts "default" back.
            this.Query("UPDATE Lanvoza_SiteSettings SET SettingsXml = REPLACE(SettingsXml, '<DefaultTheme>default<', '<DefaultTheme>none<') WHERE ApplicationName = @p", "Lanvoza");
            try
            {
                // The first theme radio's value is taken from the page and posted as chosen.
                html = this.shop.Send(this.cookies, "admin/store/ManageThemes.aspx", html, "rbCheckThemes", Regex.Match(html, "name=\"rbCheckThemes\" value=\"([^\"]+)\"").Groups[1].Value,
                    AdminTests.Field(html, "btnManageThemesOK"), "使用选中的主题");
                Assert.Contains("管理主题成功", html);
                // The stored XML holds "default" again, which only the page's save could have
                // written.
                Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_SiteSettings WHERE SettingsXml LIKE @p", "%<DefaultTheme>default</DefaultTheme>%"));
                // An anonymous visit to the home page still shows its product section in the
                // theme.
                Assert.Contains("推荐商品", this.shop.Send(new CookieContainer(), "Default.aspx", null));
            }
            finally
            {
                // The stored name is put back even when an assertion fails, in case the save did
                // not do it.
                this.Query("UPDATE Lanvoza_SiteSettings SET SettingsXml = REPLACE(SettingsXml, '<DefaultTheme>none<', '<DefaultTheme>default<') WHERE ApplicationName = @p", "Lanvoza");
            }
        }

        [Fact]
        public void ManagerWithoutTheRightIsSentToAccessDenied()
        {
            this.Submit("admin/store/Roles.aspx", "txtRoleName", "仓管部", "txtRoleDesc", "仓管", "btnSubmitRoles", "添加");
            // The manager is put in the new department, which has no rights set.
            this.Submit("admin/store/AddManager.aspx", "txtUserName", "cangguan", "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", "cangguan@example.com", "dropRole", this.Text("SELECT RoleId FROM aspnet_Roles WHERE RoleName = @p", "仓管部"), "btnCreate", "添加");
            CookieContainer manager = new CookieContainer();
            // A fresh container signs the manager in through the admin login page with its own
            // verify code.
            string html = this.shop.Send(manager, "admin/AdminLogin.aspx", null);
            this.shop.Send(manager, "admin/AdminLogin.aspx", html, AdminTests.Field(html, "txtAdminName"), "cangguan", AdminTests.Field(html, "txtAdminPassWord"), "pass123",
                AdminTests.Field(html, "txtCode"), AdminTests.VerifyCode(this.shop, manager), AdminTests.Field(html, "btnAdminLogin"), "登录");

            // The new department holds no rights: the theme page sends the manager on.
            Assert.Contains("用户“cangguan”没有访问后台管理的权限", this.shop.Send(manager, "admin/store/ManageThemes.aspx", null));
        }

        [Fact]
        public void UnknownShipperIsReportedNotFound()
        {
            // A shipper id that does not exist gets the page's not-found message.
            Assert.Contains("您要查看的内容不存在或已被删除", this.shop.Send(this.cookies, "admin/sales/EditShipper.aspx?ShipperId=999999", null));
        }

        [Fact]
        public void AdminErrorShowsTheErrorOfItsIdAndLeadsBack()
        {
            // ErrorId 13 shows the access error message.
            string html = this.shop.Send(this.cookies, "admin/AdminError.aspx?ErrorId=13", null);
            Assert.Contains("您没有访问该页面的权限", html);
            // The back button leads to the summary, known by its on-sale count.
            Assert.Contains("productNumbOnSale", this.shop.Send(this.cookies, "admin/AdminError.aspx?ErrorId=13", html, AdminTests.Field(html, "btnBak"), "返回"));
        }

        // Posts the page back as a browser does a form holding a file box (multipart), with the file given (or none).
        private string SendMultipart(string path, string previous, string fileField, byte[] file, params string[] fields)
        {
            // The file is named ad.png when bytes are given and has an empty name otherwise; the
            // answer is decoded as UTF-8.
            return Encoding.UTF8.GetString(this.PostFile(path, previous, fileField, file == null ? "" : "ad.png", file, fields));
        }

        // The same with the file named as given (no file part when fileField is null); gives the answer as it came.
        private byte[] PostFile(string path, string previous, string fileField, string fileName, byte[] file, params string[] fields)
        {
            // The ticks keep the boundary from repeating across posts.
            string boundary = "----lanvoza" + DateTime.Now.Ticks;
            StringBuilder body = new StringBuilder();
            List<string> all = new List<string>();
            // Copies the previous page's hidden inputs, so the page state goes back with the post.
            // The pattern needs the attributes in the order type, name, id, value.
            foreach (Match hidden in Regex.Matches(previous, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                all.Add(hidden.Groups[1].Value);
                // HtmlDecode restores the raw values that the page encoded in its attributes.
                all.Add(HttpUtility.HtmlDecode(hidden.Groups[2].Value));
            }
            // The caller's pairs follow the hidden ones, so a caller's value for the same name is
            // posted after the page's own.
            all.AddRange(fields);
            // Names sit at even positions and values at odd ones; an odd count would fail at all[i
            // + 1].
            for (int i = 0; i < all.Count; i += 2)
            {
                // Each field is one part, ending with CRLF after its value.
                body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + all[i] + "\"\r\n\r\n" + all[i + 1] + "\r\n");
            }
            if (fileField != null)
            {
                body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName
                    + "\"\r\nContent-Type: " + (file == null ? "application/octet-stream" : "image/png") + "\r\n\r\n");
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/" + path);
            // The administrator's cookies are always used, whatever container the test holds.
            request.CookieContainer = this.cookies;
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());
            // When a file part is open, a CRLF must end its bytes before the closing boundary. A
            // body without a file already ends with the CRLF of its last field.
            byte[] end = Encoding.UTF8.GetBytes((fileField == null ? "--" : "\r\n--") + boundary + "--\r\n");
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
                // A null file writes zero bytes, leaving an empty file part.
                stream.Write(file ?? new byte[0], 0, file == null ? 0 : file.Length);
                stream.Write(end, 0, end.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (MemoryStream answer = new MemoryStream())
            {
                // The answer is copied raw, so binary downloads such as the key backup come back
                // byte for byte.
                response.GetResponseStream().CopyTo(answer);
                return answer.ToArray();
            }
        }

        // Adds a member on the admin's AddMember page; gives its user id.
        private int NewMember(string name)
        {
            // Each new member gets password pass123 and rank 1.
            this.Submit("admin/member/AddMember.aspx", "txtUserName", name, "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", name + "@example.com", "dropMember", "1", "btnCreate", "添加");
            // The profile's UserId is found through aspnet_Users by name; a name that is not found
            // gives 0.
            return this.Scalar("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @p", name);
        }

        // Adds an agent (of the shop's agent rank unless another is given, its site running until 2030) on the admin's AddAgent
        // page; gives its user id.
        private int NewAgent(string name, int rankId = 2)
        {
            // Each agent gets password pass123 and an expiry of 2030-01-01.
            this.Submit("admin/member/AddAgent.aspx", "txtUserName", name, "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", name + "@example.com", "dropAgent", rankId.ToString(), "calendrExpires", "2030-01-01", "btnCreate", "添加");
            return this.Scalar("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @p", name);
        }

        // Opens the page, then posts it back with the named fields (ids as the skin names them) set.
        private string Submit(string path, params string[] idsAndValues)
        {
            // The page's GET supplies the names to resolve and the state to post back.
            string html = this.shop.Send(this.cookies, path, null);
            // A copy is made so the caller's array keeps its short ids.
            string[] fields = (string[])idsAndValues.Clone();
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Only even positions, the ids, are replaced by the field names found on the page.
                fields[i] = AdminTests.Field(html, fields[i]);
            }
            return this.shop.Send(this.cookies, path, html, fields);
        }

        private int Scalar(string sql, object value)
        {
            // No row gives null, which Convert.ToInt32 turns into 0; a NULL value comes as DBNull
            // and throws.
            return Convert.ToInt32(this.Query(sql, value));
        }

        private string Text(string sql, object value)
        {
            // Both null and DBNull become an empty string.
            return Convert.ToString(this.Query(sql, value));
        }

        private object Query(string sql, object value)
        {
            // Each call opens a new connection to the fixture's database, so nothing is shared
            // between queries.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                // A null value is bound as DBNull, so @p becomes SQL NULL.
                command.Parameters.AddWithValue("@p", value ?? DBNull.Value);
                // Gives the first column of the first row; INSERT, UPDATE and CALL give null,
                // which callers ignore.
                return command.ExecuteScalar();
            }
        }
    }
}
