using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lanvoza.Tests
{
    // A visitor reads what the shop publishes (articles, notices, help, polls) and uses the pages around the demo
    // products of the installer fixture (brand, images, reviews, questions, group, panic and package sales, sharing).
    // What the admin or a member would have added is added through the program's own procedures and SQL.
    [Collection("Installed shop")]
    public class StorefrontContentTests
    {
        private readonly InstalledShop shop;
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly string mark = (DateTime.Now.Ticks % 1000000).ToString("D6");

        public StorefrontContentTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void VisitorReadsArticlesOfACategory()
        {
            int category = this.Create("spb_ArticleCategory_CreateUpdateDelete", "SELECT MAX(CategoryId) FROM Lanvoza_ArticleCategories", "@Name", "新闻" + this.mark);
            this.Create("spb_Article_CreateUpdateDelete", null, "@CategoryId", category, "@Title", "开业" + this.mark, "@Description", "摘要",
                "@Content", "<p>开业正文</p>", "@AddedDate", new DateTime(2026, 1, 1), "@UserId", 0);
            int second = this.Create("spb_Article_CreateUpdateDelete", "SELECT MAX(ArticleId) FROM Lanvoza_Articles", "@CategoryId", category,
                "@Title", "促销" + this.mark, "@Description", "摘要", "@Content", "促销正文", "@AddedDate", new DateTime(2026, 2, 1), "@UserId", 0);

            // The home page's article link leads to the article centre, which lists the categories.
            string html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "", null), "文章"), null);
            Assert.Contains("href=\"/AllArticles.aspx?CategoryId=" + category + "\">", html);
            html = this.shop.Send(this.cookies, "AllArticles.aspx?CategoryId=" + category, null);
            Assert.Contains("href=\"/ArticleDetails.aspx?articleId=" + second + "\">促销" + this.mark + "</a>", html);
            Assert.Contains("开业" + this.mark, html);

            html = this.shop.Send(this.cookies, "ArticleDetails.aspx?articleId=" + second, null);
            Assert.Contains("<h1>促销" + this.mark + "</h1>", html);
            Assert.Contains("促销正文", html);
            // The older neighbour in the same category is offered as the next article.
            Assert.Matches("下一篇：</span><a [^>]*>开业" + this.mark + "</a>", html);
        }

        [Fact]
        public void VisitorReadsANotice()
        {
            int affiche = this.Create("spb_Affiche_CreateUpdateDelete", "SELECT MAX(AfficheId) FROM Lanvoza_Affiche", "@Title", "放假" + this.mark,
                "@Content", "十月一日至七日放假", "@AddedDate", DateTime.Now, "@UserId", 0);
            Assert.Contains("href=\"/AffichesDetails.aspx?affichesId=" + affiche + "\">放假" + this.mark + "</a>", this.shop.Send(this.cookies, "Default.aspx", null));
            string html = this.shop.Send(this.cookies, "AffichesDetails.aspx?affichesId=" + affiche, null);
            Assert.Contains("<h1>放假" + this.mark + "</h1>", html);
            Assert.Contains("十月一日至七日放假", html);
        }

        [Fact]
        public void VisitorReadsTheHelpCentre()
        {
            int category = this.Create("spb_HelpCategory_CreateUpdateDelete", "SELECT MAX(CategoryId) FROM Lanvoza_HelpCategories", "@Name", "新手" + this.mark);
            int help = this.Create("spb_Help_CreateUpdateDelete", "SELECT MAX(HelpId) FROM Lanvoza_Helps", "@CategoryId", category,
                "@Title", "怎样购物" + this.mark, "@Description", "购物流程", "@Content", "<p>先加入购物车</p>", "@UserId", 0);
            // The home page's help link leads to the help centre, which lists the help; a category lists its own.
            string html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "", null), "帮助"), null);
            Assert.Contains("href=\"/HelpDetails.aspx?helpId=" + help + "\">怎样购物" + this.mark + "</a>", html);
            Assert.Contains("共1条记录", this.shop.Send(this.cookies, "AllHelps.aspx?CategoryId=" + category, null));
            html = this.shop.Send(this.cookies, "HelpDetails.aspx?helpId=" + help, null);
            Assert.Contains("<h1>怎样购物" + this.mark + "</h1>", html);
            Assert.Contains("<p>先加入购物车</p>", html);
        }

        [Fact]
        public void VisitorBrowsesABrand()
        {
            // The demo products are of the demo brand 1, which the brands the home page leads to list; no product is of a brand 2.
            Assert.Contains("<a href=\"Brand.aspx?brandId=1\">演示品牌</a>", this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "", null), "品牌"), null));
            string html = this.shop.Send(this.cookies, "Brand.aspx?brandId=1", null);
            Assert.Contains("<h1>演示品牌</h1>", html);
            Assert.Contains("href=\"/ProductDetails.aspx?productId=1\">演示手机 A</a>", html);
            Assert.Contains("演示手机 B", html);
            Assert.DoesNotContain("演示手机", this.shop.Send(this.cookies, "Brand.aspx?brandId=2", null));
        }

        [Fact]
        public void VisitorReadsAProductsReviews()
        {
            // A member's review (a discussion, without a rating) as the review form's own INSERT (ProductCatalog.AddProductReview) leaves it.
            using (SqlConnection connection = this.Open())
            {
                this.Scalar(connection, "INSERT INTO Lanvoza_ProductReviews (ProductId, UserId, ReviewText, RatingValue, ReviewTitle, ReviewDate,ReviewType,IsTopReview,ReviewLastDate)"
                    + " VALUES(@P0, 0, @P1, NULL, @P2, @P3, 2, 0, @P3)", 2, "待机很长" + this.mark, "好评" + this.mark, DateTime.Now);
            }
            string html = this.shop.Send(this.cookies, "ProductReviews.aspx?ProductId=2", null);
            Assert.Contains("<b>好评" + this.mark + "</b>", html);
            Assert.Contains("待机很长" + this.mark, html);
            Assert.DoesNotContain("好评" + this.mark, this.shop.Send(this.cookies, "ProductReviews.aspx?ProductId=1", null));
        }

        [Fact]
        public void VisitorSeesAReviewsRepliesButNotItsReports()
        {
            // A member's reply (ReplyType 1) and another's report (2, which the admin's reported list reads) of one review.
            using (SqlConnection connection = this.Open())
            {
                this.Scalar(connection, "INSERT INTO Lanvoza_ProductReviews (ProductId, UserId, ReviewText, ReviewTitle, ReviewDate, ReviewType, IsTopReview, ReviewLastDate)"
                    + " VALUES(2, 0, '待机', @P0, @P1, 2, 0, @P1)", "有回复" + this.mark, DateTime.Now);
                this.Scalar(connection, "INSERT INTO Lanvoza_ProductReviewReplys (ReviewId, UserId, ReplyType, ReplyContent, ReplyDate) SELECT ReviewId, 0, 1, @P1, @P2 FROM Lanvoza_ProductReviews WHERE ReviewTitle = @P0;"
                    + "INSERT INTO Lanvoza_ProductReviewReplys (ReviewId, UserId, ReplyType, ReplyContent, ReplyDate) SELECT ReviewId, 0, 2, @P3, @P2 FROM Lanvoza_ProductReviews WHERE ReviewTitle = @P0",
                    "有回复" + this.mark, "同意" + this.mark, DateTime.Now, "广告" + this.mark);
            }
            string html = this.shop.Send(this.cookies, "ProductReviews.aspx?ProductId=2", null);
            Assert.Contains("<b>有回复" + this.mark + "</b>", html);
            Assert.Contains("同意" + this.mark, html);
            Assert.DoesNotContain("广告" + this.mark, html);
        }

        [Fact]
        public void VisitorAsksAProductQuestion()
        {
            string html = this.shop.Send(this.cookies, "ProductConsultations.aspx?productID=1", null);
            Assert.Contains(">演示手机 A</a>", html);
            html = this.shop.Send(this.cookies, "ProductConsultations.aspx?productID=1", html, Name(html, "txt_Common_ProductConsultation_UserName"), "访客" + this.mark,
                Name(html, "txt_Common_ProductConsultation_UserEmail"), "guest@example.com", Name(html, "txt_Common_ProductConsultation_Message"), "有现货吗" + this.mark,
                Name(html, "btn_Common_ProductConsultation_OKButton"), "提交");
            // The result page (ReferOk) shows its message and offers the way back to the product's reviews and questions (the
            // message's own text is not compared: Mono sends the redirect's Chinese query unencoded, and its client re-reads it as Latin-1).
            Assert.Matches("lblMessage\">[^<]+</span>", html);
            Assert.Contains("RequestPage=/ProductReviews.aspx?ProductId=1", html);
            Assert.Matches("访客" + this.mark + " \\([-0-9]+\\)：有现货吗" + this.mark, this.shop.Send(this.cookies, "ProductReviews.aspx?ProductId=1", null));
        }

        [Fact]
        public void QuestionWithABadEmailIsRefusedInWords()
        {
            string html = this.shop.Send(this.cookies, "ProductConsultations.aspx?productID=1", null);
            html = this.shop.Send(this.cookies, "ProductConsultations.aspx?productID=1", html, Name(html, "txt_Common_ProductConsultation_UserName"), "访客",
                Name(html, "txt_Common_ProductConsultation_UserEmail"), "not-an-email", Name(html, "txt_Common_ProductConsultation_Message"), "有货吗" + this.mark,
                Name(html, "btn_Common_ProductConsultation_OKButton"), "提交");
            Assert.Contains("邮箱格式不正确", html);
            Assert.DoesNotContain("IDS_Validation", html);
            using (SqlConnection connection = this.Open())
            {
                Assert.Equal(0, Convert.ToInt32(this.Scalar(connection, "SELECT COUNT(*) FROM Lanvoza_ProductConsultations WHERE ConsultationText = @P0", "有货吗" + this.mark)));
            }
        }

        [Fact]
        public void VisitorAsksToBeToldWhenAProductIsBackInStock()
        {
            int product = this.Product(0, "缺货" + this.mark, 10m);
            using (SqlConnection connection = this.Open())
            {
                this.Scalar(connection, "UPDATE Lanvoza_Products SET Stock = 0, ShortDescription = @P1 WHERE ProductId = @P0", product, "简介" + this.mark);
            }
            // The sold-out product's page offers 到货通知 instead of 加入购物车.
            string html = this.shop.Send(this.cookies, "ProductDetails.aspx?productId=" + product, null);
            Assert.DoesNotContain("加入购物车", html);
            html = this.shop.Send(this.cookies, "ProductDetails.aspx?productId=" + product, Click(html, "btnAddNotify"));
            Assert.Contains("<h1>到货通知：", html);
            this.shop.Send(this.cookies, "ProductNotify.aspx?productId=" + product, html, Name(html, "txt_Common_ProductNotify_Email"), "n" + this.mark + "@example.com",
                Name(html, "btn_Common_ProductConsultation_OKButton"), "确定");
            using (SqlConnection connection = this.Open())
            {
                Assert.Equal(1, Convert.ToInt32(this.Scalar(connection, "SELECT COUNT(*) FROM Lanvoza_ProductNotify WHERE ProductId = @P0 AND Email = @P1", product, "n" + this.mark + "@example.com")));
            }
            // The form takes any text; a subscriber whose address can't be mailed doesn't stop the others' notices.
            html = this.shop.Send(this.cookies, "ProductNotify.aspx?productId=" + product, null);
            this.shop.Send(this.cookies, "ProductNotify.aspx?productId=" + product, html, Name(html, "txt_Common_ProductNotify_Email"), "bad-address",
                Name(html, "btn_Common_ProductConsultation_OKButton"), "确定");
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            AdminTests.SetUpEmail(this.shop, admin);
            html = this.shop.Send(admin, "admin/product/EditProduct.aspx?productId=" + product, null);
            Assert.Contains("更新成功", this.shop.Send(admin, "admin/product/EditProduct.aspx?productId=" + product, html, Name(html, "txtStock"), "5", Name(html, "btnUpdate"), "保存"));
            using (SqlConnection connection = this.Open())
            {
                // The mail links to the product on this shop's site and carries its short description.
                string body = (string)this.Scalar(connection, "SELECT EmailBody FROM Lanvoza_EmailQueue WHERE EmailTo = @P0", "n" + this.mark + "@example.com");
                Assert.Contains("href=\"http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/ProductDetails.aspx?productId=" + product + "\"", body);
                Assert.Contains("<p>简介" + this.mark + "</p>", body);
            }
        }

        [Fact]
        public void VisitorAsksForANewPassword()
        {
            // An unknown name is refused; a known account goes on to the recovery the shop's settings choose (other tests
            // change the e-mail and registration settings, so which one is not compared here).
            string html = this.shop.Send(this.cookies, "ForgotPassword.aspx", null);
            Assert.Contains("没有已存在用户", this.shop.Send(this.cookies, "ForgotPassword.aspx", html, Name(html, "txt_Common_FindPassword_UserName"), "nobody" + this.mark,
                Name(html, "btn_Common_FindPassword_NextButton"), "下一步"));
            Assert.DoesNotContain("没有已存在用户", this.shop.Send(this.cookies, "ForgotPassword.aspx", html, Name(html, "txt_Common_FindPassword_UserName"), this.shop.Admin,
                Name(html, "btn_Common_FindPassword_NextButton"), "下一步"));
        }

        [Fact]
        public void VisitorViewsAProductsImages()
        {
            using (SqlConnection connection = this.Open())
            {
                // As the product form's own INSERT (ProductCatalog.AddProductImages) leaves them, in image type 1 (商品图片).
                this.Scalar(connection, "INSERT INTO Lanvoza_ProductImages(ProductId,ImageTypeId,ImageUrl,Description) VALUES(2, 1, @P0, '');"
                    + "INSERT INTO Lanvoza_ProductImages(ProductId,ImageTypeId,ImageUrl,Description) VALUES(2, 1, @P1, '')", "/Storage/b1" + this.mark + ".jpg", "/Storage/b2" + this.mark + ".jpg");
            }
            string html = this.shop.Send(this.cookies, "ProductImages.aspx?ProductId=2", null);
            Assert.Contains(">商品图片</a>", html);
            Assert.Contains("<li><img src=\"/Storage/b2" + this.mark + ".jpg\"", html);
            Assert.Matches("_big\" src=\"/Storage/b1" + this.mark + ".jpg\"", html);
        }

        [Fact]
        public void VisitorSeesAGroupPurchase()
        {
            int product = this.Product(1, "团购" + this.mark, 999);
            string list = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "", null), "团购"), null);
            Assert.Contains("href=\"/GroupPurchaseDetails.aspx?productId=" + product + "\">团购" + this.mark + "</a>", list);
            string html = this.shop.Send(this.cookies, "GroupPurchaseDetails.aspx?productId=" + product, null);
            Assert.Contains("<h1>团购" + this.mark + "</h1>", html);
            Assert.Contains("团购价：￥999.00", html);
            // The way to reserve.
            Assert.Equal("DestinedGroupPurchase.aspx?productId=" + product, AdminTests.Link(html, "参加团购"));
        }

        [Fact]
        public void VisitorBuysAPanicBuyingProduct()
        {
            int product = this.Product(3, "抢购" + this.mark, 888);
            Assert.Contains("href=\"/PanicBuyingDetails.aspx?productId=" + product + "\">抢购" + this.mark + "</a>", this.shop.Send(this.cookies, "PanicBuying.aspx", null));
            string html = this.shop.Send(this.cookies, "PanicBuyingDetails.aspx?productId=" + product, null);
            Assert.Contains("剩余6天23小时", html);
            // The element the countdown's script reads the clock difference from.
            Assert.Contains("id=\"hideTimeSpan\"", html);
            html = this.shop.Send(this.cookies, "PanicBuyingDetails.aspx?productId=" + product, Click(html, "btnAddShoppingCart"));
            Assert.Contains("<td>抢购" + this.mark + "</td>", html);
            Assert.Contains("合计：￥888.00", html);
        }

        [Fact]
        public void VisitorSeesAGroupBuyTheAdminMade()
        {
            int product = this.Product(0, "团购活动" + this.mark, 1500);
            using (SqlConnection connection = this.Open())
            {
                // As the admin's group buy form leaves it (Promotion.AddGroupBuy): under way, for a week.
                this.Scalar(connection, "INSERT INTO Lanvoza_GroupBuy(ProductId,NeedPrice,Count,Price,EndDate,MaxCount,Content,Status,DisplaySequence)"
                    + " SELECT @P0, 10, 5, 888, @P1, 100, '', 1, COALESCE(MAX(DisplaySequence), 0) + 1 FROM Lanvoza_GroupBuy", product, DateTime.Now.AddDays(7));
            }
            // The home page's group buys, the group purchase list and the product's group purchase page sell it at the group buy's price.
            string home = this.shop.Send(this.cookies, "", null);
            Assert.Contains("href=\"/GroupPurchaseDetails.aspx?productId=" + product + "\">团购活动" + this.mark + "</a>", home);
            Assert.Matches("团购活动" + this.mark + "</a>\\s*团购价：￥888.00", this.shop.Send(this.cookies, AdminTests.Link(home, "团购"), null));
            string html = this.shop.Send(this.cookies, "GroupPurchaseDetails.aspx?productId=" + product, null);
            Assert.Contains("团购价：￥888.00", html);
            Assert.Equal("DestinedGroupPurchase.aspx?productId=" + product, AdminTests.Link(html, "参加团购"));
        }

        [Fact]
        public void VisitorBuysInACountDownTheAdminMade()
        {
            int product = this.Product(0, "限时" + this.mark, 1500);
            using (SqlConnection connection = this.Open())
            {
                // As the admin's count-down form leaves it (Promotion.AddCountDown), for a week.
                this.Scalar(connection, "INSERT INTO Lanvoza_CountDown(ProductId,CountDownPrice,EndDate,Content,DisplaySequence)"
                    + " SELECT @P0, 999, @P1, '', COALESCE(MAX(DisplaySequence), 0) + 1 FROM Lanvoza_CountDown", product, DateTime.Now.AddDays(7));
            }
            // The home page's count-downs, the panic-buying list and the product's panic-buying page sell it at the count-down price.
            string home = this.shop.Send(this.cookies, "", null);
            Assert.Contains("href=\"/PanicBuyingDetails.aspx?productId=" + product + "\">限时" + this.mark + "</a>", home);
            Assert.Matches("限时" + this.mark + "</a>\\s*抢购价：￥999.00", this.shop.Send(this.cookies, AdminTests.Link(home, "限时抢购"), null));
            string html = this.shop.Send(this.cookies, "PanicBuyingDetails.aspx?productId=" + product, null);
            Assert.Contains("抢购价：￥999.00", html);
            html = this.shop.Send(this.cookies, "PanicBuyingDetails.aspx?productId=" + product, Click(html, "btnAddShoppingCart"));
            Assert.Contains("<td>限时" + this.mark + "</td>", html);
            Assert.Contains("合计：￥999.00", html);
        }

        [Fact]
        public void VisitorBuysAPackage()
        {
            int product = this.Product(2, "套餐" + this.mark, 4000);
            // As the product form's own INSERT leaves them (ProductCatalog.AddItemToPackageProduct): ProductId the package, PackageProductId an item.
            using (SqlConnection connection = this.Open())
            {
                this.Scalar(connection, "INSERT INTO Lanvoza_PackageItems (ProductId, PackageProductId, Quantity) VALUES (@P0, 1, 1), (@P0, 2, 2)", product);
            }
            // The package's items, in no given order.
            Assert.Matches("套餐" + this.mark + "</a>\\s*套餐价：￥4000.00\\s*(\\[演示手机 A ×1\\]\\[演示手机 B ×2\\]|\\[演示手机 B ×2\\]\\[演示手机 A ×1\\])", this.shop.Send(this.cookies, "PackageSale.aspx", null));
            string html = this.shop.Send(this.cookies, "PackageSalesDetails.aspx?productId=" + product, null);
            // The package's page lists its items.
            Assert.Contains("href=\"/ProductDetails.aspx?productId=1\">演示手机 A</a>", html);
            Assert.Contains("href=\"/ProductDetails.aspx?productId=2\">演示手机 B</a>", html);
            html = this.shop.Send(this.cookies, "PackageSalesDetails.aspx?productId=" + product, Click(html, "btnAddShoppingCart"));
            Assert.Contains("<td>套餐" + this.mark + "</td>", html);
        }

        [Fact]
        public void VisitorSharesAProduct()
        {
            // The mail is queued once the admin has set up e-mail.
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            AdminTests.SetUpEmail(this.shop, admin);

            // The product page's link leads to the form, which names the product; so does the mail to the friend.
            string path = AdminTests.Link(this.shop.Send(this.cookies, "ProductDetails.aspx?productId=2", null), "推荐给好友");
            html = this.shop.Send(this.cookies, path, null);
            Assert.Contains(">演示手机 B</a>", html);
            string friend = "ls" + this.mark + "@example.com";
            html = this.shop.Send(this.cookies, path, html, Name(html, "txt_Common_IntroducedToFriend_UserName"), "张三",
                Name(html, "txt_Common_IntroducedToFriend_UserEmail"), "zs@example.com", Name(html, "txt_Common_IntroducedToFriend_FriendEmail"), friend,
                Name(html, "txt_Common_IntroducedToFriend_Message"), "看看这个", Name(html, "btn_Common_IntroducedToFriend_OKButton"), "发送");
            Assert.Contains("邮件发送成功", html);
            using (SqlConnection connection = this.Open())
            {
                Assert.Equal(1, Convert.ToInt32(this.Scalar(connection, "SELECT COUNT(*) FROM Lanvoza_EmailQueue WHERE EmailTo = @P0 AND EmailBody LIKE '%“演示手机 B”%'", friend)));
                // It goes out from the shop's address, not the one the visitor typed.
                Assert.Equal("shop@example.com", Convert.ToString(this.Scalar(connection, "SELECT EmailFrom FROM Lanvoza_EmailQueue WHERE EmailTo = @P0", friend)));
            }
            // The blog snippet (the product page's 引用到博客) names the product and links its page and this page.
            html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "ProductDetails.aspx?productId=2", null), "引用到博客"), null);
            Assert.Contains("推荐商品：演示手机 B", html);
            Assert.Contains("<a href=\"/ProductDetails.aspx?productId=2\" target=\"_blank\">演示手机 B</a>", html);
            Assert.Matches("lblUrl\">http://[^<]*/BlogIt.aspx\\?productID=2<", html);
        }

        [Fact]
        public void VisitorSeesPollResults()
        {
            using (SqlConnection connection = this.Open())
            {
                // The admin's own procedure (a vote on show, IsBackup 1) and item INSERT (StoreManager.CreateVoteItem).
                SqlCommand vote = new SqlCommand("spb_Votes_Create", connection);
                vote.CommandType = CommandType.StoredProcedure;
                vote.Parameters.AddWithValue("@VoteName", "最喜欢的手机" + this.mark);
                vote.Parameters.AddWithValue("@IsBackup", true);
                vote.Parameters.AddWithValue("@MaxCheck", 1);
                vote.Parameters.Add("@VoteId", SqlDbType.BigInt).Direction = ParameterDirection.Output;
                vote.ExecuteNonQuery();
                this.Scalar(connection, "INSERT INTO Lanvoza_VoteItems (VoteId, VoteItemName, ItemCount) VALUES (@P0, '演示手机 A', 7);"
                    + "INSERT INTO Lanvoza_VoteItems (VoteId, VoteItemName, ItemCount) VALUES (@P0, '演示手机 B', 3)", vote.Parameters["@VoteId"].Value);
            }
            string html = this.shop.Send(this.cookies, "Vote.aspx", null);
            Match item = Regex.Match(html, "<h2>最喜欢的手机" + this.mark + "</h2>\\s*<p><label><input type=\"checkbox\" name=\"(vote\\d+)\" value=\"(\\d+)\"[^>]*>演示手机 A</label>：7票</p><p><label><input [^>]*>演示手机 B</label>：3票</p>");
            Assert.True(item.Success);
            // A visitor votes for A: the poll's script lists the items checked in the poll's "_Value" field.
            html = this.shop.Send(this.cookies, "Vote.aspx", html, item.Groups[1].Value + "_Value", item.Groups[2].Value + ",");
            Assert.Contains("value=\"" + item.Groups[2].Value + "\" onclick=\"setcheckbox(this)\" />演示手机 A</label>：8票", html);
        }

        [Fact]
        public void ErrorPageNamesTheError()
        {
            Assert.Contains("站点未注册", this.shop.Send(this.cookies, "Error.aspx?ErrorId=13", null));
        }

        [Fact]
        public void VisitorDoesNotFindADeletedProduct()
        {
            string name = "Gone" + this.mark;
            int productId = this.Product(0, name, 99M);
            using (SqlConnection connection = this.Open())
            {
                this.Scalar(connection, "UPDATE Lanvoza_Products SET Deleted = 1 WHERE ProductId = @P0", productId);
            }
            Assert.Contains("共找到0个与“" + name + "”相关的商品", this.shop.Send(this.cookies, "SearchResult.aspx?keywords=" + name, null));
        }

        // A copy of demo product 1 on sale as the given auction type (1 group purchase, 2 package, 3 panic buying) for a week.
        private int Product(int auctionType, string name, decimal price)
        {
            using (SqlConnection connection = this.Open())
            {
                this.Scalar(connection, "INSERT INTO Lanvoza_Products (ProductType, AuctionType, CategoryId, BrandId, SKU, ProductName, ShortDescription, Unit, Description,"
                    + " MarketPrice, SalePrice, Stock, StartTime, ClosingTime, GroupQuantity, ParticipateInDiscount, Upselling, Deleted, AddedDate)"
                    + " SELECT ProductType, @P0, CategoryId, BrandId, @P1, @P1, ShortDescription, Unit, Description, MarketPrice, @P2, Stock, @P3, @P4, 10,"
                    + " ParticipateInDiscount, 1, 0, @P3 FROM Lanvoza_Products WHERE ProductId = 1", auctionType, name, price, DateTime.Now, DateTime.Now.AddDays(7));
                return Convert.ToInt32(this.Scalar(connection, "SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P0", name));
            }
        }

        // The form of a postback link's click: the page with its __EVENTTARGET set to the link.
        private static string Click(string html, string id)
        {
            return html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + Regex.Match(html, "__doPostBack\\(&#39;([^&]*" + id + ")&#39;").Groups[1].Value + "\"");
        }

        private static string Name(string html, string id)
        {
            return Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }

        private SqlConnection Open()
        {
            SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database);
            connection.Open();
            return connection;
        }

        // Runs an admin procedure's create action with the given @name/value pairs; returns what the query then reads.
        private int Create(string procedure, string query, params object[] values)
        {
            using (SqlConnection connection = this.Open())
            {
                SqlCommand command = new SqlCommand(procedure, connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Action", 0);
                command.Parameters.Add("@Status", SqlDbType.Int).Direction = ParameterDirection.Output;
                for (int i = 0; i < values.Length; i += 2)
                {
                    command.Parameters.AddWithValue((string)values[i], values[i + 1]);
                }
                command.ExecuteNonQuery();
                Assert.Equal(0, command.Parameters["@Status"].Value);
                return query == null ? 0 : Convert.ToInt32(this.Scalar(connection, query));
            }
        }

        private object Scalar(SqlConnection connection, string query, params object[] values)
        {
            SqlCommand command = new SqlCommand(query, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@P" + i, values[i]);
            }
            return command.ExecuteScalar();
        }
    }
}
