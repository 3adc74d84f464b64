/*
 * Admin control that lists suppliers in a grid and adds, edits or deletes them through a single
 * form next to it. Edit mode is not a separate flag: when the grid's SelectedIndex is 0 or more, a
 * supplier is being edited, and ViewState["supplierId"] holds its id for the save. RowEditing
 * fills the form and selects the row. The submit button then either creates or updates the
 * supplier, depending on IsCreateNew. CanelEdit clears the selection and the form, and
 * DisplayControl switches the title and button texts to match. Each successful change rebinds the
 * grid from ProductCatalogManager.GetSuppliers.
 */
using System;
using System.Web;
using Lanvoza.Common;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

using Lanvoza.SystemServices;
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.Backstage;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Lanvoza.Backstage.Controls;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// Create the user control for suppliers management.
	/// 创建提供者管理的网站组织。
	/// </summary>
	[Lanvoza.SystemServices.PrivilegeCheck(Resource.ProductSuppliers)]
    [ParseChildren(true)]
	public class Suppliers : AdminFramedTemplatedWebControl
	{

		/// <summary>
		/// Its SelectedIndex doubles as the form's mode: -1 means adding a new supplier, any other
		/// value is the row being edited.
		/// </summary>
		private GridView grdSuppliers;
		private IButton lkbtnDeleteCheck;
		private TextBox txtSupplierName;
		private TextBox txtContace;
		private TextBox txtTellPhone;
		private TextBox txtCellPhone;
		private TextBox txtaddress;
		private TextBox txtRemark;
		private IButton btnSubmitSuppliers;
		private IButton btnCancel;
		private Literal lblSupplierTitle;

        /// <summary>
        /// The function invoked when the Suppliers.cs object created.
        /// Suppliers.cs对象创建时调用的函数。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-Suppliers.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
          	
			base.OnInit(e);

		}

        /// <summary>
        /// Attach the child controls of the user control.
        /// 将子控件赋给网页控件。
        /// </summary>
        protected override void AttachChildControls()
        {
            this.grdSuppliers = (GridView)FindControl("grdSuppliers");

            this.lkbtnDeleteCheck = ButtonManager.Create(FindControl("lkbtnDeleteCheck"));

            this.txtSupplierName = (TextBox)FindControl("txtSupplierName");

            this.txtContace = (TextBox)FindControl("txtContace");

            this.txtTellPhone = (TextBox)FindControl("txtTellPhone");

            this.txtCellPhone = (TextBox)FindControl("txtCellPhone");

            this.txtaddress = (TextBox)FindControl("txtaddress");

            this.txtRemark = (TextBox)FindControl("txtRemark");

            this.btnSubmitSuppliers = ButtonManager.Create(FindControl("btnSubmitSuppliers"));

            this.btnCancel = ButtonManager.Create(FindControl("btnCancel"));

            this.lblSupplierTitle = (Literal)FindControl("lblSupplierTitle");


			// Runs on every request so the title, submit text and cancel button match the
			// selection the grid kept from the previous postback.
			this.DisplayControl();
			
			this.grdSuppliers.RowDeleting += new GridViewDeleteEventHandler(grdSuppliers_RowDeleting);  
																								  
			this.grdSuppliers.RowEditing += new GridViewEditEventHandler(grdSuppliers_RowEditing); 

			btnCancel.Click += new System.EventHandler(this.btnCancel_Click); 

			btnSubmitSuppliers.Click += new System.EventHandler(this.btnSubmitSuppliers_Click); 

			lkbtnDeleteCheck.Click += new System.EventHandler(this.lkbtnDeleteCheck_Click); 

			// The grid is bound only on the first request; on postbacks its rows, checkbox states
			// and DataKeys are restored from view state, which the delete handlers read.
			if (!Page.IsPostBack)
			{
				this.BindSupplier();
			}

			CheckBoxColumn.RegisterClientCheckEvents(this.Page, Page.Form.ClientID);
		}
		#region Events handlers 事件处理
        /// <summary>
        /// The checked supplier was deleted from the gridview.
        /// 已选择的提供者被从对象中删除。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
		{
            // Walks every grid row and deletes each checked supplier by the id stored in the row's
            // DataKey; any open edit is cancelled as soon as a checked row is found. With no row
            // checked it shows only an error and does not rebind.
            int selectedCount = 0;
            CheckBox checkBox;
            int supplierId;
			int deletedCount = 0;
			int rowIndex = 0;
			bool deleted;
            //遍历grdSuppliers所有的行
			foreach (GridViewRow row in grdSuppliers.Rows)
			{
                //从当前行的checkBox中获得是否选中checkBox.Checked
				checkBox = (CheckBox) row.FindControl("checkboxCol");
				//如果选中
                if (checkBox.Checked)
				{
					//取消当前编辑
                    this.CanelEdit();
					//选择数加一
                    selectedCount++;
					//获取行的索引
					rowIndex = row.RowIndex;
					//从DataKey中获得选择行的物理主键赋值给supplierId
					supplierId = (int)(grdSuppliers.DataKeys[rowIndex].Value);
					//调用DeleteSupplier(supplierId)删除提供者，成功则deletedCount自加
					deleted = ProductCatalogManager.DeleteSupplier(supplierId);
					// A false result from DeleteSupplier is only left out of deletedCount; the
					// loop goes on with the remaining rows.
					if (deleted)
					{
						deletedCount++;
					}
				}
			}
			//如果选择数等于0
            if (selectedCount == 0)
			{
				//获取资源文件中对象的值。
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Suppliers", "IDS_ErrorMessage_Delete_NoValue"), false, true);
			} else {
				//重绑对象
				this.BindSupplier();
				//显示成功信息
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Message_Delete_Success"), true);
			}
		}

        /// <summary>
        /// Add or update the supplier.
        /// 添加或者修改提供者信息。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmitSuppliers_Click(object sender, EventArgs e)
		{
			// Every field is trimmed and HTML-encoded before it is stored; RowEditing decodes them
			// again, so an unchanged form saves the same text. In both constructors the contact
			// comes last, after the remark.
			SupplierInfo supplier;

            //添加对象
			if (this.IsCreateNew)
			{
				// Create path, taken when no grid row is selected.
				supplier = new SupplierInfo(Globals.HtmlEncode(this.txtSupplierName.Text.Trim()), Globals.HtmlEncode(this.txtTellPhone.Text.Trim()),
				Globals.HtmlEncode(this.txtCellPhone.Text.Trim()), Globals.HtmlEncode(this.txtaddress.Text.Trim()),
				Globals.HtmlEncode(this.txtRemark.Text.Trim()), Globals.HtmlEncode(this.txtContace.Text.Trim()));

                // The return keeps the update path below from also running after an add.
                this.AddSupplier(supplier);
                return;
            }
			//否则修改对象
			   supplier = new SupplierInfo((int)ViewState["supplierId"], Globals.HtmlEncode(this.txtSupplierName.Text.Trim()),
				Globals.HtmlEncode(this.txtTellPhone.Text.Trim()), Globals.HtmlEncode(this.txtCellPhone.Text.Trim()), Globals.HtmlEncode(this.txtaddress.Text.Trim()),
				Globals.HtmlEncode(this.txtRemark.Text.Trim()), Globals.HtmlEncode(this.txtContace.Text.Trim()));
            
                // This path is reached only when a row is selected, which happens in RowEditing;
                // that handler also stores supplierId in ViewState, so the cast above has a value
                // to read.
                this.UpdateSupplier(supplier);
        }
        /// <summary>
        /// Performs the business validation for add supplier.
        /// 执行添加提供者的业务验证。
        /// </summary>
        /// <param name="supplier"></param>
		private void AddSupplier(SupplierInfo supplier)
		{

            //进行数据有效性验证
            ValidationResults results = Validation.Validate<SupplierInfo>(supplier);
            // The Enterprise Library validator checks the supplier; each failure message is
            // formatted and appended to one string, which is shown as a single error message.
            // Nothing is saved in that case.
            string empty = string.Empty;
            //如果验证未通过
            if (!results.IsValid)
            {
                //遍历验证结果
                foreach (ValidationResult result in results)
                {
                    //将验证结果统合成为一个字符串
                    empty += Formatter.FormatErrorMessage(result.Message);
                }
                //最后显示
                this.ShowMsg(empty, false);
                    
            }
            else
            {
                //调用productCatalogManager.createSupplier()方法添加提供者信息。
			SupplierActionStatus status = ProductCatalogManager.CreateSupplier(supplier);
			//如果添加成功
			if (status == SupplierActionStatus.Success)
			{
				//重绑提供者
				this.BindSupplier(); 
				//重置提供者编辑界面
				this.Reset();
				//给出提示创建成功信息
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Message_AddSupplierSuccess"), true);
				// On success the grid is rebound and the form cleared, but no row was selected, so
				// the control stays in add mode.
				return;
			}
			//否则给出未知错误信息
			this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Suppliers", "IDS_ErrorMessage_UnknowError"), false);
			}
	}		
	
		/// <summary>
		/// Same validation as AddSupplier. After a successful update the control goes back to add
		/// mode and the grid is reloaded; any other status shows the unknown-error message.
		/// </summary>
		private void UpdateSupplier(SupplierInfo supplier)
        {

            ValidationResults results = Validation.Validate<SupplierInfo>(supplier);
            string empty = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    empty += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(empty, false);
            }
            else
            {
			// The id passed to UpdateSupplier comes from ViewState rather than the grid, so it
			// stays tied to the row chosen when editing began.
			SupplierActionStatus status = ProductCatalogManager.UpdateSupplier(supplier);
			//如果更新操作成功
			if (status == SupplierActionStatus.Success)
			{
				//取消编辑
				this.CanelEdit();
				// CanelEdit runs first, so the selection is already cleared when the grid is
				// reloaded.
				this.BindSupplier();
				return;
			
			}
			
			//显示未知错误
			this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Suppliers", "IDS_ErrorMessage_UnknowError"), false);
        }
    }
		/// <summary>
		/// Cancel the current editing.
		/// 取消当前的编辑操作。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
            // Clears the selection and the form and switches the title and buttons back to add
            // mode; nothing is saved.
            this.CanelEdit();
		}

        /// <summary>
        /// Loads the selected supplier into the edit fields.
        /// 将选中的提供者载入编辑界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void grdSuppliers_RowEditing(object sender, GridViewEditEventArgs e)
		{
          // Reloads the supplier from ProductCatalogManager by the row's DataKey instead of
          // reading grid cells, then stores its id in ViewState for the later save.
          SupplierInfo supplier = ProductCatalogManager.GetSupplier((int)grdSuppliers.DataKeys[e.NewEditIndex].Value);
            this.ViewState["supplierId"] = supplier.SupplierId;
            this.txtSupplierName.Text = HttpUtility.HtmlDecode(supplier.Name);
            this.txtContace.Text = HttpUtility.HtmlDecode(supplier.Contact);
            this.txtTellPhone.Text = HttpUtility.HtmlDecode(supplier.TelPhone);
            this.txtCellPhone.Text = HttpUtility.HtmlDecode(supplier.CellPhone);
            this.txtaddress.Text = HttpUtility.HtmlDecode(supplier.Address);
            this.txtRemark.Text = HttpUtility.HtmlDecode(supplier.Remark);

            // The grid's EditIndex is never set, so the row stays read-only; the edit takes place
            // in the separate form. SelectedIndex must be set before DisplayControl, which reads
            // it through IsCreateNew.
            this.grdSuppliers.SelectedIndex = e.NewEditIndex;
            this.DisplayControl();
		}

        /// <summary>
        /// Deletes the supplier.
        /// 删除提供者。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void grdSuppliers_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
            //取消当前的编辑
            this.CanelEdit();

			//调用ProductCatalogManager.DeleteSupplier()方法删除当前提供者。
            if (ProductCatalogManager.DeleteSupplier((int)grdSuppliers.DataKeys[e.RowIndex].Value))
            {
				//重绑提供者
                this.BindSupplier();
				//显示成功删除信息
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Message_Delete_Success"), true);
                // The unknown-error message below is reached only when DeleteSupplier returns
                // false; the edit has already been cancelled in either case.
                return;
            }
			//否则给出未知错误信息
			this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Suppliers", "IDS_ErrorMessage_UnknowError"), false);
		}
		#endregion

        /// <summary>
        /// Cancel the current editing and reset the fields
        /// 取消当前的编辑并重置域
        /// </summary>
        private void CanelEdit()
        {
            //将GridView控件中选定行的索引设置为等于 -1 ，表示不选中任何行。
            this.grdSuppliers.SelectedIndex = -1;

            //重置域
            this.Reset();
            //展示控件 
            this.DisplayControl();
        }
		/// <summary>
		/// Clears only the six text boxes; the grid selection and the stored supplierId are left
		/// alone, so on its own it does not end edit mode.
		/// </summary>
		private void Reset()
		{
            this.txtSupplierName.Text = string.Empty;

            this.txtContace.Text = string.Empty;

            this.txtTellPhone.Text = string.Empty;

            this.txtCellPhone.Text = string.Empty;

            this.txtaddress.Text = string.Empty;

            this.txtRemark.Text = string.Empty;
		}
		
        /// <summary>
        /// Return true/false to indicate the page is for create a new record or for editing.
        /// 返回真或者假来指明页面是用于新建纪录或者是用于编辑纪录。
        /// </summary>
		private bool IsCreateNew
		{
			get
			{
                // For example, after CanelEdit sets SelectedIndex to -1 this returns true; after
                // RowEditing selects row 2 it returns false.
                return (grdSuppliers.SelectedIndex < 0);
            }
		}

        /// <summary>
        /// Dsiplays the control.
        /// 展示控件
        /// </summary>
        private void DisplayControl()
        {
            // The cancel button is shown only while editing, because in add mode there is no
            // selection to leave.
            this.btnCancel.Visible = !this.IsCreateNew;
            if (this.IsCreateNew)
            {
                this.lblSupplierTitle.Text = (string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Title_AddSuppliers");
                this.btnSubmitSuppliers.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
            }
            else
            {
                this.lblSupplierTitle.Text = (string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Title_EditSuppliers");
                this.btnSubmitSuppliers.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
        }

        /// <summary>
        /// Binds the suppliers to the grid.
        /// 绑定提供者列表
        /// </summary>
        private void BindSupplier()
        {
            // Reloads the full supplier list on each call; it is used after every successful add,
            // update or delete.
            this.grdSuppliers.DataSource = ProductCatalogManager.GetSuppliers();
            this.grdSuppliers.DataBind();
        }
  
	}
}
