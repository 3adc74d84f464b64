/*
 * Wraps a GridView from an .ascx skin. OnInit sets a default skin path, AttachChildControls finds
 * the grid named grdPayment, and DataSource forwards to that grid; callers set DataSource and then
 * call DataBind.
 */
using Lanvoza.Web.Controls;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 支持支付方式表格控件模版
    /// </summary>
    public class Common_ShoppingCart_PaymentTable : AscxTemplatedWebControl
    {
        public const string TagID = "grd_Common_ShoppingCart_PaymentTable";

        private GridView _grdPayment;

        public Common_ShoppingCart_PaymentTable()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// 获取控件TagID
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void OnInit(EventArgs e)
        {
            //1. 初始化模板;
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_ShoppingCart/Skin-Common_ShoppingCart_PaymentTable.ascx";

            // SkinName is settled before base.OnInit runs, so the base sees either the markup
            // value or the default.
            base.OnInit(e);
        }

        /// <summary>
        /// 设置子控件
        /// </summary>
        protected override void AttachChildControls()
        {
            //2. 设置子控件;
            _grdPayment = (GridView)FindControl("grdPayment");
        }

        /// <summary>
        /// 数据源
        /// </summary>
        [Browsable(false)]
        public Object DataSource
        {
            // The getter reads the grid directly, so the grid must already exist; the setter and
            // DataBind create it through EnsureChildControls.
            get { return _grdPayment.DataSource; }
            set
            {
                EnsureChildControls();
                _grdPayment.DataSource = value;
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public override void DataBind()
        {
            EnsureChildControls();
            // DataSource reads the grid's own property, so this line writes the same value back,
            // and the grid binds whatever was last assigned.
            _grdPayment.DataSource = this.DataSource;
            // Binds even when no source was assigned, unlike the coupon and cart lists, which
            // check for a null source first.
            _grdPayment.DataBind();
        }
        
    }
}
