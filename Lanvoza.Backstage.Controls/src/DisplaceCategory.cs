/*
 * Runs ProductCatalogManager.DisplaceCategory on the source and target category ids chosen in two
 * drop-down lists, then reports the number it returns. On the first request the source list is
 * preselected from the categoryId query string. If that parameter is absent,
 * ResourceNotFoundException is thrown. The save handler checks the selections before calling the
 * manager and builds its message from the returned count.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.ADMIN_Category, ResourceOperation.Edit)]
    [ParseChildren(true)]
    public class DisplaceCategory : AdminFramedTemplatedWebControl
    {
        private DropDownList dropCategoryFrom;
        private DropDownList dropCategoryTo;
        private IButton btnSaveCategory;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = @"Admin/ProductCatalog/Skin-DisplaceCategory.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dropCategoryFrom = (DropDownList)FindControl("dropCategoryFrom");
            dropCategoryTo = (DropDownList)FindControl("dropCategoryTo");

            btnSaveCategory = ButtonManager.Create(FindControl("btnSaveCategory"));
            btnSaveCategory.Click += new EventHandler(btnSaveCategory_Click);

            // Only the first request needs the query string; on postbacks the lists keep their
            // selections.
            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["categoryId"] != null)
                {
                    // SafeInt is given 0 as its fallback for a non-numeric categoryId.
                    int categoryId = Globals.SafeInt(Page.Request.QueryString["categoryId"], 0);
                    dropCategoryFrom.SelectedValue = categoryId.ToString(System.Globalization.CultureInfo.InvariantCulture);

                }
                else
                {
                    throw new ResourceNotFoundException();
                }
            }
        }

        /// <summary>
        /// Both lists must have a value and the values must differ; each failed check shows its own
        /// message and stops before any manager call.
        /// </summary>
        private void btnSaveCategory_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(dropCategoryFrom.SelectedValue) || string.IsNullOrEmpty(dropCategoryTo.SelectedValue))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DisplaceCategory", "IDS_ErrorMessage_Null_Value"), false, true);
                return;
            }
            if (dropCategoryFrom.SelectedValue == dropCategoryTo.SelectedValue)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DisplaceCategory", "IDS_ErrorMessage_Same_Value"), false, true);
                return;
            }

            // The selected values are parsed with the invariant culture.
            int result =
                ProductCatalogManager.DisplaceCategory(int.Parse(dropCategoryFrom.SelectedValue, CultureInfo.InvariantCulture), int.Parse(dropCategoryTo.SelectedValue, CultureInfo.InvariantCulture));

            // A result of 0 is reported through the NOValue message instead of a success message.
            if (result == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DisplaceCategory", "IDS_ErrorMessage_NOValue"), false, true);
                return;
            }
            else
            {
                // The message receives the source text, the count and the target text. Every
                // hyphen is removed from the item texts, so "--T-Shirts" becomes "TShirts".
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture,
                    (string)HttpContext.GetGlobalResourceObject("DisplaceCategory", "IDS_Message_Success_Num_From_To"),
                    dropCategoryFrom.SelectedItem.Text.Replace("-", ""), result, dropCategoryTo.SelectedItem.Text.Replace("-", "")), true);
            }
        }
    }
}
