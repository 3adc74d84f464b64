/*
 * Admin control that lists online customer-service contacts in a grid and edits them through one
 * shared form. The grid's SelectedIndex is the mode flag: below zero the form creates a new item,
 * otherwise it updates the item whose id RowEditing stored in view state. Row commands toggle
 * visibility or move an item up or down, and single or checked-row deletes go through
 * StoreManager. After a change the grid is rebound from StoreManager's full list, and
 * DisplayControls retitles the form and submit button to match the mode.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;
using ASPNET.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 客服项设置
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(ResourceObject.CsProject)]
    public class OnlineService : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdOnlineServiceItem;
        private OnlineServiceTypeDropDownList dropShopType;
        private TextBox txtServiceAccount;
        private YesNoRadioButtonList radioShowLinks;
        private DefaultButtonTextBox txtaddDisplaySequence;
        private TextBox txtServiceName;
        private Literal lblUserGroupTitle;
        private IButton btnSubmit;
        private IButton btnCancel;
        private IButton lkbtnDeleteCheck;
        /// <summary>
        /// 相关控件绑定
        /// </summary>
        protected override void AttachChildControls()
        {
            grdOnlineServiceItem = (CustomGridView)FindControl("grdOnlineServiceItem");
            lblUserGroupTitle = (Literal)FindControl("lblUserGroupTitle");
            dropShopType = (OnlineServiceTypeDropDownList)FindControl("dropShopType");
            txtServiceAccount = (TextBox)FindControl("txtServiceAccount");
            radioShowLinks = (YesNoRadioButtonList)FindControl("radioShowLinks");
            txtaddDisplaySequence = (DefaultButtonTextBox)FindControl("txtaddDisplaySequence");
            // Template controls are wrapped by ButtonManager.Create into IButton so that Text,
            // Visible and Click are used the same way below.
            btnSubmit = ButtonManager.Create(FindControl("btnSubmit"));
            btnCancel = ButtonManager.Create(FindControl("btnCancel"));
            lkbtnDeleteCheck = ButtonManager.Create(FindControl("lkbtnDeleteCheck"));
            this.txtServiceName = (TextBox)FindControl("txtServiceName");

            // RowDataBound is wired before the first-load bind further down, so those rows also
            // get their type text.
            this.grdOnlineServiceItem.RowDataBound += this.grdOnlineServiceItem_RowDataBound;
            // This runs on every request because the title and button text depend on
            // SelectedIndex, and this code sets them rather than the markup.
            DisplayControls();

            this.grdOnlineServiceItem.RowCommand += grdOnlineServiceItem_RowCommand;
            this.grdOnlineServiceItem.RowEditing += grdOnlineServiceItem_RowEditing;
            this.grdOnlineServiceItem.RowDeleting += grdOnlineServiceItem_RowDeleting;
            this.btnSubmit.Click += btnSubmit_Click;
            this.btnCancel.Click += btnCancel_Click;
            lkbtnDeleteCheck.Click += lkbtnDeleteCheck_Click;
            // The grid is bound only on first load. On postbacks the handlers below rebind it
            // after a change.
            if (!Page.IsPostBack)
            {
                BindOnlineServiceItem();
            }
            // Check-box client script is registered on every request so that select-all keeps
            // working after postbacks.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        void grdOnlineServiceItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row triggers its own StoreManager lookup by its key to learn the
                // service type, so binding n rows costs n fetches.
                long onlineServiceItemId = Convert.ToInt64(grdOnlineServiceItem.DataKeys[e.Row.RowIndex].Value);
                OnlineServiceInfo onlineServiceInfo = StoreManager.GetOnlineServiceItemById(onlineServiceItemId);
                Literal litShopType = (Literal)e.Row.FindControl("litShopType");

                // Service types other than the three listed leave the literal's text unchanged.
                switch (onlineServiceInfo.ServiceType)
                {
                    case OnlineServiceItemType.QQ:
                        litShopType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_QQ");
                        break;
                    case OnlineServiceItemType.MSN:
                        litShopType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_MSN");
                        break;
                    case OnlineServiceItemType.WW:
                        litShopType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_WangWang");
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 处理显示切换与排序命令
        /// </summary>
        void grdOnlineServiceItem_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The clicked control's naming container is its grid row, which gives the row index
            // used to read the item id from DataKeys.
            int index = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            long onlineServiceItemId = (long)grdOnlineServiceItem.DataKeys[index].Value;
            // SetYesOrNo flips IsShowItem on the fetched item and saves the whole item back.
            if (e.CommandName == "SetYesOrNo")
            {
                OnlineServiceInfo onlineServiceInfo = StoreManager.GetOnlineServiceItemById(onlineServiceItemId);
                if (onlineServiceInfo.IsShowItem)
                {
                    onlineServiceInfo.IsShowItem = false;
                }
                else
                {
                    onlineServiceInfo.IsShowItem = true;
                }
                StoreManager.UpdateOnlineServiceItem(onlineServiceInfo);
                BindOnlineServiceItem();
            }

            else if (e.CommandName == "Fall")
            {
                // Fall calls the DESC sequence method for this item and rebinds so the new order
                // shows.
                if (index != grdOnlineServiceItem.Rows.Count)
                {
                    StoreManager.DESCOnlineServiceItemDisplaySequence(onlineServiceItemId);
                    BindOnlineServiceItem();
                }
            }

            else if (e.CommandName == "Rise")
            {
                // Rise skips the first row (index 0), which is already at the top.
                if (index != 0)
                {
                    StoreManager.ASCOnlineServiceItemDisplaySequence(onlineServiceItemId);
                    BindOnlineServiceItem();
                }
            }
        }
        /// <summary>
        /// 执行删除
        /// </summary>
        void grdOnlineServiceItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Deleting needs only the id, so a new info object carries just ServiceId.
            OnlineServiceInfo onlineServiceInfo = new OnlineServiceInfo();
            onlineServiceInfo.ServiceId = (long)grdOnlineServiceItem.DataKeys[e.RowIndex].Value;
            if (StoreManager.DeleteOnlineServiceItem(onlineServiceInfo))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_NoSuccess"), false);
            }
            // The grid is rebound whatever the delete outcome, so it reflects what is stored.
            BindOnlineServiceItem();
        }
        /// <summary>
        /// 进入修改状态
        /// </summary>
        void grdOnlineServiceItem_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Edit mode copies the stored item into the shared form. Grid inline editing is not
            // used, because EditIndex is never set. HTML-decoding reverses the encoding applied on
            // submit.
            OnlineServiceInfo onlineServiceInfo = StoreManager.GetOnlineServiceItemById((long)grdOnlineServiceItem.DataKeys[e.NewEditIndex].Value);
            dropShopType.SelectedValue = onlineServiceInfo.ServiceType;
            txtServiceAccount.Text = Globals.HtmlDecode(onlineServiceInfo.ServiceAccount);
            radioShowLinks.SelectedValue = onlineServiceInfo.IsShowItem;
            txtaddDisplaySequence.Text = onlineServiceInfo.DisplaySequence.ToString();
            this.txtServiceName.Text = Globals.HtmlDecode(onlineServiceInfo.ServiceName);
            // The id is kept in view state because the update branch of btnSubmit_Click reads it
            // on a later postback.
            ViewState["ServiceId"] = onlineServiceInfo.ServiceId;
            // Selecting the row makes IsCreateNew false, so DisplayControls then shows the edit
            // title, the save text and the cancel button.
            this.grdOnlineServiceItem.SelectedIndex = e.NewEditIndex;
            BindOnlineServiceItem();
            DisplayControls();
        }
        /// <summary>
        /// 退出修改状态
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting SelectedIndex to -1 returns the form to create mode, and reset clears the
            // fields.
            grdOnlineServiceItem.SelectedIndex = -1;
            reset();
            DisplayControls();
            BindOnlineServiceItem();
        }
        /// <summary>
        /// 创建、修改
        /// </summary>
        void btnSubmit_Click(object sender, EventArgs e)
        {
            // The same object is filled from the form for both create and update. The free-text
            // fields are HTML-encoded before storage.
            OnlineServiceInfo onlineServiceInfo = new OnlineServiceInfo();
            onlineServiceInfo.ServiceAccount = Globals.HtmlEncode(txtServiceAccount.Text);
            onlineServiceInfo.ServiceType = dropShopType.SelectedValue; ;
            onlineServiceInfo.IsShowItem = radioShowLinks.SelectedValue;
            // A blank or unparsable sequence becomes 1, the fallback given to SafeInt.
            onlineServiceInfo.DisplaySequence = Globals.SafeInt(txtaddDisplaySequence.Text, 1);
            onlineServiceInfo.ServiceName = Globals.HtmlEncode(txtServiceName.Text);
            if (IsCreateNew)
            {
                if (StoreManager.AddOnlineServiceItem(onlineServiceInfo))
                {
                    // The form is cleared only after a successful add, so a failed add keeps the
                    // input for another try.
                    reset();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_AddOnlineServiceItem_Success"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_AddOnlineServiceItem_NoSuccess"), false);
                }
            }
            else
            {
                // The update path depends on RowEditing having stored ServiceId on an earlier
                // request. A successful update shows no message.
                onlineServiceInfo.ServiceId = (long)ViewState["ServiceId"];
                if (!StoreManager.UpdateOnlineServiceItem(onlineServiceInfo))
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_PostOnlineServiceItem_NoSuccess"), false);
                }
            }
            // SelectedIndex is not cleared after an update, so the form stays in edit mode for the
            // same item until Cancel is clicked.
            DisplayControls();
            BindOnlineServiceItem();
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            // noChoiseCount counts checked rows and deleteOkCount counts successful deletes. For
            // example, three checked rows with one failed delete give 3 and 2, which still reaches
            // the success branch.
            int noChoiseCount = 0;
            int deleteOkCount = 0;
            foreach (GridViewRow rowItem in grdOnlineServiceItem.Rows)
            {
                CheckBox checkRow = (CheckBox)rowItem.FindControl("checkboxCol");
                if (checkRow.Checked)
                {
                    noChoiseCount++;
                    // The key is converted with the invariant culture, which keeps the conversion
                    // independent of the request culture.
                    long onlineServiceItemId = Convert.ToInt64(grdOnlineServiceItem.DataKeys[rowItem.RowIndex].Value, CultureInfo.InvariantCulture);
                    OnlineServiceInfo onlineServiceInfo = new OnlineServiceInfo();
                    onlineServiceInfo.ServiceId = onlineServiceItemId;
                    if (StoreManager.DeleteOnlineServiceItem(onlineServiceInfo))
                    {
                        deleteOkCount++;
                    }
                }
            }
            // When nothing is checked or every delete fails, the grid is not rebound.
            if (noChoiseCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_ErrorMessage_DeleteOnlineServiceItem_NoChoise"), false, true);
            }
            else if (deleteOkCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_NoSuccess"), false, true);
            }
            else
            {
                // DisplayControls and the rebind run only when at least one delete succeeded.
                DisplayControls();
                BindOnlineServiceItem();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteChoiseOnlineServiceItem_Success"), true);                
            }
        }
        /// <summary>
        /// 绑定数据 
        /// </summary>
        private void BindOnlineServiceItem()
        {
            // The whole list is bound with no paging, so every stored item appears as a row.
            grdOnlineServiceItem.DataSource = StoreManager.GetOnlineServiceItemList();
            grdOnlineServiceItem.DataBind();
        }


        /// <summary>
        /// 显示页面控件
        /// </summary>
        private void DisplayControls()
        {

            // Cancel is shown only while editing, because create mode has nothing to leave.
            btnCancel.Visible = !IsCreateNew;
            if (IsCreateNew)
            {
                if (this.lblUserGroupTitle != null)
                {
                    this.lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Literal_AddOnlineServiceItem");
                }
                this.btnSubmit.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
            }
            else
            {
                if (this.lblUserGroupTitle != null)
                {
                    this.lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Literal_PostOnlineServiceItem");
                }
                this.btnSubmit.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
        }
        /// <summary>
        /// 重置
        /// </summary>
        private void reset()
        {
            // Restores the create-form defaults: empty text, item shown, QQ type and sequence 1,
            // matching the defaults btnSubmit_Click falls back to.
            this.txtServiceName.Text = string.Empty;
            this.txtServiceAccount.Text = string.Empty;
            this.radioShowLinks.SelectedValue = true;
            this.dropShopType.SelectedValue = OnlineServiceItemType.QQ;
            txtaddDisplaySequence.Text = "1";
        }
        /// <summary>
        /// 是否是创建状态
        /// </summary>
        private bool IsCreateNew
        {
            // The grid reports -1 when no row is selected, so create mode is the default state.
            get { return this.grdOnlineServiceItem.SelectedIndex < 0; }
        }
    }
}
