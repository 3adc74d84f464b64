/*
 * Renders one article chosen by the articleId query value, with buttons leading to the previous
 * and next article in the same category. OnInit picks the skin file. AttachChildControls finds the
 * skin's controls, wires the two buttons and fills everything on the first GET. The neighbour
 * article ids pass from that first request to the postback through the ViewState keys "Front" and
 * "Next", which the click handlers read to build the redirect.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
    public class ArticleDetails : TemplatedWebControl
	{
        private Common_Article_Title litArticleTitle;
        private Common_Article_Description litArticleDescription;
        private Common_Help_Content litArticleContent;
        private Common_Article_Time litArticleAddedDate;

		private IButton btnFront;
		private IButton btnNext;
		private Label lblFront;
		private Label lblNext;

		/// <summary>
		/// A null SkinName falls back to the default skin file; any non-null value, even an empty
		/// one, is used as given.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
				this.ExternalSkinFileName = "Skin-ArticleDetails.ascx";
			else
				this.ExternalSkinFileName = SkinName;

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
            litArticleAddedDate = (Common_Article_Time)this.FindControl("lit_Common_Article_Time");
            litArticleContent = (Common_Help_Content)this.FindControl("lit_Common_Help_Content");
            litArticleDescription = (Common_Article_Description)this.FindControl("lit_Common_Article_Description");
            litArticleTitle = (Common_Article_Title)this.FindControl("lit_Common_Article_Title");

			btnFront = ButtonManager.Create(this.FindControl("btnFront"));
			btnNext = ButtonManager.Create(this.FindControl("btnNext"));
			lblFront = (System.Web.UI.WebControls.Label)this.FindControl("lblFront");
			lblNext = (System.Web.UI.WebControls.Label)this.FindControl("lblNext");

			// Handlers are attached on every request, postbacks included, because the click is
			// raised on the postback and needs a handler wired then.
			if (btnFront != null)
				btnFront.Click += new EventHandler(btnFront_Click);

			if (btnNext != null)
				btnNext.Click += new EventHandler(btnNext_Click);

            // Content is loaded only on the first GET. On postbacks nothing is reloaded and only
            // the click handlers act.
            if (!Page.IsPostBack && (Page.Request.QueryString["articleId"] != null))
            {
                // SafeInt falls back to 0 for text that is not a number, so "?articleId=abc" asks
                // for article 0. A null result leaves the page unfilled and the buttons untouched.
                int articleId = Globals.SafeInt(Page.Request.QueryString["articleId"], 0);
                ArticleInfo article = Lanvoza.Common.Article.GetArticle(articleId);
                if (article != null)
                {
                    litArticleTitle.Text = article.Title;
                    litArticleDescription.Text = article.Description;
                    litArticleContent.Text = article.Content;
                    litArticleAddedDate.AddedDate = article.AddedDate;
                    ArticleInfo frontArticle = Lanvoza.Common.Article.GetFrontArticle(articleId, article.CategoryId);
                    // A neighbour is shown only when the lookup returns an article with a positive
                    // id; otherwise the button and its label are hidden. The id is stored as a
                    // string because the click handler casts the ViewState entry back to string.
                    if (((btnFront != null) && (frontArticle != null)) && (frontArticle.ArticleId > 0))
                    {
                        btnFront.Visible = true;
                        btnFront.Text = frontArticle.Title;

                        if (this.lblFront != null)
                            this.lblFront.Visible = true;

                        ViewState["Front"] = frontArticle.ArticleId.ToString();
                    }
                    else
                    {
                        if (btnFront != null)
                            btnFront.Visible = false;
                        if (this.lblFront != null)
                            this.lblFront.Visible = false;
                    }

                    ArticleInfo nextArticle = Lanvoza.Common.Article.GetNextArticle(articleId, article.CategoryId);
                    if (((btnNext != null) && (nextArticle != null)) && (nextArticle.ArticleId > 0))
                    {
                        btnNext.Visible = true;
                        btnNext.Text = nextArticle.Title;

                        if (this.lblNext != null)
                            this.lblNext.Visible = true;

                        ViewState["Next"] = nextArticle.ArticleId.ToString();
                    }
                    else
                    {
                        if (btnNext != null)
                            btnNext.Visible = false;
                        if (this.lblNext != null)
                            this.lblNext.Visible = false;
                    }
                }
            }
		}

		/// <summary>
		/// Runs on the postback after the first GET stored the previous article's id, which becomes
		/// the single argument of the "ArticleDetails" URL pattern.
		/// </summary>
		private void btnFront_Click(object sender, EventArgs e)
		{
			Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ArticleDetails", new object[] { (string)ViewState["Front"] }));
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ArticleDetails", new object[] { (string)ViewState["Next"] }));
		}
	}
}
