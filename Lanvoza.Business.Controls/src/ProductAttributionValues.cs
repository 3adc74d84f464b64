/*
 * Displays a product's attribute values in a templated data list inside a wrapper element. OnInit
 * picks the skin template and AttachChildControls locates the data list and the wrapper. DataBind
 * then pushes the caller-supplied DataSource into the list and hides the wrapper when there is
 * nothing to show.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Collections.Generic;


namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 代表商品的属性属性信息
    /// </summary>
    public class ProductAttributionValues : TemplatedWebControl
    {
        private DataList dlProductAttributes;
        private HtmlGenericControl divProductAttributionValues;

        /// <summary>
        /// Held in a plain field rather than view state, so it must be set on every request before
        /// DataBind is called.
        /// </summary>
        private IList<AttributeValueInfo> datasource;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-ProductAttributionValues.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlProductAttributes = (DataList)this.FindControl("dlProductAttributes");
            this.divProductAttributionValues = (HtmlGenericControl)this.FindControl("divProductAttributionValues");
        }

        public override void DataBind()
        {
            // Loads the template so that both fields are found before they are used, even if
            // DataBind runs early.
            this.EnsureChildControls();

            this.dlProductAttributes.DataSource = DataSource;
            this.dlProductAttributes.DataBind();

            // A null or empty source hides the whole wrapper instead of showing an empty list.
            this.divProductAttributionValues.Visible = (DataSource != null && DataSource.Count > 0);
        }

        /// <summary>
        /// 绑定的数据源
        /// </summary>
        public IList<AttributeValueInfo> DataSource
        {
            get
            {
                return this.datasource;
            }

            set
            {
                this.datasource = value;
            }
        }
    }
}
