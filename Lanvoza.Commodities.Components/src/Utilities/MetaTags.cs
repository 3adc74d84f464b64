/*
 * Sets keywords and description meta tags on the page handling the current request. Both public
 * methods pass a fixed tag name to SetMeta, which updates the first matching meta control in the
 * page header or appends a new one.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Lanvoza.Commodities.Utilities
{
    /// <summary>
    /// 为当前页面设置 keywords、description 元标记（页面需有 runat="server" 的 head）
    /// </summary>
    public static class MetaTags
    {
        public static void AddMetaKeywords(string keywords, HttpContext context)
        {
            SetMeta("keywords", keywords, context);
        }

        public static void AddMetaDescription(string description, HttpContext context)
        {
            SetMeta("description", description, context);
        }

        /// <summary>
        /// 已有同名元标记时改写其内容，否则添加一个
        /// </summary>
        private static void SetMeta(string name, string content, HttpContext context)
        {
            // The handler is a Page only for Web Forms page requests; for other handlers or a null
            // context this yields null and the method returns without doing anything.
            Page page = (context == null) ? null : (context.Handler as Page);
            // Null or empty content also returns early, so an existing tag keeps its old content
            // instead of being blanked.
            if ((page == null) || (page.Header == null) || string.IsNullOrEmpty(content))
            {
                return;
            }
            foreach (Control control in page.Header.Controls)
            {
                HtmlMeta existing = control as HtmlMeta;
                // Name matching ignores case, so a tag named "Keywords" is updated rather than
                // duplicated; only direct children of the header are checked.
                if ((existing != null) && (string.Compare(existing.Name, name, true) == 0))
                {
                    existing.Content = content;
                    return;
                }
            }
            HtmlMeta meta = new HtmlMeta();
            meta.Name = name;
            meta.Content = content;
            page.Header.Controls.Add(meta);
        }
    }
}
