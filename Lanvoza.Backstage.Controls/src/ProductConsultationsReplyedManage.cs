/*
 * Lists consultations that already have replies, one page at a time, and lets staff delete a whole
 * consultation or a single reply. BindPtConsultation builds a fresh query, takes the page size
 * from that query and the page index from the pager, and fetches that page along with the total
 * count. It then pushes the total back into the pager and the currentPage display. The delete
 * handlers and the page-change handler all rebind through it, so the list shown always follows the
 * pager's current index.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 商品咨询管理
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.ProductConsultationManagement)]
    public class ProductConsultationsReplyedManage : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Assigned in AttachChildControls from skin controls of the same ID; a missing ID makes
        /// the event wiring throw.
        /// </summary>
        DataList dlstPtConsultation;
        CurrentPage currentPage;
        Pager pager;

        #region 重写
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductConsultationsReplyedManage.ascx";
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
            currentPage = (CurrentPage)this.FindControl("currentPage");
            pager = (Pager)this.FindControl("pager");

            // Attached on every request so postback commands and page changes reach their
            // handlers.
            dlstPtConsultation.ItemCreated += new DataListItemEventHandler(dlstPtConsultation_ItemCreated);
            dlstPtConsultation.DeleteCommand += new DataListCommandEventHandler(dlstPtConsultation_DeleteCommand);
            pager.IndexChanged += new System.EventHandler(pager_IndexChanged);

            if (!Page.IsPostBack)
            {
                BindPtConsultation();
            }
        }
        #endregion

        #region 加载绑定控件
        /// <summary>
        /// 绑定商品咨询列表
        /// </summary>
        private void BindPtConsultation()
        {
            // A new query is built on each bind, so only its default criteria apply. Its default
            // page size is copied into the pager, overriding any size the pager had.
            ProductConsultationsQuery query = new ProductConsultationsQuery();

            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;

            int totalRecords = 0;
            // totalRecords comes back through the out parameter and covers all matching rows, not
            // just this page.
            System.Data.DataSet dsConsultation = ProductCatalogManager.GetConsultationsReplyed(query, out totalRecords);

            this.dlstPtConsultation.DataSource = dsConsultation.Tables[0].DefaultView;
            this.dlstPtConsultation.DataBind();

            // The chained assignment gives both controls the same total. TotalPages is computed
            // only after the pager has that total, so these two lines must stay in this order.
            this.pager.TotalRecords = this.currentPage.TotalRecords = totalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
        }
        #endregion

        #region 事件
        /// <summary>
        /// dlist绑定前执行事件
        /// </summary>
        private void dlstPtConsultation_ItemCreated(object sender, DataListItemEventArgs e)
        {
            // Only the reply delete command is wired here. This view has no reply edit handler, so
            // an edit command raised by the nested list finds no handler.
            if (e.Item.ItemType == ListItemType.AlternatingItem ||
                e.Item.ItemType == ListItemType.EditItem ||
                e.Item.ItemType == ListItemType.Item ||
                e.Item.ItemType == ListItemType.SelectedItem)
            {
                DataList dlstReply = e.Item.FindControl("dlstPtConsultationReply") as DataList;
                if (dlstReply != null)
                {
                    dlstReply.DeleteCommand += new DataListCommandEventHandler(dlstPtConsultationReply_DeleteCommand);
                }
            }
        }

        /// <summary>
        /// 删除咨询信息按钮事件
        /// </summary>
        private void dlstPtConsultation_DeleteCommand(object sender, DataListCommandEventArgs e)
        {
            // Same parsing rule as the reply delete: a non-integer argument throws, and a null
            // argument gives 0.
            int iConsultationId = Convert.ToInt32(e.CommandArgument, System.Globalization.CultureInfo.InvariantCulture);

            if (ProductCatalogManager.DeleteProductConsultations(iConsultationId) > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtConsultation();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        /// <summary>
        /// 换页事件
        /// </summary>
        private void pager_IndexChanged(object sender, System.EventArgs e)
        {
            // Rebinding picks up the pager's new PageIndex inside BindPtConsultation.
            this.BindPtConsultation();
        }

        /// <summary>
        /// 删除回复信息按钮事件
        /// </summary>
        private void dlstPtConsultationReply_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            int iReplyId = Convert.ToInt32(e.CommandArgument, System.Globalization.CultureInfo.InvariantCulture);

            if (ProductCatalogManager.DeleteProductConsultation(iReplyId) > 0)
            {
                // Messages come from the ProductConsultationsManage resource class, which this
                // control shares with the unreplied list.
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtConsultation();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Error"), false);
            }
        }
        #endregion
    }
}
