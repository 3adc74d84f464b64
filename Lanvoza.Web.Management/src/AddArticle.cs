/*
 * Creates an article from the ArticleView form, optionally with an uploaded icon image. Empty
 * content is rejected first, then the image is uploaded, and only then is the article saved. A
 * failed upload returns early, so no article is created without its image.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Comments.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	[PrivilegeCheck(Privilege.AddArticle), ParseChildren(true)]
	public class AddArticle : AdminFramedTemplatedWebControl
	{
		private ArticleView addArticle;
		private DropDownList dropArticleCategory;
		private FileUpload fileUpload;
		private IButton btnAddArticle;
		protected override void AttachChildControls()
		{
			this.addArticle = (ArticleView)this.FindControl("addArticle");
			// The category list and the file input sit inside the article view, so they are looked
			// up in its subtree rather than on this control.
			this.dropArticleCategory = (DropDownList)this.addArticle.FindControl("dropArticleCategory");
			this.fileUpload = (FileUpload)this.addArticle.FindControl("fileUpload");

			this.btnAddArticle = ButtonManager.Create(this.FindControl("btnAddArticle"));
			this.btnAddArticle.Click += new EventHandler(this.btnAddArticle_Click);
			// A categoryId query value preselects the category only on first load; later postbacks
			// keep the admin's own choice.
			if (!this.Page.IsPostBack && this.Page.Request.QueryString["categoryId"] != null)
			{
				this.dropArticleCategory.SelectedValue = this.Page.Request.QueryString["categoryId"].ToString();
			}
		}
		private void btnAddArticle_Click(object sender, EventArgs e)
		{
			// Stays empty when no file is posted, so the article is then saved with an empty icon
			// URL.
			string img = string.Empty;
			ArticleInfo article = this.addArticle.Item;
			if (string.IsNullOrEmpty(article.Content))
			{
				this.ShowMsg("文章内容不能为空", false);
				return;
			}
			if (fileUpload.HasFile)
			{
				try
				{
					img = HiUploader.UploadArticleImage(this.fileUpload.PostedFile);
				}
				catch
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
					return;
				}
			}
			article.IconUrl = img;
			if (Articles.CreateArticle(article))
			{
				this.addArticle.Reset();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddArticle", "IDS_Message_AddArticle_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddArticle", "IDS_ErrorMessage_AddArticle_Error"), false);
		}
	}
}
