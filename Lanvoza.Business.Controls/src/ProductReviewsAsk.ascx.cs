/*
 * Lists a product's consultations and their replies, one page at a time, for the ProductId query
 * value. It uses the consultation query and ProductCatalog.GetProductConsultationsAndReplys,
 * filtered to ConsultationReplyType.Consultation. Binding happens only on the first request, and a
 * missing or non-integer id leaves the list unbound. The pager and page display share the returned
 * total count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class ProductReviewsAsk : TemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Skin-ProductReviewsAsk.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}
		System.Web.UI.WebControls.DataList dlstPtConsultation;
		CurrentPage currentPageConsultation;
		ASPNET.WebControls.Pager pagerConsultation;
		protected override void AttachChildControls()
		{
			this.dlstPtConsultation = (System.Web.UI.WebControls.DataList)FindControl("dlstPtConsultation");
			this.currentPageConsultation = (CurrentPage)FindControl("currentPageConsultation");
			this.pagerConsultation = (ASPNET.WebControls.Pager)FindControl("pagerConsultation");
			if (!this.Page.IsPostBack)
			{
				this.ViewState["ProductId"] = hiContext.Context.Server.UrlDecode(Page.Request.QueryString["ProductId"]);
				if (this.ViewState["ProductId"] == null)
				{
					return;
				}
				//获取商品ProductId
				int productId;
				// For example, "12" binds product 12's consultations, while "x12" fails TryParse
				// and returns without binding.
				if (!int.TryParse(this.ViewState["ProductId"].ToString(), out productId))
				{
					return;
				}
				this.BindPtConsultationsAndReplys(productId);
			}
		}
		private void BindPtConsultationsAndReplys(int productId)
		{
			ProductConsultationsAndReplysQuery productDiscussReviewsAndReplysQuery = new ProductConsultationsAndReplysQuery();
			// The pager adopts the query object's default page size, and the query takes the
			// pager's current index, so both agree on which slice is fetched.
			this.pagerConsultation.PageSize = productDiscussReviewsAndReplysQuery.Page.PageSize;
			productDiscussReviewsAndReplysQuery.Page.PageIndex = this.pagerConsultation.PageIndex;
			productDiscussReviewsAndReplysQuery.ProductId = productId;
			productDiscussReviewsAndReplysQuery.Type = ConsultationReplyType.Consultation;
			int totalRecords = 0;
			DataSet dataSetConsultation = ProductCatalog.GetProductConsultationsAndReplys(productDiscussReviewsAndReplysQuery, out totalRecords);
			this.dlstPtConsultation.DataSource = dataSetConsultation.Tables[0].DefaultView;
			this.dlstPtConsultation.DataBind();
			// The page count is computed by the pager only after its TotalRecords is set, and the
			// display receives that count and the index.
			this.pagerConsultation.TotalRecords = this.currentPageConsultation.TotalRecords = totalRecords;
			this.currentPageConsultation.TotalPages = this.pagerConsultation.CalculateTotalPages();
			this.currentPageConsultation.PageIndex = this.pagerConsultation.PageIndex;
		}
		/// <summary>
		/// Captured from HiContext.Current at construction and used to URL-decode the query value.
		/// </summary>
		HiContext hiContext = HiContext.Current;
	}
}
