/*
 * Hosts the add-to-cart link from its skin template. It hands the link the product id from the
 * query string, plus the stock, product type and closing time set by the page. These values are
 * copied only in AttachChildControls, so later assignments do not reach the link.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class ShoppingCartLinks : TemplatedWebControl
    {
        private ImageHyperLink lkbProducts;
        /// <summary>
        /// Stock is kept in a plain field, not view state, so it must be assigned again on every
        /// request.
        /// </summary>
        private int? stock;
        #region 商品库存
        /// <summary>
        /// 商品库存
        /// </summary>
        public int? Stock
        {
            get
            {
                return this.stock;
            }
            set
            {
                this.stock = value;
            }
        }

        #endregion

        #region 商品竞拍结束时间
        public DateTime? ClosingTime
        {
            get
            {
                if (this.ViewState["ClosingTime"] != null)
                    return HiContext.Current.User.GetTimezone((DateTime)this.ViewState["ClosingTime"]);
                return null;
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }
        #endregion

        #region 商品类型

        /// <summary>
        /// 获取或设置商品类型
        /// </summary>
        public AuctionType AuctionType
        {
            get
            {
                // Unset reads as Common, the ordinary product.
                if (this.ViewState["AuctionType"] != null)
                    return (AuctionType)this.ViewState["AuctionType"];
                return AuctionType.Common;
            }
            set
            {
                this.ViewState["AuctionType"] = value;
            }
        }

        #endregion

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                ExternalSkinFileName = "Tags/Skin-ShoppingCartLinks.ascx";
            else
                ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            lkbProducts = (ImageHyperLink)FindControl("lkbProducts");
            // Stock and ClosingTime are passed on only when set; otherwise the link keeps its own
            // values. The skin must contain lkbProducts, because it is used without a null check.
            if (Stock != null)
            {
                lkbProducts.Stock = Stock.Value;
            }
            lkbProducts.ProductId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
            lkbProducts.AuctionType = AuctionType;
            if (ClosingTime != null)
            {
                lkbProducts.ClosingTime = ClosingTime.Value;
            }
        }
    }
}
