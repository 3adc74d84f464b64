/*
 * Product detail block that lists attribute values in a skin DataList and hides the wrapping div
 * when there are none. A caller sets DataSource and then calls DataBind.
 */
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 在商品详细页面，用来显示属性值
    /// </summary>
    public class ProductAttributionValues : AscxTemplatedWebControl
    {
        #region 重写AscxTemplatedWebControl

        /// <summary>
        /// 产品属性
        /// </summary>
        private DataList dlProductAttributes;
        /// <summary>
        /// 属性值数据源
        /// </summary>
        private IList<AttributeValueInfo> datasource;

        /// <summary>
        /// 产品属性div
        /// </summary>
        private HtmlGenericControl divProductAttributionValues;

        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnInit(System.EventArgs e)
        {
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-ProductAttributionValues.ascx";
            }

            base.OnInit(e);
        }

        /// <summary>
        /// 附加子控件
        /// </summary>
        protected override void AttachChildControls()
        {
            dlProductAttributes = (DataList)FindControl("dlProductAttributes");
            divProductAttributionValues = (HtmlGenericControl)FindControl("divProductAttributionValues");
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public override void DataBind()
        {
            // Loads the skin and runs AttachChildControls, so both control fields are set before
            // they are used.
            EnsureChildControls();

            dlProductAttributes.DataSource = DataSource;
            dlProductAttributes.DataBind();

            // The div is shown only when there is at least one attribute value. A null list is
            // bound as well, but the div is hidden.
            if (DataSource != null && DataSource.Count > 0)
                divProductAttributionValues.Visible = true;
            else
                divProductAttributionValues.Visible = false;
        }

        #endregion

        /// <summary>
        /// Plain field, not ViewState, so the list has to be assigned again on each request before
        /// DataBind.
        /// </summary>
        public IList<AttributeValueInfo> DataSource
        {
            get { return datasource; }
            set { datasource = value; }
        }
    }
}
