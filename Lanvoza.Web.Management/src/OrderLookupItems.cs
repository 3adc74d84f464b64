/*
 * Admin page control that manages the items of one order lookup list, whose id comes from the
 * listId query string. A grid lists the items, and one form below it serves both for creating a
 * new item and for editing a grid row. The grid's SelectedIndex is the shared state that decides
 * the form's mode: negative means create, and zero or more means update that row. RowEditing
 * copies a stored item into the form and selects its row; Update then reads the form through
 * LookupItem and saves it under the selected row's key. Every change rebinds the grid and resets
 * the form, and DataBound decides for each row whether the surcharge shows as a percentage or as
 * money.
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
	public class OrderLookupItems : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// Scratch references reused by the DataBound loop and reassigned for each row, so after
		/// binding they hold the last row's labels.
		/// </summary>
		private Label lblPercentageAppendMoney;
		private FormatedMoneyLabelForAdmin lblAppendMoney;

		protected override void AttachChildControls()
		{
			this.grdOrderLookupItems = (GridView) this.FindControl("grdOrderLookupItems");
			this.lookupListName = (Label) this.FindControl("lookupListName");
			this.lkbAddItem = (LinkButton) this.FindControl("lkbAddItem");
			this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
			this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
			this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
			this.btnUpdate = ButtonManager.Create(this.FindControl("btnUpdate"));
			this.pnlTrue = (Panel) this.FindControl("pnlTrue");
			this.litAddLookupListItem = (Literal) this.FindControl("litAddLookupListItem");
			this.txtName = (TextBox) this.FindControl("txtName");
			this.radlUserInput = (YesNoRadioButtonList) this.FindControl("radlUserInput");
			this.txtUserInputTitle = (TextBox) this.FindControl("txtUserInputTitle");
			this.radlInputNothing = (YesNoRadioButtonList) this.FindControl("radlInputNothing");
			this.txtAppendMoney = (TextBox) this.FindControl("txtAppendMoney");
			this.txtRemark = (TextBox) this.FindControl("txtRemark");
			this.radlCalculateMode = (CalculateModeRadioButtonList) this.FindControl("radlCalculateMode");
			// AutoPostBack makes a change to the yes/no choice post back at once, so LoadUser can
			// show or hide the title panel before the form is submitted.
			this.radlUserInput.AutoPostBack = true;
			// Handlers are attached on every request, postbacks included, because ASP.NET raises a
			// posted control event only to handlers that are attached when it fires.
			this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
			this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
			this.grdOrderLookupItems.RowEditing += new GridViewEditEventHandler(this.grdOrderLookupItems_RowEditing);
			this.grdOrderLookupItems.RowDeleting += new GridViewDeleteEventHandler(this.grdOrderLookupItems_RowDeleting);
			this.radlUserInput.SelectedIndexChanged += new EventHandler(this.radlUserInput_SelectedIndexChanged);
			this.grdOrderLookupItems.DataBound += new EventHandler(this.grdOrderLookupItems_DataBound);
			// The first load only: on postbacks the grid rows, the label and the panel visibility
			// come back from view state, and rebinding here would replace the rows that posted
			// events index into.
			if (!base.Page.IsPostBack)
			{
				this.LoadInfo();
				this.BindData();
				this.DisplayControl();
				this.LoadUser();
			}
			// Client script registration lasts for one response, so the check-all script is
			// registered on every request.
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}

		private void radlUserInput_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.LoadUser();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DefaultControlValue();
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
			OrderLookupItemInfo lookupItem = this.LookupItem;
			// Requires a selected row. The Update button is visible only when SelectedIndex is 0
			// or more (see DisplayControl), and that index survives the postback in view state.
			lookupItem.LookupItemId = (int) this.grdOrderLookupItems.DataKeys[this.grdOrderLookupItems.SelectedIndex].Value;
			// Requiring user input also requires a title. Whether or not this check passes, the
			// grid is rebound and the form reset below, so the entered values are cleared.
			if (lookupItem.IsUserInputRequired && string.IsNullOrEmpty(lookupItem.UserInputTitle))
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UserInputTitle_NotIput"), false);
			}
			else if (!Orders.UpdateOrderLookupItem(lookupItem))
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UnKownError"), false);
			}
			this.grdOrderLookupItems.SelectedIndex = -1;
			this.BindData();
			this.DefaultControlValue();
		}

		private void LoadUser()
		{
			// The selected yes/no value is a bool here, so the title panel shows only when user
			// input is required.
			this.pnlTrue.Visible = this.radlUserInput.SelectedValue;
		}

		private void LoadInfo()
		{
			// A missing or non-integer id falls back to 0 through SafeInt's default.
			this.lookupListName.Text = Orders.GetOrderLookupList(Globals.SafeInt(base.Page.Request.QueryString["ListId"], 0)).Name;
		}

		private void grdOrderLookupItems_DataBound(object sender, EventArgs e)
		{
			// Rows and DataKeys share indexes, so DataKeys[i] is row i's item id. Each row makes
			// its own GetOrderLookupItem call.
			for (int i = 0; i < this.grdOrderLookupItems.Rows.Count; i++)
			{
				GridViewRow row = this.grdOrderLookupItems.Rows[i];
				this.lblPercentageAppendMoney = (Label) row.FindControl("lblPercentageAppendMoney");
				this.lblAppendMoney = (FormatedMoneyLabelForAdmin) row.FindControl("lblAppendMoney");
				int orderLookupItem = (int) this.grdOrderLookupItems.DataKeys[i].Value;
				OrderLookupItemInfo info = Orders.GetOrderLookupItem(orderLookupItem, string.Empty);
				// Percentage items show AppendMoney as a number with a % sign, and every other
				// mode, a null one included, shows the money label. For example, 12.5 becomes
				// "12.50%", because the invariant "F" format uses two decimals.
				if ((info.CalculateMode == (int) CalculateModeTypes.Percentage) && info.CalculateMode.HasValue)
				{
					this.lblPercentageAppendMoney.Text = info.AppendMoney.Value.ToString("F", CultureInfo.InvariantCulture) + "%";
					this.lblPercentageAppendMoney.Visible = true;
					this.lblAppendMoney.Visible = false;
				}
				else
				{
					this.lblPercentageAppendMoney.Visible = false;
					this.lblAppendMoney.Visible = true;
				}
			}
		}

		private void grdOrderLookupItems_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// The grid is rebound only after a successful delete, so a failed delete leaves the
			// rows as they were.
			if (Orders.DeleteOrderLookupItem((int) this.grdOrderLookupItems.DataKeys[e.RowIndex].Value))
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_Message_Delete_Succes"), true);
				this.BindData();
			}
			else
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UnKownError"), false);
			}
		}

		private void grdOrderLookupItems_RowEditing(object sender, GridViewEditEventArgs e)
		{
			// This does not set the grid's EditIndex. The row stays in display mode, its values
			// are loaded into the shared form, and selecting it (below) puts the form into update
			// mode.
			int orderLookupItem = (int) this.grdOrderLookupItems.DataKeys[e.NewEditIndex].Value;
			OrderLookupItemInfo info = Orders.GetOrderLookupItem(orderLookupItem, string.Empty);
			this.txtName.Text = Globals.HtmlDecode(info.Name);
			// When AppendMoney is null the money box keeps whatever text it already had.
			if (info.AppendMoney.HasValue)
			{
				this.txtAppendMoney.Text = info.AppendMoney.Value.ToString("F2");
			}
			// The mode is read with .Value, so the stored item is expected to carry a calculate
			// mode.
			this.radlCalculateMode.SelectedValue = info.CalculateMode.Value;
			this.radlUserInput.SelectedValue = info.IsUserInputRequired;
			this.txtRemark.Text = Globals.HtmlDecode(info.Remark);
			this.txtUserInputTitle.Text = Globals.HtmlDecode(info.UserInputTitle);
			// Runs after the yes/no list is set, so the title panel matches the loaded item.
			this.LoadUser();
			this.grdOrderLookupItems.SelectedIndex = e.NewEditIndex;
			this.DisplayControl();
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			OrderLookupItemInfo lookupItem = this.LookupItem;
			if (lookupItem.IsUserInputRequired && string.IsNullOrEmpty(lookupItem.UserInputTitle))
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UserInputTitle_NotIput"), false);
			}
			else if (!Orders.CreateOrderLookupItem(lookupItem))
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_UnKownError"), false);
			}
			this.BindData();
			this.DefaultControlValue();
		}

		private void DefaultControlValue()
		{
			// A SelectedIndex of -1 returns the form to create mode. The money box and the radio
			// lists keep their current values.
			this.grdOrderLookupItems.SelectedIndex = -1;
			this.txtName.Text = string.Empty;
			this.txtRemark.Text = string.Empty;
			this.txtUserInputTitle.Text = string.Empty;
			this.DisplayControl();
		}

		/// <summary>
		/// Builds a new item from the form on each read. Text is trimmed and HTML-encoded before
		/// storage, which is why RowEditing decodes it. AppendMoney falls back to 0 for text that
		/// is not a decimal, so "abc" becomes 0. LookupItemId stays at its default, and
		/// btnUpdate_Click sets it.
		/// </summary>
		private OrderLookupItemInfo LookupItem
		{
			get
			{
				return new OrderLookupItemInfo { 
					Name = Globals.HtmlEncode(this.txtName.Text.Trim()), 
					CalculateMode = new int?(this.radlCalculateMode.SelectedValue), 
					UserInputTitle = Globals.HtmlEncode(this.txtUserInputTitle.Text.Trim()), 
					AppendMoney = new decimal?(Globals.SafeDecimal(this.txtAppendMoney.Text.Trim(), 0M)), 
					Remark = Globals.HtmlEncode(this.txtRemark.Text.Trim()), 
					IsUserInputRequired = this.radlUserInput.SelectedValue, 
					LookupListId = Globals.SafeInt(base.Page.Request.QueryString["listId"], 0)
				 };
			}
		}

		private void DisplayControl()
		{
			// Create shows only in create mode, and Update and Cancel only in edit mode.
			this.btnCreate.Visible = this.IsCreateNew;
			this.btnUpdate.Visible = !this.IsCreateNew;
			this.btnCancel.Visible = !this.IsCreateNew;
			if (this.IsCreateNew)
			{
				this.litAddLookupListItem.Text = (string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_FromField_lblAdd");
			}
			else
			{
				this.litAddLookupListItem.Text = (string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_FromField_Edit");
			}
		}

		private bool IsCreateNew
		{
		   get
		   {
			   return (this.grdOrderLookupItems.SelectedIndex < 0);
		   }
		}

		private void lkbDelectCheck_Click(object sender, EventArgs e)
		{
			// Counts only rows that are both checked and deleted successfully: three checked rows
			// with one failure give 2.
			int deletedCount = 0;
			foreach (GridViewRow row in this.grdOrderLookupItems.Rows)
			{
				CheckBox box = (CheckBox) row.FindControl("checkboxCol");
				if (box.Checked && Orders.DeleteOrderLookupItem(Convert.ToInt32(this.grdOrderLookupItems.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture)))
				{
					deletedCount++;
				}
			}
			// Zero covers both cases, nothing checked and every delete failing, and the grid is
			// not rebound.
			if (deletedCount == 0)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_ErrorMessage_Delete_No_Check"), false, true);
				return;
			}
			this.BindData();
			this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("OrderLookupItems", "IDS_Message_Delete_Number"), new object[] { deletedCount }), true);
		}

		private void BindData()
		{
			// Without a listId the grid is not bound.
			if (base.Page.Request.QueryString["listId"] != null)
			{
				this.grdOrderLookupItems.DataSource = Orders.GetOrderLookupItems(Globals.SafeInt(base.Page.Request.QueryString["listId"], 0));
				this.grdOrderLookupItems.DataBind();
			}
		}

		private GridView grdOrderLookupItems;
		private Label lookupListName;
		private LinkButton lkbAddItem;
		private IButton lkbDelectCheck;
		private IButton btnCreate;
		private IButton btnCancel;
		private IButton btnUpdate;
		private Panel pnlTrue;
		private Literal litAddLookupListItem;
		private TextBox txtName;
		private YesNoRadioButtonList radlUserInput;
		private TextBox txtUserInputTitle;
		private YesNoRadioButtonList radlInputNothing;
		private TextBox txtAppendMoney;
		private TextBox txtRemark;
		private CalculateModeRadioButtonList radlCalculateMode;
	}
}
