/*
 * Admin grid for listing, adding, renaming and deleting related product types through
 * ProductCatalogManager. OnInit picks the skin, and AttachChildControls finds the skin's controls,
 * wires the grid and button events, and binds the grid on the first request. Each handler builds a
 * RelatedTypeInfo or a list of ids, calls the matching manager method, and shows a message from
 * the RelatedProductTypes resource set. Successful changes and edit-mode switches call
 * BindRelatedProductTypes so the grid matches the stored list. Client checkbox events are
 * registered on every request and after every bind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls;

[PrivilegeCheck(Resource.ManageRelatedProductTypes)]
[ParseChildren(true)]
public class RelatedProductTypes : AdminFramedTemplatedWebControl
{
    /// <summary>
    /// The grid's DataKeys hold each row's type id, which the update, delete and bulk-delete
    /// handlers read by row index.
    /// </summary>
    private CustomGridView grdRelatedProductTypes;
    private DefaultButtonTextBox txtAddProductTypeName;
    private IButton btnAddRelatedProductType;
    /// <summary>
    /// Deletes every type whose row has its checkboxCol box checked.
    /// </summary>
    private LinkButton lkbDeleteCheck;

    protected override void OnInit(EventArgs e)
    {
        // Only a null SkinName falls back to the default skin path; any other value replaces it.
        // ExternalSkinFileName is set before base.OnInit runs.
        if (SkinName == null)
        {
            ExternalSkinFileName = "Admin/ProductCatalog/Skin-RelatedProductTypes.ascx";
        }
        else
        {
            ExternalSkinFileName = SkinName;
        }
        base.OnInit(e);
    }

    protected override void AttachChildControls()
    {
        // The skin must supply all four ids with these types, because the event wiring below uses
        // each field.
        grdRelatedProductTypes = (CustomGridView)FindControl("grdRelatedProductTypes");
        txtAddProductTypeName = (DefaultButtonTextBox)FindControl("txtAddProductTypeName");
        btnAddRelatedProductType = ButtonManager.Create(FindControl("btnAddRelatedProductType"));
        lkbDeleteCheck = (LinkButton)FindControl("lkbDeleteCheck");
        grdRelatedProductTypes.RowEditing += grdRelatedProductTypes_RowEditing;
        grdRelatedProductTypes.RowUpdating += grdRelatedProductTypes_RowUpdating;
        grdRelatedProductTypes.RowCancelingEdit += grdRelatedProductTypes_RowCancelingEdit;
        grdRelatedProductTypes.RowDeleting += grdRelatedProductTypes_RowDeleting;
        btnAddRelatedProductType.Click += btnAddRelatedProductType_Click;
        lkbDeleteCheck.Click += lkbDeleteCheck_Click;
        // Binding only on the first request lets postbacks keep the rows, checkboxes and edit
        // boxes from view state until a handler rebinds.
        if (!Page.IsPostBack)
        {
            BindRelatedProductTypes();
        }
        // This runs on every request, so the checkbox events are registered even on postbacks
        // where no handler rebinds.
        CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
    }

    private void btnAddRelatedProductType_Click(object sender, EventArgs e)
    {
        // The name is trimmed and HTML-encoded before validation, so length rules count encoded
        // text: "A&B" is checked as "A&amp;B", 7 characters.
        string typeName = Globals.HtmlEncode(txtAddProductTypeName.Text.Trim().ToString());
        // Id 0 marks a new type; the same validation runs here as on update.
        var info = new RelatedTypeInfo(0, typeName);
        ValidationResults results = Validation.Validate(info);
        if (!results.IsValid)
        {
            // Every failed rule is formatted and appended to one message, and nothing is saved.
            string ErrStr = string.Empty;
            foreach (ValidationResult result in results)
            {
                ErrStr += Formatter.FormatErrorMessage(result.Message);
            }
            ShowMsg(ErrStr, false);
            return;
        }
        var status = RelatedTypeActionStatus.UnknowError;
        // Any status other than Success shows the generic add error and leaves the grid unchanged.
        status = ProductCatalogManager.CreateRelatedType(info);
        if (status == RelatedTypeActionStatus.Success)
        {
            txtAddProductTypeName.Focus();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductTypes", "IDS_Message_AddRelatedProductType_Success"), true);
            BindRelatedProductTypes();
        }
        else
        {
            txtAddProductTypeName.Focus();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductTypes", "IDS_ErrorMessage_AddRelatedProductType_UnKnowError"), false);
        }
    }

    private void grdRelatedProductTypes_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The grid must be rebound after EditIndex changes so the row renders with its edit
        // template.
        grdRelatedProductTypes.EditIndex = e.NewEditIndex;
        BindRelatedProductTypes();
    }

    private void grdRelatedProductTypes_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        RelatedTypeInfo info = null;
        RelatedTypeActionStatus status = RelatedTypeActionStatus.UnknowError;
        // The row's DataKey gives the id, and the new name comes from the edit template's
        // txtEditProductTypeName box, trimmed and encoded as on add.
        int typeId = Convert.ToInt32(grdRelatedProductTypes.DataKeys[e.RowIndex].Value, CultureInfo.InvariantCulture);
        var text = (TextBox)grdRelatedProductTypes.Rows[e.RowIndex].FindControl("txtEditProductTypeName");
        string name = Globals.HtmlEncode(text.Text.Trim().ToString());
        info = new RelatedTypeInfo(typeId, name);
        ValidationResults results = Validation.Validate(info);
        // On invalid input the method returns before EditIndex is reset, so the row stays in edit
        // mode for correction.
        if (!results.IsValid)
        {
            string ErrStr = string.Empty;
            foreach (ValidationResult result in results)
            {
                ErrStr += Formatter.FormatErrorMessage(result.Message);
            }
            ShowMsg(ErrStr, false);
            return;
        }
        status = ProductCatalogManager.UpdateRelatedType(info);
        // Only UnknowError shows a message; other statuses pass without one. In either case
        // editing ends and the grid rebinds below.
        if (status == RelatedTypeActionStatus.UnknowError)
        {
            text.Focus();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductTypes", "IDS_ErrorMessage_EditRelatedProductType_UnKnowError"), false);
        }
        grdRelatedProductTypes.EditIndex = -1;
        BindRelatedProductTypes();
    }

    private void grdRelatedProductTypes_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // An EditIndex of -1 leaves no row in edit mode.
        grdRelatedProductTypes.EditIndex = -1;
        BindRelatedProductTypes();
    }

    private void grdRelatedProductTypes_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        var status = RelatedTypeActionStatus.UnknowError;
        int typeId = 0;
        // If the delete does not succeed, the grid is not rebound, so the row stays on screen with
        // the error.
        typeId = (int)grdRelatedProductTypes.DataKeys[e.RowIndex].Value;
        status = ProductCatalogManager.DeleteRelatedType(typeId);
        if (status == RelatedTypeActionStatus.Success)
        {
            BindRelatedProductTypes();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductTypes", "IDS_Message_DeleteRelatedProductType_Success"), true);
        }
        else
        {
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductTypes", "IDS_ErrrorMessage_DeleteRelatedProductType_UnKnowError"), false);
        }
    }

    private void lkbDeleteCheck_Click(object sender, EventArgs e)
    {
        var status = RelatedTypeActionStatus.UnknowError;
        int count = 0;
        IList<int> typeIds = new List<int>();
        // The ids are collected from the DataKey of each checked row in the grid's current rows.
        foreach (GridViewRow rw in grdRelatedProductTypes.Rows)
        {
            var chk = (CheckBox)rw.FindControl("checkboxCol");
            if (chk.Checked)
            {
                count++;
                typeIds.Add((int)grdRelatedProductTypes.DataKeys[rw.RowIndex].Value);
            }
        }
        // With nothing checked, no delete call is made.
        if (count == 0)
        {
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductTypes", "IDS_ErrorMessage_No_Check"), false, true);
            return;
        }
        status = ProductCatalogManager.DeleteRelatedTypes(typeIds);
        if (status == RelatedTypeActionStatus.Success)
        {
            BindRelatedProductTypes();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductTypes", "IDS_Message_DeleteCheck_Success"), true);
        }
        else
        {
            ShowMsg((string)HttpContext.GetGlobalResourceObject("RelatedProductTypes", "IDS_ErrorMessage_DeleteCheck_UnKnowError"), false);
        }
    }

    /// <summary>
    /// The grid is rebound from ProductCatalogManager.GetRelatedTypes; the empty list created first
    /// is replaced at once by that result.
    /// </summary>
    public void BindRelatedProductTypes()
    {
        IList<RelatedTypeInfo> relatedProductTypes = new List<RelatedTypeInfo>();
        relatedProductTypes = ProductCatalogManager.GetRelatedTypes();
        grdRelatedProductTypes.DataSource = relatedProductTypes;
        grdRelatedProductTypes.DataBind();
        CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
    }
}
