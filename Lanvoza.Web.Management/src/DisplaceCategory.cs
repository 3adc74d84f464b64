/*
 * Lets an admin pick a source and a target category, then calls ProductCatalog.DisplaceCategory
 * with their ids and reports the count it returns. On the first request the source list is
 * preselected from the categoryId query value.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.EditCategory), ParseChildren(true)]
    public class DisplaceCategory : AdminFramedTemplatedWebControl
    {
        private DropDownList dropCategoryFrom;
        private DropDownList dropCategoryTo;
        private IButton btnSaveCategory;

        protected override void AttachChildControls()
        {
            this.dropCategoryFrom = (DropDownList)this.FindControl("dropCategoryFrom");
            this.dropCategoryTo = (DropDownList)this.FindControl("dropCategoryTo");
            this.btnSaveCategory = ButtonManager.Create(this.FindControl("btnSaveCategory"));
            this.btnSaveCategory.Click += new EventHandler(this.btnSaveCategory_Click);
            if (!this.Page.IsPostBack)
            {
                this.dropCategoryFrom.DataBind();
                this.dropCategoryTo.DataBind();
                // A missing or non-numeric categoryId becomes 0. When no item has that value,
                // FindByValue returns null and IndexOf returns -1.
                this.dropCategoryFrom.SelectedIndex = this.dropCategoryFrom.Items.IndexOf(this.dropCategoryFrom.Items.FindByValue(Globals.SafeInt(this.Page.Request.QueryString["categoryId"],0).ToString(CultureInfo.InvariantCulture)));
            }

        }

        void btnSaveCategory_Click(object sender, EventArgs e)
        {
            // The checks run in order: first a list with no selection, then the same category
            // chosen on both sides. Each failed check shows a message and changes nothing.
            if ((string.IsNullOrEmpty(this.dropCategoryFrom.SelectedValue)) || (string.IsNullOrEmpty(this.dropCategoryTo.SelectedValue)))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DisplaceCategory", "IDS_ErrorMessage_Null_Value"), false, true);
                return;
            }
            if (this.dropCategoryFrom.SelectedValue == this.dropCategoryTo.SelectedValue)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DisplaceCategory", "IDS_ErrorMessage_Same_Value"), false, true);
            }
            else
            {
                // Both values are parsed with the invariant culture, which matches how the
                // preselected id was formatted.
                int movedCount = ProductCatalog.DisplaceCategory(int.Parse(this.dropCategoryFrom.SelectedValue, CultureInfo.InvariantCulture), int.Parse(this.dropCategoryTo.SelectedValue, CultureInfo.InvariantCulture));
                // A returned count of 0 gets its own message instead of success.
                if (movedCount == 0)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DisplaceCategory", "IDS_ErrorMessage_NOValue"), false, true);
                }
                else
                {
                    // The success text is formatted with the source name, the count and the target
                    // name, in that order, with hyphens removed from the list texts.
                    this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("DisplaceCategory", "IDS_Message_Success_Num_From_To"), new object[] { this.dropCategoryFrom.SelectedItem.Text.Replace("-", ""), movedCount, this.dropCategoryTo.SelectedItem.Text.Replace("-", "") }), true);
                }
            }
        }

    }
}
