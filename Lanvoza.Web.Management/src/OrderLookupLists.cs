/*
 * Admin page control that lists all order lookup lists in a grid and lets the user create, edit
 * and delete them. Editing uses the grid's own edit mode: RowEditing sets EditIndex and rebinds so
 * the row renders its edit template, and RowUpdating reads that row's controls, checks lengths and
 * saves. A form below the grid creates new lists. Each change ends by rebinding the grid, which
 * also registers the check-all script again.
 */
namespace Lanvoza.Web.Management
{
	using ASPNET.WebControls;
	using Lanvoza.SalesManagement.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Globalization;
	using System.Runtime.CompilerServices;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true), PrivilegeCheck(Privilege.ManagerOrderLookupLists)]
	public class OrderLookupLists : AdminFramedTemplatedWebControl
	{
		protected override void AttachChildControls()
		{
			this.grdOrderLookupList = (GridView) this.FindControl("grdOrderLookupList");
			this.txtListName = (TextBox) this.FindControl("txtListName");
			this.txtDescription = (TextBox) this.FindControl("txtDescription");
			this.dropSelectMode = (SelectModeDropDownList) this.FindControl("dropSelectMode");
			this.btnCreateOK = ButtonManager.Create(this.FindControl("btnCreateOK"));
			this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
			this.grdOrderLookupList.RowEditing += new GridViewEditEventHandler(this.grdOrderLookupList_RowEditing);
			this.grdOrderLookupList.RowDeleting += new GridViewDeleteEventHandler(this.grdOrderLookupList_RowDeleting);
			this.grdOrderLookupList.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdOrderLookupList_RowCancelingEdit);
			this.grdOrderLookupList.RowUpdating += new GridViewUpdateEventHandler(this.grdOrderLookupList_RowUpdating);
			this.btnCreateOK.Click += new EventHandler(this.btnCreateOK_Click);
			this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
			// Handlers are wired on every request, but binding happens only on the first load, so
			// posted row events still match the rows restored from view state.
			if (!base.Page.IsPostBack)
			{
				this.BindData();
			}
		}

		private void grdOrderLookupList_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			OrderLookupListInfo info = new OrderLookupListInfo();
			// The key comes from DataKeys and the values come from the edit-template controls of
			// the same row index.
			info.LookupListId = (int) this.grdOrderLookupList.DataKeys[e.RowIndex].Value;
			info.Name = Globals.HtmlEncode(((TextBox) this.grdOrderLookupList.Rows[e.RowIndex].FindControl("txtLookupListName")).Text.Trim());
			info.SelectMode = ((SelectModeDropDownList) this.grdOrderLookupList.Rows[e.RowIndex].FindControl("dropEditSelectMode")).SelectedValue;
			info.Description = Globals.HtmlEncode(((TextBox) this.grdOrderLookupList.Rows[e.RowIndex].FindControl("txtEditDescription")).Text.Trim());
			// Lengths are checked after HTML encoding, so entities count. "A&B" is stored as
			// "A&amp;B", which is 7 characters. The limits are 48 for the name and 990 for the
			// description.
			if (info.Name.Length > 0x30)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_Message_UpdateName_Fail"), false);
				// Every branch leaves edit mode and rebinds, so a rejected edit discards the typed
				// values.
				this.grdOrderLookupList.EditIndex = -1;
				this.BindData();
			}
			else if (info.Description.Length > 990)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_Message_UpdateDescription_Fail"), false);
				this.grdOrderLookupList.EditIndex = -1;
				this.BindData();
			}
			else
			{
				Orders.UpdateOrderLookupList(info);
				this.grdOrderLookupList.EditIndex = -1;
				this.BindData();
			}
		}

		private void grdOrderLookupList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
		{
			this.grdOrderLookupList.EditIndex = -1;
			this.BindData();
		}

		private void grdOrderLookupList_RowEditing(object sender, GridViewEditEventArgs e)
		{
			// The row renders its edit template only after a rebind with the new EditIndex.
			this.grdOrderLookupList.EditIndex = e.NewEditIndex;
			this.BindData();
		}

		private void grdOrderLookupList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// When the delete fails, no message is shown and the grid is left as it is.
			if (Orders.DeleteOrderLookupList((int) this.grdOrderLookupList.DataKeys[e.RowIndex].Value))
			{
				this.BindData();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_Message_Delete_Success"), true);
			}
		}

		private void lkbDelectCheck_Click(object sender, EventArgs e)
		{
			int num = 0;
			foreach (GridViewRow row in this.grdOrderLookupList.Rows)
			{
				CheckBox box = (CheckBox) row.FindControl("checkboxCol");
				// Counts only rows that are both checked and deleted successfully.
				if (box.Checked && Orders.DeleteOrderLookupList(Convert.ToInt32(this.grdOrderLookupList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture)))
				{
					num++;
				}
			}
			// Zero means either nothing was checked or every delete failed, and the grid is not
			// rebound.
			if (num == 0)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_Delete_NoCheck"), false, true);
			}
			else
			{
				this.BindData();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_Delete_Success_Number"), true);
			}
		}

		private void ToNullInput()
		{
			this.txtDescription.Text = string.Empty;
			this.txtListName.Text = string.Empty;
		}

		private void btnCreateOK_Click(object sender, EventArgs e)
		{
			OrderLookupListInfo entity = new OrderLookupListInfo();
			// Trimmed and HTML-encoded as in RowUpdating, but the create path applies no length
			// limit.
			entity.Name = Globals.HtmlEncode(this.txtListName.Text.Trim());
			entity.SelectMode = this.dropSelectMode.SelectedValue;
			entity.Description = Globals.HtmlEncode(this.txtDescription.Text.Trim());
			if (!Orders.CreateOrderLookupList(entity))
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupLists", "IDS_ErrorMessage_UnKnowError"), false);
			}
			// Rebinds and clears both text boxes whatever the create result, while the select-mode
			// choice keeps its value.
			this.BindData();
			this.ToNullInput();
		}

		private void BindData()
		{
			this.grdOrderLookupList.DataSource = Orders.GetOrderLookupLists();
			this.grdOrderLookupList.DataBind();
			// Registered on each bind because client script registration lasts for one response.
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}

		private GridView grdOrderLookupList;
		private TextBox txtListName;
		private TextBox txtDescription;
		private SelectModeDropDownList dropSelectMode;
		private IButton btnCreateOK;
		private IButton lkbDelectCheck;
	}
}
