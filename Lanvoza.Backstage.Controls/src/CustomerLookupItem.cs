/*
 * Runs an admin page that manages the items of one customer lookup list, whose id comes from the
 * cLListId query string. OnInit picks the skin, and AttachChildControls finds the skin's controls
 * by ID, wires the grid and button events, and on the first request shows the list name and fills
 * the grid. The add button, the grid's edit, update, cancel and delete commands, and the bulk
 * delete link each call ProductCatalogManager and then rebind the grid through
 * BindCustomerLookupItems. Item images go through HiUploader, and the add and update paths
 * HTML-encode the value and run Enterprise Library validation before saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using System.Globalization;
using Lanvoza.SystemServices;

using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.CoreService.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 添加客户查找项ｃｏｎｔｒｏｌ
    /// </summary>
    [PrivilegeCheck(Resource.LookupList)]
    [ParseChildren(true)]
    public class CustomerLookupItem : AdminFramedTemplatedWebControl
    {
        #region CustomerLookupItem 常量

        /// <summary>
        /// Skin used when no SkinName is set; OnInit copies it into ExternalSkinFileName.
        /// </summary>
        private const string skinFilePath = "Admin/ProductCatalog/Skin-CustomerLookupItem.ascx";

        #endregion

        #region DataMembers

        private Literal lblCustomerLookupList;

        /// <summary>
        /// Grid of the list's items; its DataKeys must hold the int item id, because the update,
        /// delete and bulk delete handlers cast DataKeys[row].Value to int.
        /// </summary>
        private CustomGridView grdCustomerLookupItem;
        private TextBox txtItemValue;
        private FileUpload fileUpload;

        /// <summary>
        /// Inputs of the add form; a blank one leaves the matching property at the constructor's
        /// value.
        /// </summary>
        private TextBox txtWeight;
        private TextBox txtStock;
        private TextBox txtCostPrice;
        private TextBox txtMarketPrice;
        private TextBox txtSalePrice;

        private IButton btnAddCustomerLookupItem;

        private LinkButton lkbDeleteCheck;

        #endregion

        #region Properties

        /// <summary>
        /// Read on every call, so each handler uses the id from the current request. The 0 passed
        /// to SafeInt is the fallback, and AttachChildControls treats 0 as no list and redirects.
        /// </summary>
        protected int GetCLListId
        {
            get
            {
                return Globals.SafeInt(Page.Request.QueryString["cLListId"], 0);
            }
        }

        #endregion
        
        #region OnInit

        /// <summary>
        /// 初始化设置皮肤属性
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // A SkinName set on the control replaces the default skin file; either way the choice
            // is made before base.OnInit runs.
            if (SkinName == null)
            {
                ExternalSkinFileName = skinFilePath;
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        #endregion

        #region Load ChildControl

        protected override void AttachChildControls()
        {
            // Each lookup casts by ID, so a control missing from the skin gives null, and the
            // event wiring below then throws a NullReferenceException.
            lblCustomerLookupList = (Literal)FindControl("lblCustomerLookupList");

            grdCustomerLookupItem = (CustomGridView)FindControl("grdCustomerLookupItem");
            txtItemValue = (TextBox)FindControl("txtItemValue");
            fileUpload = (FileUpload)FindControl("fileUpload");

            txtWeight = (TextBox)FindControl("txtWeight");
            txtStock = (TextBox)FindControl("txtStock");
            txtCostPrice = (TextBox)FindControl("txtCostPrice");
            txtMarketPrice = (TextBox)FindControl("txtMarketPrice");
            txtSalePrice = (TextBox)FindControl("txtSalePrice");

            btnAddCustomerLookupItem = ButtonManager.Create(FindControl("btnAddCustomerLookupItem"));
            lkbDeleteCheck = (LinkButton)FindControl("lkbDeleteCheck");

            // Handlers are attached on every request, postbacks included, so the grid and button
            // events raised by a postback find them.
            grdCustomerLookupItem.RowEditing += new GridViewEditEventHandler(grdCustomerLookupItem_RowEditing);
            grdCustomerLookupItem.RowUpdating += new GridViewUpdateEventHandler(grdCustomerLookupItem_RowUpdating);
            grdCustomerLookupItem.RowCancelingEdit += new GridViewCancelEditEventHandler(grdCustomerLookupItem_RowCancelingEdit);
            grdCustomerLookupItem.RowDeleting += new GridViewDeleteEventHandler(grdCustomerLookupItem_RowDeleting);
            btnAddCustomerLookupItem.Click += new EventHandler(btnAddCustomerLookupItem_Click);
            lkbDeleteCheck.Click += new EventHandler(lkbDeleteCheck_Click);
            // Only the first request binds here; on postbacks the grid is rebound only by the
            // handlers that change it.
            if (!Page.IsPostBack)
            {
                //获取当前列表项并赋值到Label上
                if (GetCLListId == 0)
                {
                    // Response.Redirect with one argument ends the response, so nothing below runs
                    // for a request without a list id.
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_customerLookupLists"));
                }
                else
                {
                    // The list name fills the placeholder of the resource format string, giving
                    // the heading above the grid.
                    string clName = ProductCatalogManager.GetCustomerLookupList(GetCLListId).Name;

                    lblCustomerLookupList.Text = string.Format((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_Label_CurrentCustomerLookupList"), clName);

                    BindCustomerLookupItems();
                }
            }

            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        #endregion

        #region JIA

        /// <summary>
        /// 添加列表项事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddCustomerLookupItem_Click(object sender, EventArgs e)
        {
            // Item id 0 marks a new item; the list id ties it to the current list.
            CustomerLookupItemInfo CLItem = new CustomerLookupItemInfo(GetCLListId, 0);
            // The value is HTML-encoded before validation, so validation sees the encoded text.
            // For example, "A&B" is checked as "A&amp;B", which is 7 characters instead of 3.
            CLItem.ItemValue = Globals.HtmlEncode(txtItemValue.Text.Trim());

            // A file is uploaded only when it is non-empty and its content type starts with
            // "image/"; any other file is ignored without a message and the item is added with no
            // image.
            if (fileUpload.PostedFile.ContentLength > 0 && fileUpload.PostedFile.ContentType.ToLower(CultureInfo.InvariantCulture).StartsWith("image/"))
            {
                try
                {


                    CLItem.ImageUrl = HiUploader.UploadImage(fileUpload.PostedFile);

                }
                catch (UploadImageException)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_ErrorMessage_UploadImage"), false);
                    return;
                }
            }

            // A blank field leaves the property as the constructor set it. Text that is no number
            // shows a message and nothing is saved (an image uploaded above stays).
            int number;
            decimal price;
            if (!string.IsNullOrEmpty(txtWeight.Text.Trim().ToString()))
            {
                // NumberStyles.Integer allows surrounding spaces and a leading sign but no
                // separators, so "12" gives 12 while "1,200" or "1.5" shows the range message.
                if (!int.TryParse(txtWeight.Text.Trim().ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Validation_CustomerLookupItem_Weight_Range"), false);
                    return;
                }
                CLItem.Weight = number;
            }
            if (!string.IsNullOrEmpty(txtStock.Text.Trim().ToString()))
            {
                if (!int.TryParse(txtStock.Text.Trim().ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Validation_CustomerLookupItem_Stock_Range"), false);
                    return;
                }
                CLItem.Stock = number;
            }
            if (!string.IsNullOrEmpty(txtCostPrice.Text.Trim().ToString()))
            {
                // NumberStyles.Number with the invariant culture accepts a thousands comma and a
                // decimal point, so "1,234.50" gives 1234.50, while "12,5" gives 125.
                if (!decimal.TryParse(txtCostPrice.Text.Trim().ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out price))
                {
                    ShowMsg("价格格式不正确", false);
                    return;
                }
                CLItem.CostPrice = price;
            }
            if (!string.IsNullOrEmpty(txtMarketPrice.Text.Trim().ToString()))
            {
                if (!decimal.TryParse(txtMarketPrice.Text.Trim().ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out price))
                {
                    ShowMsg("价格格式不正确", false);
                    return;
                }
                CLItem.MarketPrice = price;
            }
            if (!string.IsNullOrEmpty(txtSalePrice.Text.Trim()))
            {
                if (!decimal.TryParse(txtSalePrice.Text.Trim(), out price))
                {
                    ShowMsg("价格格式不正确", false);
                    return;
                }
                CLItem.SalePrice = price;
            }

            // All failures are joined into one message, each passed through
            // Formatter.FormatErrorMessage, and a refused item is not saved.
            ValidationResults validationResults = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<CustomerLookupItemInfo>(CLItem);
            if (!validationResults.IsValid)
            {
                string msg = string.Empty;
                foreach (ValidationResult item in validationResults)
                {
                    msg += Formatter.FormatErrorMessage(item.Message);
                }
                ShowMsg(msg, false);
            }
            else
            {
                CustomerLookupItemActionStatus addStatus = CustomerLookupItemActionStatus.UnknowError;

                addStatus = ProductCatalogManager.AddCustomerLookupItem(CLItem);

                // Any status other than Success shows the unknown-error text, and the grid is
                // rebound only after a success.
                if (addStatus == CustomerLookupItemActionStatus.Success)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_Message_AddCustomerLookupItem_Success"), true);
                    BindCustomerLookupItems();
                }
                else
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_ErrorMessage_AddCustomerLookupItem_UnKnowError"), false);
                }
            }

            //清空文本框
            txtItemValue.Text = string.Empty;
            // The inputs are cleared on every path except a failed image upload or a field that is
            // no number, which return earlier. The file input is not reset here.
            txtStock.Text = string.Empty;
            txtWeight.Text = string.Empty;
            txtCostPrice.Text = string.Empty;
            txtMarketPrice.Text = string.Empty;
            txtSalePrice.Text = string.Empty;
        }

        #endregion

        #region DuoKTClick

        /// <summary>
        /// Setting EditIndex to -1 leaves edit mode, and the rebind redraws the row read-only.
        /// </summary>
        private void grdCustomerLookupItem_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            grdCustomerLookupItem.EditIndex = -1;
            BindCustomerLookupItems();
        }

        /// <summary>
        /// Builds a fresh item from the row's edit template and saves it with
        /// UpdateCustomerLookupItem. Because the item is new, a blank numeric field sends the
        /// constructor's value, not the row's current one.
        /// </summary>
        private void grdCustomerLookupItem_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            int itemId = 0;

            // The key of the edited row gives the item id, so the update replaces that item within
            // the current list.
            itemId = (int)grdCustomerLookupItem.DataKeys[e.RowIndex].Value;

            CustomerLookupItemInfo CLItem =
                new CustomerLookupItemInfo(GetCLListId, itemId);
            CLItem.ItemValue = Globals.HtmlEncode(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditItemValue")).Text.Trim());

            FileUpload flEditor = (FileUpload)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("flImageUrl");
            // The label in the edit template holds the item's current image URL.
            Label lblImageUrl = (Label)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("lblImageUrl");
            // Without a new upload the item keeps the image it has.
            CLItem.ImageUrl = lblImageUrl.Text;
            // Stays null when no image is uploaded; it is what the failure paths below pass to
            // DeleteImage.
            string newImageUrl = null;
            if (flEditor.PostedFile.ContentLength > 0 && flEditor.PostedFile.ContentType.ToLower(CultureInfo.InvariantCulture).StartsWith("image/"))
            {
                try
                {
                    // The old image is deleted only once the update is stored; if the upload
                    // throws, the row keeps its existing image and stays in edit mode.
                    CLItem.ImageUrl = newImageUrl = HiUploader.UploadImage(flEditor.PostedFile);
                }
                catch (UploadImageException)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_ErrorMessage_UploadImage"), false);
                    return;
                }
            }

            // Text that is no number shows a message and the row stays in edit mode, as a refused
            // validation does.
            int number;
            decimal price;
            // Each field is parsed the same way as in the add form, and on failure the upload of
            // this request is deleted so no unused file is left.
            if (!string.IsNullOrEmpty(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditWeight")).Text.Trim()))
            {
                if (!int.TryParse(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditWeight")).Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Validation_CustomerLookupItem_Weight_Range"), false);
                    HiUploader.DeleteImage(newImageUrl);
                    return;
                }
                CLItem.Weight = number;
            }
            if (!string.IsNullOrEmpty(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditStock")).Text.Trim()))
            {
                if (!int.TryParse(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditStock")).Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Validation_CustomerLookupItem_Stock_Range"), false);
                    HiUploader.DeleteImage(newImageUrl);
                    return;
                }
                CLItem.Stock = number;
            }
            if (!string.IsNullOrEmpty(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditCostPrice")).Text.Trim()))
            {
                if (!decimal.TryParse(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditCostPrice")).Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out price))
                {
                    ShowMsg("价格格式不正确", false);
                    HiUploader.DeleteImage(newImageUrl);
                    return;
                }
                CLItem.CostPrice = price;
            }
            if (!string.IsNullOrEmpty(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditMarketPrice")).Text.Trim()))
            {
                if (!decimal.TryParse(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditMarketPrice")).Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out price))
                {
                    ShowMsg("价格格式不正确", false);
                    HiUploader.DeleteImage(newImageUrl);
                    return;
                }
                CLItem.MarketPrice = price;
            }
            if (!string.IsNullOrEmpty(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditSalePrice")).Text.Trim()))
            {
                if (!decimal.TryParse(((TextBox)grdCustomerLookupItem.Rows[e.RowIndex].FindControl("txtEditSalePrice")).Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out price))
                {
                    ShowMsg("价格格式不正确", false);
                    HiUploader.DeleteImage(newImageUrl);
                    return;
                }
                CLItem.SalePrice = price;
            }
            // Validation runs on the HTML-encoded value, as in the add path; a refused item leaves
            // the row in edit mode with the new upload deleted.
            ValidationResults validationResults = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<CustomerLookupItemInfo>(CLItem);

            if (!validationResults.IsValid)
            {
                string msg = string.Empty;
                foreach (ValidationResult item in validationResults)
                {
                    msg += Formatter.FormatErrorMessage(item.Message);
                }
                ShowMsg(msg, false);
                HiUploader.DeleteImage(newImageUrl);
                return;
            }

            CustomerLookupItemActionStatus updateStatus = CustomerLookupItemActionStatus.UnknowError;

            updateStatus = ProductCatalogManager.UpdateCustomerLookupItem(CLItem);

            // Only UnknowError shows a message here; any other status that is not Success passes
            // silently, yet the row still leaves edit mode.
            if (updateStatus == CustomerLookupItemActionStatus.UnknowError)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditCustomerLookupItem", "IDS_Message_EditCustomerLookupItem_UnKnowError"), false);
            }
            // Of a new upload and the old image, the one the item no longer names is deleted: the
            // old image once the update is stored, else the new upload.
            if (newImageUrl != null)
            {
                // For example, with old image a.jpg and new upload b.jpg, a stored update deletes
                // a.jpg, and any other status deletes b.jpg so the item keeps a.jpg.
                HiUploader.DeleteImage((updateStatus == CustomerLookupItemActionStatus.Success) ? lblImageUrl.Text : newImageUrl);
            }

            // Reached after any update attempt that got past parsing and validation, so the row
            // leaves edit mode whether or not the update was stored.
            grdCustomerLookupItem.EditIndex = -1;

            BindCustomerLookupItems();
        }

        private void grdCustomerLookupItem_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The new index switches that row to its edit template once the grid is rebound.
            grdCustomerLookupItem.EditIndex = e.NewEditIndex;
            BindCustomerLookupItems();
        }

        private void grdCustomerLookupItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            CustomerLookupItemActionStatus deleteStatus = CustomerLookupItemActionStatus.UnknowError;

            int itemId = 0;

            itemId = (int)grdCustomerLookupItem.DataKeys[e.RowIndex].Value;

            // The list id goes with the item id, so only an item of the current list is deleted.
            deleteStatus = ProductCatalogManager.DeleteCustomerLookupItem(GetCLListId, itemId);

            if (deleteStatus == CustomerLookupItemActionStatus.Success)
            {
                try
                {
                    // The item is fetched again after its deletion to read its image path; any
                    // exception here, including from the lookup, is swallowed, so the grid still
                    // rebinds and the success message shows.
                    HiUploader.DeleteImage(ProductCatalogManager.GetCustomerLookupItem(itemId).ImageUrl);
                }
                catch
                {
                }
                BindCustomerLookupItems();

                ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_Message_DeleteCustomerLookupItem_Success"), true);
            }
            else if (deleteStatus == CustomerLookupItemActionStatus.IsInUse)
            {
                // An item reported as in use is kept and the grid is not rebound.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_Message_DeleteCustomerLookupItem_ProductOptionsItemInUse"), false, true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_ErrrorMessage_DeleteCustomerLookupItem_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Deletes every checked row of the grid in one call. Only the rows the grid currently
        /// holds are read, so the checkbox with ID "checkboxCol" must be in each row.
        /// </summary>
        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox cb;
            IList<int> customerLookupItemId = new List<int>();
            foreach (GridViewRow rowNum in grdCustomerLookupItem.Rows)
            {
                cb = (CheckBox)rowNum.FindControl("checkboxCol");
                if (cb.Checked == true)
                {
                    customerLookupItemId.Add((int)grdCustomerLookupItem.DataKeys[rowNum.RowIndex].Value);
                }
            }

            // With nothing checked no delete call is made.
            if (customerLookupItemId.Count == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_ErrorMessage_No_Check"), false, true);
                return;
            }
            else
            {
                // Images are removed only when the returned count equals the number of checked
                // ids. For example, 3 checked and 3 deleted removes their images; 3 checked and 2
                // deleted removes none.
                if (ProductCatalogManager.DeleteCustomerLookupItems(GetCLListId, customerLookupItemId) == customerLookupItemId.Count)
                {
                    ProductCatalogManager.DeleteImagesfromCustomerLookupItems(customerLookupItemId);
                }

                // The message reports how many rows were checked, not the count the delete
                // returned.
                int deletedCount = customerLookupItemId.Count;
                customerLookupItemId.Clear();
                BindCustomerLookupItems();
                ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("CustomerLookupItem", "IDS_Message_DeleteCheck_Success"), deletedCount), true);
            }
        }

        #endregion

        #region Common

        /// <summary>
        /// 绑定列表项内容
        /// </summary>
        public void BindCustomerLookupItems()
        {
            // Reads the items of the current list again on every bind, so the grid shows the
            // stored state after each change.
            grdCustomerLookupItem.DataSource = ProductCatalogManager.GetCustomerLookupItems(GetCLListId); ;
            grdCustomerLookupItem.DataBind();
            // Runs after every DataBind as well as at the end of AttachChildControls, so the
            // client checkbox events are registered again each time the grid is bound.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        #endregion
    }
}
