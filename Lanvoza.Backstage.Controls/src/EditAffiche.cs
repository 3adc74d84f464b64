/*
 * Loads one affiche record, chosen by the afficheId query value, into an AfficheView and saves the
 * edited record back. On the first request, AttachChildControls fetches the record through
 * Article.GetAffiche and hands it to the view. On every request it wires the save button, because
 * ASP.NET keeps no event handlers between requests. The click handler reads the item back from the
 * view and runs Enterprise Library validation on it. Only when every rule passes is the item sent
 * to ArticleManager.UpdateAffiche, and each outcome is reported through ShowMsg.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.EditAffiche, ResourceOperation.Affiche_Modify)]
    public class EditAffiche : AdminFramedTemplatedWebControl
    {

        private AfficheView editAffiche;
        private IButton btnEditAffiche;

        protected override void OnInit(EventArgs e)
        {
            // A skin path given through SkinName takes priority over the built-in shop skin.
            // Either path is set before base.OnInit runs.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-EditAffiche.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }


        protected override void AttachChildControls()
        {
            this.editAffiche = (AfficheView)this.FindControl("editAffiche");
            this.btnEditAffiche = ButtonManager.Create(this.FindControl("btnEditAffiche"));
            this.btnEditAffiche.Click += new EventHandler(btnEditAffiche_Click);

            // Postbacks skip this block, so the stored record is not pushed into the view again
            // before the click handler reads it.
            if (!this.Page.IsPostBack)
            {
                // Only a missing key throws here. An empty or non-numeric value still goes on to
                // SafeInt with 0 as its fallback argument.
                if (this.Page.Request.QueryString["afficheId"] == null)
                {
                    throw new Lanvoza.SystemServices.ResourceNotFoundException();
                }

                int articleId = Globals.SafeInt(this.Page.Request.QueryString["afficheId"].ToString(), 0);
                AfficheInfo affiche = Article.GetAffiche(articleId);

                this.editAffiche.Item = affiche;
            }
        }

        private void btnEditAffiche_Click(object sender, EventArgs e)
        {
            AfficheInfo affiche = this.editAffiche.Item;

            ValidationResults results = Validation.Validate<AfficheInfo>(affiche);
            string errorMsgs = string.Empty;
            // Each failed rule adds one formatted message; for example, two broken rules give two
            // messages joined in order. The return then stops the update from running.
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    errorMsgs += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(errorMsgs, false);
                return;
            }
            // Any status other than Success, not only a thrown error, leads to the error message.
            if (ArticleManager.UpdateAffiche(affiche) == AfficheActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAffiche", "IDS_Message_AddAffiche_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAffiche", "IDS_ErrorMessage_AddAffiche_Error"), false);
            }
        }

    }

}
