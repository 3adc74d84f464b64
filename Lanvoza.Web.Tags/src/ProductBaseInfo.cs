/*
 * Product detail header that fills the product name, sale price, stock and a fixed price caption
 * from ProductDetails. It does this while the skin's child controls are attached on the first
 * request, so ProductDetails must be set before child controls are created.
 */
using System;
using System.Web;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class ProductBaseInfo : AscxTemplatedWebControl
    {
        #region Private Members

        private Literal litProductName;
        private FormatedMoneyLabel lblSalePrice;
        private Literal litPoints, litStocks, litViewCounts;
        private HiddenField serverTimes;
        /// <summary> 限购倒计时</summary> 
        private CountRemainTime leftTime;
        //商品销售价的Label
        private Literal litPrice;

        #endregion

        #region
        private ProductInfo productDetails;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-ProductBaseInfo.ascx";
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            litProductName = (Literal)FindControl("litProductName");
            lblSalePrice = (FormatedMoneyLabel)FindControl("lblSalePrice");
            litPoints = (Literal)FindControl("litPoints");
            litStocks = (Literal)FindControl("litStocks");
            litViewCounts = (Literal)FindControl("litViewCounts");
            serverTimes = (HiddenField)FindControl("serverTimes");
            leftTime = (CountRemainTime)FindControl("leftTime");
            litPrice = (Literal)FindControl("litPrice");
            if (!Page.IsPostBack)
            {
                // ProductDetails is read straight away, and a null value throws at the next line.
                ProductInfo product = ProductDetails;//获取商品详细信息
                litProductName.Text = product.ProductName;



                // 商品销售价
                lblSalePrice.Money = product.SalePrice;

                // 库存
                int stock = product.Stock;
                if (stock.ToString() != String.Empty)
                {
                    // The stock number is written as its decimal text.
                    litStocks.Text = Globals.HtmlDecode(product.Stock.ToString());
                }
                else
                {
                    // Text from the global resource class ProductBaseInfo.
                    litStocks.Text = (string)HttpContext.GetGlobalResourceObject("ProductBaseInfo", "IDS_Literal_HasStock");
                }


                // Fixed caption from the same resource class, set on every first request.
                litPrice.Text = (string)HttpContext.GetGlobalResourceObject("ProductBaseInfo", "IDS_Literal_OnePrice");
            }
        }

        /// <summary>
        /// 商品详细信息（当前页面上面使用的是那个商品信息）
        /// </summary>
        public ProductInfo ProductDetails
        {
            // Plain field, not ViewState; on a postback the fields are not refilled, so the view
            // state of the literals keeps the first values.
            get { return this.productDetails; }
            set { this.productDetails = value; }
        }
    }
}
