/*
 * Drives the shop's back office over HTTP as a signed-in administrator and checks each outcome in
 * the shop's SQL Server database, which the tests also seed directly. A test reads a page with
 * shop.Send and posts its form back in one of three ways: Post turns control ids into the page's
 * posted names with AdminTests.Field, Click fills the empty __EVENTTARGET to replay a postback
 * link, and Upload builds a multipart body by hand. Scalar runs one parameterised statement on a
 * fresh connection, both to seed rows and to read results. The tests share one cookie container
 * and one database, so rows are found again mostly by names and SKUs that a test chose for itself.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Lanvoza.Tests
{
    // The administrator's catalogue and pricing jobs over HTTP, on the installed shop with its demo data: signed in
    // once (AdminTests.SignIn), the administrator fills a back-office form and the shop's database keeps the result.
    [Collection("Installed shop")]
    public class AdminCatalogueTests
    {
        /// <summary>
        /// The fixture that the cached session belongs to. It is static because xUnit makes a new
        /// instance of the class for every test, so an instance field could not carry the sign-in
        /// from one test to the next.
        /// </summary>
        private static InstalledShop signedInShop;
        /// <summary>
        /// The administrator's session cookies. Once the first test has signed in, every test of
        /// the class uses this container.
        /// </summary>
        private static CookieContainer signedIn;
        private readonly InstalledShop shop;
        /// <summary>
        /// The same container as signedIn. Post, the direct Send calls and Upload all pass it, so
        /// every request goes out with the administrator's session.
        /// </summary>
        private readonly CookieContainer cookies;

        public AdminCatalogueTests(InstalledShop shop)
        {
            this.shop = shop;
            // A reference comparison. The constructor signs in only for the first test, or when
            // xUnit hands over a different fixture; otherwise it reuses the cached cookies.
            if (signedInShop != shop)
            {
                string html;
                // AdminTests.SignIn returns the container that holds the signed-in session.
                signedIn = AdminTests.SignIn(shop, out html);
                // Records which fixture the session belongs to, so later instances skip the
                // sign-in.
                signedInShop = shop;
            }
            // Each instance takes the shared container, never a fresh one.
            this.cookies = signedIn;
        }

        [Fact]
        public void AdministratorAddsAndRenamesAProductCategory()
        {
            // dropCategories 1 files the new category under category 1, which the query below
            // checks through ParentCategoryId = 1.
            string html = this.Post("admin/product/AddProductCategory.aspx", "txtCategoryName", "平板电脑", "dropCategories", "1", "btnSaveCategory", "保存");
            Assert.Contains("添加商品分类成功", html);
            // The id comes back boxed and is concatenated straight into the edit page's query
            // string.
            object id = this.Scalar("SELECT CategoryId FROM Lanvoza_Categories WHERE Name = @P AND ParentCategoryId = 1", "平板电脑");

            this.Post("admin/product/EditProductCategory.aspx?categoryId=" + id, "txtCategoryName", "平板", "btnSaveCategory", "保存");
            // The category tree shows each name as a span's text. The fragment ">平板</span>"
            // therefore matches only the renamed entry, not a longer name that merely ends in 平板.
            Assert.Contains(">平板</span>", this.shop.Send(this.cookies, "admin/product/ManageCategories.aspx", null));
        }

        [Fact]
        public void AdministratorAddsABrand()
        {
            // The page answers the save with its refreshed grid, so the new row is checked in the
            // same response, with no second request.
            string html = this.Post("admin/product/BrandCategories.aspx", "txtBrandName", "测试品牌", "txtBrandDescription", "说明", "btnCreate", "添加");
            Assert.Contains("<td>测试品牌</td>", html);
            // Scalar returns the first column of the first row, boxed, so the string compares
            // directly with the expected description.
            Assert.Equal("说明", this.Scalar("SELECT Description FROM Lanvoza_BrandCategories WHERE BrandName = @P", "测试品牌"));
        }

        [Fact]
        public void BrandsHttpsAddressIsStoredAsTyped()
        {
            // The address is posted together with the name. The stored CompanyUrl must equal the
            // typed text exactly, scheme included.
            this.Post("admin/product/BrandCategories.aspx", "txtBrandName", "安全品牌", "txtOffAddress", "https://brand.example.com", "btnCreate", "添加");
            Assert.Equal("https://brand.example.com", this.Scalar("SELECT CompanyUrl FROM Lanvoza_BrandCategories WHERE BrandName = @P", "安全品牌"));
        }

        [Fact]
        public void AdministratorEditsAndDeletesABrandInItsGrid()
        {
            // html is the grid after the add; the next Click reads the row's edit link from it.
            string html = this.Post("admin/product/BrandCategories.aspx", "txtBrandName", "旧品牌", "btnCreate", "添加");
            // Click takes the first edit link after the brand's cell, which is that brand's own
            // row. The answer is the page with that row open for editing.
            html = this.shop.Send(this.cookies, "admin/product/BrandCategories.aspx", Click(html, "lkbEdit", "<td>旧品牌</td>"));
            // Field names are read from the edit-mode page, because that form now holds the
            // brand's boxes. Here btnCreate is posted as the save button.
            html = this.shop.Send(this.cookies, "admin/product/BrandCategories.aspx", html, AdminTests.Field(html, "txtBrandName"), "新品牌", AdminTests.Field(html, "btnCreate"), "保存");
            Assert.Contains("<td>新品牌</td>", html);

            // The delete link of the renamed row, read from the answer to the save.
            this.shop.Send(this.cookies, "admin/product/BrandCategories.aspx", Click(html, "lkbDelete", "<td>新品牌</td>"));
            // @P is the new name and the old name is written into the SQL, so a count of 0 shows
            // that neither the renamed row nor a leftover under the old name remains.
            Assert.Equal(0L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_BrandCategories WHERE BrandName IN (@P, '旧品牌')", "新品牌")));
        }

        [Fact]
        public void AdministratorDeletesACategoryInItsGrid()
        {
            // The category is added with a name only, then found again in the category grid by
            // that name.
            this.Post("admin/product/AddProductCategory.aspx", "txtCategoryName", "待删分类", "btnSaveCategory", "保存");
            string html = this.shop.Send(this.cookies, "admin/product/ManageCategories.aspx", null);
            // Click finds the delete link that follows the category's span in the grid just read.
            this.shop.Send(this.cookies, "admin/product/ManageCategories.aspx", Click(html, "lkbDelete", ">待删分类</span>"));
            // COUNT(*) comes back as an int, so Convert.ToInt64 widens it to compare with 0L.
            Assert.Equal(0L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_Categories WHERE Name = @P", "待删分类")));
        }

        [Fact]
        public void AdministratorEditsAndDeletesAProductTypeInItsGrid()
        {
            // The add answers with the grid that already holds the new type.
            string html = this.Post("admin/product/ProductTypes.aspx", "txtTypeName", "旧类型", "btnAddProductType", "添加");
            // Opens the new type's row for editing through its grid link.
            html = this.shop.Send(this.cookies, "admin/product/ProductTypes.aspx", Click(html, "lkbEdit", "<td>旧类型</td>"));
            // In edit mode the save button is btnEditProductType, not the add button posted above.
            html = this.shop.Send(this.cookies, "admin/product/ProductTypes.aspx", html, AdminTests.Field(html, "txtTypeName"), "新类型", AdminTests.Field(html, "btnEditProductType"), "保存");
            Assert.Contains("<td>新类型</td>", html);

            // Deletes through the renamed row's own link, read from the save's answer.
            this.shop.Send(this.cookies, "admin/product/ProductTypes.aspx", Click(html, "lkbDelete", "<td>新类型</td>"));
            // Both names are counted, as for brands, so nothing of the type survives under either
            // name.
            Assert.Equal(0L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_ProductTypes WHERE TypeName IN (@P, '旧类型')", "新类型")));
        }

        [Fact]
        public void ProductFormListsAProductTypeStoredWithoutARemark()
        {
            // Seeded straight into the table with a NULL Remark. Scalar's null result for an
            // INSERT is not used.
            this.Scalar("INSERT INTO Lanvoza_ProductTypes (TypeName, Remark) VALUES (@P, NULL)", "无备注类型");
            // The attributes page's type list must still render the type as an option even though
            // its remark is null.
            Assert.Contains(">无备注类型</option>", this.shop.Send(this.cookies, "admin/product/Attributes.aspx", null));
        }

        [Fact]
        public void AdministratorAddsASupplier()
        {
            // txtContace is the page's control id as it stands. The answer's grid puts the name
            // and the contact in adjacent cells.
            string html = this.Post("admin/product/Suppliers.aspx", "txtSupplierName", "测试供货商", "txtContace", "张三", "btnSubmitSuppliers", "保存");
            Assert.Contains("<td>测试供货商</td><td>张三</td>", html);
        }

        // Editing a supplier shows its name as it was typed, so saving it again keeps it as it was.
        [Fact]
        public void AdministratorSavesASupplierWithAnAmpersandAgainUnchanged()
        {
            // The name holds an ampersand, which the grid writes as &amp;.
            string html = this.Post("admin/product/Suppliers.aspx", "txtSupplierName", "张&李供货", "btnSubmitSuppliers", "保存");
            // After the supplier's encoded name, this finds the grid's edit postback. Group 1 is
            // the grid's event target and group 2 its argument, such as Edit$3. The page writes
            // the quotes inside the handler as &#39;, which the pattern spells out.
            Match edit = Regex.Match(html, "<td>张&amp;李供货</td>.*?__doPostBack\\(&#39;([^&]*grdSuppliers)&#39;,&#39;(Edit\\$\\d+)&#39;", RegexOptions.Singleline);
            // Filling both empty hidden fields replays a click on the row's edit link, so the
            // answer holds the edit form.
            html = this.shop.Send(this.cookies, "admin/product/Suppliers.aspx", html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + edit.Groups[1].Value + "\"")
                .Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"" + edit.Groups[2].Value + "\""));
            // Decodes the name box's value the way a browser does before posting it, e.g. "&amp;"
            // becomes "&" again.
            string name = HttpUtility.HtmlDecode(Regex.Match(html, "value=\"([^\"]*)\" name=\"[^\"]*\\$txtSupplierName\"").Groups[1].Value);
            // Posts the name back exactly as the decoded box showed it, changing nothing.
            this.shop.Send(this.cookies, "admin/product/Suppliers.aspx", html, AdminTests.Field(html, "txtSupplierName"), name, AdminTests.Field(html, "btnSubmitSuppliers"), "保存");
            // The stored name keeps its ampersand written as &amp;. Resaving the shown text must
            // leave exactly one row with that same stored text.
            Assert.Equal(1L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_Suppliers WHERE Name = @P", "张&amp;李供货")));
        }

        [Fact]
        public void AdministratorAddsAnAttributeWithItsValues()
        {
            // txtValues takes one value per line, so "红\n蓝" yields two values, the 2 counted
            // below.
            this.Post("admin/product/Attributes.aspx", "txtName", "颜色", "dropProductType", "1", "radAttributeUseageMode", "1", "txtValues", "红\n蓝", "btnCreate", "添加");
            // Counts the values through their attribute, found by its name.
            Assert.Equal(2L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_AttributeValues v INNER JOIN Lanvoza_Attributes a ON a.AttributeId = v.AttributeId WHERE a.AttributeName = @P", "颜色")));
        }

        [Fact]
        public void AdministratorAddsAProductType()
        {
            // The grid shows the name and the remark in adjacent cells.
            string html = this.Post("admin/product/ProductTypes.aspx", "txtTypeName", "电脑", "txtRemark", "备注", "btnAddProductType", "添加");
            Assert.Contains("<td>电脑</td><td>备注</td>", html);
        }

        [Fact]
        public void AdministratorAddsAHotKeyword()
        {
            // The keyword is posted with the page's add button.
            this.Post("admin/product/ManageHotKeywords.aspx", "txtHotKeywords", "手机壳", "btnSubmitHotkeyword", "添加");
            // The keyword is read from a fresh request, not from the add's answer.
            Assert.Contains("<td>手机壳</td>", this.shop.Send(this.cookies, "admin/product/ManageHotKeywords.aspx", null));
        }

        [Fact]
        public void AdministratorRepliesToAReview()
        {
            // A member's review of a product in the warehouse waits for the shop's reply.
            this.Review("WH-REVIEW", "很好用");
            // The list of reviews that wait for a reply.
            string html = this.shop.Send(this.cookies, "admin/comment/ProductReviewsManage.aspx", null);
            // With no after text, Click takes the first reply button on the page.
            html = this.shop.Send(this.cookies, "admin/comment/ProductReviewsManage.aspx", Click(html, "btnReply"));
            // The reply form's boxes are looked up in the page that the click returned.
            html = this.shop.Send(this.cookies, "admin/comment/ProductReviewsManage.aspx", html, AdminTests.Field(html, "txtReplyTextForm"), "谢谢支持", AdminTests.Field(html, "btnAgreeRequest"), "回复");
            // The answer shows the reply after the 回复： label.
            Assert.Contains("回复：谢谢支持", html);
        }

        [Fact]
        public void AdministratorAnswersAQuestion()
        {
            // Seeded in the warehouse (Upselling 0) in category 2; the next insert finds it by
            // SKU.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('咨询商品', @P, 0, 100, 2)", "WH-ASK");
            // The consultation is tied to the product through the SKU lookup and comes from UserId
            // 0.
            this.Scalar("INSERT INTO Lanvoza_ProductConsultations (ConsultationDate, ConsultationText, ProductId, UserId, UserName, UserEmail) SELECT '2026-01-01', '有货吗', ProductId, 0, 'buyer', 'buyer@example.com' FROM Lanvoza_Products WHERE SKU = @P", "WH-ASK");
            // This id drives both the post and the checks after it.
            object id = this.Scalar("SELECT ConsultationId FROM Lanvoza_ProductConsultations WHERE ConsultationText = @P", "有货吗");
            // lblSaveConsultationId carries the consultation the reply belongs to. Posting the id
            // selects it without clicking through the list.
            this.Post("admin/comment/ProductConsultationsManage.aspx", "lblSaveConsultationId", id.ToString(), "txtReplyTextForm", "有货", "btnAgreeRequest", "回复");
            // The reply text is read back by that same id.
            Assert.Equal("有货", this.Scalar("SELECT ReplyText FROM Lanvoza_ProductConsultations WHERE ConsultationId = @P", id));
            // Once answered, the consultation appears on the replied list.
            Assert.Contains("回复：有货", this.shop.Send(this.cookies, "admin/comment/ProductConsultationsReplyedManage.aspx", null));
        }

        [Fact]
        public void AdministratorSetsAMemberRankPrice()
        {
            // The rank price page lists the products on the shelf (this one in no category the storefront lists); the
            // administrator finds one by its code and prices it.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('在售商品', @P, 1, 100, 999)", "WH-RANK");
            // The page takes the rank through rankId in its query string; the boxed id
            // concatenates into it.
            string path = "admin/product/SetProductMemberPrice.aspx?rankId=" + this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @P", "普通会员");
            // Searching by SKU narrows the grid to the seeded product.
            string html = this.Post(path, "txtSKU", "WH-RANK", "btnSearch", "查询");
            // checkboxCol "on" ticks the grid's row, txtPrice sets 88 and btnOk saves. All three
            // names come from the search's answer.
            html = this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, "txtPrice"), "88", AdminTests.Field(html, "btnOk"), "保存");
            // The price lands in Lanvoza_ProductPrices. Decimal equality ignores trailing zeros,
            // so a stored 88.0000 still matches 88m.
            Assert.Equal(88m, this.Scalar("SELECT pp.SalePrice FROM Lanvoza_ProductPrices pp INNER JOIN Lanvoza_Products p ON p.ProductId = pp.ProductId WHERE p.SKU = @P", "WH-RANK"));
        }

        [Fact]
        public void SavingARankPriceRuleChangesThePricesNotTheRank()
        {
            // Seeds the rank with a description, points and a × 1 rule on the sale price.
            this.Scalar("INSERT INTO Lanvoza_UserRanks (Name, Description, Point, PriceType, PriceOperations, PriceValue) VALUES (@P, '银牌', 3000, 'SalePrice', '*', 1)", "银牌会员");
            string path = "admin/product/SetProductMemberPrice.aspx?rankId=" + this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @P", "银牌会员");
            // dropPriceOperateions is the page's id as it stands. The posted rule is × 0.9 on the
            // sale price.
            this.Post(path, "dropPriceType", "SalePrice", "dropPriceOperateions", "*", "txtValue", "0.9", "btnSaveRank", "保存等级价格");
            // The query also requires the seeded Description and Point. If saving the rule rewrote
            // either, it returns nothing and the assertion fails.
            Assert.Equal(0.9m, this.Scalar("SELECT PriceValue FROM Lanvoza_UserRanks WHERE Name = @P AND Description = '银牌' AND Point = 3000", "银牌会员"));
        }

        [Fact]
        public void ARankPriceRuleForACategoryPricesThatCategorysProductsOnly()
        {
            // 金牌会员 (sale price × 1) takes × 0.9 in a new category, chosen in the page's category list (its postback)
            // and saved; a product added there later costs the rank 90, one added in 手机 still 100.
            this.Scalar("INSERT INTO Lanvoza_UserRanks (Name, Point, PriceType, PriceOperations, PriceValue) VALUES (@P, 5000, 'SalePrice', '*', 1)", "金牌会员");
            // The category is made through the admin page, then found by its name.
            this.Post("admin/product/AddProductCategory.aspx", "txtCategoryName", "平板分类", "btnSaveCategory", "保存");
            // Kept as text for the dropdown values posted below.
            string category = this.Scalar("SELECT CategoryId FROM Lanvoza_Categories WHERE Name = @P", "平板分类").ToString();
            // The rank's id, used both in the page's query string and in the price query.
            object rank = this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @P", "金牌会员");
            // Declares three strings at once: the page path, the page's first GET, and list, the
            // posted name of the category dropdown.
            string path = "admin/product/SetProductMemberPrice.aspx?rankId=" + rank, html = this.shop.Send(this.cookies, path, null), list = AdminTests.Field(html, "dropCategoriesSet");
            // Setting __EVENTTARGET to the dropdown's name, with the category selected, replays
            // the dropdown's auto postback. The answer is the page for that category.
            html = this.shop.Send(this.cookies, path, html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + list + "\""), list, category);
            // The save posts the chosen category again, so the × 0.9 rule is stored for that
            // category.
            this.shop.Send(this.cookies, path, html, list, category, AdminTests.Field(html, "dropPriceType"), "SalePrice", AdminTests.Field(html, "dropPriceOperateions"), "*",
                AdminTests.Field(html, "txtValue"), "0.9", AdminTests.Field(html, "btnSaveRank"), "保存等级价格");
            // Each entry holds a category id and a text used as both product name and SKU: one
            // product goes into the new category, one into category 2.
            foreach (string[] product in new[] { new[] { category, "CAT-IN" }, new[] { "2", "CAT-OUT" } })
            {
                // Each product is published into the warehouse (radlPublishOptions False) at 100.
                // The rank prices come from adding the product, since no price is posted for the
                // rank.
                this.Post("admin/product/AddProduct.aspx", "dropCategories", product[0], "txtProductName", product[1], "txtSKU", product[1], "radlPublishOptions", "False", "txtSalePrice", "100", "txtStock", "1", "btnAdd", "发布");
            }
            // @P is the SKU and @Q the rank.
            string price = "SELECT pp.SalePrice FROM Lanvoza_ProductPrices pp INNER JOIN Lanvoza_Products p ON p.ProductId = pp.ProductId WHERE p.SKU = @P AND pp.RankId = @Q";
            // In the new category the rule gives 100 × 0.9 = 90.
            Assert.Equal(90m, this.Scalar(price, "CAT-IN", rank));
            // Outside that category the rank's own rule, × 1, leaves 100 × 1 = 100.
            Assert.Equal(100m, this.Scalar(price, "CAT-OUT", rank));
        }

        [Fact]
        public void AdministratorAddsAPriceTempletAndItsPrice()
        {
            // The answer's grid shows the name and the remark side by side.
            string html = this.Post("admin/product/PriceTemplets.aspx", "txtAddTempletName", "批发价", "txtAddTempletRemark", "备注", "btnAddAdminPriceTemplet", "添加");
            Assert.Contains("<td>批发价</td><td>备注</td>", html);

            // The templet's price for a demo product, found by its code.
            string path = "admin/product/SetProductTempletPrice.aspx?templetId=" + this.Scalar("SELECT TempletId FROM Lanvoza_PriceTemplets WHERE Name = @P", "批发价");
            // DEMO-B comes with the demo data.
            html = this.Post(path, "txtSKU", "DEMO-B", "btnSearch", "查询");
            // Ticks the found row and saves 2400 as its templet price.
            this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, "txtTempletPrice"), "2400", AdminTests.Field(html, "btnSetProductTempletPrice"), "保存");
            // The price is read through the product's SKU.
            Assert.Equal(2400m, this.Scalar("SELECT tp.SalePrice FROM Lanvoza_ProductTempletPrices tp INNER JOIN Lanvoza_Products p ON p.ProductId = tp.ProductId WHERE p.SKU = @P", "DEMO-B"));
        }

        [Fact]
        public void GiftsDescriptionIsKeptWhenItsEditPageIsSaved()
        {
            // The description is HTML whose text contains an entity, &lt;, posted as the editor's
            // content.
            this.Post("admin/promotion/AddGift.aspx?giftTypes=4", "txtGiftName", "说明礼品", "txtSKU", "GIFT-D", "txtExchangePoints", "10", "fcDescription", "<p>5 &lt; 6</p>", "btnCreate", "添加");
            // The gift is found by its SKU to build the edit page's address.
            object gift = this.Scalar("SELECT GiftId FROM Lanvoza_Gifts WHERE SKU = @P", "GIFT-D");
            string path = "admin/promotion/EditGift.aspx?giftId=" + gift;
            string html = this.shop.Send(this.cookies, path, null);
            // The editor's text goes back as the browser shows it.
            string description = HttpUtility.HtmlDecode(Regex.Match(html, "\\$fcDescription\"[^>]*>\r?\n?(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
            // Saves the edit page with the decoded text unchanged, as a browser would post it.
            this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "txtGiftName"), "说明礼品", AdminTests.Field(html, "fcDescription"), description, AdminTests.Field(html, "btnUpdate"), "保存");
            // The stored description must still read &lt;, neither decoded to < nor encoded a
            // second time.
            Assert.Equal("<p>5 &lt; 6</p>", this.Scalar("SELECT LongDescription FROM Lanvoza_Gifts WHERE GiftId = @P", gift));
        }

        [Fact]
        public void AdministratorAddsAndRenamesAGift()
        {
            // giftTypes=4 in the query string chooses the kind of gift that the add page makes.
            this.Post("admin/promotion/AddGift.aspx?giftTypes=4", "txtGiftName", "小礼品", "txtSKU", "GIFT-1", "txtExchangePoints", "10", "txtStock", "5", "btnCreate", "添加");
            // The gift list shows the name, the SKU and the exchange points in adjacent cells.
            Assert.Contains("<td>小礼品</td><td>GIFT-1</td><td>10</td>", this.shop.Send(this.cookies, "admin/promotion/Gifts.aspx", null));
            // The edit page is reached by the gift's id, found by SKU, and only the name is
            // changed.
            this.Post("admin/promotion/EditGift.aspx?giftId=" + this.Scalar("SELECT GiftId FROM Lanvoza_Gifts WHERE SKU = @P", "GIFT-1"), "txtGiftName", "大礼品", "btnUpdate", "保存");
            // The row is found by its unchanged SKU, so the same gift now carries the new name.
            Assert.Equal("大礼品", this.Scalar("SELECT Name FROM Lanvoza_Gifts WHERE SKU = @P", "GIFT-1"));
        }

        // A second gift of a name or a code already taken is refused with the message of the field that repeats.
        [Fact]
        public void AddingAGiftOfATakenNameOrCodeNamesThatField()
        {
            // The first gift takes both the name and the SKU.
            this.Post("admin/promotion/AddGift.aspx?giftTypes=4", "txtGiftName", "重名礼品", "txtSKU", "GIFT-DUP", "txtExchangePoints", "10", "btnCreate", "添加");
            // Same name with a new SKU, so only the name repeats.
            string html = this.Post("admin/promotion/AddGift.aspx?giftTypes=4", "txtGiftName", "重名礼品", "txtSKU", "GIFT-DUP2", "txtExchangePoints", "10", "btnCreate", "添加");
            Assert.Contains("名称已存在", html);
            // A new name with the same SKU, so only the code repeats.
            html = this.Post("admin/promotion/AddGift.aspx?giftTypes=4", "txtGiftName", "重码礼品", "txtSKU", "GIFT-DUP", "txtExchangePoints", "10", "btnCreate", "添加");
            Assert.Contains("商品编码（SKU）已存在", html);
        }

        // A manager whose department holds only the hot subject list (resource 43, view) is refused a promotion's products.
        [Fact]
        public void PromotionProductsAreRefusedToAManagerWithoutThePromotionRight()
        {
            // A new department and a manager in it, signed in on a fresh cookie container of its
            // own.
            CookieContainer staff = this.Staff("专题部", "zhuanti1");
            // A privilege row for resource 43 with operation 1.
            this.Scalar("INSERT INTO Lanvoza_Privilege (ResourceId, OperationId) VALUES (@P, 1)", 43);
            // Gives the department the newest privilege, the one just inserted, found as the
            // largest PrivilegeId.
            this.Scalar("INSERT INTO Lanvoza_PrivilegeInRoles (RoleId, Privilege, PrivilegeId) SELECT RoleId, 0, (SELECT MAX(PrivilegeId) FROM Lanvoza_Privilege)"
                + " FROM aspnet_Roles WHERE RoleName = @P", "专题部");
            // The promotion is created in the administrator's session, not the manager's.
            this.Post("admin/promotion/AddDiscount.aspx", "txtPromoteSalesName", "专题九折", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "九折", "txtAmount", "177", "txtDiscountValue", "9", "radioValueType", "1", "btnAddDiscount", "添加");

            // The promotion's products page, reached by the id of the promotion just added.
            string path = "admin/promotion/PromoteSalesProducts.aspx?activityId=" + this.Scalar("SELECT ActivityId FROM Lanvoza_PromoteSales WHERE Name = @P", "专题九折");
            // HttpWebRequest throws WebException on an error status, so the refusal is caught here
            // instead of being read as a page.
            WebException refused = Assert.Throws<WebException>(() => this.shop.Send(staff, path, null));
            // The error response's body names the exception type.
            Assert.Contains("AccessDeniedException", new StreamReader(refused.Response.GetResponseStream()).ReadToEnd());
        }

        // A manager whose department holds no promotion right is refused a group buy's edit page (its saving and settling).
        [Fact]
        public void GroupBuysEditPageIsRefusedToAManagerWithoutThePromotionRight()
        {
            // A second department, with no privilege rows given to it.
            CookieContainer staff = this.Staff("统计部", "tongji1");
            // A group buy of the demo product DEMO-B, with an end date already past and status 2.
            // Its content text is the lookup key.
            this.Scalar("INSERT INTO Lanvoza_GroupBuy (Content, Count, DisplaySequence, EndDate, MaxCount, NeedPrice, Price, ProductId, Status)"
                + " SELECT @P, 10, 0, '2020-01-01', 100, 10, 888, ProductId, 2 FROM Lanvoza_Products WHERE SKU = 'DEMO-B'", "过期团购");

            // MAX picks the newest group buy with that content, should several exist.
            string html = this.shop.Send(staff, "admin/promotion/EditGroupBuy.aspx?GroupBuyId=" + this.Scalar("SELECT MAX(GroupBuyId) FROM Lanvoza_GroupBuy WHERE Content = @P", "过期团购"), null);
            // Here the refusal comes back as a page carrying the message, not as an error status.
            Assert.Contains("没有访问后台管理的权限", html);
        }

        [Fact]
        public void AdministratorPublishesAProduct()
        {
            // Published straight onto the shelf (radlPublishOptions True) in category 2.
            this.Post("admin/product/AddProduct.aspx", "dropCategories", "2", "txtProductName", "新手机", "txtSKU", "NEW-1", "radlPublishOptions", "True", "txtSalePrice", "999", "txtStock", "10", "btnAdd", "发布");
            // The on-sale list shows the price with two decimals, 999.00.
            Assert.Contains("<td>新手机</td><td>NEW-1</td><td>999.00</td>", this.shop.Send(this.cookies, "admin/product/ProductOnSales.aspx", null));
        }

        // An attribute and a value named with a comma: the product form, given the type's attributes by its callback as
        // the type is picked, posts back and shows them again and the product keeps the value.
        [Fact]
        public void ProductFormWithAnAttributeNamedWithACommaPostsBack()
        {
            // A new type, so its only attribute is the one added below.
            this.Post("admin/product/ProductTypes.aspx", "txtTypeName", "服装", "btnAddProductType", "添加");
            // The type id, as text, feeds the attributes page's dropdown and the callback's
            // parameter.
            string type = this.Scalar("SELECT TypeId FROM Lanvoza_ProductTypes WHERE TypeName = @P", "服装").ToString();
            // The commas belong to the names. Values split only on line breaks, so "大,中\n小" gives
            // the two values 大,中 and 小.
            this.Post("admin/product/Attributes.aspx", "txtName", "尺码,规格", "dropProductType", type, "radAttributeUseageMode", "1", "txtValues", "大,中\n小", "btnCreate", "添加");
            // A fresh form, whose callback script and boxes are read below.
            string html = this.shop.Send(this.cookies, "admin/product/AddProduct.aspx", null);
            // Replays the page's ASP.NET client callback. The callback id is the control named in
            // its ASPNET_CallBack script that ends in cbAttributes, and the parameter is the type
            // id. The answer, table, holds the type's attribute inputs.
            string table = this.shop.Send(this.cookies, "admin/product/AddProduct.aspx", html, "__ASPNETCALLBACKID", Regex.Match(html, "ASPNET_CallBack\\('[^']*', '([^']*cbAttributes)'").Groups[1].Value, "__ASPNETCALLBACKPARAM", type);
            // Posts the product form with the chosen type and the attribute inputs copied from the
            // callback answer, decoded as a browser would. The first attribute gets the value 大,中.
            html = this.shop.Send(this.cookies, "admin/product/AddProduct.aspx", html, AdminTests.Field(html, "dropCategories"), "2", AdminTests.Field(html, "dropProductTypes"), type,
                AdminTests.Field(html, "txtProductName"), "规格商品", AdminTests.Field(html, "txtSKU"), "ATTR-1", AdminTests.Field(html, "radlPublishOptions"), "False",
                AdminTests.Field(html, "txtSalePrice"), "10", AdminTests.Field(html, "btnAdd"), "发布",
                "tblAttributes_Attributes", HttpUtility.HtmlDecode(Regex.Match(table, "name=\"tblAttributes_Attributes\" value=\"([^\"]*)\"").Groups[1].Value),
                "tblAttributes_Values", HttpUtility.HtmlDecode(Regex.Match(table, "name=\"tblAttributes_Values\" value=\"([^\"]*)\"").Groups[1].Value),
                "tblAttributes_id_0", Regex.Match(table, "name=\"tblAttributes_id_0\" value=\"(\\d+)\"").Groups[1].Value, "tblAttributes_value_0", "大,中");
            // The answer shows the attribute's label with its comma intact, followed by the colon.
            Assert.Contains("尺码,规格：", html);
            // The stored value stays one value, 大,中, and is not cut at its comma.
            Assert.Equal("大,中", this.Scalar("SELECT pa.ValueStr FROM Lanvoza_ProductAttributes pa INNER JOIN Lanvoza_Products p ON p.ProductId = pa.ProductId WHERE p.SKU = @P", "ATTR-1"));
        }

        [Fact]
        public void AdministratorEditsAProduct()
        {
            // Seeded in the warehouse in category 2, then found by SKU for its id.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('待编辑商品', @P, 0, 100, 2)", "ED-1");
            object id = this.Scalar("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P", "ED-1");
            // Posts the new name and price through the edit page, reached by the product's id.
            this.Post("admin/product/EditProduct.aspx?productId=" + id, "txtProductName", "已编辑商品", "txtSalePrice", "120", "btnUpdate", "保存");
            // The name is read back by id, so the same row now carries it.
            Assert.Equal("已编辑商品", this.Scalar("SELECT ProductName FROM Lanvoza_Products WHERE ProductId = @P", id));
        }

        [Fact]
        public void AdministratorFilesAnUnclassifiedProduct()
        {
            // Seeded with no CategoryId, so it counts as unclassified.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice) VALUES ('未分类商品', @P, 0, 100)", "UC-1");
            // Ticks the listed row and moves it to category 2.
            this.Post("admin/product/ProductUnclassified.aspx", "checkboxCol", "on", "dropMoveToCategories", "2", "btnMove", "转移");
            // The int column comes back boxed and is compared with the int 2.
            Assert.Equal(2, this.Scalar("SELECT CategoryId FROM Lanvoza_Products WHERE SKU = @P", "UC-1"));
        }

        [Fact]
        public void AdministratorMovesProductsToAnotherCategory()
        {
            // Seeded in category 1, the source of the move below.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('转移商品', @P, 0, 100, 1)", "MV-1");
            // The page moves the products of one category into another: from 1 to 2 here.
            this.Post("admin/product/DisplaceCategory.aspx", "dropCategoryFrom", "1", "dropCategoryTo", "2", "btnSaveCategory", "转移");
            // The seeded product is checked by its SKU after the move.
            Assert.Equal(2, this.Scalar("SELECT CategoryId FROM Lanvoza_Products WHERE SKU = @P", "MV-1"));
        }

        [Fact]
        public void AdministratorAddsAProductOptionList()
        {
            // The menu's 选项 opens the top categories, whose category leads to its options page.
            string html = this.shop.Send(this.cookies, "admin/Admin.aspx", null);
            // The admin menu renders each entry as a FrameRedirect('Main', '/...') call followed
            // by three nested divs and a span with its label. Group 1 is the target without its
            // leading slash, which is how Send's paths are written here.
            string path = Regex.Match(html, "FrameRedirect\\('Main', '/([^']*)'\\);\">(?:<div[^>]*>){3}<span>选项</span>").Groups[1].Value;
            // AdminTests.Link finds the link text 查看客户选项 on the top categories page and gives its
            // address.
            path = AdminTests.Link(this.shop.Send(this.cookies, path, null), "查看客户选项");
            // Adds a list by name on that options page.
            this.Post(path, "txtAddLookupListName", "颜色选项", "btnAddCustomerLookupList", "添加");
            // The new list shows on a fresh read of the same page.
            Assert.Contains("颜色选项", this.shop.Send(this.cookies, path, null));
        }

        // An option value with a picture, edited with a new picture and a weight below 0 or a stock that is no whole number:
        // the page refuses the edit with the field's message, and the value keeps its picture file, with no new file left
        // beside it. A new value whose price is no number is refused with a message too, and not stored.
        [Fact]
        public void RefusedEditOfAnOptionValueKeepsItsPicture()
        {
            string image;
            // Sets up an option value with a picture and gives back the option's page and the
            // picture's url.
            string path = this.OptionValueWithPicture("图片选项", out image);
            // The stored url is rooted at the site. Dropping its leading slash and combining it
            // with the folder of the site's web.config gives the file on disk.
            string file = Path.Combine(Path.GetDirectoryName(this.shop.WebConfig), image.TrimStart('/'));
            // Lists the picture's folder before the refused edits, to compare against after each
            // one.
            string[] files = Directory.GetFiles(Path.GetDirectoryName(file));

            // Each case names the field to spoil, its bad value and the expected message. A weight
            // of -1 is below 0, and a stock of 1.5 is not a whole number.
            foreach (string[] refused in new[] { new[] { "txtEditWeight", "-1", "重量必须是不小于0的整数" }, new[] { "txtEditStock", "1.5", "库存必须是不小于0的整数" } })
            {
                // Replays the grid's edit postback for row 0 by setting the argument to Edit$0
                // beside the target that Click found. The answer shows the row in edit mode.
                string html = this.shop.Send(this.cookies, path, Click(this.shop.Send(this.cookies, path, null), "grdCustomerLookupItem").Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"Edit$0\""));
                // Sends the update postback, Update$0, as multipart with the picture's own bytes
                // under a new file name. A new file would therefore appear if the edit went
                // through.
                Assert.Contains(refused[2], Encoding.UTF8.GetString(this.Upload(path, Click(html, "grdCustomerLookupItem").Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"Update$0\""),
                    AdminTests.Field(html, "flImageUrl"), "b.png", "image/png", File.ReadAllBytes(file), AdminTests.Field(html, "txtEditItemValue"), "值", AdminTests.Field(html, refused[0]), refused[1])));
                // The stored url must still be the original one.
                Assert.Equal(image, this.Scalar("SELECT i.ImageUrl FROM Lanvoza_OptionItems i INNER JOIN Lanvoza_Options o ON o.CLListId = i.CLListId WHERE o.Name = @P", "图片选项"));
                // The original file must still be there.
                Assert.True(File.Exists(file));
                // Compares the folder listings element by element, so any extra file fails the
                // test.
                Assert.Equal(files, Directory.GetFiles(Path.GetDirectoryName(file)));
            }

            // A fresh page with the add form.
            string page = this.shop.Send(this.cookies, path, null);
            // An add with an empty file part, as a browser sends when nothing is chosen, and a
            // price that parses as no number.
            Assert.Contains("价格格式不正确", Encoding.UTF8.GetString(this.Upload(path, page, AdminTests.Field(page, "fileUpload"), "", "application/octet-stream", new byte[0],
                AdminTests.Field(page, "txtItemValue"), "新值", AdminTests.Field(page, "txtSalePrice"), "abc", AdminTests.Field(page, "btnAddCustomerLookupItem"), "添加")));
            // Only the first value remains under this option.
            Assert.Equal(1L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_OptionItems i INNER JOIN Lanvoza_Options o ON o.CLListId = i.CLListId WHERE o.Name = @P", "图片选项")));
        }

        // An option value with a picture, edited to a new weight with no new picture chosen, keeps its picture.
        [Fact]
        public void EditOfAnOptionValueWithoutANewPictureKeepsItsPicture()
        {
            string image;
            // A separate option, so this test does not read the rows of the refused-edit test.
            string path = this.OptionValueWithPicture("带图选项", out image);

            // Edit mode for row 0, as in the refused edits.
            string html = this.shop.Send(this.cookies, path, Click(this.shop.Send(this.cookies, path, null), "grdCustomerLookupItem").Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"Edit$0\""));
            // The file part has an empty name and no bytes, like a browser with no new picture
            // chosen. Only the weight changes, to 5.
            this.Upload(path, Click(html, "grdCustomerLookupItem").Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"Update$0\""), AdminTests.Field(html, "flImageUrl"), "", "application/octet-stream", new byte[0],
                AdminTests.Field(html, "txtEditItemValue"), "值", AdminTests.Field(html, "txtEditWeight"), "5");
            // CONCAT joins the weight and the url with a space, so one value checks both the
            // weight 5 and the unchanged url.
            Assert.Equal("5 " + image, this.Scalar("SELECT CONCAT(i.Weight, ' ', i.ImageUrl) FROM Lanvoza_OptionItems i INNER JOIN Lanvoza_Options o ON o.CLListId = i.CLListId WHERE o.Name = @P", "带图选项"));
        }

        [Fact]
        public void AdministratorAddsARelatedProductType()
        {
            // Adds a related product type by name.
            this.Post("admin/product/RelatedProductTypes.aspx", "txtAddProductTypeName", "同类商品", "btnAddRelatedProductType", "添加");
            // The new name shows on a fresh read of the page.
            Assert.Contains("同类商品", this.shop.Send(this.cookies, "admin/product/RelatedProductTypes.aspx", null));
        }

        [Fact]
        public void AdministratorAddsAProductImageType()
        {
            // Adds an image type by name.
            this.Post("admin/product/ProductImageTypes.aspx", "txtAddImageTypeName", "细节图", "btnAddProductImageType", "添加");
            // Exactly one row carries the new name.
            Assert.Equal(1L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_ProductImageTypes WHERE Name = @P", "细节图")));
        }

        // Pictures stored on an FTP server keep the picture server's address as their prefix; the stored FTP password is not
        // written into the page, and saving the page with its boxes left empty keeps it; then local storage again.
        [Fact]
        public void FtpStorageKeepsThePictureServersAddress()
        {
            // The picture storage settings page, used throughout this test.
            string path = "admin/store/PhotoSaveType.aspx";
            // A first read, from which the storage dropdown's name is taken.
            string html = this.shop.Send(this.cookies, path, null);
            // The posted name of the storage type dropdown, used both as the event target and as a
            // field.
            string type = AdminTests.Field(html, "dropUploadSaveType");
            // Replays the dropdown's auto postback with 2 chosen, so the answer carries the FTP
            // boxes.
            html = this.shop.Send(this.cookies, path, html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + type + "\""), type, "2");
            // Saves the server, the user, the password twice and the picture url prefix, all named
            // from that answer.
            html = this.shop.Send(this.cookies, path, html, type, "2", AdminTests.Field(html, "txtFtpServer"), "ftp.example.com", AdminTests.Field(html, "txtFtpServerUserName"), "img",
                AdminTests.Field(html, "txtFtpServerPassword"), "ftp123", AdminTests.Field(html, "txtFtpServerPassword2"), "ftp123",
                AdminTests.Field(html, "txtImageUrlPrefix"), "http://img.example.com/", AdminTests.Field(html, "btnChangeSiteSet"), "保存");
            // The settings are stored as XML in one row per application; the prefix is checked as
            // it was typed.
            Assert.Contains("<ImageUrlPrefix>http://img.example.com/<", (string)this.Scalar("SELECT SettingsXml FROM Lanvoza_SiteSettings WHERE ApplicationName = @P", "Lanvoza"));
            // A fresh read of the saved page.
            html = this.shop.Send(this.cookies, path, null);
            // The prefix box shows the saved value.
            Assert.Contains("value=\"http://img.example.com/\"", html);
            // The password must not appear anywhere in the page's markup.
            Assert.DoesNotContain("ftp123", html);
            // Reads the FtpPassword element's text from the settings XML on each call, so the
            // values before and after the save below can be compared.
            Func<string> stored = () => Regex.Match((string)this.Scalar("SELECT SettingsXml FROM Lanvoza_SiteSettings WHERE ApplicationName = @P", "Lanvoza"), "<FtpPassword>([^<]*)<").Groups[1].Value;
            string password = stored();
            // Something was stored for the password.
            Assert.NotEqual(string.Empty, password);
            // Saves again with both password boxes left empty.
            this.shop.Send(this.cookies, path, html, type, "2", AdminTests.Field(html, "txtFtpServer"), "ftp.example.com", AdminTests.Field(html, "txtFtpServerUserName"), "img",
                AdminTests.Field(html, "txtFtpServerPassword"), "", AdminTests.Field(html, "txtFtpServerPassword2"), "",
                AdminTests.Field(html, "txtImageUrlPrefix"), "http://img.example.com/", AdminTests.Field(html, "btnChangeSiteSet"), "保存");
            // Empty boxes leave the stored password as it was.
            Assert.Equal(password, stored());

            // Switches back to local storage (0) with a prefix typed without its leading slash.
            this.Post(path, "dropUploadSaveType", "0", "txtImageUrlPrefix", "Storage/master/", "btnChangeSiteSet", "保存");
            // The stored prefix gains the slash: Storage/master/ becomes /Storage/master/.
            Assert.Contains("<ImageUrlPrefix>/Storage/master/<", (string)this.Scalar("SELECT SettingsXml FROM Lanvoza_SiteSettings WHERE ApplicationName = @P", "Lanvoza"));
        }

        [Fact]
        public void AdministratorChangesTheProductAndUploadSettings()
        {
            // Sets the search keyword length to 24.
            this.Post("admin/product/ProductSettings.aspx", "txtSearchKeywordLength", "24", "btnChangeProductSettings", "保存");
            // Local storage in the installer's picture folder, which the page keeps without its leading "/".
            this.Post("admin/store/PhotoSaveType.aspx", "txtMaxUploadSize", "2048", "dropUploadSaveType", "0", "txtImageUrlPrefix", "/Storage/master/", "btnChangeSiteSet", "保存");
            // Both pages save into the same settings XML row.
            string settings = (string)this.Scalar("SELECT SettingsXml FROM Lanvoza_SiteSettings WHERE ApplicationName = @P", "Lanvoza");
            // The keyword length is stored as typed.
            Assert.Contains("<SearchKeywordLength>24<", settings);
            // 2048 typed becomes 2097152 stored, that is 2048 × 1024.
            Assert.Contains("<MaxUploadSize>2097152<", settings);

            // Then a product is published and edited with a picture each (as the form's uploader leaves them in the album).
            string site = Path.GetDirectoryName(this.shop.WebConfig);
            // New names on every run, so files left by earlier runs are never picked up.
            string[] names = { Guid.NewGuid().ToString("N") + ".png", Guid.NewGuid().ToString("N") + ".png" };
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(site + "/Storage/master/Album/test");
            foreach (string name in names)
            {
                // Writes the fixed picture bytes under each name.
                File.WriteAllBytes(site + "/Storage/master/Album/test/" + name, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            }
            // uploader_images carries the album path of the first picture, as the form's uploader
            // would.
            this.Post("admin/product/AddProduct.aspx", "dropCategories", "2", "txtProductName", "带图商品", "txtSKU", "PIC-1", "radlPublishOptions", "True", "txtSalePrice", "99",
                "txtStock", "1", "uploader_images", "/Storage/master/Album/test/" + names[0], "btnAdd", "发布");
            // The new product's id, for the edit page and the reads below.
            object id = this.Scalar("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P", "PIC-1");
            // The thumbnail keeps the album file's name with x_ in front, under Thumbnails.
            Assert.Equal("/Storage/master/Thumbnails/x_" + names[0], this.Scalar("SELECT ThumbnailsUrl FROM Lanvoza_Products WHERE ProductId = @P", id));
            // The edit posts the second picture the same way.
            this.Post("admin/product/EditProduct.aspx?productId=" + id, "uploader_images", "/Storage/master/Album/test/" + names[1], "btnUpdate", "保存");
            // The thumbnail url after the edit.
            string thumbnail = (string)this.Scalar("SELECT ThumbnailsUrl FROM Lanvoza_Products WHERE ProductId = @P", id);
            // The thumbnail now follows the second picture.
            Assert.Equal("/Storage/master/Thumbnails/x_" + names[1], thumbnail);
            // The url is rooted at the site, so appending it to the site folder gives the file
            // written for it.
            Assert.True(File.Exists(site + thumbnail));
        }

        [Fact]
        public void AdministratorRenamesTheHomePageListAndFillsItAndTheStorefrontShowsIt()
        {
            // The new shop's one list (首页推荐), which the home page shows.
            string html = this.shop.Send(this.cookies, "admin/product/ProductLists.aspx", null);
            // Opens the first list in the grid for editing.
            html = this.shop.Send(this.cookies, "admin/product/ProductLists.aspx", Click(html, "btnEdit"));
            // The edit box holds the list's current name.
            Assert.Contains("value=\"首页推荐\"", html);
            // Clicks the update button and posts the new name in the same request.
            this.shop.Send(this.cookies, "admin/product/ProductLists.aspx", Click(html, "btnUpdate"), AdminTests.Field(html, "txtListName"), "本周热卖");
            // The list is the one with id 1.
            Assert.Equal("本周热卖", this.Scalar("SELECT ListName FROM Lanvoza_ProductLists WHERE ProductListId = @P", 1));

            // On sale in category 2, and found by name in the list's search.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('列表商品', @P, 1, 88, 2)", "WH-LIST");
            // Searches the products that can be added to list 1.
            html = this.Post("admin/product/ProductListItems.aspx?pListId=1", "txtSearchText", "列表商品", "btnSearch", "查询");
            // Ticks the found row and adds it to list 1.
            this.shop.Send(this.cookies, "admin/product/ProductListItems.aspx?pListId=1", html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, "btnAddProduct"), "加入列表");
            // A new cookie container reads the home page as an anonymous visitor.
            string home = this.shop.Send(new CookieContainer(), "Default.aspx", null);
            // Only the part of the page from the 首页推荐 heading up to the 商城公告 heading is searched,
            // so the product must show inside that list. A missing heading makes IndexOf return -1
            // and Substring throw.
            Assert.Contains(">列表商品</a>", home.Substring(home.IndexOf("首页推荐</h2>"), home.IndexOf("商城公告</h2>") - home.IndexOf("首页推荐</h2>")));
        }

        [Fact]
        public void AdministratorChangesTheCostPricesOfACategory()
        {
            // A new category, so only the product seeded below is in it.
            this.Post("admin/product/AddProductCategory.aspx", "txtCategoryName", "调价分类", "btnSaveCategory", "保存");
            // The category's id, reused for the seed, the post and the log lookup.
            object category = this.Scalar("SELECT CategoryId FROM Lanvoza_Categories WHERE Name = @P", "调价分类");
            // Seeded with a cost price of 50 in that category.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CostPrice, CategoryId) VALUES ('调价商品', 'PC-1', 0, 100, 50, @P)", category);
            // Raises the category's cost prices by 5 (operation +), with a remark for the log.
            this.Post("admin/product/PriceChange.aspx", "dropCategories", category.ToString(), "dropCostPriceOperate", "+", "txtCostPrice", "5", "txtRemark", "测试", "btnPriceSet", "调价");
            // 50 + 5 = 55.
            Assert.Equal(55m, this.Scalar("SELECT CostPrice FROM Lanvoza_Products WHERE SKU = @P", "PC-1"));
            // The change is logged under the category with its remark.
            Assert.Equal("测试", this.Scalar("SELECT Remark FROM Lanvoza_PriceChangeLogs WHERE CategoryId = @P", category));
        }

        [Fact]
        public void UncheckedProductsListAProductOutsideTheCategories()
        {
            // Seeded with CategoryId 999, like the other seeds outside the listed categories.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('失效分类商品', @P, 0, 100, 999)", "NC-1");
            // The check page lists the product's name and SKU in adjacent cells.
            Assert.Contains("<td>失效分类商品</td><td>NC-1</td>", this.shop.Send(this.cookies, "admin/product/NoProductCheck.aspx", null));
        }

        [Fact]
        public void AdministratorAddsACardNumberGiftWithItsCards()
        {
            // A card-number gift with a face value of 50, exchanged for 100 points and enabled.
            this.Post("admin/promotion/AddDigitGift.aspx", "txtGiftName", "充值卡", "txtSKU", "CARD-1", "txtFaceValue", "50", "txtExchangePoints", "100", "chkEnabled", "on", "btnCreate", "添加");
            // GiftType 5 narrows the lookup to the gift that this add page made.
            object gift = this.Scalar("SELECT GiftId FROM Lanvoza_Gifts WHERE SKU = @P AND GiftType = 5", "CARD-1");
            // The edit box shows the face value with two decimals.
            Assert.Contains("value=\"50.00\"", this.shop.Send(this.cookies, "admin/promotion/EditDigitGift.aspx?giftId=" + gift, null));

            // Two cards, one a line as number and password, go into the gift's card stock.
            this.Post("admin/promotion/AddGiftRechargeableCard.aspx?giftId=" + gift, "dropRowContent", "3", "txtcontents", "10001 pw001\r\n10002 pw002", "btnLoad", "添加");
            // Two lines of number and password give two cards.
            Assert.Equal(2L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_Gifts_RechargeableCard WHERE GiftId = @P", gift)));
        }

        [Fact]
        public void AdministratorExportsAProductAndImportsItAsANewOne()
        {
            // The export's answer is the XML itself, read as text.
            string xml = this.Post("admin/product/ProductExport.aspx", "txtSKU", "DEMO-A", "btnSearch", "导出");
            // The demo product's name appears in the export.
            Assert.Contains("<ProductName>演示手机 A</ProductName>", xml);

            // The exported file, renamed, comes back in as a new product in the warehouse.
            xml = xml.TrimStart('\uFEFF').Replace("DEMO-A", "IMP-A").Replace("演示手机 A", "导入手机");
            // The import page whose form carries the file box.
            string html = this.shop.Send(this.cookies, "admin/product/ProductImport.aspx", null);
            // The byte-order mark was trimmed above and Encoding.UTF8.GetBytes writes none, so the
            // uploaded file starts at the XML.
            this.Upload("admin/product/ProductImport.aspx", html, AdminTests.Field(html, "fileImport"), "products.xml", "text/xml", Encoding.UTF8.GetBytes(xml), AdminTests.Field(html, "btnUploadButton"), "导入");
            // The renamed product is stored under its new SKU.
            Assert.Equal("导入手机", this.Scalar("SELECT ProductName FROM Lanvoza_Products WHERE SKU = @P", "IMP-A"));
        }

        [Fact]
        public void AdministratorSeesTheMemberPricesOfAnAgent()
        {
            // A visitor registers and is made an agent; the administrator reads the member prices on the agent's products,
            // the price of the member rank as the agent centre keeps it.
            object agent = this.Agent();
            // On sale in category 999 at a sale price of 100.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('代理商品', @P, 1, 100, 999)", "WH-AGENT");
            // The member rank 普通会员.
            object rank = this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @P", "普通会员");
            // A member price of 88 for that rank.
            this.Scalar("INSERT INTO Lanvoza_ProductMemberPrices (ProductId, RankId, SalePrice) SELECT ProductId, @Q, 88 FROM Lanvoza_Products WHERE SKU = @P", "WH-AGENT", rank);

            // The page takes both the rank and the agent in its query string.
            string html = this.Post("admin/product/SetProductMemberPriceForAgent.aspx?rankId=" + rank + "&agentId=" + agent, "txtSKU", "WH-AGENT", "btnSearch", "查询");
            // The row shows the name, the SKU, 100.00 twice and then the rank's 88.00.
            Assert.Contains("<td>代理商品</td><td>WH-AGENT</td><td>100.00</td><td>100.00</td><td>88.00</td>", html);
        }

        [Fact]
        public void AdministratorDeletesAReportedReview()
        {
            // A member reported one review (a reply of ReplyType 2); the other stays off the list and is kept.
            this.Review("WH-REPORT", "广告内容");
            // A second review, which nobody reports.
            this.Review("WH-UNREPORTED", "正常评论");
            // The report is a reply row tied to the first review through its text.
            this.Scalar("INSERT INTO Lanvoza_ProductReviewReplys (ReviewId, UserId, ReplyType, ReplyContent, ReplyDate) SELECT ReviewId, 0, 2, '举报', '2026-01-02' FROM Lanvoza_ProductReviews WHERE ReviewText = @P", "广告内容");
            // The page of reported reviews.
            string html = this.shop.Send(this.cookies, "admin/comment/ProductReviewReportsManage.aspx", null);
            // The reported review is listed.
            Assert.Contains("广告内容", html);
            // The unreported review is not listed.
            Assert.DoesNotContain("正常评论", html);
            // Clicks the first delete button on that list.
            this.shop.Send(this.cookies, "admin/comment/ProductReviewReportsManage.aspx", Click(html, "btnDelete"));
            // The reported review is gone.
            Assert.Equal(0L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_ProductReviews WHERE ReviewText = @P", "广告内容")));
            // The other review is kept.
            Assert.Equal(1L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_ProductReviews WHERE ReviewText = @P", "正常评论")));
        }

        [Fact]
        public void AdministratorPublishesAProductThroughTheOlderWizard()
        {
            // Type, sale type and category first; the form of the next page publishes the product.
            string html = this.Post("admin/product/CategorySelectorForProduct.aspx", "radlProductTypes", "4", "radlAuctionTypes", "0", "dropCategories", "2", "btnNext", "下一步");
            // The wizard's next step is posted to the address its choices lead to, with the fields
            // read from the answer of the first step.
            html = this.shop.Send(this.cookies, "admin/product/AddProductForm.aspx?pType=4&aType=0&cId=2&pEAId=", html, AdminTests.Field(html, "txtProductName"), "向导商品",
                AdminTests.Field(html, "txtSKU"), "WZ-1", AdminTests.Field(html, "txtSalePrice"), "66", AdminTests.Field(html, "txtStock"), "3", AdminTests.Field(html, "btnAdd"), "发布");
            // The success answer links to the on-sale list.
            Assert.Contains("lnkProductOnSales", html);
            // Only a row in category 2 with the posted price matches.
            Assert.Equal(66m, this.Scalar("SELECT SalePrice FROM Lanvoza_Products WHERE SKU = @P AND CategoryId = 2", "WZ-1"));
        }

        [Fact]
        public void AdministratorMovesAndEditsAProductThroughTheOlderPages()
        {
            // Seeded in category 999, so the move to category 2 below can be seen.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('旧编辑商品', @P, 0, 100, 999)", "ED-OLD");
            // The product's id, for both older pages.
            object id = this.Scalar("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P", "ED-OLD");
            // The first older page picks category 2.
            string html = this.Post("admin/product/EditProductTemplet.aspx?productId=" + id, "dropCategories", "2", "btnNext", "下一步");
            // The edit form, filled from that answer, saves a new name and price.
            this.shop.Send(this.cookies, "admin/product/EditProductForm.aspx?productId=" + id, html, AdminTests.Field(html, "txtProductName"), "旧页已编辑", AdminTests.Field(html, "txtSalePrice"), "90", AdminTests.Field(html, "btnSave"), "保存");
            // The category chosen on the first page is stored.
            Assert.Equal(2, this.Scalar("SELECT CategoryId FROM Lanvoza_Products WHERE ProductId = @P", id));
            // The name from the second page is stored.
            Assert.Equal("旧页已编辑", this.Scalar("SELECT ProductName FROM Lanvoza_Products WHERE ProductId = @P", id));
        }

        [Fact]
        public void AdministratorAddsAnImageToAProduct()
        {
            // Seeded in category 999, then found by SKU.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('图片商品', @P, 0, 100, 999)", "IMG-1");
            // The product's id, used in both requests' query strings.
            object id = this.Scalar("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P", "IMG-1");
            // The images page, whose form names the upload fields.
            string html = this.shop.Send(this.cookies, "admin/product/ProductImages.aspx?productId=" + id, null);
            // The fixed picture bytes for the file part.
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
            // Sends the file and its description together as multipart.
            this.Upload("admin/product/ProductImages.aspx?productId=" + id, html, AdminTests.Field(html, "fileUpload"), "a.png", "image/png", png, AdminTests.Field(html, "txtDescription"), "正面", AdminTests.Field(html, "btnAdd"), "上传");
            // The description is stored against the product.
            Assert.Equal("正面", this.Scalar("SELECT Description FROM Lanvoza_ProductImages WHERE ProductId = @P", id));
        }

        [Fact]
        public void AdministratorUploadsProductsFromACsvFile()
        {
            // A header line, then one product a line in the shop's own 14 tab-separated columns.
            string csv = "SKU\tName\n" + string.Join("\t", "CSV-1", "批量商品", "简介", "描述", "", "", "", "件", "", "", "40", "60", "55", "7") + "\n";
            // The upload page whose form names the fields below.
            string html = this.shop.Send(this.cookies, "admin/product/ProductBatchUpload.aspx", null);
            // uploadType is given the radio's value rdbtnUploadType as it stands, together with
            // category 2.
            this.Upload("admin/product/ProductBatchUpload.aspx", html, AdminTests.Field(html, "FileUpload"), "products.csv", "text/csv", Encoding.UTF8.GetBytes(csv),
                AdminTests.Field(html, "uploadType"), "rdbtnUploadType", AdminTests.Field(html, "dropCategories"), "2", AdminTests.Field(html, "btnUpload"), "上传");
            // The thirteenth column, 55, must be stored as the sale price, with the product filed
            // under category 2.
            Assert.Equal(55m, this.Scalar("SELECT SalePrice FROM Lanvoza_Products WHERE SKU = @P AND CategoryId = 2", "CSV-1"));
        }

        [Fact]
        public void AdministratorSetsAMemberRankPriceOfAProductOption()
        {
            // Prices an option of a new product for the member rank 普通会员.
            this.PriceOption("admin/product/ProductLookupListMemberPrices.aspx?rankId=" + this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @P", "普通会员"), "OPT-M", "txtLookupListItemPrice");
            // The option's member price is 8.
            Assert.Equal(8m, this.Scalar("SELECT m.SalePrice FROM Lanvoza_ProductOptionMemberPrices m INNER JOIN Lanvoza_Products p ON p.ProductId = m.ProductId WHERE p.SKU = @P", "OPT-M"));
        }

        [Fact]
        public void AdministratorSetsAnAgentRankPriceOfAProductOption()
        {
            // The same pricing for the agent rank 普通代理商.
            this.PriceOption("admin/product/ProductLookupListAgentPrices.aspx?rankId=" + this.Scalar("SELECT RankId FROM Lanvoza_AgentialRanks WHERE Name = @P", "普通代理商"), "OPT-A", "txtLookupListItemPrice");
            // Only rows with a RankId above 0 are read, so the check finds the price that the page
            // stored for a rank.
            Assert.Equal(8m, this.Scalar("SELECT o.SalePrice FROM Lanvoza_ProductOptions o INNER JOIN Lanvoza_Products p ON p.ProductId = o.ProductId WHERE p.SKU = @P AND o.RankId > 0", "OPT-A"));
        }

        [Fact]
        public void AdministratorSetsATempletPriceOfAProductOption()
        {
            // A templet seeded straight into the table.
            this.Scalar("INSERT INTO Lanvoza_PriceTemplets (Name, CreatorUserId) VALUES (@P, 0)", "选项模板");
            // The same pricing for that templet.
            this.PriceOption("admin/product/SetPLLTempletPrices.aspx?templetId=" + this.Scalar("SELECT TempletId FROM Lanvoza_PriceTemplets WHERE Name = @P", "选项模板"), "OPT-T", "txtTempletPrice");
            // The option's templet price is 8.
            Assert.Equal(8m, this.Scalar("SELECT t.SalePrice FROM Lanvoza_ProductOptionTempletPrices t INNER JOIN Lanvoza_Products p ON p.ProductId = t.ProductId WHERE p.SKU = @P", "OPT-T"));
        }

        [Fact]
        public void AdministratorAddsCardNumbersToACardProduct()
        {
            // Seeded as ProductType 5 in category 999.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId, ProductType) VALUES ('点卡', @P, 0, 50, 999, 5)", "CARD-P");
            // The product's id, for both card pages.
            object product = this.Scalar("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P", "CARD-P");
            // Two lines of number and password give two cards.
            this.Post("admin/product/AddDigitInventoryItem.aspx?productId=" + product, "dropRowContent", "3", "txtcontents", "20001 pw001\r\n20002 pw002", "btnLoad", "添加");
            // Both cards are stored for the product.
            Assert.Equal(2L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_RechargeableCards WHERE ProductId = @P", product)));
            // The inventory lists a card only by its masked end, such as **002.
            Assert.Contains("**002</span>", this.shop.Send(this.cookies, "admin/product/DigitInventoryItem.aspx?productId=" + product, null));
        }

        [Fact]
        public void AdministratorAddsATopCategoryThatTheCategoryTreeLists()
        {
            // A top category with display sequence 5.
            this.Post("admin/product/TopCategories.aspx", "txtCategoryName", "家用电器", "txtCategoryDisplaySequence", "5", "btnSubmit", "添加");
            // Stored at Depth 1.
            Assert.Equal(1L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_Categories WHERE Name = @P AND Depth = 1", "家用电器")));
            // The category tree page.
            string html = this.shop.Send(this.cookies, "admin/product/ProductCategories.aspx", null);
            // The tree lists the new category.
            Assert.Contains("家用电器", html);
            // The tree still lists the demo category as well.
            Assert.Contains("手机", html);
        }

        [Fact]
        public void AdministratorAddsAValueToAnAttributeOnTheOlderValuesPage()
        {
            // The attribute and its first values come from the newer attributes page.
            this.Post("admin/product/Attributes.aspx", "txtName", "尺寸", "dropProductType", "1", "radAttributeUseageMode", "1", "txtValues", "大", "btnCreate", "添加");
            // The attribute's id, for the older values page.
            object attribute = this.Scalar("SELECT AttributeId FROM Lanvoza_Attributes WHERE AttributeName = @P", "尺寸");
            // The older values page adds 小 and answers with the attribute's name and its values.
            string html = this.Post("admin/product/AttributeValues.aspx?attributeId=" + attribute, "txtName", "小", "btnAdd", "添加");
            // The answer names the attribute.
            Assert.Contains("尺寸", html);
            // The first value shows in the grid.
            Assert.Contains("<td>大</td>", html);
            // 大 plus 小 makes 2 values.
            Assert.Equal(2L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_AttributeValues WHERE AttributeId = @P", attribute)));
        }

        [Fact]
        public void AdministratorReadsAndDeletesAnAgentsPriceTemplet()
        {
            // A registered visitor, made an agent, whose user id is returned.
            object agent = this.Agent();
            // A templet created by the agent (CreatorUserId set to the agent, IsMemberCreated 1).
            this.Scalar("INSERT INTO Lanvoza_PriceTemplets (Name, Remark, CreatorUserId, IsMemberCreated) VALUES (@P, '代理商备注', @Q, 1)", "代理模板", agent);
            // The templet's id, for the price page and the deletion check.
            object templet = this.Scalar("SELECT TempletId FROM Lanvoza_PriceTemplets WHERE Name = @P", "代理模板");
            // A price of 2300 for DEMO-B in that templet.
            this.Scalar("INSERT INTO Lanvoza_ProductTempletPrices (TempletId, ProductId, SalePrice) SELECT @Q, ProductId, 2300 FROM Lanvoza_Products WHERE SKU = @P", "DEMO-B", templet);
            // The price page shows it with two decimals.
            Assert.Contains("2300.00", this.Post("admin/product/SetProductTempletPriceForAgent.aspx?templetId=" + templet, "txtSKU", "DEMO-B", "btnSearch", "查询"));

            // The agent's templets, read by the agent's user id.
            string html = this.shop.Send(this.cookies, "admin/product/AgentPriceTemplets.aspx?userId=" + agent, null);
            // The grid shows the name and the remark side by side.
            Assert.Contains("<td>代理模板</td><td>代理商备注</td>", html);
            // Clicks delete-checked and ticks the row in the same post.
            this.shop.Send(this.cookies, "admin/product/AgentPriceTemplets.aspx?userId=" + agent, Click(html, "lkbDeleteCheck"), AdminTests.Field(html, "checkboxCol"), "on");
            // The templet row is gone.
            Assert.Equal(0L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_PriceTemplets WHERE TempletId = @P", templet)));
        }

        [Fact]
        public void AdministratorReadsTheOptionPricesForAgents()
        {
            // A product with one option priced 10.
            this.OptionProduct("OPT-R");
            // A templet created by user 1 as a member.
            this.Scalar("INSERT INTO Lanvoza_PriceTemplets (Name, CreatorUserId, IsMemberCreated) VALUES (@P, 1, 1)", "代理选项模板");
            // The templet's id, for the option price and the page's address.
            object templet = this.Scalar("SELECT TempletId FROM Lanvoza_PriceTemplets WHERE Name = @P", "代理选项模板");
            // A price of 7 for each option row of the product in that templet.
            this.Scalar("INSERT INTO Lanvoza_ProductOptionTempletPrices (TempletId, ProductId, CLListId, CLLItemId, SalePrice) SELECT @Q, ProductId, CLListId, CLLItemId, 7 FROM Lanvoza_ProductOptions WHERE ProductId = (SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P)", "OPT-R", templet);
            // The agent's templet page shows 7.00.
            Assert.Contains("<td>7.00</td>", this.Post("admin/product/SetPLLTempletPricesForAgent.aspx?templetId=" + templet, "txtSKU", "OPT-R", "btnSearch", "查询"));
            // The member-price page for agents finds the product by SKU.
            Assert.Contains("<td>OPT-R</td>", this.Post("admin/product/ProductLookupListMemberPricesForAgent.aspx?rankId=" + this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @P", "普通会员"), "txtSKU", "OPT-R", "btnSearch", "查询"));
        }

        [Fact]
        public void AdministratorPutsAWarehouseProductOnSale()
        {
            // In the warehouse with a stock of 3.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId, Stock) VALUES ('待上架商品', @P, 0, 100, 2, 3)", "UP-1");
            // The sku in the query string narrows the list to this product, which is ticked and
            // put on sale.
            Assert.Contains("商品上架成功", this.Post("admin/product/ProductInStock.aspx?sku=UP-1", "checkboxCol", "on", "btnUpShelf", "上架"));
            // Upselling is now true.
            Assert.True(Convert.ToBoolean(this.Scalar("SELECT Upselling FROM Lanvoza_Products WHERE SKU = @P", "UP-1")));
        }

        [Fact]
        public void AdministratorRecommendsAWarehouseProductAndTakesItBack()
        {
            // In the warehouse, not yet recommended.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('推荐商品', @P, 0, 100, 2)", "RC-1");
            // The query string narrows the list to this product.
            string path = "admin/product/ProductInStock.aspx?sku=RC-1";
            // The first click recommends the product; the answer shows the link's new label.
            string html = this.shop.Send(this.cookies, path, Click(this.shop.Send(this.cookies, path, null), "lkbRecommended"));
            // Recommended is now true.
            Assert.True(Convert.ToBoolean(this.Scalar("SELECT Recommended FROM Lanvoza_Products WHERE SKU = @P", "RC-1")));
            // The same link now offers to take the recommendation back.
            Assert.Contains(">取消推荐</a>", html);
            // A second click on the same link.
            this.shop.Send(this.cookies, path, Click(html, "lkbRecommended"));
            // Recommended is false again.
            Assert.False(Convert.ToBoolean(this.Scalar("SELECT Recommended FROM Lanvoza_Products WHERE SKU = @P", "RC-1")));
        }

        [Fact]
        public void AdministratorExportsAPackageAndImportsItBack()
        {
            // Stock 4 in category 2, the values the import must bring back.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId, Stock) VALUES ('打包商品', @P, 0, 88, 2, 4)", "PKG-1");
            // The export page, narrowed by sku and UnSale=0 in the query string.
            string path = "admin/product/ExportToLanvoza.aspx?sku=PKG-1&UnSale=0";
            string html = this.shop.Send(this.cookies, path, null);
            // With fileField null, Upload sends no file part. The answer's bytes are the package
            // itself.
            byte[] package = this.Upload(path, html, null, null, null, null, AdminTests.Field(html, "dropExportVersions"), "Lanvoza.TransferManager.LanvozaExporter",
                AdminTests.Field(html, "chkExportStock"), "on", AdminTests.Field(html, "btnExport"), "导出");

            // The product leaves the warehouse; the package brings it back, into another category.
            this.Post("admin/product/ProductInStock.aspx?sku=PKG-1", "checkboxCol", "on", "btnDelete", "删除");
            // The product is gone before the import.
            Assert.Equal(0L, Convert.ToInt64(this.Scalar("SELECT COUNT(*) FROM Lanvoza_Products WHERE SKU = @P", "PKG-1")));
            // The import page.
            path = "admin/product/ImportFromLanvoza.aspx";
            // A fresh read, from which the upload form's names are taken.
            html = this.shop.Send(this.cookies, path, null);
            // Uploads the package under the name pkg1.zip.
            html = Encoding.UTF8.GetString(this.Upload(path, html, AdminTests.Field(html, "fileUploader"), "pkg1.zip", "application/x-zip-compressed", package,
                AdminTests.Field(html, "dropImportVersions"), "Lanvoza.TransferManager.LanvozaImporter", AdminTests.Field(html, "btnUpload"), "上传"));
            // The upload's answer lists the file and selects it.
            Assert.Contains("<option selected=\"selected\" value=\"pkg1.zip\">", html);
            // Imports with stock into category 1, with cblIsDel ticked.
            html = this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "dropImportVersions"), "Lanvoza.TransferManager.LanvozaImporter", AdminTests.Field(html, "dropFiles"), "pkg1.zip",
                AdminTests.Field(html, "chkIncludeStock"), "on", AdminTests.Field(html, "dropCategories"), "1", AdminTests.Field(html, "cblIsDel"), "on", AdminTests.Field(html, "btnImport"), "导入");
            // The answer reports the import as done.
            Assert.Contains("此次商品批量导入操作已成功", html);
            // Stock 4 comes back, with the old name, in category 1.
            Assert.Equal(4, this.Scalar("SELECT Stock FROM Lanvoza_Products WHERE SKU = @P AND ProductName = '打包商品' AND CategoryId = 1", "PKG-1"));
        }

        // With both status boxes ticked the Taobao export list holds the products on sale and those in the warehouse.
        [Fact]
        public void TaobaoExportListWithBothStatusesHoldsProductsOnAndOffSale()
        {
            // Two rows in one INSERT: one on sale and one in the warehouse.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId, Stock) VALUES ('在售导出', 'TBS-ON', 1, 10, 2, 1), ('仓库导出', @P, 0, 10, 2, 1)", "TBS-OFF");
            // The SKU prefix TBS- and both status flags go in the query string.
            string html = this.shop.Send(this.cookies, "admin/product/ExportToTB.aspx?sku=TBS-&OnSale=1&UnSale=0", null);
            // The product on sale is listed.
            Assert.Contains("<td>TBS-ON</td>", html);
            // The warehouse product is listed.
            Assert.Contains("<td>TBS-OFF</td>", html);
            // The count is 2, so nothing else matched the prefix.
            Assert.Contains("<td>导出商品数：</td><td>2</td>", html);
        }

        [Fact]
        public void ImagePickerShowsTheImagesOfAGalleryFolder()
        {
            // A folder of the image gallery with one picture; the picker lists the folder and, once it is chosen, its picture.
            string folder = "t" + DateTime.Now.Ticks;
            // The gallery folder under the site's folder.
            string dir = Path.Combine(Path.GetDirectoryName(this.shop.WebConfig), "Storage/master/gallery", folder);
            // Creates the folder for the test's picture.
            Directory.CreateDirectory(dir);
            // One picture file in it, named a.png.
            File.WriteAllBytes(Path.Combine(dir, "a.png"), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg=="));
            // The folder is removed in finally, whether the test passes or fails.
            try
            {
                // The picker, told which box it fills.
                string path = "admin/product/ImageUploadSelector.aspx?target=txtImageUrl";
                // The picker's first page, with its folder tree.
                string html = this.shop.Send(this.cookies, path, null);
                // Finds the folder tree's postback link by the folder's name. Group 1 is the
                // target and group 2 the argument.
                Match node = Regex.Match(html, "__doPostBack\\(&#39;([^&]*folders[^&]*)&#39;,&#39;([^&]*)&#39;\\)\">" + folder + "</a>");
                // Replays the click on that folder.
                html = this.shop.Send(this.cookies, path, html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + node.Groups[1].Value + "\"")
                    .Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"" + node.Groups[2].Value + "\""));
                // The chosen folder's picture is given in a hidden input with its site url.
                Assert.Contains("<input type=\"hidden\" value=\"/Storage/master/gallery/" + folder + "/a.png\" />", html);
            }
            finally
            {
                // Deletes the folder with its file.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EditorReadsTheAlbumsOfTheImageGallery()
        {
            // An album seeded straight into the table.
            this.Scalar("INSERT INTO Lanvoza_PhotoCategories (CategoryName, DisplaySequence) VALUES (@P, 1)", "products");
            // The editor's JSON names the album under cName.
            Assert.Contains("\"cName\":\"products\"", this.shop.Send(this.cookies, "admin/product/FileCategoryJson.aspx", null));
        }

        // The page finds a product with one option (OptionProduct) by its code and the administrator prices the option 8.
        private void PriceOption(string path, string sku, string priceField)
        {
            // Seeds a product with one option priced 10.
            this.OptionProduct(sku);
            // Finds the product on the page by its SKU.
            string html = this.Post(path, "txtSKU", sku, "btnSearch", "查询");
            // Ticks the row, sets the price box to 8 and saves. The price field's id differs from
            // page to page, so the caller names it.
            this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, priceField), "8", AdminTests.Field(html, "btnSave"), "保存");
        }

        // A product on sale (outside the categories) with one option priced 10.
        private void OptionProduct(string sku)
        {
            // On sale in category 999 at 100.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('选项商品', @P, 1, 100, 999)", sku);
            // The option list takes the SKU as its name, so each call gets a list of its own.
            this.Scalar("INSERT INTO Lanvoza_Options (CategoryId, Name) VALUES (1, @P)", sku);
            // One item, XL, at 10.
            this.Scalar("INSERT INTO Lanvoza_OptionItems (CLListId, ItemValue, SalePrice) SELECT CLListId, 'XL', 10 FROM Lanvoza_Options WHERE Name = @P", sku);
            // Pairs the product with the item by the two names, both @P, which gives one row
            // linking them at 10.
            this.Scalar("INSERT INTO Lanvoza_ProductOptions (ProductId, CLListId, CLLItemId, SalePrice) SELECT p.ProductId, i.CLListId, i.CLLItemId, 10 FROM Lanvoza_Products p, Lanvoza_OptionItems i INNER JOIN Lanvoza_Options o ON o.CLListId = i.CLListId WHERE p.SKU = @P AND o.Name = @P", sku);
        }

        // A visitor who registers and is made an agent (agent rank, Lanvoza_Agents row); returns the agent's user id.
        private object Agent()
        {
            // Ticks modulo 100000000 leave at most eight digits, so the name is at most nine
            // characters long.
            string name = "a" + DateTime.Now.Ticks % 100000000;
            // A fresh container, so the registration runs in the visitor's own session.
            CookieContainer visitor = new CookieContainer();
            // The register page, whose form names the boxes below.
            string html = this.shop.Send(visitor, "Register.aspx", null);
            // The verification code is read for this visitor's session through
            // AdminTests.VerifyCode.
            this.shop.Send(visitor, "Register.aspx", html, AdminTests.Field(html, "txt_Common_Register_UserName"), name,
                AdminTests.Field(html, "txt_Common_Register_Password"), "pass123", AdminTests.Field(html, "txt_Common_Register_AffirmPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_Register_Email"), name + "@example.com",
                AdminTests.Field(html, "txt_Common_Register_TradePassword"), "trade123", AdminTests.Field(html, "txt_Common_Register_AffirmTradePassword"), "trade123",
                AdminTests.Field(html, "txt_Common_Register_Validate"), AdminTests.VerifyCode(this.shop, visitor), AdminTests.Field(html, "btn_Common_Register_Button"), "注册");
            // The profile's UserId is found through aspnet_Users by the user name.
            object agent = this.Scalar("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @P", name);
            // Moves the profile to the agent rank 普通代理商.
            this.Scalar("UPDATE Lanvoza_UserProfile SET UserRank = (SELECT RankId FROM Lanvoza_UserRanks WHERE Name = '普通代理商') WHERE UserId = @P", agent);
            // The lowest agent rank id, expiring one year from now.
            this.Scalar("INSERT INTO Lanvoza_Agents (UserId, AgentRank, Expires) VALUES (@P, (SELECT MIN(RankId) FROM Lanvoza_AgentialRanks), @Q)", agent, DateTime.Now.AddYears(1));
            return agent;
        }

        // Opens the page and posts its form back with the given fields (named by their control ids).
        private string Post(string path, params string[] fields)
        {
            // Reads the page first, so the names below come from this page.
            string html = this.shop.Send(this.cookies, path, null);
            // Even entries are control ids and odd entries are values.
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Rewrites the caller's params array in place, replacing a control id such as
                // txtSKU with the posted name found in the page.
                fields[i] = AdminTests.Field(html, fields[i]);
            }
            // Sends the read page back with the resolved pairs.
            return this.shop.Send(this.cookies, path, html, fields);
        }

        // An option of the given name whose one value (值) carries a picture; gives the option's page and the picture's url.
        private string OptionValueWithPicture(string option, out string image)
        {
            // A new option list named by the caller.
            this.Scalar("INSERT INTO Lanvoza_Options (CategoryId, Name) VALUES (1, @P)", option);
            // The option's item page, reached by its CLListId.
            string path = "admin/member/CustomerLookupItem.aspx?cLListId=" + this.Scalar("SELECT CLListId FROM Lanvoza_Options WHERE Name = @P", option);
            // The item page, whose form names the upload fields.
            string html = this.shop.Send(this.cookies, path, null);
            // Adds the value 值 with a picture file, sent as multipart.
            this.Upload(path, html, AdminTests.Field(html, "fileUpload"), "a.png", "image/png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg=="),
                AdminTests.Field(html, "txtItemValue"), "值", AdminTests.Field(html, "btnAddCustomerLookupItem"), "添加");
            // The stored url of the value's picture, handed back to the caller.
            image = (string)this.Scalar("SELECT i.ImageUrl FROM Lanvoza_OptionItems i INNER JOIN Lanvoza_Options o ON o.CLListId = i.CLListId WHERE o.Name = @P", option);
            return path;
        }

        // A manager of a new department of the given name (holding no rights), signed in on /admin/AdminLogin.aspx.
        private CookieContainer Staff(string role, string name)
        {
            // A new department whose description repeats its name.
            this.Post("admin/store/Roles.aspx", "txtRoleName", role, "txtRoleDesc", role, "btnSubmitRoles", "添加");
            // A manager in that department; the role's id is posted as the dropdown's value.
            this.Post("admin/store/AddManager.aspx", "txtUserName", name, "txtPassword", "pass123", "txtPasswordagain", "pass123", "txtEmail", name + "@example.com",
                "dropRole", this.Scalar("SELECT RoleId FROM aspnet_Roles WHERE RoleName = @P", role).ToString(), "btnCreate", "添加");
            // A fresh container, so the manager's session is separate from the administrator's.
            CookieContainer staff = new CookieContainer();
            // The sign-in page, whose form names the boxes below.
            string html = this.shop.Send(staff, "admin/AdminLogin.aspx", null);
            // The verification code is read for the manager's own session.
            this.shop.Send(staff, "admin/AdminLogin.aspx", html, AdminTests.Field(html, "txtAdminName"), name, AdminTests.Field(html, "txtAdminPassWord"), "pass123",
                AdminTests.Field(html, "txtCode"), AdminTests.VerifyCode(this.shop, staff), AdminTests.Field(html, "btnAdminLogin"), "登录");
            // The container now holds the manager's session.
            return staff;
        }

        // A review of a new product in the warehouse (the storefront's product lists stay as the demo data left them), of
        // type 1 (appraisal), one of the types 1 to 4 the storefront writes.
        private void Review(string sku, string text)
        {
            // In the warehouse in category 2, tied to the review below through its SKU.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, CategoryId) VALUES ('评论商品', @P, 0, 100, 2)", sku);
            // A review rated 5 from UserId 0, whose text is the key that the tests look it up by.
            this.Scalar("INSERT INTO Lanvoza_ProductReviews (ProductId, RatingValue, ReviewDate, ReviewLastDate, ReviewText, ReviewTitle, ReviewType, UserId, UserName) SELECT ProductId, 5, '2026-01-01', '2026-01-01', @Q, '评论', 1, 0, 'buyer' FROM Lanvoza_Products WHERE SKU = @P", sku, text);
        }

        // The form of a postback link's click: the page with its __EVENTTARGET set to the link (the first one after the
        // text given, e.g. in a grid's row).
        internal static string Click(string html, string id, string after = "")
        {
            // Regex.Escape makes the after text literal. The lazy .*? with Singleline crosses
            // lines and stops at the first postback whose target ends in the id. With no after
            // text the search starts at the top, and when nothing matches the field is left empty.
            return html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + Regex.Match(html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value + "\"");
        }

        // Posts the page's form back as multipart/form-data, with the given fields and a file (none when fileField is null);
        // gives the answer as it came.
        private byte[] Upload(string path, string html, string fileField, string fileName, string contentType, byte[] file, params string[] fields)
        {
            // The boundary is made from the clock's ticks, so it is new for each upload.
            string boundary = "----lanvoza" + DateTime.Now.Ticks;
            StringBuilder body = new StringBuilder();
            // Writes one multipart section: the boundary line, the Content-Disposition with its
            // name and any extra text, a blank line, the value and a CRLF.
            Action<string, string, string> part = (name, extra, value) => body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"" + extra + "\r\n\r\n" + value + "\r\n");
            // Copies every hidden input written in the order name, id, value, decoded, so view
            // state and the event fields go back as the page held them.
            foreach (Match hidden in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                part(hidden.Groups[1].Value, "", HttpUtility.HtmlDecode(hidden.Groups[2].Value));
            }
            // The caller's pairs follow the hidden ones; their names are already the posted names.
            for (int i = 0; i < fields.Length; i += 2)
            {
                part(fields[i], "", fields[i + 1]);
            }
            // The file part's header comes last in the text; the file's bytes follow the text when
            // the body is written.
            if (fileField != null)
            {
                body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: " + contentType + "\r\n\r\n");
            }
            // Addresses the local machine on the port from LANVOZA_PORT, or 8080 when it is unset.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/" + path);
            // Always the administrator's cookies.
            request.CookieContainer = this.cookies;
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            // The tail closes the body. With a file, its bytes need a line break before the
            // closing boundary; without one, the last text part already ends with a CRLF, e.g.
            // "...value\r\n--B--\r\n".
            byte[] head = Encoding.UTF8.GetBytes(body.ToString()), tail = Encoding.UTF8.GetBytes((fileField == null ? "--" : "\r\n--") + boundary + "--\r\n");
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(head, 0, head.Length);
                // Writes zero bytes when there is no file.
                stream.Write(file ?? new byte[0], 0, file == null ? 0 : file.Length);
                stream.Write(tail, 0, tail.Length);
            }
            // HttpWebRequest throws on an error status, so this returns only successful answers.
            using (WebResponse response = request.GetResponse())
            using (MemoryStream answer = new MemoryStream())
            {
                // Copies the whole body as bytes; callers decode it as UTF-8 when they need text.
                response.GetResponseStream().CopyTo(answer);
                return answer.ToArray();
            }
        }

        private object Scalar(string sql, object value, object second = null)
        {
            // A new connection for each call, closed by the using block.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                // Every statement gets @P, even one that does not use it.
                command.Parameters.AddWithValue("@P", value);
                // @Q is added only for a non-null second value, so null can never be passed as @Q.
                if (second != null)
                {
                    command.Parameters.AddWithValue("@Q", second);
                }
                // Gives the first column of the first row, or null when there is no row, as for an
                // INSERT or UPDATE.
                return command.ExecuteScalar();
            }
        }
    }
}
