/*
 * Shows the signed-in user's product consultations as two independently paged lists. Both are
 * filled from the same catalog query and differ only in the query's Type: UserToFacade for one
 * list and FacadeToUser for the other. AttachChildControls locates the lists, pagers and page
 * counters from the skin, wires the second pager's IndexChanged event, and binds both lists on the
 * first request. Each bind method builds a fresh query, copies the page size from the query to the
 * pager and the page index from the pager to the query, then writes the record count back to the
 * pager and its counter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Data;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class UserConsultations : UserTemplatedWebControl
    {
        private HiContext hiContext = HiContext.Current;

        private Common_ReferAndRevert_Reverted dlstPtConsultationReplyed;
        private CurrentPage currentPageConsultationReplyed;
        private ASPNET.WebControls.Pager pagerConsultationReplyed;
        private Common_ReferAndRevert_Refer dlstPtConsultationReply;
        private CurrentPage currentPageConsultationReply;
        private ASPNET.WebControls.Pager pagerConsultationReply;
     
        protected override void OnInit(EventArgs e)
        {
            // A SkinName given on the control takes precedence over the default skin file.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-UserConsultations.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstPtConsultationReplyed = (Common_ReferAndRevert_Reverted)this.FindControl("list_Common_ReferAndRevert_Reverted");
            this.currentPageConsultationReplyed = (CurrentPage)this.FindControl("currentPageConsultationReplyed");
            this.pagerConsultationReplyed = (ASPNET.WebControls.Pager)this.FindControl("pagerConsultationReplyed");
            this.dlstPtConsultationReply = (Common_ReferAndRevert_Refer)this.FindControl("list_Common_ReferAndRevert_Refer");
            this.currentPageConsultationReply = (CurrentPage)this.FindControl("currentPageConsultationReply");
            this.pagerConsultationReply = (ASPNET.WebControls.Pager)this.FindControl("pagerConsultationReply");
            // Subscribed on every request, postbacks included, because event handlers are not
            // persisted between requests. On a postback, this event is the only path that rebinds
            // a list.
            this.pagerConsultationReply.IndexChanged += new EventHandler(pagerConsultationReply_IndexChanged);
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UserConsultations", "IDS_PageTitle"), HiContext.Current.Context);
            if (!Page.IsPostBack)
            {
                BindPtConsultationReplyed();
                BindPtConsultationReply();
            }
        }

        private void BindPtConsultationReplyed()
        {
            ProductConsultationsAndReplysQuery query = new ProductConsultationsAndReplysQuery();
            // The query's default page size becomes the pager's, so both sides use the same page
            // boundaries before the index is copied across and before CalculateTotalPages is
            // called.
            pagerConsultationReplyed.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pagerConsultationReplyed.PageIndex;
            query.UserId = HiContext.Current.User.UserId;
            query.Type = ConsultationReplyType.UserToFacade;
            int totalRecords = 0;

            // totalRecords is filled through the out parameter, while only the first table of the
            // returned data set is bound to the list.
            DataSet dataSet = ProductCatalog.GetProductConsultationsAndReplys(query, out totalRecords);
            dlstPtConsultationReplyed.DataSource = dataSet.Tables[0].DefaultView;
            dlstPtConsultationReplyed.DataBind();

            // The chained assignment gives the pager and the counter the same total. It is set
            // before CalculateTotalPages is called, so the page count reflects this result.
            pagerConsultationReplyed.TotalRecords = currentPageConsultationReplyed.TotalRecords = totalRecords;
            currentPageConsultationReplyed.TotalPages = pagerConsultationReplyed.CalculateTotalPages();
            currentPageConsultationReplyed.PageIndex = pagerConsultationReplyed.PageIndex;
        }

        private void BindPtConsultationReply()
        {
            ProductConsultationsAndReplysQuery query = new ProductConsultationsAndReplysQuery();
            pagerConsultationReply.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pagerConsultationReply.PageIndex;
            query.UserId = HiContext.Current.User.UserId;
            // Same steps as the method above, differing only in the FacadeToUser type and the
            // controls it writes.
            query.Type = ConsultationReplyType.FacadeToUser;
            int totalRecords = 0;

            DataSet dataSet = ProductCatalog.GetProductConsultationsAndReplys(query, out totalRecords);
            dlstPtConsultationReply.DataSource = dataSet.Tables[0].DefaultView;
            dlstPtConsultationReply.DataBind();

            pagerConsultationReply.TotalRecords = currentPageConsultationReply.TotalRecords = totalRecords;
            currentPageConsultationReply.TotalPages = pagerConsultationReply.CalculateTotalPages();
            currentPageConsultationReply.PageIndex = pagerConsultationReply.PageIndex;
        }

        

        void pagerConsultationReply_IndexChanged(object sender, EventArgs e)
        {
            // Rebinds only the FacadeToUser list; the pager's new index is read inside the bind
            // method.
            BindPtConsultationReply();
        }
    }
}
