/*
 * Lists advertisement positions in a paged, filterable grid and lets an administrator delete them
 * one at a time or in bulk by checkbox. BindAdvPosition is the single loader: it builds a query
 * from the name box, the type dropdown, the pager index and the page-size choice, fills the grid,
 * and pushes the total count and page size back into the pager. It runs on the first request, when
 * the pager index changes, after a search that first resets to page zero, and after deletes. Each
 * bound row looks its position up again to fill an embed snippet and a type label.
 */
using ASPNET.WebControls;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Components.Validation;
using Lanvoza.Messages;
using Lanvoza.StoreManagement.Components;
using Lanvoza.TransferManager;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.Advertisement)]
    [ParseChildren(true)]
    public class AdvPositions:AdminFramedTemplatedWebControl
    {
        private GridView grdAdvPosition;
        private IButton lkbDeleteCheck;
        private TextBox txtAdvPositionName;
        private DropDownList dropAdvPositionType;
        private PageSizeDropDownList dropPageSize;
        private Pager pager;
        private IButton btnSearch;


        protected override void AttachChildControls()
        {
            this.grdAdvPosition = (GridView)this.FindControl("grdAdvPosition");
            this.lkbDeleteCheck = ButtonManager.Create(this.FindControl("lkbDeleteCheck"));
            this.txtAdvPositionName = (TextBox)this.FindControl("txtAdvPositionName");
            this.dropAdvPositionType = (DropDownList)this.FindControl("dropAdvPositionType");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.pager = (Pager)this.FindControl("pager");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.grdAdvPosition.RowDataBound += new GridViewRowEventHandler(this.grdAdvPosition_RowDataBound);
            this.grdAdvPosition.RowDeleting += new GridViewDeleteEventHandler(this.grdAdvPosition_RowDeleting);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.lkbDeleteCheck.Click += new EventHandler(lkbDeleteCheck_Click);
            this.btnSearch.Click += new EventHandler(btnSearch_Click);
            if (!this.Page.IsPostBack)
            {
                this.BindAdvPosition();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindAdvPosition();
        }

        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            // num counts rows that were checked; the result of DeleteAdvPosition is not examined,
            // so with three checked rows the success message reports 3.
            int num = 0;
            foreach (GridViewRow gridViewRow in this.grdAdvPosition.Rows)
            {
                CheckBox checkBox = (CheckBox)gridViewRow.FindControl("checkboxCol");
                if (checkBox.Checked)
                {
                    int advPositionId = Convert.ToInt32(this.grdAdvPosition.DataKeys[gridViewRow.RowIndex].Value);
                    StoreManager.DeleteAdvPosition(advPositionId);
                    num++;
                }
            }
            // With no row checked, nothing is deleted, the grid is not rebound, and the failure
            // message is shown with a third argument of true.
            if (num == 0)
            {
                this.ShowMsg("删除广告位失败", false, true);
                return;
            }
            this.BindAdvPosition();
            this.ShowMsg(string.Format("成功删除了{0}个广告位", num), true);
        }

        private void grdAdvPosition_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int advPositionId = (int)this.grdAdvPosition.DataKeys[e.RowIndex].Value;
            // The single-row path checks the affected count: above zero rebinds and reports
            // success, zero leaves the grid as it is and reports failure.
            if (StoreManager.DeleteAdvPosition(advPositionId) > 0)
            {
                this.BindAdvPosition();
                this.ShowMsg("成功的删除广告位", true);
                return;
            }
            this.ShowMsg("删除广告位失败", false);
        }

        private void grdAdvPosition_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row makes its own GetAdvPositionById call, so a page of 20 rows adds
                // 20 lookups to the list query.
                int num = Convert.ToInt32(grdAdvPosition.DataKeys[e.Row.RowIndex].Value);
                AdvPositionInfo advPositionById = StoreManager.GetAdvPositionById(num);
                Label label = (Label)e.Row.FindControl("lblAdv");
                Literal literal = (Literal)e.Row.FindControl("litShopType");
                HyperLink hyperLink = (HyperLink)e.Row.FindControl("lkbAdvPositionName");
                // The label shows the HTML-escaped server-control tag that embeds this position;
                // for id 7 it contains AdsID="7".
                label.Text = string.Format("&ltLanvoza:Common_ShowAds runat=\"server\" AdsID=\"{0}\" /&gt;", num);
                // Each of the four listed show types gets its own resource label and keeps the
                // name link; any other type falls through to the HTML label and hides the link.
                if (advPositionById.ShowType == AdvPositionType.AdRotator)
                {
                    literal.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_AdRotator");
                    return;
                }
                if (advPositionById.ShowType == AdvPositionType.FrashUpdate)
                {
                    literal.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_FrashUpdate");
                    return;
                }
                if (advPositionById.ShowType == AdvPositionType.Horizontal)
                {
                    literal.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_Horizontal");
                    return;
                }
                if (advPositionById.ShowType == AdvPositionType.Vertical)
                {
                    literal.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_Vertical");
                    return;
                }
                hyperLink.Visible = false;
                literal.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_AdvHtml");
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search starts from the first page, so a narrower filter cannot leave the pager
            // on an index past the end.
            this.pager.PageIndex = 0;
            this.BindAdvPosition();
        }

        private void BindAdvPosition()
        {
            // Enum.Parse accepts the dropdown value as a member name or number and throws if it
            // matches neither, so the dropdown values must stay in step with AdvPositionType.
            AdvPositionQuery enityCondition = new AdvPositionQuery(){
                AdvPositionName = this.txtAdvPositionName.Text.Trim(),
                AdvPositionType = (AdvPositionType)Enum.Parse(typeof(AdvPositionType), this.dropAdvPositionType.SelectedValue),
                Page = { 
                    PageIndex = this.pager.PageIndex,
                    PageSize = this.dropPageSize.SelectedValue
                }
            };
            // GetAdvPositions returns one page and reports the total number of matching rows
            // through pageTotal, which sets the pager's page count.
            int pageTotal = 0;
            this.grdAdvPosition.DataSource = StoreManager.GetAdvPositions(enityCondition, out pageTotal);
            this.grdAdvPosition.DataBind();
            this.pager.TotalRecords = pageTotal;
            this.pager.PageSize = enityCondition.Page.PageSize;
            // Client-side checkbox handling is registered again after every bind so it covers the
            // freshly rendered rows.
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
    }
}
