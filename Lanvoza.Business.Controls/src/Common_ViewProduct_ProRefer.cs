/*
 * Shows one page of the product's consultations and their replies. On the first request
 * AttachChildControls stores the query's ProductId in view state. When that value parses as an
 * integer, it fetches the matching page from the catalog and binds the DataList and both paging
 * controls. Postbacks bind nothing here.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_ProRefer : TemplatedWebControl
    {
        /// <summary>
        /// Captured when the control is constructed, so it holds the context of the request that
        /// created it.
        /// </summary>
        HiContext hiContext = HiContext.Current;
        DataList dlstPtConsultation;
        CurrentPage currentPageConsultation;
        ASPNET.WebControls.Pager pagerConsultation;


        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_ViewProduct_ProRefer/Skin-Common_ViewProduct_ProRefer.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstPtConsultation = (DataList)this.FindControl("dlstPtConsultation");
            currentPageConsultation = (CurrentPage)this.FindControl("currentPageConsultation");
            pagerConsultation = (ASPNET.WebControls.Pager)this.FindControl("pagerConsultation");

            if (!Page.IsPostBack)
            {
                this.ViewState["ProductId"] = hiContext.Context.Server.UrlDecode(Page.Request.QueryString["ProductId"]);
                // A missing or non-integer id leaves the list unbound instead of querying any
                // product.
                if (this.ViewState["ProductId"] == null)
                    return;
                int _productId;
                if (!int.TryParse(this.ViewState["ProductId"].ToString(), out _productId))
                    return;

                BindPtConsultationsAndReplys(_productId);
            }
        }


        private void BindPtConsultationsAndReplys(int productId)
        {

            ProductConsultationsAndReplysQuery consultationQuery = new ProductConsultationsAndReplysQuery();

            // Page size flows from the query defaults into the pager, while the page index flows
            // from the pager into the query, so both agree before the fetch.
            pagerConsultation.PageSize = consultationQuery.Page.PageSize;
            consultationQuery.Page.PageIndex = pagerConsultation.PageIndex;
            consultationQuery.ProductId = productId;

            consultationQuery.Type = ConsultationReplyType.productConsultation;
            int toTalConsultation = 0;

            DataSet dsConsultationAndReplys = ProductCatalog.GetProductConsultationsAndReplys(consultationQuery, out toTalConsultation);
            dlstPtConsultation.DataSource = dsConsultationAndReplys.Tables[0].DefaultView;
            dlstPtConsultation.DataBind();

            // The total from the out parameter feeds both paging controls; TotalRecords is set
            // before CalculateTotalPages is called.
            pagerConsultation.TotalRecords = currentPageConsultation.TotalRecords = toTalConsultation;
            currentPageConsultation.TotalPages = pagerConsultation.CalculateTotalPages();
            currentPageConsultation.PageIndex = pagerConsultation.PageIndex;
        }
    }
}
