/*
 * Templated control that lists searchable product attributes for the top-level category of the
 * category named in the query string. OnInit picks the skin file. AttachChildControls then finds
 * the dlstAttribute DataList in that skin and, on first load only, BindAttribute fills it from
 * BrowseWizard using the resolved category and the valueStr filter. On a postback BindAttribute is
 * not called.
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
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 代表商品的属性分类
    /// </summary>
    public class ProductAttributeSearch : TemplatedWebControl
    {
        private DataList dlstAttribute;
        
        protected override void OnInit(EventArgs e)
        {
            // With no SkinName the default skin under Tags is used. Otherwise SkinName itself is
            // taken as the skin file.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-ProductAttributeSearch.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The skin must contain a DataList with this ID, because BindAttribute uses the field
            // without a null check.
            this.dlstAttribute = (DataList)this.FindControl("dlstAttribute");

            if (!Page.IsPostBack)
            {
                BindAttribute();
            }
        }

        /// <summary>
        /// Always resolves to the top-level (depth 1) category of the requested category. It is
        /// null when the category or its top-level parent cannot be loaded.
        /// </summary>
        private int? CategoryId
        {
            get
            {
                if (this.Page.Request.QueryString["categoryId"] != null)
                {
                    // A non-numeric id becomes 0 and is still looked up. A category that cannot be
                    // loaded gives null.
                    int id = Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
                    CategoryInfo catergoryinfo = ProductCatalog.GetCategory(id);
                    if (catergoryinfo != null)
                    {
                        if (catergoryinfo.Depth == 1)
                            return catergoryinfo.CategoryId;
                        else
                        {
                            //根据路径找一级菜单的ID     
                            string path = catergoryinfo.Path.Split('|')[0];
                            int mainid = 0;
                            if (int.TryParse(path, out mainid))
                            {
                                CategoryInfo maincatergoryinfo = ProductCatalog.GetCategory(mainid);
                                if (maincatergoryinfo != null)
                                    return maincatergoryinfo.CategoryId;
                                else
                                    return null;
                            }
                            else
                            {
                                return null;
                            }
                        }


                    }
                    else
                        return null;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// The raw valueStr query value is HTML-encoded before it is passed to the lookup. Empty
        /// when absent.
        /// </summary>
        private string Attributestr
        {
            get
            {
                if (this.Page.Request.QueryString["valueStr"] != null)
                {
                    return Globals.HtmlEncode(this.Page.Request.QueryString["valueStr"].ToString());
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Attributes are listed for the top-level category, filtered by the values already chosen
        /// in valueStr.
        /// </summary>
        private void BindAttribute()
        {
            // The null check keeps the cast below from failing. With no resolvable category the
            // list is left unbound.
            if (CategoryId != null)
            {
                this.dlstAttribute.DataSource = BrowseWizard.GetProductAttributeByCategoryAndValue((int)CategoryId, Attributestr);
                this.dlstAttribute.DataBind();
            }
        }
    }
}
