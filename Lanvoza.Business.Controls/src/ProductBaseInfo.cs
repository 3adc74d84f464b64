/*
 * Fills a product detail template with the name, price, points, stock, view count and a price
 * label that depends on the product's sale type. The caller assigns ProductDetails before child
 * controls are created. AttachChildControls then finds the template's controls and copies the
 * values in, on the first request only. For the Hot and Promotion types it also shows a countdown
 * to the closing time and stores the server's time of day, in milliseconds, in a hidden field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Business.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 代表商品的基本信息，如：商品名称、零售价、市场价等
    /// </summary>
    public class ProductBaseInfo : TemplatedWebControl
    {
        private Literal litProductName;
        private FormatedMoneyLabel lblSalePrice;
        private Literal litPoints;
        private Literal litStocks;
        private Literal litViewCounts;

        private HiddenField serverTimes;//当前服务器时间的总毫秒数
        private CountRemainTime leftTime;//倒计时

        private Literal litPrice;

        /// <summary>
        /// Read without a null check in AttachChildControls, so it must be assigned before child
        /// controls are created.
        /// </summary>
        private ProductBrowseItem productDetails;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-ProductBaseInfo.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.litProductName = (Literal)this.FindControl("litProductName");
            this.lblSalePrice = (FormatedMoneyLabel)this.FindControl("lblSalePrice");
            this.litPoints = (Literal)this.FindControl("litPoints");
            this.litStocks = (Literal)this.FindControl("litStocks");
            this.litViewCounts = (Literal)this.FindControl("litViewCounts");

            this.serverTimes = (HiddenField)this.FindControl("serverTimes");
            this.leftTime = (CountRemainTime)this.FindControl("leftTime");

            this.litPrice = (Literal)this.FindControl("litPrice");

            // Values are written only on the first request; on postbacks the controls keep
            // whatever state they restore themselves.
            if (!Page.IsPostBack)
            {
                this.litProductName.Text = this.ProductDetails.ProductName;
                this.lblSalePrice.Money = this.ProductDetails.Price;
                // Falls back to 0 when the points value formats to an empty string.
                if (!string.IsNullOrEmpty(this.ProductDetails.Points.ToString()))
                {
                    this.litPoints.Text = Globals.HtmlDecode(this.ProductDetails.Points.ToString());
                }
                else
                {
                    this.litPoints.Text = "0";
                }

                if (!string.IsNullOrEmpty(this.ProductDetails.Stock.ToString()))
                {
                    this.litStocks.Text = Globals.HtmlDecode(this.ProductDetails.Stock.ToString());
                }
                else
                {
                    // An empty stock string is replaced by a localized in-stock text taken from
                    // the ProductBaseInfo global resources.
                    this.litStocks.Text = (string)HttpContext.GetGlobalResourceObject("ProductBaseInfo", "IDS_Literal_HasStock");
                }
                this.litViewCounts.Text = Globals.HtmlDecode(this.ProductDetails.VistiCounts.ToString());

                // The sale type sets the price label and decides whether the countdown shows. Hot
                // and Promotion show it and set its closing time, while None and Packaging hide
                // it. Any other type leaves the label and countdown as the template set them.
                if (this.ProductDetails.AuctionType == AuctionType.None)
                {
                    this.leftTime.Visible = false;
                    this.litPrice.Text = (string)HttpContext.GetGlobalResourceObject("ProductBaseInfo", "IDS_Literal_OnePrice");
                }
                else if (this.ProductDetails.AuctionType == AuctionType.Hot)
                {
                    this.litPrice.Text = (string)HttpContext.GetGlobalResourceObject("ProductBaseInfo", "IDS_Literal_GroupPrice");
                    this.leftTime.Visible = true;
                    this.leftTime.ClosingTime = (DateTime)this.ProductDetails.ClosingTime;
                    this.serverTimes.Value = Today().ToString();
                }
                else if (this.ProductDetails.AuctionType == AuctionType.Packaging)
                {
                    this.litPrice.Text = (string)HttpContext.GetGlobalResourceObject("ProductBaseInfo", "IDS_Literal_PackagePrice");
                    this.leftTime.Visible = false;
                }
                else if (this.ProductDetails.AuctionType == AuctionType.Promotion)
                {
                    this.litPrice.Text = (string)HttpContext.GetGlobalResourceObject("ProductBaseInfo", "IDS_Literal_PanicPrice");
                    this.leftTime.Visible = true;
                    this.leftTime.ClosingTime = (DateTime)this.ProductDetails.ClosingTime;
                    int today = Today();
                    this.serverTimes.Value = today.ToString();
                }
            }
        }

        //计算今天到现在 一共有多少毫秒
        private int Today()
        {
            // A TimeSpan built from the current local ticks, whose Hours, Minutes and Seconds
            // components give the time of day.
            TimeSpan timenow = new TimeSpan(DateTime.Now.Ticks);
            // Milliseconds are dropped, so the result has whole-second precision. For example,
            // 13:05:07 gives 13*3600000 + 5*60000 + 7*1000 = 47107000, and the largest possible
            // value, 86399000, fits in an int.
            return timenow.Hours * 3600 * 1000 + timenow.Minutes * 60 * 1000 + timenow.Seconds * 1000;
        }

        public ProductBrowseItem ProductDetails
        {
            get
            {
                return this.productDetails;
            }
            set
            {
                this.productDetails = value;
            }
        }
    }

}
