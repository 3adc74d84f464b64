/*
 * Cart button block that copies the stock, the productId from the query string and the sale
 * closing time onto the skin's ImageHyperLink while child controls are attached.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Web.Tags
{
    /// <summary> 控件：购物车按钮 </summary> 
    public class ShoppingCartLinks : AscxTemplatedWebControl
    {
        #region Private Members
        private ImageHyperLink lkbProducts;
        #endregion

        #region 重写方法
        /// <summary> OnInit </summary> 
        /// <param name="e">EventArgs</param> 
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-ShoppingCartLinks.ascx";
            }

            base.OnInit(e);
        }

        /// <summary> 附加子控件 </summary> 
        protected override void AttachChildControls()
        {
            lkbProducts = (ImageHyperLink)FindControl("lkbProducts");
            // The link keeps its own values for stock and closing time when these are unset. The
            // product id is always assigned, with 0 passed as the SafeInt fallback.
            if (Stock.HasValue)
            {
                lkbProducts.Stock = Stock.Value;
            }
            lkbProducts.ProductId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
            if (ClosingTime.HasValue)
            {
                lkbProducts.ClosingTime = ClosingTime.Value;
            }
        }

        #endregion

        /// <summary>
        /// Plain field, so Stock must be set before child controls are created on every request.
        /// ClosingTime is kept in ViewState and survives postbacks.
        /// </summary>
        private int? stock;
        /// <summary> 库存 </summary> 
        public int? Stock
        {
            get { return stock; }
            set { stock = value; }
        }


        /// <summary> 商品销售结束时间 </summary> 
        public DateTime? ClosingTime
        {
            get { return ViewState["ClosingTime"] != null ? (DateTime?)ViewState["ClosingTime"] : null; }
            set { ViewState["ClosingTime"] = value; }
        }
    }
}
