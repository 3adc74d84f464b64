/*
 * Lists help articles ten per page, newest first, optionally limited to the category in the
 * CategoryId query string. The list is bound on first load and again whenever the pager changes
 * page. Both paths go through BindList, which also feeds the total count back to the pager and the
 * page counter.
 */
using System;
using System.Web.UI;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using Lanvoza.Web.Validator;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	/// <summary>
    /// 功能：最新帮助文档
	/// </summary>
    public class Helps : TemplatedWebControl
    {

        private Common_HelpCenter_Help rptHelps;
        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;

        protected override void OnInit( EventArgs e )
        {
            if ( base.SkinName == null )
            {
                this.ExternalSkinFileName = "Skin-Helps.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit( e );
        }

        protected override void AttachChildControls()
        {
            rptHelps = (Common_HelpCenter_Help)this.FindControl("list_Common_HelpCenter_Help");
            currentPage = (CurrentPage)this.FindControl("currentPage");
            pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.pager.IndexChanged += pager_IndexChanged;
            if (!Page.IsPostBack)
            {
                BindList();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindList();
        }

        private void BindList()
        {
            // A null category means no category filter; a present value goes through SafeInt with
            // 0 as the fallback.
            int? categoryId = null;
            if (Page.Request.QueryString["CategoryId"] != null)
            {
                categoryId = Globals.SafeInt(Page.Request.QueryString["CategoryId"].ToString(), 0);
            }

            ArticleListQuery query = new ArticleListQuery(categoryId, string.Empty, null, null);

            query.Page.PageIndex = pager.PageIndex;
            query.Page.PageSize = 10;
            // The pager uses the same page size as the query so its page count matches the data,
            // e.g. 35 records give 4 pages of 10.
            pager.PageSize = query.Page.PageSize;
            query.Page.SortBy = "AddedDate";
            query.Page.SortOrder = "DESC";
            RecordSet<int, HelpBrowseInfo> helps = Lanvoza.Common.Article.GetHelpList(query);
            this.rptHelps.DataSource = helps.Items;
            this.rptHelps.DataBind();

            // TotalRecords is set before CalculateTotalPages, which works the page count out from
            // it.
            pager.TotalRecords = currentPage.TotalRecords = helps.TotalRecords;

            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }
    }
}
