/*
 * Renders category links for a product search as a raw HTML table. Render picks the subcategories
 * of the categoryId in the query string, or the main categories when that id is not positive. Each
 * link is built from the SearchResultParamet URL pattern with the keywords and the category id,
 * then the price and search-type query parts are appended. A horizontal direction wraps to a new
 * row every RepeatColumns cells, and any other direction gives one link per row. The table width
 * is TDwidth times RepeatColumns.
 */
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商品搜索中的分类显示
    /// </summary>
    public class Common_Search_Class : WebControl
    {
        #region Fields

        /// <summary>
        /// 表格显示的方向
        /// </summary>
        private RepeatDirection repeatDirection;

        /// <summary>
        /// 每列表格宽度
        /// </summary>
        private int tDwidth = 100;

        /// <summary>
        /// 文字样式
        /// </summary>
        private string textStyle;

        /// <summary>
        /// 每行显示列数
        /// </summary>
        private int repeatColumns = 5;

        /// <summary>
        /// 最大显示条目数
        /// </summary>
        private int maxNum =-1;

        #endregion


        /// <summary>
        /// 当前商品分类
        /// </summary>
        public int CategoryId
        {
            get
            {
                // A missing or unparseable categoryId gives the fallback 0 passed to SafeInt, and
                // Render treats that as no category.
                return Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
            }
        }


        /// <summary>
        /// 表格显示的方向
        /// </summary>
        public RepeatDirection RepeatDirection
        {
            get
            {
                return repeatDirection;
            }
            set
            {
                repeatDirection = value;
            }
        }

        /// <summary>
        /// 每行显示列数
        /// </summary>
        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }

        /// <summary>
        /// 每列表格宽度
        /// </summary>
        public int TDwidth
        {
            get { return tDwidth; }
            set { tDwidth = value; }
        }

        /// <summary>
        /// 文字样式
        /// </summary>
        public string TextStyle
        {
            get { return textStyle; }
            set { textStyle = value; }
        }

        /// <summary>
        /// 最大显示条目数
        /// </summary>
        public int MaxNum
        {
            get { return maxNum; }
            set { maxNum = value; }
        }
		
        /// <summary>
        /// 获得商品价格
        /// </summary>
        private string ProductPrice
        {
            get
            {
                decimal? dc = null;
                decimal? dc2 = null;
                string prirUrl = string.Empty;
                // Each bound is read only when its key is present. A present but unparseable value
                // takes the 0M fallback passed to SafeDecimal.
                if (Page.Request.QueryString["minprice"] != null)
                {
                    dc = Globals.SafeDecimal(Page.Request.QueryString["minprice"], 0M);
                }
                if (Page.Request.QueryString["maxprice"] != null)
                {
                    dc2 = Globals.SafeDecimal(Page.Request.QueryString["maxprice"], 0M);
                }
                // With neither key present, no price part is added to the links.
                if (dc == null && dc2 == null)
                {
                    return string.Empty;
                }
                if (dc != null)
                {
                    // Example: minprice=10 and maxprice=50 give "&minPrice=10&maxprice=50", while
                    // only maxprice=50 gives "&maxprice=50".
                    prirUrl = "&" + string.Format("minPrice={0}", dc.Value);
                }
                if (dc2 != null)
                {
                    prirUrl = prirUrl + "&" + string.Format("maxprice={0}", dc2.Value);
                }
                return prirUrl;

            }
        }


        private string ProductSearchType
        {
            get
            {
                // An absent or empty value adds nothing. Otherwise the value is HTML-encoded
                // before it is appended.
                if (Page.Request.QueryString["ProductSearchType"] != null && !string.IsNullOrEmpty(Page.Request.QueryString["ProductSearchType"]))
                    return "&ProductSearchType=" + Globals.HtmlEncode(Page.Request.QueryString["ProductSearchType"].ToString());
                else
                    return string.Empty;
            }

        }

        protected override void Render(HtmlTextWriter writer)
        {
            IList<CategoryInfo> categories = new List<CategoryInfo>();

            int count = 0;

            string keywords = HttpUtility.HtmlEncode(Page.Request.QueryString["keywords"]);

            // A positive id lists that category's subcategories, and anything else lists the main
            // categories.
            if (CategoryId > 0)
            {
                CategoryQuery query = new CategoryQuery(string.Empty, CategoryId);
                categories = ProductCatalog.SearchCategories(query, CategorySearchType.SubCategories);
            }
            else
            {
                categories = ProductCatalog.GetMainCategories();
            }
            StringBuilder sld = new StringBuilder();
            if (RepeatDirection == RepeatDirection.Horizontal)
            {
                // Example: the defaults TDwidth 100 and RepeatColumns 5 give a width of 500px.
                sld.AppendFormat("<table width='{0}px' border='0' cellspacing='0' cellpadding='0' style='{1}' ><tr>",
                    TDwidth * RepeatColumns, TextStyle);

                foreach (var category in categories)
                {
                    // ProductPrice and ProductSearchType re-read the query string for every
                    // category, so all links carry the same suffix.
                    sld.AppendFormat("<td><a href='{0}' >", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { keywords, category.CategoryId }) + ProductPrice + ProductSearchType);
                    sld.Append(category.Name);
                    sld.Append("</a></td>");
                    count++;
                    // With RepeatColumns 5, a new row starts after the 5th and 10th cells.
                    // RepeatColumns must not be 0 here, or the modulo throws a
                    // DivideByZeroException.
                    if (count % RepeatColumns == 0)
                    {
                        sld.Append("</tr><tr>");
                    }
                }
                sld.Append("</tr></table>");
                writer.Write(sld.ToString());
            }
            else
            {
                // In this layout RepeatColumns sets only the table width, since each category gets
                // its own row.
                sld.AppendFormat("<table width='{0}px' border='0' cellspacing='0' cellpadding='0' style='{1}' >",TDwidth*RepeatColumns,TextStyle);
                foreach (var category in categories)
                {
                    sld.AppendFormat("<tr><td><a href='{0}' >", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { keywords, category.CategoryId }) + ProductPrice + ProductSearchType);
                    sld.Append(category.Name);
                    sld.Append("</a></td></tr>");
                }
                sld.Append("</table>");
                writer.Write(sld.ToString());
            }
        }

    }
}
