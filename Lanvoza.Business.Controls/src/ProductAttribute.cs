/*
 * Shows the product attributes of one category, picked by the categoryId query parameter, in a
 * skin template chosen at init. AttachChildControls finds the DataList and, on the first request
 * only, calls BindAttribute, which parses the category and fetches its attributes from
 * BrowseWizard.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 代表商品的属性分类
    /// </summary>
    public class ProductAttribute : TemplatedWebControl
    {
        private DataList dlstAttribute;
        
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-ProductAttribute.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The DataList must exist in the skin whenever a valid category is present, since
            // binding uses it without a check.
            this.dlstAttribute = (DataList)this.FindControl("dlstAttribute");

            if (!Page.IsPostBack)
            {
                BindAttribute();
            }
        }
        /// <summary>
        /// Null when categoryId is absent, not a number, zero or negative. SafeInt maps unparsable
        /// input to 0.
        /// </summary>
        private int? CategoryId
        {
            get
            {
                if (this.Page.Request.QueryString["categoryId"] != null)
                {
                    int id = Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
                    // For example, categoryId=12 yields 12, while categoryId=-3 or categoryId=abc
                    // yields null.
                    if (id > 0)
                        return id;
                    else
                        return null;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Without a valid category the list is left unbound and renders no rows.
        /// </summary>
        private void BindAttribute()
        {
            // Each read of CategoryId parses the query string again; the cast below repeats it and
            // cannot fail after this null check.
            if (CategoryId != null)
            {
                this.dlstAttribute.DataSource = BrowseWizard.GetProductAttributeByCategory((int)CategoryId);
                this.dlstAttribute.DataBind();
            }
        }
    }
}
