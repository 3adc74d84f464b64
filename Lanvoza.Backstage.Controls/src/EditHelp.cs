/*
 * Edits a help entry, chosen by the helpId query value, through a HelpView that also contains a
 * yes/no footer choice. The first request loads the entry with Article.GetHelp. Every request
 * wires the save button. On save, the edited HelpInfo is first checked by the Enterprise Library
 * validator. If it is flagged to appear in the footer, its category must also allow footer
 * display, as read through ArticleManager.GetHelpCategory. Only after both checks pass is
 * ArticleManager.UpdateHelp called.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Lanvoza.SystemServices;


namespace Lanvoza.Backstage.Controls
{

    [ParseChildren(true)]
    [PrivilegeCheck(Resource.EditHelp, ResourceOperation.Help_Modify)]
    public class EditHelp : AdminFramedTemplatedWebControl
    {

        private HelpView editHelp;
        private IButton btnEditHelp;
        /// <summary>
        /// This control is looked up inside the HelpView, not at the top of this control, since the
        /// skin places it within the view.
        /// </summary>
        private YesNoRadioButtonList radioShowFooter;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-EditHelp.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }


        protected override void AttachChildControls()
        {
            this.editHelp = (HelpView)this.FindControl("editHelp");
            // editHelp must be found before this line, because the footer choice is searched for
            // only under it.
            this.radioShowFooter = (YesNoRadioButtonList)editHelp.FindControl("radioShowFooter");
            this.btnEditHelp = ButtonManager.Create(this.FindControl("btnEditHelp"));
            this.btnEditHelp.Click += new EventHandler(btnEditHelp_Click);

            if (!this.Page.IsPostBack)
            {
                if (this.Page.Request.QueryString["helpId"] == null)
                {
                    throw new Lanvoza.SystemServices.ResourceNotFoundException();
                }

                // The query value is converted with SafeInt, with 0 as the fallback argument. The
                // resulting id is what Article.GetHelp receives.
                int helpId = Globals.SafeInt(this.Page.Request.QueryString["helpId"].ToString(), 0);
                HelpInfo help = Article.GetHelp(helpId);

                this.editHelp.Item = help;
            }
        }

        private void btnEditHelp_Click(object sender, EventArgs e)
        {
            HelpInfo help = this.editHelp.Item;

            ValidationResults results = Validation.Validate<HelpInfo>(help);
            string errorMsgs = string.Empty;
            // On failure, all formatted messages are shown together, and neither the footer check
            // nor the update runs.
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    errorMsgs += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(errorMsgs, false);
                return;
            }
            // The category check runs only when footer display is chosen. An entry kept out of the
            // footer is saved whatever its category allows.
            if (this.radioShowFooter.SelectedValue)
            {
                HelpCategoryInfo helpCategory = ArticleManager.GetHelpCategory(help.CategoryId);
                // A category without IsShowFooter blocks the save: the error is shown through the
                // three-argument ShowMsg, and UpdateHelp is not called.
                if (!helpCategory.IsShowFooter)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditHelp", "IDS_ErrorMessage_AddArticle_ShowFooter"), false, true);
                    return;
                }
            }
            // Any status other than Success leads to the error resource.
            if (ArticleManager.UpdateHelp(help) == HelpActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditHelp", "IDS_Message_EditArticle_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditHelp", "IDS_ErrorMessage_EditArticle_Error"), false);
            }
        }

    }
}
