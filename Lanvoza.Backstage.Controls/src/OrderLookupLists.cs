/*
 * Lists order lookup lists in a grid and lets an administrator create one, edit a row in place,
 * delete a row or delete every checked row. OnInit picks the skin file, and AttachChildControls
 * finds the skin's controls by id, wires their events and fills the grid on first load only. Every
 * change goes through Lanvoza.Common.Order; after a change that succeeds, BindData reloads all
 * lists so the grid shows what is stored. The grid's EditIndex holds which row is in edit mode.
 * Names and descriptions are trimmed and HTML-encoded before they are sent.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System.Security.Permissions;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true), PrivilegeCheck(Resource.OrderFromFields)]//设置资源类型：订单字段设置
    public class OrderLookupLists : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// The row handlers read each row's list id from DataKeys by row index and cast it to int,
        /// so the grid's data key must be the integer list id.
        /// </summary>
        GridView grdOrderLookupList;

        /// <summary>
        /// These create-form inputs stay null until AttachChildControls finds them in the skin by
        /// id.
        /// </summary>
        TextBox txtListName; //字段名称
        TextBox txtDescription; //说明
        SelectModeDropDownList dropSelectMode; //选择模式
        IButton btnCreateOK; //创建
        IButton lkbDelectCheck; //批量删除


        /// <summary>
        /// The skin path is set before base.OnInit runs, and a SkinName given on the control
        /// replaces the default skin path.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-OrderLookupLists.ascx";
            }
            else
                this.ExternalSkinFileName = base.SkinName;
            base.OnInit(e);
        }

        /// <summary>
        /// A control that is missing from the skin, or has a different type, fails here on its cast
        /// or on the first event wiring.
        /// </summary>
        protected override void AttachChildControls()
        {//控件初始化
            this.grdOrderLookupList = (GridView)this.FindControl("grdOrderLookupList");

            this.txtListName = (TextBox)this.FindControl("txtListName");
            this.txtDescription = (TextBox)this.FindControl("txtDescription");
            this.dropSelectMode = (SelectModeDropDownList)this.FindControl("dropSelectMode");
            this.btnCreateOK = ButtonManager.Create(this.FindControl("btnCreateOK"));
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));

            //添加监听事件
            this.grdOrderLookupList.RowEditing += new GridViewEditEventHandler(grdOrderLookupList_RowEditing);
            // Handlers are attached on every request, postbacks included, because event
            // subscriptions made in code are not kept between requests.
            this.grdOrderLookupList.RowDeleting += new GridViewDeleteEventHandler(grdOrderLookupList_RowDeleting);
            this.grdOrderLookupList.RowCancelingEdit += new GridViewCancelEditEventHandler(grdOrderLookupList_RowCancelingEdit);
            this.grdOrderLookupList.RowUpdating += new GridViewUpdateEventHandler(grdOrderLookupList_RowUpdating);
            this.btnCreateOK.Click += new EventHandler(btnCreateOK_Click);
            this.lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);

            // Binding only on the first load lets postback events find the rows rebuilt from view
            // state, with the values the user typed.
            if (!Page.IsPostBack)
            {
                BindData();
            }

            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// Reads the edited row's controls by the ids txtLookupListName, dropEditSelectMode and
        /// txtEditDescription, so the edit template must contain them.
        /// </summary>
        private void grdOrderLookupList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            OrderLookupListInfo item = new OrderLookupListInfo();
            item.LookupListId = (int)this.grdOrderLookupList.DataKeys[e.RowIndex].Value;
            //得到GridView行的控件值
            TextBox txtListName = (TextBox)this.grdOrderLookupList.Rows[e.RowIndex].FindControl("txtLookupListName");
            item.Name = Globals.HtmlEncode(txtListName.Text.Trim());

            SelectModeDropDownList dropSelectMode = (SelectModeDropDownList)this.grdOrderLookupList.Rows[e.RowIndex].FindControl("dropEditSelectMode");
            item.SelectMode = dropSelectMode.SelectedValue;

            TextBox txtDescription = (TextBox)this.grdOrderLookupList.Rows[e.RowIndex].FindControl("txtEditDescription");
            item.Description = Globals.HtmlEncode(txtDescription.Text.Trim());

            OrderLookupListActionStatus action = OrderLookupListActionStatus.UnknowError; //默认错误
            action = Lanvoza.Common.Order.UpdateOrderLookupList(item);
            // Only Success leaves edit mode and reloads the grid; on a duplicate name or an
            // unknown error the row stays in edit mode with the user's input and a message is
            // shown; any other status shows nothing.
            switch (action) //结果
            {
                case OrderLookupListActionStatus.Success:  //成功
                    this.grdOrderLookupList.EditIndex = -1;
                    BindData();
                    break;
                case OrderLookupListActionStatus.DuplicateName: // 名称重复
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_DuplicateName"), false);
                    break;
                case OrderLookupListActionStatus.UnknowError://未知错误
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_UnKnowError"), false);
                    break;
            }
        }

        /// <summary>
        /// Setting EditIndex to -1 puts no row in edit mode, and the grid must be rebound for the
        /// row to render read-only again.
        /// </summary>
        private void grdOrderLookupList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdOrderLookupList.EditIndex = -1;
            BindData();
        }

        /// <summary>
        /// The rebind is needed for the chosen row to render with its edit template.
        /// </summary>
        private void grdOrderLookupList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            this.grdOrderLookupList.EditIndex = e.NewEditIndex;
            BindData();
        }

        /// <summary>
        /// When the delete returns false the grid is not rebound and no message is shown.
        /// </summary>
        private void grdOrderLookupList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            if (Lanvoza.Common.Order.DeleteOrderLookupList((int)grdOrderLookupList.DataKeys[e.RowIndex].Value))
            {
                BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_Message_Delete_Success"), true);
            }
        }

        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {//批量删除
            int count = 0;
            CheckBox box;
            // The grid is rebound only after the loop, so DataKeys still lines up with the rows
            // being walked.
            foreach (GridViewRow row in this.grdOrderLookupList.Rows)
            {
                box = (CheckBox)row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    if (Lanvoza.Common.Order.DeleteOrderLookupList(Convert.ToInt32(grdOrderLookupList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture)))
                    {//批量删除
                        // count holds only deletes that returned true: three checked rows with one
                        // failure give 2, and if nothing is checked or every delete fails, count
                        // stays 0 and the no-check message is shown.
                        count += 1;
                    }
                }
            }
            if (count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_Delete_NoCheck"), false, true);
            }
            else
            {
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_Delete_Success_Number"), true);
            }
        }

        /// <summary>
        /// Clears the create form's two text boxes; the select mode drop-down keeps its value.
        /// </summary>
        private void ToNullInput()
        {
            this.txtDescription.Text = string.Empty;
            this.txtListName.Text = string.Empty;
        }

        private void btnCreateOK_Click(object sender, EventArgs e)
        {
            OrderLookupListActionStatus action = OrderLookupListActionStatus.UnknowError; //默认错误
            OrderLookupListInfo item = new OrderLookupListInfo();
            item.Name = Globals.HtmlEncode(txtListName.Text.Trim());
            item.SelectMode = dropSelectMode.SelectedValue;
            item.Description = Globals.HtmlEncode(txtDescription.Text.Trim());
            action = Lanvoza.Common.Order.CreateOrderLookupList(item);
            switch (action) //结果
            {
                case OrderLookupListActionStatus.Success:  //成功
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_Message_Create_Success"), true);
                    this.BindData();
                    break;
                case OrderLookupListActionStatus.DuplicateName: // 名称重复
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_DuplicateName"), false);
                    break;
                case OrderLookupListActionStatus.UnknowError://未知错误
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_UnKnowError"), false);
                    break;
            }

            // This runs after every outcome, so a name rejected as a duplicate is also cleared
            // from the form.
            this.ToNullInput();
        }

        private void BindData()
        {
            grdOrderLookupList.DataSource = Lanvoza.Common.Order.GetOrderLookupLists();
            grdOrderLookupList.DataBind();

            // The client checkbox script is registered again after each bind, as well as once per
            // request in AttachChildControls.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
    }
}
