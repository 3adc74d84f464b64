/*
 * An agent's page for listing, searching, paging, adding, editing and deleting price templates,
 * built on a skin file chosen at init. AttachChildControls finds the skin's controls by ID and
 * wires the grid, pager and button events; on the first request it also checks that the user is an
 * agent and does the initial bind. Most handlers finish by calling BindAgentManagePriceTemplets,
 * which builds a query from the page-size dropdown, the pager index, the grid's sort settings and
 * the name filter, then refreshes the grid, pager and page indicator. Handlers share state through
 * the grid's EditIndex and the pager's PageIndex.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 添加、编辑或删除的代理商产品价格模板
    /// </summary>
    public class AgentManagePriceTemplets : AgentTemplatedWebControl
    {
        /// <summary>
        /// These fields are filled by AttachChildControls from the skin by control ID. If an ID is
        /// missing from the skin, the field stays null and the first use of that field throws.
        /// </summary>
        private CustomGridView grdAgentManagePriceTemplets;
        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;

        private PageSizeDropDownList dropPageSize;
        private DefaultButtonTextBox txtAddTempletName;
        private DefaultButtonTextBox txtAddTempletRemark;
        private PriceTempletDropDownList dropPriceTemplet;
        private DefaultButtonTextBox txtTempletName;
        private IButton btnAddAgentManagePriceTemplets;
        private LinkButton lkbDeleteCheck;
        private IButton btnQueryAgentManagePriceTemplets;

        /// <summary>
        /// 初始化后台模板文件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // A SkinName supplied to the control takes priority; without one, the default agent
            // skin path is used.
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Agent/Skin-AgentManagePriceTemplets.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each direct cast throws InvalidCastException if the skin gives a control a different
            // type. Buttons are wrapped through ButtonManager.Create as IButton instead of being
            // cast.
            this.grdAgentManagePriceTemplets = (CustomGridView)this.FindControl("grdAgentManagePriceTemplets");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");

            this.txtAddTempletName = (DefaultButtonTextBox)this.FindControl("txtAddTempletName");
            this.txtAddTempletRemark = (DefaultButtonTextBox)this.FindControl("txtAddTempletRemark");
            this.dropPriceTemplet = (PriceTempletDropDownList)this.FindControl("dropPriceTemplet");

            this.btnAddAgentManagePriceTemplets = ButtonManager.Create(this.FindControl("btnAddAgentManagePriceTemplets"));
            this.lkbDeleteCheck = (LinkButton)this.FindControl("lkbDeleteCheck");

            this.txtTempletName = (DefaultButtonTextBox)this.FindControl("txtTempletName");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.btnQueryAgentManagePriceTemplets = ButtonManager.Create(this.FindControl("btnQueryAgentManagePriceTemplets"));

            // Handlers are attached on every request, postbacks included, because grid, pager and
            // button events are raised during postback.
            this.grdAgentManagePriceTemplets.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdAgentManagePriceTemplets_ReBindData);
            this.grdAgentManagePriceTemplets.RowEditing += new GridViewEditEventHandler(this.grdAgentManagePriceTemplets_RowEditing);
            this.grdAgentManagePriceTemplets.RowUpdating += new GridViewUpdateEventHandler(this.grdAgentManagePriceTemplets_RowUpdating);
            this.grdAgentManagePriceTemplets.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdAgentManagePriceTemplets_RowCancelingEdit);
            this.grdAgentManagePriceTemplets.RowDeleting += new GridViewDeleteEventHandler(this.grdAgentManagePriceTemplets_RowDeleting);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.btnAddAgentManagePriceTemplets.Click += new EventHandler(this.btnAddAgentManagePriceTemplets_Click);
            this.lkbDeleteCheck.Click += new EventHandler(this.lkbDeleteCheck_Click);
            this.btnQueryAgentManagePriceTemplets.Click += new EventHandler(this.btnQueryAgentManagePriceTemplets_Click);

            // Only on the first request: the agent check runs, the source-template dropdown is
            // bound, then the grid is bound. Later postbacks rebind only through the handlers.
            if (!Page.IsPostBack)
            {
                if (!HiContext.Current.User.IsAgent)
                {
                    throw new AccessDeniedException();
                }

                dropPriceTemplet.DataBind();
                BindAgentManagePriceTemplets();
            }

            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }


        private void grdAgentManagePriceTemplets_ReBindData(object sender)
        {
            BindAgentManagePriceTemplets();
        }

        private void btnQueryAgentManagePriceTemplets_Click(object sender, EventArgs e)
        {
            // The pager goes back to page 0 so a new filter starts from its first page. Otherwise
            // a narrower result could leave the pager on a page past its end.
            this.pager.PageIndex = 0;
            BindAgentManagePriceTemplets();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindAgentManagePriceTemplets();
        }

        private void btnAddAgentManagePriceTemplets_Click(object sender, EventArgs e)
        {
            // Name and remark are trimmed and passed through Globals.HtmlEncode before validation,
            // so the validator checks the encoded values.
            string templetName = Globals.HtmlEncode(this.txtAddTempletName.Text.Trim().ToString());
            string templetRemark = Globals.HtmlEncode(this.txtAddTempletRemark.Text.Trim().ToString());

            // Id 0 is passed for a template that has not been saved yet.
            PriceTempletInfo priceTemplet = new PriceTempletInfo(
                0
                , templetName
                , templetRemark);

            // ApplyTempletId is set only when the dropdown has a non-empty value; otherwise it
            // keeps whatever the constructor gave it. SafeInt is given 0 as its fallback.
            if (dropPriceTemplet.SelectedValue != null && !string.IsNullOrEmpty(dropPriceTemplet.SelectedValue.ToString()))
            {
                priceTemplet.ApplyTempletId = Globals.SafeInt(dropPriceTemplet.SelectedValue.ToString(), 0);
            }

            // Validation uses Enterprise Library rules on PriceTempletInfo. Every failure message
            // is formatted and joined into one string. The method then returns without saving and
            // without clearing the inputs, so the user can correct them.
            ValidationResults results = Validation.Validate<PriceTempletInfo>(priceTemplet);
            if (!results.IsValid)
            {
                string msg = string.Empty;
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMessage(msg, false);
                return;
            }

            // Only Success counts as success; any other status shows the generic add error.
            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;
            status = AgentControlPanel.AddPriceTemplet(priceTemplet);
            if (status == PriceTempletActionStatus.Success)
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentManagePriceTemplets", "IDS_Message_AddAgentManagePriceTemplets_Success"), true);
                // The dropdown is rebound before the grid so the new template also appears as a
                // source choice.
                dropPriceTemplet.DataBind();
                BindAgentManagePriceTemplets();
            }
            else
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentManagePriceTemplets", "IDS_ErrorMessage_AddAgentManagePriceTemplets_UnKnowError"), false);
            }

            // The inputs are cleared after any save attempt, successful or not, but not after a
            // validation failure.
            this.txtAddTempletName.Text = string.Empty;
            this.txtAddTempletRemark.Text = string.Empty;
        }

        private void grdAgentManagePriceTemplets_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex and rebinding renders that row with its edit template.
            this.grdAgentManagePriceTemplets.EditIndex = e.NewEditIndex;
            this.BindAgentManagePriceTemplets();
        }


        private void grdAgentManagePriceTemplets_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            PriceTempletInfo priceTemplet = null;
            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;

            // The id comes from the grid's DataKeys using invariant-culture conversion. The edit
            // row's template must contain text boxes with IDs txtEditTempletName and
            // txtEditTempletRemark.
            int templetId = Convert.ToInt32(this.grdAgentManagePriceTemplets.DataKeys[e.RowIndex].Value, System.Globalization.CultureInfo.InvariantCulture);
            TextBox txtTempletName = (TextBox)this.grdAgentManagePriceTemplets.Rows[e.RowIndex].FindControl("txtEditTempletName");
            TextBox txtTempletRemark = (TextBox)this.grdAgentManagePriceTemplets.Rows[e.RowIndex].FindControl("txtEditTempletRemark");

            string templetName = Globals.HtmlEncode(txtTempletName.Text.Trim().ToString());
            string templetRemark = Globals.HtmlEncode(txtTempletRemark.Text.Trim().ToString());

            // No ApplyTempletId is set on update; only id, name and remark are sent.
            priceTemplet = new PriceTempletInfo(
                templetId
                , templetName
                , templetRemark);

            ValidationResults results = Validation.Validate<PriceTempletInfo>(priceTemplet);
            if (!results.IsValid)
            {
                string msg = string.Empty;
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMessage(msg, false);
                return;
            }
            status = AgentControlPanel.UpdatePriceTemplet(priceTemplet);
            // An error message is shown only for UnknowError. Success and any other status pass
            // without a message.
            if (status == PriceTempletActionStatus.UnknowError)
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentManagePriceTemplets", "IDS_ErrorMessage_EditAgentManagePriceTemplets_UnKnowError"), false);
            }

            // Edit mode is left and the grid rebound whatever the update status was. A validation
            // failure returns earlier and keeps the row in edit mode.
            this.grdAgentManagePriceTemplets.EditIndex = -1;
            this.BindAgentManagePriceTemplets();
        }

        private void grdAgentManagePriceTemplets_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An EditIndex of -1 returns every row to its display template.
            this.grdAgentManagePriceTemplets.EditIndex = -1;
            this.BindAgentManagePriceTemplets();
        }


        private void grdAgentManagePriceTemplets_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;
            int deleteId = 0;
            // A direct cast is used here, unlike the Convert call in RowUpdating, so the data key
            // must be a boxed int.
            deleteId = (int)this.grdAgentManagePriceTemplets.DataKeys[e.RowIndex].Value;

            status = AgentControlPanel.DeletePriceTemplet(deleteId);
            // On success the grid is rebound before the message is shown; on failure nothing is
            // rebound.
            if (status == PriceTempletActionStatus.Success)
            {
                BindAgentManagePriceTemplets();
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentManagePriceTemplets", "IDS_Message_DeleteAgentManagePriceTemplets_Success"), true);
                return;
            }
            else
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentManagePriceTemplets", "IDS_ErrrorMessage_DeleteAgentManagePriceTemplets_UnKnowError"), false);
                return;
            }
        }

        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;

            CheckBox cb;
            int checkedCount = 0;
            IList<int> selectedIdList = new List<int>();
            // Only rows on the current grid page are checked, so selections on other pages are not
            // included. Each checked row adds one id, so checkedCount always equals
            // selectedIdList.Count.
            foreach (GridViewRow row in this.grdAgentManagePriceTemplets.Rows)
            {
                cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    checkedCount++;
                    selectedIdList.Add((int)this.grdAgentManagePriceTemplets.DataKeys[row.RowIndex].Value);
                }
            }
            // With nothing checked, the delete call is skipped and a message is shown instead.
            if (checkedCount == 0)
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentManagePriceTemplets", "IDS_ErrorMessage_No_Check"), false);
                return;
            }
            status = AgentControlPanel.DeletePriceTemplets(selectedIdList);
            // On success the grid is rebound; on any other status the list is left as it was.
            if (status == PriceTempletActionStatus.Success)
            {
                BindAgentManagePriceTemplets();
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentManagePriceTemplets", "IDS_Message_DeleteCheck_Success"), true);
            }
            else
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentManagePriceTemplets", "IDS_ErrorMessage_DeleteCheck_UnKnowError"), false);
            }
        }

        /// <summary>
        /// This method is called by the init path and by most handlers. It is also public, so
        /// outside code can force a refresh.
        /// </summary>
        public void BindAgentManagePriceTemplets()
        {
            PriceTempletQuery query = new PriceTempletQuery();
            Pagination page = new Pagination();
            RecordTable records = new RecordTable();

            // The same dropdown value sets both the query and the pager, so the fetched page size
            // matches the pager's calculation.
            query.Page.PageSize = this.dropPageSize.SelectedValue;
            this.pager.PageSize = this.dropPageSize.SelectedValue;
            query.Page.PageIndex = this.pager.PageIndex;
            query.Page.SortBy = this.grdAgentManagePriceTemplets.SortOrderBy;
            query.Page.SortOrder = this.grdAgentManagePriceTemplets.SortOrder;
            // The name filter is encoded the same way as names on add and update, so the filter is
            // compared against the stored form.
            query.TempletName = Globals.HtmlEncode(this.txtTempletName.Text.Trim().ToString());

            records = AgentControlPanel.GetAgentPriceTemplets(query);
            this.grdAgentManagePriceTemplets.DataSource = records.Items;
            grdAgentManagePriceTemplets.DataBind();
            // The service's total record count feeds both the pager and the current-page display.
            // CalculateTotalPages is called after the pager's PageSize and TotalRecords are set.
            this.pager.TotalRecords = this.currentPage.TotalRecords = records.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;

            // Client check events are registered again after each bind, just as they are on every
            // request in AttachChildControls.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
    }
}
