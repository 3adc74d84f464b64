/*
 * Shows a GridView from an .ascx skin in which each row holds a ListRadioButton named radioButton,
 * and maps the checked row to and from an int id through the grid's DataKeys. DataSource and
 * DataBind forward to the grid, and ShippingModeId sees rows only after a bind or a postback
 * restore.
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
    /// 支持配送方式表格控件模版
    /// </summary>
    public class Common_ShoppingCart_ShippingModeTable : AscxTemplatedWebControl
    {
        public const string TagID = "grd_Common_ShoppingCart_ShippingModeTable";

        private GridView _grdShippingMode;

        public Common_ShoppingCart_ShippingModeTable()
        {
            base.ID = TagID;
        }

        protected override void OnInit(EventArgs e)
        {
            //1. 初始化模板;
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_ShoppingCart/Skin-Common_ShoppingCart_ShippingModeTable.ascx";

            base.OnInit(e);
        }

        /// <summary>
        /// 设置子控件
        /// </summary>
        protected override void AttachChildControls()
        {
            //2. 设置子控件;
            _grdShippingMode = (GridView)FindControl("grdShippingMode");

        }

        /// <summary>
        /// 数据源
        /// </summary>
        [Browsable(false)]
        public Object DataSource
        {
            get { return _grdShippingMode.DataSource; }
            set
            {
                EnsureChildControls();
                _grdShippingMode.DataSource = value;
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public override void DataBind()
        {
            EnsureChildControls();
            // Writes back the grid's own value, then binds whatever was last assigned.
            _grdShippingMode.DataSource = this.DataSource;
            _grdShippingMode.DataBind();
        }

        /// <summary>
        /// 设置或者获取配送方式
        /// </summary>
        public int? ShippingModeId
        {
            get
            {
                int? shippingModeId = null;

                // Returns the key of the first checked row, or null when none is checked; each
                // row's key must box an int or the cast throws. For example, with keys 3, 5 and 8
                // and the second radio checked, the result is 5.
                foreach (GridViewRow row in _grdShippingMode.Rows)
                {
                    ListRadioButton radioButton = (ListRadioButton)row.FindControl("radioButton");
                    if (radioButton.Checked)
                    {
                        shippingModeId = (int)_grdShippingMode.DataKeys[row.RowIndex].Value;
                        break;

                    }
                }
                return shippingModeId;

            }
            set
            {
                foreach (GridViewRow row in _grdShippingMode.Rows)
                {
                    // Checks the first row whose key equals value and stops there; other radios
                    // are not unchecked here, and a null value matches no row.
                    if ((int)_grdShippingMode.DataKeys[row.RowIndex].Value == value)
                    {

                        ListRadioButton radioButton = (ListRadioButton)row.FindControl("radioButton");
                        radioButton.Checked = true;

                        break;

                    }
                }
            }
        }
    }
}
