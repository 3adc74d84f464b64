/*
 * Builds a breadcrumb of category links from the query string and writes it straight to the output
 * at render time. A ProductId selects that product's category and appends the product name;
 * otherwise categoryId picks the category. Each ancestor is looked up by id and linked through the
 * site URLs. Nothing is written when no category is found.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 当前路径
    /// </summary>
    public class Common_Location : WebControl
    {
        private string separatorString = ">>";

        public string SeparatorString
        {
            get { return separatorString; }
            set { separatorString = value; }
        }

        public int CategoryId
        {
            get
            {
                if (Page.Request.QueryString["categoryId"] != null)
                {
                    return Globals.SafeInt(Page.Request.QueryString["categoryId"], 0);
                }
                return 0;
            }
        }

        public int? ProductId
        {
            get
            {
                // Missing or empty gives null, but a non-numeric ProductId gives 0 and still goes
                // through the product lookup.
                if (string.IsNullOrEmpty(Page.Request.QueryString["ProductId"]))
                    return null;
                else
                    return Globals.SafeInt(Page.Request.QueryString["ProductId"], 0);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder stringBuilder = new StringBuilder();

            CategoryInfo categoryInfo = null;
            ProductBrowseInfo product = null;
            if (ProductId != null)
            {
                 product = ProductCatalog.GetProductDetails(ProductId.Value);
                 if (product != null)
                 {
                     // When a ProductId is present, the categoryId query value is ignored and the
                     // product's own category is used.
                     categoryInfo = ProductCatalog.GetCategory(product.Product.CategoryId);
                 }
            }
            else
            {
                categoryInfo = ProductCatalog.GetCategory(CategoryId);
            }

            if (categoryInfo != null)
            {
                // The category's own id is appended to its Path before splitting. With Path ",3,"
                // and id 7, path is ",3,7," and splits to "", "3", "7", "". Depth 2 reads indexes
                // 1 and 2, linking 3 then 7.
                string path = categoryInfo.Path + categoryInfo.CategoryId + ",";
                string[] pathArray = path.Split(',');
                stringBuilder.AppendFormat("<span style='{0}'>", Style);
                for (int i = 1; i <= categoryInfo.Depth; i++)
                {

                    CategoryInfo cateinfo = ProductCatalog.GetCategory(Globals.SafeInt(pathArray[i], 0));
                    stringBuilder.AppendFormat("<a href ='{0}'>",Globals.GetSiteUrls().SubCategory(cateinfo.CategoryId, cateinfo.RewriteName));
                    stringBuilder.Append(cateinfo.Name);

                    stringBuilder.Append("</a>");
                    // The separator goes only between links, not after the last one.
                    if (i != categoryInfo.Depth)
                    {
                        stringBuilder.Append(SeparatorString);
                    }
                }

                if (product !=null)
                {
                    // The product name is plain text, not a link, and is preceded by one more
                    // separator.
                    stringBuilder.Append(SeparatorString);
                    stringBuilder.Append(product.Product.ProductName);
                }

                stringBuilder.Append("</span>");

                writer.Write(stringBuilder.ToString());
            }
        }
    }
}
