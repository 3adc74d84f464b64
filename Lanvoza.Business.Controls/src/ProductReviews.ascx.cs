/*
 * Frames a product's reviews page and runs on every request, postbacks included. Its three review
 * sub-controls start hidden. They are shown only once the ProductId query value parses as an
 * integer and names a catalog product. Each failure path shows the same no-product message and
 * returns with the sub-controls still hidden. On success, the product's meta keywords and
 * description are added to the page.
 */
using Lanvoza.Commodities.Utilities;
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class ProductReviews : TemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Skin-ProductReviews.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}
		ProductReviewsPtInfo productReviewsPtInfo;
		ProductReviewStatisticsControl productReviewStatisticsControl;
		ProductReviewListControl productReviewListControl;
		protected override void AttachChildControls()
		{
			this.productReviewsPtInfo = (ProductReviewsPtInfo)FindControl("productReviewsPtInfo");
			this.productReviewStatisticsControl = (ProductReviewStatisticsControl)FindControl("productReviewStatisticsControl");
			this.productReviewListControl = (ProductReviewListControl)FindControl("productReviewListControl");

			// Hiding first means every early return below leaves the sub-controls hidden.
			if (this.productReviewsPtInfo != null) { this.productReviewsPtInfo.Visible = false; }
			if (this.productReviewStatisticsControl != null) { this.productReviewStatisticsControl.Visible = false; }
			if (this.productReviewListControl != null) { this.productReviewListControl.Visible = false; }
			PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_PageTitle"), HiContext.Current.Context);

			// The URL-decoded query value is kept in ViewState and then parsed. A value such as
			// "abc" fails TryParse and stops with the no-product message.
			this.ViewState["ProductId"] = hiContext.Context.Server.UrlDecode(this.Page.Request.QueryString["ProductId"]);

			if (this.ViewState["ProductId"] == null)
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_ErrorMessage_NoProduct"), false);
				return;
			}
			int productId;
			if (!int.TryParse(this.ViewState["ProductId"].ToString(), out productId))
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_ErrorMessage_NoProduct"), false);
				return;
			}

			// The false argument is passed through to ProductCatalog.GetProductDetails. A null
			// result is handled as a missing product.
			ProductInfo product = ProductCatalog.GetProductDetails(productId, false);
			if (product == null)
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_ErrorMessage_NoProduct"), false);
				return;
			}

			//添加当前页META 关键字
			if (!string.IsNullOrEmpty(product.Meta_Keywords))
			{
				MetaTags.AddMetaKeywords(product.Meta_Keywords, HiContext.Current.Context);
			}

			//添加当前面META 描述
			if (!string.IsNullOrEmpty(product.Meta_Description))
			{
				MetaTags.AddMetaDescription(product.Meta_Description, HiContext.Current.Context);
			}

			if (this.productReviewsPtInfo != null) { this.productReviewsPtInfo.Visible = true; }
			if (this.productReviewStatisticsControl != null) { this.productReviewStatisticsControl.Visible = true; }
			if (this.productReviewListControl != null) { this.productReviewListControl.Visible = true; }

		}

		/// <summary>
		/// Captured once, when this control object is constructed, from HiContext.Current.
		/// </summary>
		HiContext hiContext = HiContext.Current;
	}
}
