/*
 * Manages product image types in a grid: add one by name, rename one inline, delete a single row,
 * or delete all checked rows in one call. Each name is trimmed and HTML-encoded, wrapped in
 * ImageTypeInfo and validated with Enterprise Library before ProductCatalogManager is called.
 * Validation failures are joined into one message and nothing is saved. Edit state is the grid's
 * EditIndex, set by RowEditing and reset to -1 after an update or a cancel. Every change rebinds
 * through BindProductImageTypes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 商品图片类型列表
    /// </summary>
    [System.Web.UI.ParseChildren(true)]
    [PrivilegeCheck(Resource.ProductImageTypeManagement)]
    public class ProductImageTypes : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Looked up in AttachChildControls by the same IDs; a missing skin control makes the event
        /// wiring throw.
        /// </summary>
        CustomGridView grdProductImageTypes;
        DefaultButtonTextBox txtAddImageTypeName;
        IButton btnAddProductImageType;
        LinkButton lkbDeleteCheck;


        #region 重写方法

        /// <summary>
        /// A null SkinName selects the default skin; any other value is used as given, before
        /// base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductImageTypes.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            grdProductImageTypes = (CustomGridView)FindControl("grdProductImageTypes");
            txtAddImageTypeName = (DefaultButtonTextBox)FindControl("txtAddImageTypeName");
            btnAddProductImageType = ButtonManager.Create(FindControl("btnAddProductImageType"));
            lkbDeleteCheck = (LinkButton)FindControl("lkbDeleteCheck");

            // Handlers are wired on every request so the grid's postback events reach them.
            grdProductImageTypes.RowEditing += new GridViewEditEventHandler(grdProductImageTypes_RowEditing);
            grdProductImageTypes.RowUpdating += new GridViewUpdateEventHandler(grdProductImageTypes_RowUpdating);
            grdProductImageTypes.RowCancelingEdit += new GridViewCancelEditEventHandler(grdProductImageTypes_RowCancelingEdit);
            grdProductImageTypes.RowDeleting += new GridViewDeleteEventHandler(grdProductImageTypes_RowDeleting);
            btnAddProductImageType.Click += new System.EventHandler(btnAddProductImageType_Click);
            lkbDeleteCheck.Click += new System.EventHandler(lkbDeleteCheck_Click);

            if (!Page.IsPostBack)
            {
                BindProductImageTypes();
            }
            // The checkbox client script is registered on every request, including postbacks that
            // do not rebind. BindProductImageTypes registers it again after each bind.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
        #endregion

        #region 事件方法
        /// <summary>
        /// 添加商品图片类型按钮事件方法
        /// </summary>
        private void btnAddProductImageType_Click(object sender, System.EventArgs e)
        {
            // The name is trimmed and then HTML-encoded before validation, so length rules count
            // encoded characters: "&" becomes "&amp;".
            string typeName = Globals.HtmlEncode(txtAddImageTypeName.Text.Trim().ToString());

            // Id 0 is passed for a new type.
            ImageTypeInfo productImageType = new ImageTypeInfo(0, typeName);



            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<ImageTypeInfo>(productImageType);
            if (!results.IsValid)
            {
                string msg = string.Empty;
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(msg, false);
                return;
            }

            ImageTypeActionStatus status = ImageTypeActionStatus.UnknowError;
            // The UnknowError starting value is replaced by whatever AddImageType returns.
            status = ProductCatalogManager.AddImageType(productImageType);

            // Any status other than Success gets the generic unknown-error message, and focus
            // returns to the name box in both branches. On success the box is not cleared.
            switch (status)
            {
                case ImageTypeActionStatus.Success:
                    this.txtAddImageTypeName.Focus();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImageTypes", "IDS_Message_AddProductImageType_Success"), true);
                    this.BindProductImageTypes();
                    break;
                default:
                    this.txtAddImageTypeName.Focus();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImageTypes", "IDS_ErrorMessage_AddProductImageType_UnKnowError"), false);
                    break;

            }
        }

        /// <summary>
        /// 编辑商品图片类型
        /// </summary>
        private void grdProductImageTypes_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex and rebinding renders that row with its edit template, which must
            // contain the txtEditImageTypeName box read by RowUpdating.
            this.grdProductImageTypes.EditIndex = e.NewEditIndex;
            BindProductImageTypes();
        }


        /// <summary>
        /// 确认修改商品图片类型
        /// </summary>
        private void grdProductImageTypes_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            ImageTypeInfo pImageType = null;

            ImageTypeActionStatus status = ImageTypeActionStatus.UnknowError;
            // The key comes from DataKeys, so the grid in the skin must declare DataKeyNames. Here
            // the key is converted with Convert, while the delete handlers cast it straight to
            // int, which needs the key to be a boxed int.
            int typeId = Convert.ToInt32(this.grdProductImageTypes.DataKeys[e.RowIndex].Value, CultureInfo.InvariantCulture);
            // If the edit template has no txtEditImageTypeName, txtTypeName is null and the Trim
            // call below throws.
            TextBox txtTypeName = (TextBox)this.grdProductImageTypes.Rows[e.RowIndex].FindControl("txtEditImageTypeName");
            string typeName = Globals.HtmlEncode(txtTypeName.Text.Trim().ToString());

            pImageType = new ImageTypeInfo(typeId, typeName);

            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<ImageTypeInfo>(pImageType);
            if (!results.IsValid)
            {
                string msg = string.Empty;
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(msg, false);
                // On a validation failure the method returns before EditIndex is reset, so the row
                // stays in edit mode with the typed text.
                return;
            }

            status = ProductCatalogManager.UpdateImageType(pImageType);

            // Only UnknowError produces a message; any other status passes silently. In every case
            // edit mode then ends and the grid is rebound.
            if (status == ImageTypeActionStatus.UnknowError)
            {
                txtTypeName.Focus();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImageTypes", "IDS_ErrorMessage_EditProductImageType_UnKnowError"), false);
            }
            this.grdProductImageTypes.EditIndex = -1;
            this.BindProductImageTypes();
        }

        /// <summary>
        /// 取消修改
        /// </summary>
        private void grdProductImageTypes_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdProductImageTypes.EditIndex = -1;
            BindProductImageTypes();
        }

        /// <summary>
        /// 执行商品图片类型删除
        /// </summary>
        private void grdProductImageTypes_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            ImageTypeActionStatus status = ImageTypeActionStatus.UnknowError;
            int typeId = 0;
            typeId = (int)this.grdProductImageTypes.DataKeys[e.RowIndex].Value;

            status = ProductCatalogManager.DeleteImageType(typeId);

            // Only Success rebinds; any other status leaves the row shown and reports the unknown
            // error.
            if (status == ImageTypeActionStatus.Success)
            {
                this.BindProductImageTypes();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImageTypes", "IDS_Message_DeleteProductImageType_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImageTypes", "IDS_ErrrorMessage_DeleteProductImageType_UnKnowError"), false);
            }
        }

        /// <summary>
        /// 选择删除
        /// 主要用于在产品管理时批量删除成组的东西；
        /// </summary>
        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            ImageTypeActionStatus status = ImageTypeActionStatus.UnknowError;
            CheckBox CheckBoxs;
            int DeleteCount = 0;
            IList<int> DeleteImgaeTypeIds = new List<int>();

            // Checked rows are collected by their data keys, so DeleteCount always equals the
            // number of ids in the list.
            foreach (GridViewRow gvr in this.grdProductImageTypes.Rows)
            {
                // Every row must contain a checkboxCol control, or the cast yields null and
                // reading Checked throws.
                CheckBoxs = (CheckBox)gvr.FindControl("checkboxCol");
                if (CheckBoxs.Checked)
                {
                    DeleteCount++;
                    DeleteImgaeTypeIds.Add((int)this.grdProductImageTypes.DataKeys[gvr.RowIndex].Value);
                }
            }

            // With nothing checked the user gets a message and DeleteImageTypes is never called.
            if (DeleteCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImageTypes", "IDS_ErrorMessage_No_Check"), false, true);
                return;
            }
            else
            {
                // All selected ids go to DeleteImageTypes in one call, and its single status
                // decides the message for the whole batch.
                status = ProductCatalogManager.DeleteImageTypes(DeleteImgaeTypeIds);
            }

            if (status == ImageTypeActionStatus.Success)
            {
                this.BindProductImageTypes();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImageTypes", "IDS_Message_DeleteCheck_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImageTypes", "IDS_ErrorMessage_DeleteCheck_UnKnowError"), false);
            }
        }
        #endregion

        #region 绑定数据

        public void BindProductImageTypes()
        {
            // Every image type is bound at once, with no paging.
            this.grdProductImageTypes.DataSource = ProductCatalogManager.GetImageTypes();
            this.grdProductImageTypes.DataBind();
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
        #endregion
    }
}
