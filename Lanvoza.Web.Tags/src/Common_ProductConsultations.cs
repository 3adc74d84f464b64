/*
 * Shows a paged list of product consultations that have replies, for the product id taken from the
 * query string, and refreshes it through two callback panels. Attaching finds the list inside one
 * panel and the pager inside the other, wires the callbacks and binds the first page. A list
 * callback goes to the list's CallBackTrigger, whose rebind event fetches the page again and
 * writes the list into the callback output; the pager callback only re-renders the pager. Each
 * bind takes its page index from the pager and writes the totals and the index back to it.
 */
namespace Lanvoza.Web.Tags
{
    using ASPNET.WebControls;
    using Lanvoza.Comments.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class Common_ProductConsultations : AscxTemplatedWebControl
    {
        private CallBack cbPage;
        private CallBack cbProConsultations;
        private Label lblErrotMessage;
        private ASPNET.WebControls.Pager pager;
        private int productId;
        private TemplatedList dlstProConsultations;

        public Common_ProductConsultations()
        {
            base.ID = "list_Common_ProductConsultations";
        }

        protected override void AttachChildControls()
        {
            this.productId = Globals.SafeInt(this.Page.Request.QueryString["productID"], 0);
            this.cbProConsultations = (CallBack) this.FindControl("cbProConsultations");
            // The list is looked up inside the consultations callback panel, not on this control,
            // so the skin must nest it there; the pager is nested in cbPage the same way.
            this.dlstProConsultations = (TemplatedList) this.cbProConsultations.FindControl("dlstProConsultations");
            this.cbPage = (CallBack) this.FindControl("cbPage");
            this.pager = (ASPNET.WebControls.Pager) this.cbPage.FindControl("pager");
            this.lblErrotMessage = (Label) this.FindControl("lblErrotMessage");
            this.cbProConsultations.Callback += new CallBack.CallbackEventHandler(this.cbProConsultations_Callback);
            this.dlstProConsultations.CallBackReBindData += new CallBackReBindDataEventHandler(this.dlstProConsultations_CallBackReBindData);
            this.cbPage.Callback += new CallBack.CallbackEventHandler(this.cbPage_Callback);
            this.productId = Globals.SafeInt(this.Page.Request.QueryString["ProductId"], 0);
            // The first bind runs during attach, so the list also has data for the normal page
            // render.
            this.BindProConsultations();
        }

        private void BindProConsultations()
        {
            ProductConsultationAndReplyQuery page = new ProductConsultationAndReplyQuery();
            // A single page size of five is set on both the query and the pager.
            this.pager.PageSize = (page.Page.PageSize = 5);
            page.Page.PageIndex = this.pager.PageIndex;
            page.ProductId = this.productId;
            // Only consultations that have a reply are requested.
            page.Type = ConsultationReplyType.WithReply;
            DbQueryResult consultationProducts = ProductComments.GetConsultationProducts(page);
            this.dlstProConsultations.DataSource = consultationProducts.Data;
            this.dlstProConsultations.DataBind();
            this.pager.TotalRecords = this.dlstProConsultations.TotalRecords = consultationProducts.TotalRecords;
            this.pager.PageSize = this.dlstProConsultations.PageSize = page.Page.PageSize;
            // The pager index is copied from the list so both report the same page.
            this.pager.PageIndex = this.dlstProConsultations.PageIndex;
        }

        private void cbPage_Callback(object sender, CallBackEventArgs e)
        {
            this.pager.RenderControl(e.Output);
        }

        private void cbProConsultations_Callback(object sender, CallBackEventArgs e)
        {
            this.dlstProConsultations.CallBackTrigger((CallBack) sender, e);
        }

        private void dlstProConsultations_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            // Rebinding before rendering makes the callback output reflect the pager's current
            // index.
            this.BindProConsultations();
            this.dlstProConsultations.RenderControl(e.Output);
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_ViewProduct/Skin-Common_ProductConsultations.ascx";
            }
            base.OnInit(e);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public const string TagID = "list_Common_ProductConsultations";
    }
}
