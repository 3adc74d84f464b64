/*
 * Edits an existing article in the admin area, using the articleId query value. The first request
 * loads the record with Article.GetArticle into an ArticleView. The save button is wired on every
 * request so that a postback click reaches btnAddArticle_Click. That handler takes the edited
 * ArticleInfo back from the view and validates it with the Enterprise Library validation block. It
 * then calls ArticleManager.UpdateArticle, showing a localized success or error text from the
 * EditArticle resources.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{

    [ParseChildren(true)]
    [PrivilegeCheck(Resource.EditArticle, ResourceOperation.Article_Modify)]
    public class EditArticle : AdminFramedTemplatedWebControl
    {

        private ArticleView editArticle;
        private IButton btnAddArticle;

        protected override void OnInit(EventArgs e)
        {
            // With no SkinName, the default Admin/Shop skin is used. This happens before
            // base.OnInit so the choice is in place when base initialization runs.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-EditArticle.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }


        protected override void AttachChildControls()
        {
            this.editArticle = (ArticleView)this.FindControl("editArticle");
            this.btnAddArticle = ButtonManager.Create(this.FindControl("btnAddArticle"));
            // The handler is attached before the postback check, because a click arrives on a
            // postback, where the load block below is skipped.
            this.btnAddArticle.Click += new EventHandler(btnAddArticle_Click);

            if (!this.Page.IsPostBack)
            {
                // A request without articleId is treated as a missing resource instead of opening
                // an empty editor.
                if (this.Page.Request.QueryString["articleId"] == null)
                {
                    throw new Lanvoza.SystemServices.ResourceNotFoundException();
                }

                int articleId = Globals.SafeInt(this.Page.Request.QueryString["articleId"].ToString(), 0);
                ArticleInfo article = Article.GetArticle(articleId);

                this.editArticle.Item = article;
            }
        }

        private void btnAddArticle_Click(object sender, EventArgs e)
        {
            ArticleInfo article = this.editArticle.Item;

            ValidationResults results = Validation.Validate<ArticleInfo>(article);
            string errorMsgs = string.Empty;
            // When validation fails, the formatted messages are concatenated into a single string
            // and shown as a failure. UpdateArticle is never reached.
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    errorMsgs += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(errorMsgs, false);
                return;
            }

            // Only ArticleActionStatus.Success counts as saved. Every other status shows the error
            // resource.
            if (ArticleManager.UpdateArticle(article) == ArticleActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditArticle", "IDS_Message_EditArticle_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditArticle", "IDS_ErrorMessage_EditArticle_Error"), false);
            }
        }
    }
}
