/*
 * Admin control that creates a help entry in the same way articles are added, with one extra rule.
 * When the show-in-footer option is set to yes, the entry's category must itself allow footer
 * display, or creation is refused. AttachChildControls finds the help view, the category drop-down
 * and footer radio list inside it, and the add button, then wires the click. The handler reads the
 * HelpInfo from the view, validates it, checks the footer rule, saves it through ArticleManager
 * and shows the outcome.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.Web_Help, ResourceOperation.Create)]    
    public class AddHelp : AdminFramedTemplatedWebControl
    {
        private DropDownList dropHelpCategory;
        private HelpView addHelp;
        private YesNoRadioButtonList radioShowFooter;
        private IButton btnAddArticle;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-AddHelp.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.addHelp = (HelpView)this.FindControl("addHelp");
            // The category drop-down and the footer radio list live inside the help view, so they
            // are searched there. The button is searched on this control.
            dropHelpCategory = (DropDownList)this.addHelp.FindControl("dropHelpCategory");
            btnAddArticle = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddArticle"));
            radioShowFooter = (YesNoRadioButtonList)this.addHelp.FindControl("radioShowFooter");
            btnAddArticle.Click +=new EventHandler(btnAddArticle_Click);
            // The category is preselected from the query string only on first load, so a postback
            // keeps the user's choice.
            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["categoryId"] != null)
                   dropHelpCategory.SelectedValue=Page.Request.QueryString["categoryId"];
            }
        }

        private void btnAddArticle_Click(object sender, EventArgs e)
        {
            // All validation messages are gathered into one string and shown together. Any failure
            // stops the handler before the footer check and the save.
            HelpInfo help = this.addHelp.Item;
            ValidationResults results = Validation.Validate<HelpInfo>(help);
            string msg = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(msg, false);
                return;
            }
            // The category is fetched only after validation passes and only when footer display is
            // requested. For example, choosing yes for an entry whose category has IsShowFooter
            // false shows the ShowFooter error, and nothing is saved.
            if (this.radioShowFooter.SelectedValue == true)
            {
                HelpCategoryInfo category = ArticleManager.GetHelpCategory(help.CategoryId);
                if (category.IsShowFooter == false)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddHelp", "IDS_ErrorMessage_AddArticle_ShowFooter"), false, true);
                    return;
                }
            }

            // The form is reset only on Success. Any other status keeps the input and shows the
            // generic error text.
            if (ArticleManager.CreateHelp(help) == HelpActionStatus.Success)
            {
                this.addHelp.Reset();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddHelp", "IDS_Message_AddArticle_Success"), true);
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddHelp", "IDS_ErrorMessage_AddArticle_Error"), false);
        }
    }
}
