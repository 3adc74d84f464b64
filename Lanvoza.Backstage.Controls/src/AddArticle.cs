/*
 * Admin control that creates an article from the fields of an article view. On first load it
 * preselects the category named by the categoryId query value. On the add button's click it
 * validates the ArticleInfo read from the view, saves it through ArticleManager and reports the
 * outcome with ShowMsg. AttachChildControls has to run before any click, because it fills the
 * control fields and wires the click handler that uses them.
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
using FredCK.FCKeditorV2;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.Web_Article, ResourceOperation.Create)]
    public class AddArticle : AdminFramedTemplatedWebControl
    {
        private ArticleView addArticle;
        private DropDownList dropArticleCategory;
        private IButton btnAddArticle;

        /// <summary>
        /// The skin path is chosen before base.OnInit runs. A non-null SkinName replaces the
        /// default skin path.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-AddArticle.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Child controls are looked up by ID in the loaded skin. The category drop-down sits
            // inside the article view, so it is searched there, while the button is searched on
            // this control.
            this.addArticle = (ArticleView)this.FindControl("addArticle");
            dropArticleCategory = (DropDownList)this.addArticle.FindControl("dropArticleCategory");
            btnAddArticle = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddArticle"));
            btnAddArticle.Click += new System.EventHandler(btnAddArticle_Click);
            // This runs only on first load. On a postback the drop-down keeps the posted selection
            // instead of being reset from the query string.
            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["categoryId"] != null)
                    dropArticleCategory.SelectedValue = Page.Request.QueryString["categoryId"].ToString();
            }
        }

        private void btnAddArticle_Click(object sender, EventArgs e)
        {
            // Item builds the ArticleInfo from the view's inputs. Every validation failure message
            // is formatted and appended to one string, so all problems show together and nothing
            // is saved.
            ArticleInfo Article = this.addArticle.Item;
            ValidationResults results = Validation.Validate<ArticleInfo>(Article);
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
            // Only a Success status clears the form and shows the success text. Any other status
            // keeps the entered values and shows the generic error.
            if (ArticleManager.CreateArticle(Article) == ArticleActionStatus.Success)
            {
                this.addArticle.Reset();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddArticle", "IDS_Message_AddArticle_Success"), true);
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddArticle", "IDS_ErrorMessage_AddArticle_Error"), false);
        }
    }
}
