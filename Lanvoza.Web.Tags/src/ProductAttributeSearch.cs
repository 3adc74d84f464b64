/*
 * Sidebar control for searching by product attribute. It loads its skin, finds the attribute
 * DataList, and on the first request calls BindAttribute. CategoryId and Attributestr turn the
 * query string's categoryId and valueStr into the top-level category and an HTML-encoded value
 * string.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class ProductAttributeSearch : AscxTemplatedWebControl
    {
        #region 重写的方法

        DataList dlstAttribute;

        /// <summary> OnInit </summary> 
        /// <param name="e">EventArgs</param> 
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-ProductAttributeSearch.ascx";
            }

            base.OnInit(e);
        }

        /// <summary> 附加子控件 </summary> 
        protected override void AttachChildControls()
        {
            // The DataList must have the id dlstAttribute in the skin.
            dlstAttribute = (DataList)FindControl("dlstAttribute");

            // Binding is done only on the first request, and later postbacks keep what was bound
            // then.
            if (!Page.IsPostBack)
            {
                BindAttribute();
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// 分类ID
        /// </summary>
        private int? CategoryId
        {
            // Each read repeats the query-string parsing and the category lookups. A missing query
            // key, an unknown category, or a path whose first segment does not parse all give
            // null.
            get
            {
                if (Page.Request.QueryString["categoryId"] != null)
                {
                    int categoryId = Globals.SafeInt(Page.Request.QueryString["categoryId"], 0);
                    //根据ID获取分类信息。
                    CategoryInfo category = ProductCatalog.GetCategory(categoryId);
                    if (category != null)
                    {
                        if (category.Depth == 1)
                        {
                            // Depth 1 marks a top-level category, so its own id is returned.
                            return category.CategoryId;
                        }
                        else
                        {
                            // Path starts with the top-level category id, e.g. "1|2".
                            string p = category.Path.Split('|')[0];
                            // For categoryId=2 with Path "1|2", the first segment "1" parses to 1,
                            // category 1 is loaded, and 1 is returned.
                            if (int.TryParse(p,out int result))
                            {
                                CategoryInfo parentCategory = ProductCatalog.GetCategory(result);
                                if (parentCategory != null)
                                {
                                    // Returns the id of the category that was loaded, not the
                                    // parsed segment, so a deleted top-level category gives null.
                                    return parentCategory.CategoryId;
                                }
                                else
                                    return null;
                            }
                            else
                                return null;
                        }
                    }
                    else return null;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// 属性值字符串
        /// </summary>
        private string Attributestr
        {
            get
            {
                if (Page.Request.QueryString["valueStr"] != null)
                {
                    //检查参数传值，防止注入，过滤其中的HTML元素
                    return Globals.HtmlEncode(Page.Request.QueryString["valueStr"]);
                }
                else
                {
                    // An absent valueStr gives an empty string, not null.
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 绑定属性
        /// </summary>
        private void BindAttribute()
        {
            if (CategoryId.HasValue)
            {
            }
        }

        #endregion
    }
}
