/*
 * Wraps a skinned Repeater that lists a cart item's options under a fixed ID. Callers supply data
 * through DataSource and DataBind, which pass it on to the repeater.
 */
using System;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 购物车商品选项
    /// </summary>
    public class Private_ShoppingCart_Option : TemplatedWebControl
    {
        public const string TagID = "grd_Private_ShoppingCart_Option";
        private Repeater rptProductOption;

        public Private_ShoppingCart_Option()
        {
            // The ID setter below ignores assignments, so this value remains the control's ID even
            // when markup sets another.
            base.ID = TagID;
        }
        #region 属性
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
        #endregion

        #region 事件
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Shop/Skin-Private_ShoppingCart_Option.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptProductOption = (Repeater)this.FindControl("rptProductOption");
        }
        public object DataSource
        {
            get
            {
                return rptProductOption.DataSource;
            }
            set
            {
                // Child controls are created first, because rptProductOption can be found only
                // once the skin is loaded.
                this.EnsureChildControls();
                rptProductOption.DataSource = value;
            }
        }
        /// <summary>
        /// Binds only the repeater, and only when a data source was given. base.DataBind is not
        /// called, so other controls in the skin are not bound here.
        /// </summary>
        public override void DataBind()
        {
            this.EnsureChildControls();
            if (rptProductOption.DataSource != null)
            {
                rptProductOption.DataBind();
            }
        }

        #endregion
    }
}
