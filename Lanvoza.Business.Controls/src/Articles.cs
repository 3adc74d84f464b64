/*
 * Lists, on the first load, the articles of the category given by the CategoryId query value,
 * using Skin-Articles.ascx when no skin name is set.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Articles : TemplatedWebControl
    {
        private Common_ArticleCenter_Article dlstArticles;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                this.ExternalSkinFileName = "Skin-Articles.ascx";
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit (e);
        }

        protected override void AttachChildControls()
        {
            dlstArticles = (Common_ArticleCenter_Article)this.FindControl("list_Common_ArticleCenter_Article");
            // Binding only on the first request leaves postbacks to the list's view state.
            if (!Page.IsPostBack)
                BindList();
        }

        private void BindList()
        {
            // Without a CategoryId query value the list is never bound, so it shows no articles.
            if (Page.Request.QueryString["CategoryId"] != null)
            {
                int categoryId = Globals.SafeInt(Page.Request.QueryString["CategoryId"].ToString(), 0);
                dlstArticles.DataSource = Lanvoza.Common.Article.GetArticleByCategory(categoryId);
                dlstArticles.DataBind();
            }
        }
    }
}
