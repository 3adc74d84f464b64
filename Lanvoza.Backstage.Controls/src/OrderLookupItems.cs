/*
 * Manages the items of one order lookup list, chosen by the listId query value: a grid lists the
 * items, and one form below it both creates new items and edits an existing one. The form's mode
 * is held only by the grid's SelectedIndex: below zero means create, otherwise the selected row's
 * data key names the item to update. Row editing copies a stored item into the form and selects
 * its row, while saving or cancelling clears the selection; DisplayControl then swaps the Create
 * and Update buttons and the heading. Every successful change rebinds the grid from the store.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// Child controls come from the skin file chosen in OnInit and are looked up by ID in
    /// AttachChildControls, so each ID used there must exist in that skin; a missing one leaves its
    /// field null and the first use of it throws.
    /// </summary>
    [ParseChildren(true)]
    public class OrderLookupItems : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Besides listing items, this grid's SelectedIndex is the form's mode flag and its
        /// DataKeys hold each row's item id.
        /// </summary>
        GridView grdOrderLookupItems;
        Label lookupListName;
        LinkButton lkbAddItem;
        IButton lkbDelectCheck;
        IButton btnCreate;
        IButton btnCancel;
        IButton btnUpdate;
        /// <summary>
        /// Holds the user-input title fields; LoadUser shows it only while radlUserInput is Yes.
        /// </summary>
        Panel pnlTrue;
        Literal litAddLookupListItem;

        TextBox txtName; //名称
        YesNoRadioButtonList radlUserInput;  // 用户是否输入
        TextBox txtUserInputTitle; //标题
        YesNoRadioButtonList radlInputNothing; //未输入金额
        TextBox txtAppendMoney; //追加金额
        TextBox txtRemark; //备注
        CalculateModeRadioButtonList radlCalculateMode; //计算方式//附加*数量）

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-OrderLookupItems.ascx";
            }
            else
                this.ExternalSkinFileName = base.SkinName;
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            //控件初始化
            this.grdOrderLookupItems = (GridView)this.FindControl("grdOrderLookupItems");
            this.lookupListName = (Label)this.FindControl("lookupListName");
            this.lkbAddItem = (LinkButton)this.FindControl("lkbAddItem");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
            this.btnUpdate = ButtonManager.Create(this.FindControl("btnUpdate"));
            this.pnlTrue = (Panel)this.FindControl("pnlTrue");
            this.litAddLookupListItem = (Literal)this.FindControl("litAddLookupListItem");

            this.txtName = (TextBox)this.FindControl("txtName");
            this.radlUserInput = (YesNoRadioButtonList)this.FindControl("radlUserInput");
            this.txtUserInputTitle = (TextBox)this.FindControl("txtUserInputTitle");
            this.radlInputNothing = (YesNoRadioButtonList)this.FindControl("radlInputNothing");
            this.txtAppendMoney = (TextBox)this.FindControl("txtAppendMoney");
            this.txtRemark = (TextBox)this.FindControl("txtRemark");
            this.radlCalculateMode = (CalculateModeRadioButtonList)this.FindControl("radlCalculateMode");
            // Posting back on every Yes/No change lets LoadUser show or hide pnlTrue on the server
            // as soon as the choice changes.
            radlUserInput.AutoPostBack = true;

            //添加监听事件
            btnCreate.Click += new EventHandler(this.btnCreate_Click);
            btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            btnCancel.Click += new EventHandler(this.btnCancel_Click);
            lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);
            grdOrderLookupItems.RowEditing += new GridViewEditEventHandler(grdOrderLookupItems_RowEditing);
            grdOrderLookupItems.RowDeleting += new GridViewDeleteEventHandler(grdOrderLookupItems_RowDeleting);
            this.radlUserInput.SelectedIndexChanged += new EventHandler(this.radlUserInput_SelectedIndexChanged);

            // Loading happens only on the first request; on postbacks the controls keep their
            // posted and view-state values, which the click handlers then read.
            if (!Page.IsPostBack)
            {
                //加载数据
                LoadInfo();
                BindData();
                DisplayControl();
                LoadUser();
            }

            // Runs on every request, including postbacks where BindData is not called, so the
            // checkbox column script is registered each time the page renders.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        private void radlUserInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadUser();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DefaultControlValue();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // LookupItem builds a new object from the form and leaves LookupItemId unset, so the
            // id is taken from the data key of the row that grdOrderLookupItems_RowEditing
            // selected.
            OrderLookupItemInfo lookupItem = this.LookupItem;
            lookupItem.LookupItemId = (int)grdOrderLookupItems.DataKeys[grdOrderLookupItems.SelectedIndex].Value;

            // An item that requires user input must have a title; the check reads the already
            // trimmed title.
            if (lookupItem.IsUserInputRequired && string.IsNullOrEmpty(lookupItem.UserInputTitle))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UserInputTitle_NotIput"), false);
                return;
            }

            // The default is overwritten by the call below; a status not listed in the switch
            // shows no message.
            OrderLookupItemActionStatus action = OrderLookupItemActionStatus.UnknowError; //默认错误
            action = Lanvoza.Common.Order.UpdateOrderLookupItem(lookupItem);
            switch (action) //结果
            {
                case OrderLookupItemActionStatus.Success:  //成功
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_Message_Update_Success"), true);
                    // Clearing the selection returns the form to create mode before the grid is
                    // rebound.
                    DefaultControlValue();
                    BindData();
                    break;
                case OrderLookupItemActionStatus.DuplicateName: // 名称重复
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_DuplicateName"), false);
                    break;
                case OrderLookupItemActionStatus.UnknowError://未知错误
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UnKownError"), false);
                    break;
            }
        }

        private void LoadUser()
        {
            // SelectedValue of this list is a bool, so Yes shows the title panel and No hides it.
            pnlTrue.Visible = radlUserInput.SelectedValue;
        }

        private void LoadInfo()
        {
            //从URL获得 列表id,并据此获得列表数据
            int listId = Globals.SafeInt(this.Page.Request.QueryString["ListId"], 0);
            OrderLookupListInfo list = Lanvoza.Common.Order.GetOrderLookupList(listId);
            if (list == null)
            {
                // The list id is formatted into the resource message with the invariant culture.
                throw new ResourceNotFoundException(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_LookupListNotFound"), listId));
            }
            this.lookupListName.Text = list.Name;

        }

        private void grdOrderLookupItems_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's data key is the item id. After a successful delete the grid is rebound so
            // the row disappears; a failure leaves the grid as it was.
            if (Lanvoza.Common.Order.DeleteOrderLookupItem((int)grdOrderLookupItems.DataKeys[e.RowIndex].Value))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_Message_Delete_Succes"), true);
                BindData();
            }
            else
                ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UnKownError"), false);
        }

        private void grdOrderLookupItems_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The grid's EditIndex is not used here: editing happens in the form below the grid,
            // not inline, and the row is marked through SelectedIndex instead.
            int lookupItemId = (int)grdOrderLookupItems.DataKeys[e.NewEditIndex].Value;
            OrderLookupItemInfo lookupItem = Lanvoza.Common.Order.GetOrderLookupItem(lookupItemId);

            // Text was HTML-encoded by LookupItem before it was stored, so it is decoded before
            // going back into the text boxes.
            txtName.Text = Globals.HtmlDecode(lookupItem.Name);
            if (lookupItem.AppendMoney != null)
            {
                // F2 always gives two decimals, e.g. 12.5 shows as 12.50; an item with no amount
                // skips this line.
                txtAppendMoney.Text = lookupItem.AppendMoney.Value.ToString("F2");
            }
            radlCalculateMode.SelectedValue = lookupItem.CalculateMode.Value;
            radlInputNothing.SelectedValue = lookupItem.AllowInputNothing;
            radlUserInput.SelectedValue = lookupItem.IsUserInputRequired;
            txtRemark.Text = Globals.HtmlDecode(lookupItem.Remark);
            txtUserInputTitle.Text = Globals.HtmlDecode(lookupItem.UserInputTitle);
            // Called after radlUserInput is set, so the title panel matches the item being edited.
            this.LoadUser();  //加载单记录用户输入标题

            // Setting SelectedIndex makes IsCreateNew false, which DisplayControl turns into the
            // Update button and the edit heading.
            grdOrderLookupItems.SelectedIndex = e.NewEditIndex;

            this.DisplayControl();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // A new item needs no id; LookupListId comes from the query string inside LookupItem.
            OrderLookupItemInfo item = this.LookupItem;
            if (item.IsUserInputRequired && string.IsNullOrEmpty(item.UserInputTitle))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UserInputTitle_NotIput"), false);
                return;
            }

            OrderLookupItemActionStatus action = OrderLookupItemActionStatus.UnknowError; //默认错误
            action = Lanvoza.Common.Order.CreateOrderLookupItem(item);
            switch (action) //结果
            {
                case OrderLookupItemActionStatus.Success:  //成功
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_Message_Create_Success"), true);
                    this.DefaultControlValue();
                    BindData();
                    break;
                case OrderLookupItemActionStatus.DuplicateName: // 名称重复
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_DuplicateName"), false);
                    break;
                case OrderLookupItemActionStatus.UnknowError://未知错误
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UnKownError"), false);
                    break;
            }
        }

        /// <summary>
        /// Only the name, remark and title boxes are emptied; the radio lists and the amount keep
        /// their values, and the selection reset switches the form back to create mode.
        /// </summary>
        private void DefaultControlValue() //初始化清空控件
        {
            grdOrderLookupItems.SelectedIndex = -1;
            txtName.Text = string.Empty;
            txtRemark.Text = string.Empty;
            txtUserInputTitle.Text = string.Empty;
            this.DisplayControl();
        }

        /// <summary>
        /// Each read builds a fresh item from the current form values. Text fields are trimmed and
        /// HTML-encoded; AppendMoney falls back to 0 when the box is empty or not a number, e.g.
        /// "abc" gives 0 and "3.5" gives 3.5.
        /// </summary>
        private OrderLookupItemInfo LookupItem
        {
            get
            {
                OrderLookupItemInfo item = new OrderLookupItemInfo();
                item.Name = Globals.HtmlEncode(txtName.Text.Trim());
                item.CalculateMode = radlCalculateMode.SelectedValue;
                item.AllowInputNothing = radlInputNothing.SelectedValue;
                item.UserInputTitle = Globals.HtmlEncode(txtUserInputTitle.Text.Trim());
                item.AppendMoney = Globals.SafeDecimal(txtAppendMoney.Text.Trim(), 0);
                item.Remark = Globals.HtmlEncode(txtRemark.Text.Trim());
                item.IsUserInputRequired = radlUserInput.SelectedValue;
                item.LookupListId = Globals.SafeInt(this.Page.Request.QueryString["listId"], 0);
                return item;
            }
        }

        private void DisplayControl() //根据行为控制按钮显示
        {
            btnCreate.Visible = this.IsCreateNew;
            btnUpdate.Visible = !this.IsCreateNew;
            if (this.IsCreateNew)
            {
                this.litAddLookupListItem.Text = (string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_FromField_lblAdd");
            }
            else
            {
                this.litAddLookupListItem.Text = (string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_FromField_Edit");
            }
        }

        /// <summary>
        /// The grid's selection is the only mode flag; -1, set by DefaultControlValue, means
        /// create.
        /// </summary>
        private bool IsCreateNew
        {
            get { return this.grdOrderLookupItems.SelectedIndex < 0; }
        }


        /// <summary>
        /// Only successful deletes are counted, so a zero count covers both no checked rows and
        /// checked rows whose deletes all failed. E.g. three rows checked with one failed delete
        /// give a count of 2, which is formatted into the message; the grid is rebound only when
        /// something was deleted.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            int count = 0;
            CheckBox box;
            foreach (GridViewRow row in this.grdOrderLookupItems.Rows)
            {
                box = (CheckBox)row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    if (Lanvoza.Common.Order.DeleteOrderLookupItem(Convert.ToInt32(grdOrderLookupItems.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture)))
                    {
                        count += 1;
                    }
                }
            }
            if (count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_Delete_No_Check"), false, true);
            }
            else
            {
                this.BindData();
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_Message_Delete_Number"), new object[] { count }), true);
            }
        }


        private void BindData()
        {
            // Without a listId parameter nothing is bound and the grid stays empty; a non-numeric
            // value is passed on as 0.
            if (this.Page.Request.QueryString["listId"] != null)
            {
                grdOrderLookupItems.DataSource = Lanvoza.Common.Order.GetOrderLookupItems(Globals.SafeInt(this.Page.Request.QueryString["listId"], 0));
                grdOrderLookupItems.DataBind();
                CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
            }
        }

    }
}
