/*
 * Gathers search criteria for an article list: an optional category, keyword text and a time
 * range, plus a Pagination object for paging. Every criterion is nullable, and the parameterless
 * constructor leaves them all null.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class ArticleListQuery
    {
        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// Created along with the query, so Page is non-null unless a caller assigns null through
        /// the setter.
        /// </summary>
        private Pagination page = new Pagination();

        public ArticleListQuery()
        { }
        /// <summary>
        /// Sets the four criteria and leaves Page at its fresh Pagination.
        /// </summary>
        public ArticleListQuery(
            int? categoryId,
            string keywords,
            DateTime? startArticleTime,
            DateTime? endArticleTime)
        {
            this.categoryId = categoryId;
            this.keywords = keywords;
            this.startArticleTime = startArticleTime;
            this.endArticleTime = endArticleTime;
        }

        private int? categoryId;
        /// <summary>
        /// 文章分类ID
        /// </summary>
        public int? CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        private string keywords;
        /// <summary>
        /// 关键字
        /// </summary>
        public string Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

        /// <summary>
        /// The start and end times are stored independently, and either one may be null.
        /// </summary>
        private DateTime? startArticleTime;
        /// <summary>
        /// 文章开始时间
        /// </summary>
        public DateTime? StartArticleTime
        {
            get { return startArticleTime; }
            set { startArticleTime = value; }
        }

        private DateTime? endArticleTime;
        /// <summary>
        /// 文章结束时间
        /// </summary>
        public DateTime? EndArticleTime
        {
            get { return endArticleTime; }
            set { endArticleTime = value; }
        }
    }
}
