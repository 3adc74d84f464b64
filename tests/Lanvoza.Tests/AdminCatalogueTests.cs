using System;
using System.Data.SqlClient;
using System.Net;
using Xunit;

namespace Lanvoza.Tests
{
    // The administrator's catalogue and pricing jobs over HTTP, on the installed shop with its demo data: signed in
    // once (AdminTests.SignIn), the administrator fills a back-office form and the shop's database keeps the result.
    [Collection("Installed shop")]
    public class AdminCatalogueTests
    {
        private static InstalledShop signedInShop;
        private static CookieContainer signedIn;
        private readonly InstalledShop shop;
        private readonly CookieContainer cookies;

        public AdminCatalogueTests(InstalledShop shop)
        {
            this.shop = shop;
            if (signedInShop != shop)
            {
                string html;
                signedIn = AdminTests.SignIn(shop, out html);
                signedInShop = shop;
            }
            this.cookies = signedIn;
        }

        [Fact]
        public void AdministratorAddsAndRenamesAProductCategory()
        {
            string html = this.Post("admin/product/AddProductCategory.aspx", "txtCategoryName", "平板电脑", "dropCategories", "1", "btnSaveCategory", "保存");
            Assert.Contains("添加商品分类成功", html);
            object id = this.Scalar("SELECT CategoryId FROM Lanvoza_Categories WHERE Name = @P AND ParentCategoryId = 1", "平板电脑");

            html = this.Post("admin/product/EditProductCategory.aspx?categoryId=" + id, "txtCategoryName", "平板", "btnSaveCategory", "保存");
            Assert.Contains(">平板</span>", this.shop.Send(this.cookies, "admin/product/ManageCategories.aspx", null));
        }

        [Fact]
        public void AdministratorAddsABrand()
        {
            string html = this.Post("admin/product/BrandCategories.aspx", "txtBrandName", "测试品牌", "txtBrandDescription", "说明", "btnCreate", "添加");
            Assert.Contains("<td>测试品牌</td>", html);
            Assert.Equal("说明", this.Scalar("SELECT Description FROM Lanvoza_BrandCategories WHERE BrandName = @P", "测试品牌"));
        }

        // Opens the page and posts its form back with the given fields (named by their control ids).
        private string Post(string path, params string[] fields)
        {
            string html = this.shop.Send(this.cookies, path, null);
            for (int i = 0; i < fields.Length; i += 2)
            {
                fields[i] = AdminTests.Field(html, fields[i]);
            }
            return this.shop.Send(this.cookies, path, html, fields);
        }

        private object Scalar(string sql, object value)
        {
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@P", value);
                return command.ExecuteScalar();
            }
        }
    }
}
