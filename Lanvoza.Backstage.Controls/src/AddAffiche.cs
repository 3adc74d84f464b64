/*
 * Adds a notice from the admin pages. OnInit chooses the skin, and AttachChildControls finds the
 * AfficheView and wraps the add button. The click handler then reads the view's item, validates it
 * and passes it to ArticleManager.CreateAffiche, reporting the result through ShowMsg. The handler
 * depends on the view field that AttachChildControls sets, so that method must run before any
 * click.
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
    /// <summary>
    /// Creating notices requires the create privilege on notice information.
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.Web_NoticeInfo, ResourceOperation.Create)]
    public class AddAffiche : AdminFramedTemplatedWebControl
    {
        private AfficheView addAffiche;
        private IButton btnAddAffiche;

        protected override void OnInit(EventArgs e)
        {
            // A SkinName given in markup replaces the default skin file, and the choice is made
            // before base.OnInit runs.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-AddAffiche.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.addAffiche = (AfficheView)this.FindControl("addAffiche");
            btnAddAffiche = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddAffiche"));
            // The handler is attached to the wrapper from ButtonManager.Create, not to the found
            // control itself.
            btnAddAffiche.Click += new System.EventHandler(btnAddAffiche_Click);
        }

        private void btnAddAffiche_Click(object sender, EventArgs e)
        {
            AfficheInfo affiche = this.addAffiche.Item;
            // All validation failures are formatted and joined into one message. Nothing is saved
            // until the notice passes.
            ValidationResults results = Validation.Validate<AfficheInfo>(affiche);
            string msg = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    // Messages are appended in the order the validator returns them, with no
                    // separator beyond what FormatErrorMessage adds.
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(msg, false);
                return;
            }
            // The form is reset only on success, so a failed attempt keeps the entered values for
            // correction.
            if (ArticleManager.CreateAffiche(affiche) == AfficheActionStatus.Success)
            {
                this.addAffiche.Reset();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAffiche", "IDS_Message_AddAffiche_Success"), true);
                return;
            }
            // Every status other than Success gets this one generic error, whatever the cause.
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAffiche", "IDS_ErrorMessage_AddAffiche_Error"), false);
        }
    }
}
