/*
 * Provides a page control where an agent lists, adds, edits, deletes, shows or hides and reorders
 * OnlineServiceInfo entries, each with an account, type, name, show flag and display sequence.
 * AttachChildControls finds the controls in the skin, wires the grid and button events, and fills
 * the grid only on the first request. The grid's SelectedIndex doubles as the form's mode: below
 * zero the form adds a new entry, otherwise it edits the entry whose ServiceId RowEditing stored
 * in ViewState. Every change goes through AgentSettingManage, after which the grid is usually
 * rebound and DisplayControls sets the title and button texts for the current mode.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.SalesManagement.Components;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.Customers.Components;
using Lanvoza.Web.Controls;
using ASPNET.WebControls;
using Lanvoza.Web.Tags;
using Lanvoza.StoreManagement.Components;
using Lanvoza.Agents.Components;

namespace Lanvoza.Web.Components
{
    public class AgentOnlineService : AgentTemplatedWebControl
    {
        /// <summary>
        /// The fields below are filled by casting FindControl results, so a skin without a control
        /// leaves the field null and a control of another type throws an InvalidCastException; only
        /// lblUserGroupTitle is null-checked later.
        /// </summary>
        private CustomGridView grdOnlineServiceItem;
        private OnlineServiceTypeDropDownList dropShopType;
        private System.Web.UI.WebControls.TextBox txtServiceAccount;
        private YesNoRadioButtonList radioShowLinks;
        private DefaultButtonTextBox txtaddDisplaySequence;

        private System.Web.UI.WebControls.TextBox txtServiceName; //客服标题

        /// <summary>
        /// 标题
        /// </summary>
        private System.Web.UI.WebControls.Literal lblUserGroupTitle;
        private IButton btnSubmit;
        private IButton btnCancel;
        private IButton lkbtnDeleteCheck;

        protected override void OnInit(EventArgs e)
        {
            // The default skin applies only when none was set, and it is in place before
            // base.OnInit runs.
            if (this.SkinName == null)
                this.SkinName = "Agent/Skin-AgentOnlineService.html";
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.grdOnlineServiceItem = (CustomGridView)this.FindControl("grdOnlineServiceItem");
            this.lblUserGroupTitle = (System.Web.UI.WebControls.Literal)this.FindControl("lblUserGroupTitle");
            this.dropShopType = (OnlineServiceTypeDropDownList)this.FindControl("dropShopType");
            this.txtServiceAccount = (System.Web.UI.WebControls.TextBox)this.FindControl("txtServiceAccount");
            this.radioShowLinks = (YesNoRadioButtonList)this.FindControl("radioShowLinks");
            this.txtaddDisplaySequence = (DefaultButtonTextBox)this.FindControl("txtaddDisplaySequence");
            this.btnSubmit = ButtonManager.Create(this.FindControl("btnSubmit"));
            this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));

            this.txtServiceName = (System.Web.UI.WebControls.TextBox)this.FindControl("txtServiceName");
            // RowDataBound is attached before the first BindOnlineServiceItem so that even the
            // initial bind fills the type labels; DisplayControls can run here because the buttons
            // it sets were created above.
            grdOnlineServiceItem.RowDataBound += new GridViewRowEventHandler(grdOnlineServiceItem_RowDataBound);
            this.DisplayControls();
            grdOnlineServiceItem.RowCommand += new GridViewCommandEventHandler(grdOnlineServiceItem_RowCommand);
            grdOnlineServiceItem.RowEditing += new GridViewEditEventHandler(grdOnlineServiceItem_RowEditing);
            grdOnlineServiceItem.RowDeleting += new GridViewDeleteEventHandler(grdOnlineServiceItem_RowDeleting);
            btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            btnCancel.Click += new EventHandler(this.btnCancel_Click);
            lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            // On postbacks the grid rows come back from view state, and each handler rebinds after
            // it changes data.
            if (!this.Page.IsPostBack)
            {
                this.BindOnlineServiceItem();
            }

            //注册全选事件
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        #region grdOnlineServiceItem数据绑定样式设置
        private void grdOnlineServiceItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row reloads its record by key rather than reading the row's data item.
                // A type other than the three handled below leaves litShopType with its template
                // text.
                long serviceId = Convert.ToInt64(grdOnlineServiceItem.DataKeys[e.Row.RowIndex].Value);
                OnlineServiceInfo onlineInfo = AgentSettingManage.GetOnlineServiceItemById(serviceId);
                System.Web.UI.WebControls.Literal litShopType = (System.Web.UI.WebControls.Literal)e.Row.FindControl("litShopType");
                if (onlineInfo.ServiceType == OnlineServiceItemType.Qq)
                {
                    litShopType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_QQ") ;
                }
                else if (onlineInfo.ServiceType == OnlineServiceItemType.Msn)
                {
                    litShopType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_MSN");
                }
                else if (onlineInfo.ServiceType == OnlineServiceItemType.Ww)
                {
                    litShopType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_WangWang");
                }
            }
        }
        #endregion

        #region grdOnlineServiceItem _RowCommand操作
        private void grdOnlineServiceItem_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row is found through the naming container of the control that raised the
            // command, so this works for any button placed inside a row.
            int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            // The direct cast needs the key to be boxed as a long, unlike the Convert.ToInt64
            // calls used in RowDataBound and the batch delete.
            long serviceId = (long)grdOnlineServiceItem.DataKeys[rowIndex].Value;
            // SetYesOrNo flips IsShowItem and saves the whole reloaded record.
            if (e.CommandName == "SetYesOrNo")
            {
                OnlineServiceInfo onlineInfo = AgentSettingManage.GetOnlineServiceItemById(serviceId);
                if (onlineInfo.IsShowItem == true)
                {
                    onlineInfo.IsShowItem = false;
                }
                else
                {
                    onlineInfo.IsShowItem = true;
                }
                AgentSettingManage.UpdateOnlineServiceItem(onlineInfo);
                BindOnlineServiceItem();
            }
            else if (e.CommandName == "Fall")
            {
                // Fall is ignored on the last row; with 5 rows, rowIndex 4 changes nothing, while
                // rowIndex 2 calls DESCOnlineServiceItemDisplaySequence.
                if (rowIndex != grdOnlineServiceItem.Rows.Count - 1)
                {
                    AgentSettingManage.DESCOnlineServiceItemDisplaySequence(serviceId);
                    BindOnlineServiceItem();
                }
            }
            else if (e.CommandName == "Rise")
            {
                // Rise is ignored on the first row, since rowIndex 0 cannot move up.
                if (rowIndex != 0)
                {
                    AgentSettingManage.ASCOnlineServiceItemDisplaySequence(serviceId);
                    BindOnlineServiceItem();
                }
            }
        }
        #endregion

        #region grdOnlineServiceItem_RowDeleting删除数据
        private void grdOnlineServiceItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Deletion needs only the ServiceId, so a new object carrying just the key is passed.
            OnlineServiceInfo onlineInfo = new OnlineServiceInfo();
            onlineInfo.ServiceId = (long)grdOnlineServiceItem.DataKeys[e.RowIndex].Value;
            if (AgentSettingManage.DeleteOnlineServiceItem(onlineInfo))
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_Success"), true);
            }
            else
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_NoSuccess"), false);
            }
            // The grid is rebound whether or not the delete succeeded.
            this.BindOnlineServiceItem();
        }
        #endregion

        #region grdOnlineServiceItem_RowEditing  修改数据
        private void grdOnlineServiceItem_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The form is filled from the stored record, not from the grid row. The grid's
            // EditIndex is never set, so the row does not switch to edit mode.
            OnlineServiceInfo onlineInfo = AgentSettingManage.GetOnlineServiceItemById((long)grdOnlineServiceItem.DataKeys[e.NewEditIndex].Value);
            this.dropShopType.SelectedValue = onlineInfo.ServiceType;
            txtServiceAccount.Text = onlineInfo.ServiceAccount;
            radioShowLinks.SelectedValue = onlineInfo.IsShowItem;
            this.txtaddDisplaySequence.Text = onlineInfo.DisplaySequence.ToString();
            txtServiceName.Text = onlineInfo.ServiceName;
            // ViewState keeps the ServiceId until the postback that submits the form, where
            // btnSubmit_Click reads it back.
            this.ViewState["ServiceId"] = onlineInfo.ServiceId;
            // A SelectedIndex of 0 or more makes IsCreateNew false, so DisplayControls below shows
            // the edit title and the Save text.
            grdOnlineServiceItem.SelectedIndex = e.NewEditIndex;
            this.BindOnlineServiceItem();
            this.DisplayControls();
        }
        #endregion

        #region btnCancel_Click取消数据
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 returns the form to create mode; DisplayControls must run
            // after this to show the add texts again.
            this.grdOnlineServiceItem.SelectedIndex = -1;
            this.reset();

            this.DisplayControls();
            this.BindOnlineServiceItem();
        }
        #endregion

        #region btnSubmit_Click添加数据
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            OnlineServiceInfo onlineInfo = new OnlineServiceInfo();
            // The account and name are HTML-encoded before they are stored; the display sequence
            // is parsed with 1 passed as the fallback value.
            onlineInfo.ServiceAccount = Globals.HtmlEncode(txtServiceAccount.Text);
            onlineInfo.ServiceType = this.dropShopType.SelectedValue;
            onlineInfo.IsShowItem = this.radioShowLinks.SelectedValue;
            onlineInfo.DisplaySequence = Globals.SafeInt(this.txtaddDisplaySequence.Text, 1);
            onlineInfo.ServiceName = Globals.HtmlEncode(txtServiceName.Text);
            // The mode comes from the grid's SelectedIndex, which survives postbacks in view
            // state.
            if (IsCreateNew)
            {
                if (AgentSettingManage.AddOnlineServiceItem(onlineInfo))
                {
                    this.reset();
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_AddOnlineServiceItem_Success"), true);
                }
                else
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_AddOnlineServiceItem_NoSuccess"), false);
                }

            }
            else
            {
                // The ServiceId stored by RowEditing is unboxed to long and picks which record is
                // overwritten.
                onlineInfo.ServiceId = (long)this.ViewState["ServiceId"];
                if (AgentSettingManage.UpdateOnlineServiceItem(onlineInfo))
                {
                    // Only a successful update clears the selection and returns to create mode; on
                    // failure the form stays in edit mode with the user's input.
                    this.grdOnlineServiceItem.SelectedIndex = -1;
                    this.reset();
                    this.DisplayControls();
                    this.BindOnlineServiceItem();
                }
                else
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_PostOnlineServiceItem_NoSuccess"), false);
                }
            }
            // These two calls run on every path, so a successful update runs DisplayControls and
            // the rebind twice.
            this.DisplayControls();
            this.BindOnlineServiceItem();
        }
        #endregion

        #region btnDeleteCheck批量删除客服
        /// <summary>
        /// Deletes every checked row one by one and counts attempts and successes separately. For
        /// example, 3 checked and 2 deleted still shows the success message, while 3 checked and 0
        /// deleted shows the failure message without rebinding.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            long serviceId;

            System.Web.UI.WebControls.CheckBox checkboxCol;
            int checkedCount = 0;
            int deletedCount = 0;

            foreach (GridViewRow row in grdOnlineServiceItem.Rows)
            {
                checkboxCol = (System.Web.UI.WebControls.CheckBox)row.FindControl("checkboxCol");
                if (checkboxCol.Checked == true)
                {
                    checkedCount++;
                    // The key is converted with the invariant culture so its parsing does not
                    // depend on the request culture.
                    serviceId = Convert.ToInt64(grdOnlineServiceItem.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);

                    OnlineServiceInfo onlineInfo = new OnlineServiceInfo();
                    onlineInfo.ServiceId = serviceId;
                    if (AgentSettingManage.DeleteOnlineServiceItem(onlineInfo))
                    {
                        deletedCount++;
                    }

                }
            }
            // With nothing checked the method returns early, so the grid and mode are left
            // unchanged.
            if (checkedCount == 0)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_ErrorMessage_DeleteOnlineServiceItem_NoChoise"), false);
                return;
            }

            if (deletedCount == 0)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_NoSuccess"), false);
                return;
            }

            this.DisplayControls();

            this.BindOnlineServiceItem();
            this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteChoiseOnlineServiceItem_Success"), true);
        }
        #endregion

        #region 数据绑定
        private void BindOnlineServiceItem()
        {
            // The whole list is reloaded on each bind; the grid shows the entries in the order the
            // list returns them.
            this.grdOnlineServiceItem.DataSource = AgentSettingManage.GetOnlineServiceItemList();
            this.grdOnlineServiceItem.DataBind();
        }
        #endregion

        #region 初始化界面的一些显示内容
        private void DisplayControls()
        {
            // Cancel is offered only while editing, since in create mode there is no selection to
            // drop.
            this.btnCancel.Visible = !IsCreateNew;
            if (IsCreateNew)
            {
                if (this.lblUserGroupTitle != null)
                { this.lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Literal_AddOnlineServiceItem"); }

                this.btnSubmit.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");

            }
            else
            {
                if (this.lblUserGroupTitle != null)
                { this.lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Literal_PostOnlineServiceItem"); }
                this.btnSubmit.Text =(string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
        }
        #endregion

        #region 重设选择控件状态
        /// <summary>
        /// Restores the add defaults: empty name and account, show flag true, type Qq and sequence
        /// "1". It does not clear the selection or the ViewState ServiceId, so callers reset
        /// SelectedIndex themselves.
        /// </summary>
        private void reset()
        {
            this.txtServiceName.Text = string.Empty;
            this.txtServiceAccount.Text = string.Empty;
            this.radioShowLinks.SelectedValue = true;
            this.dropShopType.SelectedValue = OnlineServiceItemType.Qq;
            this.txtaddDisplaySequence.Text = "1";

        }
        #endregion

        #region 是否处于创建单位界面
        private bool IsCreateNew
        {
            // A SelectedIndex of -1, the grid default, means create mode; any selected row means
            // edit mode.
            get { return this.grdOnlineServiceItem.SelectedIndex < 0; }
        }
        #endregion
    }
}
