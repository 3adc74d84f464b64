/*
 * Lists product consultations that already have a reply and lets an admin delete them.
 * BindPtConsultation builds the same filtered, paged query as the unreplied list but with the
 * HasReply type, and binds the result to a DataList and the pager. It runs on first load, on
 * paging, on a new search and after a successful delete.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.Commodities.Components;
    using Lanvoza.Comments.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Privilege.GoodsConsultation)]
    public class ProductConsultationsReplyedManage : AdminFramedTemplatedWebControl
    {
        private DataList dlstPtConsultation;
        private ProductSearch productSearch;
        private Pager pager;

        protected override void AttachChildControls()
        {
            this.dlstPtConsultation = (DataList) this.FindControl("dlstPtConsultation");
            this.pager = (Pager) this.FindControl("pager");
            this.productSearch = (ProductSearch) this.FindControl("productSearch");
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.dlstPtConsultation.DeleteCommand += new DataListCommandEventHandler(this.dlstPtConsultation_DeleteCommand);
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            // Only the first request binds here; postbacks rebind through the pager, search and
            // delete handlers.
            if (!this.Page.IsPostBack)
            {
                this.BindPtConsultation();
            }
        }

        private void BindPtConsultation()
        {
            ProductConsultationAndReplyQuery page = new ProductConsultationAndReplyQuery();
            ProductQuery item = this.productSearch.Item;
            if (!string.IsNullOrEmpty(item.Keywords))
            {
                // Keywords are split on '|' and empty pieces skipped, so "a||b" yields "a" and
                // "b".
                string[] strArray = item.Keywords.Split(new char[] { '|' });
                if (strArray.Length > 0)
                {
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(strArray[i]))
                        {
                            page.Keywords.Add(strArray[i]);
                        }
                    }
                }
            }
            page.CategoryId = item.CategoryId;
            page.SKU = item.SKU;
            page.BrandId = item.BrandId;
            page.Page.PageSize = item.Page.PageSize;
            page.Page.PageIndex = this.pager.PageIndex;
            page.Page.SortOrder = "desc";
            page.Page.SortBy = "ConsultationDate";
            // HasReply limits the query to answered consultations, newest first by
            // ConsultationDate.
            page.Type = ConsultationReplyType.HasReply;
            DbQueryResult consultationProducts = ProductComments.GetConsultationProducts(page);
            this.dlstPtConsultation.DataSource = consultationProducts.Data;
            this.dlstPtConsultation.DataBind();
            // The pager takes its size and total from the query result so its page count matches
            // the data shown.
            this.pager.PageSize = page.Page.PageSize;
            this.pager.TotalRecords = consultationProducts.TotalRecords;
        }

        private void dlstPtConsultation_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // The consultation id travels in the command argument and is converted with the
            // invariant culture.
            int consultationId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            // The list is rebound only when a row was actually deleted.
            if (ProductComments.DeleteProductConsultation(consultationId) > 0)
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtConsultation();
            }
            else
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindPtConsultation();
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            // The page index goes back to 0 so that new filters never leave the pager past the
            // last page.
            this.pager.PageIndex = 0;
            this.BindPtConsultation();
        }
    }
}
