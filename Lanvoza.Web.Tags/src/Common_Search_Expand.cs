/*
 * Sets how the skin's attribute DataList is laid out on a search page. OnInit falls back to a
 * default skin path when no SkinName was given. AttachChildControls then finds the DataList named
 * dlstAttribute. On the first request, and only when the query string's categoryId resolves to a
 * category, it copies this control's RepeatDirection and RepeatColumns onto that list.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Tags
{
    [System.Web.UI.ToolboxData("<{0}:Common_Search_Expand Width=100% runat=server></{0}:Common_Search_Expand>")]
    public class Common_Search_Expand : AscxTemplatedWebControl
    {
        /// <summary>
        /// Found in the skin by AttachChildControls; if the skin has no control with this ID it
        /// stays null and no layout is applied.
        /// </summary>
        private DataList dlstAttribute;

        private RepeatDirection repeatDirection;

        /// <summary>
        /// Defaults to one column, so the attributes stack one per row unless the page sets
        /// RepeatColumns.
        /// </summary>
        private int repeatColumns = 1;

        protected override void OnInit(EventArgs e)
        {
             // A SkinName set on the tag or by the page is kept; the default path is assigned only
             // when none was given, and before base.OnInit runs.
             if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_Search_Expand/Skin-Common_Search_Expand.ascx";
            }
             base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstAttribute = (DataList)this.FindControl("dlstAttribute");

            if (!Page.IsPostBack && this.dlstAttribute!=null)
            {
                CategoryInfo category;
                if (this.CategoryId != null)
                {
                    // The category is fetched only to confirm it exists; a categoryId with no
                    // matching category leaves the list's own defaults.
                    category = Lanvoza.Commodities.Components.ProductCatalog.GetCategory(this.CategoryId.Value);
                    if(category!=null)
                    {
                        this.dlstAttribute.RepeatDirection = this.RepeatDirection;
                        this.dlstAttribute.RepeatColumns = this.RepeatColumns;
                    }
                }
            }
        }

        /// <summary>
        /// Null only when categoryId is missing or empty; any other value goes through
        /// Globals.SafeInt with 0 as the fallback argument, so a non-null result is not guaranteed
        /// to be positive.
        /// </summary>
        private int? CategoryId
        {
            get
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["categoryId"]))
                {
                    return Globals.SafeInt(Page.Request.QueryString["categoryId"],0);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 属性查询
        /// </summary>
        private string Attributestr
        {
            // Returns the valueStr parameter HTML-encoded, or an empty string when it is absent.
            get
            {
                if (Page.Request.QueryString["valueStr"] != null)
                {
                    return Globals.HtmlEncode(Page.Request.QueryString["valueStr"].ToString());
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }
    }
}
