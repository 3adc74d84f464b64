/*
 * Hosts a GridView from an .ascx skin and exposes it to the page. OnInit sets a default skin path;
 * AttachChildControls finds grdShoppingCart, relays its RowCommand through this control's
 * RowCommand event, and copies the appearance properties onto the grid. DataSource, DataBind, Rows
 * and DataKeys all forward to that grid, so they need the child controls to have been created.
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
    /// 商品表格控件模版
    /// </summary>
    public class Common_ShoppingCart_ProductList : AscxTemplatedWebControl
    {
        public const string TagID = "grd_Common_ShoppingCart_ProductList";

        /// <summary>
        /// Has the same shape as GridViewCommandEventHandler, and handlers receive the grid as
        /// sender.
        /// </summary>
        public delegate void CommandEventHandler(Object sender, GridViewCommandEventArgs e);
        public event CommandEventHandler RowCommand;

        private GridView _grdShoppingCart;

        /// <summary>
        /// 背景色
        /// </summary>
        private System.Drawing.Color backColor;
        /// <summary>
        /// HEADER行高度
        /// </summary>
        private Unit height;

        /// <summary>
        /// Item行样式
        /// </summary>
        private string itemStyle;

        /// <summary>
        /// 构造函数，初始化控件TagID
        /// </summary>
        public Common_ShoppingCart_ProductList()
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

        /// <summary>
        /// 控件初始化事件，载入控件模板使用
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            //1. 初始化模板;
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_ShoppingCart/Skin-Common_ShoppingCart_ProductList.ascx";
            base.OnInit(e);
        }

        /// <summary>
        /// 添加内部控件
        /// </summary>
        protected override void AttachChildControls()
        {
            _grdShoppingCart = (GridView)FindControl("grdShoppingCart");

            // The handler is subscribed each time child controls are created, so page handlers on
            // RowCommand see every row command from the grid.
            _grdShoppingCart.RowCommand += new GridViewCommandEventHandler(grdShoppingCart_RowCommand);

            // ItemStyle, HeaderBackColor and HeadeHight are read only here, so they must be set
            // before child controls are created; later changes do not reach the grid.
            if (!string.IsNullOrEmpty(this.ItemStyle))
            {
                _grdShoppingCart.RowStyle.CssClass = this.ItemStyle;
            }
            // Color.ToString never returns an empty string, even for the default Color.Empty, so
            // this branch always assigns the back color, which may be Color.Empty.
            if (!string.IsNullOrEmpty(this.HeaderBackColor.ToString()))
            {
                _grdShoppingCart.HeaderStyle.BackColor = this.HeaderBackColor;
            }
            // Unit.Empty formats as an empty string, so the height is applied only when HeadeHight
            // was given a value, such as 30px.
            if (!string.IsNullOrEmpty(this.HeadeHight.ToString()))
            {
                _grdShoppingCart.HeaderStyle.Height = this.HeadeHight;
            }

        }

        /// <summary>
        /// 数据源
        /// </summary>
        [Browsable(false)]
        public Object DataSource
        {
            get { return _grdShoppingCart.DataSource; }
            set
            {
                EnsureChildControls();

                _grdShoppingCart.DataSource = value;
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public override void DataBind()
        {
            EnsureChildControls();
            // DataSource reads the grid's own value, so this writes it back unchanged, and the
            // grid binds whatever was last assigned, even null.
            _grdShoppingCart.DataSource = this.DataSource;

            _grdShoppingCart.DataBind();

        }

        void grdShoppingCart_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Raised only when a page has subscribed to RowCommand.
            if (this.RowCommand != null) this.RowCommand(sender, e);
        }

        public GridViewRowCollection Rows
        {
            get
            {
                // Rows and DataKeys reflect the last bind, or the restored state after a postback,
                // and DataKeys[i] belongs to the data row with RowIndex i.
                return _grdShoppingCart.Rows;
            }
        }

        public DataKeyArray DataKeys
        {
            get
            {
                return _grdShoppingCart.DataKeys;
            }
        }

        #region 外观属性

        /// <summary>
        /// 设置表格头背景色
        /// 可用于设计的控件（向导的各种表格）
        /// </summary>
        public System.Drawing.Color HeaderBackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; }
        }

        /// <summary>
        /// 设置头的CSS属性高度
        /// 可用于设计的控件（向导的各种表格）
        /// </summary>
        public Unit HeadeHight
        {
            get { return this.height; }
            set { this.height = value; }
        }

        /// <summary>
        /// 设置 Item 的CSS，用于控制每行的冲队样式.
        /// 可用于设计的控件（向导的各种表格）
        /// </summary>
        public string ItemStyle
        {
            get { return this.itemStyle; }
            set { this.itemStyle = value; }
        }

        #endregion
    }
}
