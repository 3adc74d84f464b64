/*
 * Edit form for one article. An existing article is handed in through the Item setter before child
 * controls are attached, and AttachChildControls copies it into the fields on first load. Reading
 * Item builds a new ArticleInfo from the posted fields each time. The article id travels in the
 * lblEditArticle label and is parsed with 0 as the default, so a form opened without an article
 * yields id 0.
 */
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FredCK.FCKeditorV2;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class ArticleView : AdminFramedTemplatedWebControl
    {

        private TextBox txtArticleTitle;
        private TextBox txtShortDesc;
        private FCKeditor fcContent;
        private ArticleCategoryDropDownList dropArticleCategory;
        private Label lblEditArticle;
        private Lanvoza.Common.ArticleInfo article;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-ArticleView.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtArticleTitle = (TextBox)this.FindControl("txtArticleTitle");
            this.txtShortDesc = (TextBox)this.FindControl("txtShortDesc");
            this.dropArticleCategory = (ArticleCategoryDropDownList)this.FindControl("dropArticleCategory");
            this.fcContent = (FCKeditor)this.FindControl("fcContent");
            this.lblEditArticle = (Label)this.FindControl("lblEditArticle");
            // The category list is bound on every request, before its SelectedValue is set from
            // the article.
            this.dropArticleCategory.DataBind();
            // Fields are filled only if the setter ran before this method and only on first load.
            // On postbacks the posted values are kept.
            if ((!base.Page.IsPostBack) && (this.article != null))
            {
                this.txtArticleTitle.Text = Globals.HtmlDecode(this.article.Title);
                this.txtShortDesc.Text = Globals.HtmlDecode(this.article.Description);
                this.fcContent.Value = this.article.Content;
                this.dropArticleCategory.SelectedValue = this.article.CategoryId;
                this.lblEditArticle.Text = this.article.ArticleId.ToString(CultureInfo.InvariantCulture);
            }
        }

        public ArticleInfo Item
        {
            get
            {

                // SelectedValue is a nullable int, and .Value throws InvalidOperationException
                // when no category is selected.
                int categoryId = this.dropArticleCategory.SelectedValue.Value;
                string content = null;
                // Empty editor content becomes null; otherwise script tags are stripped. Title and
                // description are HTML-encoded. The date is stamped as UtcNow and the current
                // user's id is stamped on each read.
                if (!string.IsNullOrEmpty(this.fcContent.Value))
                {
                    content = Globals.StripScriptTags(this.fcContent.Value);
                }
                ArticleInfo item = new ArticleInfo(categoryId,
                                                   Globals.SafeInt(this.lblEditArticle.Text, 0),
                                                   Globals.HtmlEncode(this.txtArticleTitle.Text.Trim()),
                                                   Globals.HtmlEncode(this.txtShortDesc.Text.Trim()),
                                                   content, DateTime.UtcNow,
                                                   HiContext.Current.User.UserId);
                return item;
            }
            set
            {
                this.article = value;
            }
        }

        /// <summary>
        /// Category and id label are left alone, so an Item read after Reset still carries the
        /// previous article id.
        /// </summary>
        public void Reset()
        {
            this.txtArticleTitle.Text = string.Empty;
            this.txtShortDesc.Text = string.Empty;
            this.fcContent.Value = string.Empty;
        }
    }
}
