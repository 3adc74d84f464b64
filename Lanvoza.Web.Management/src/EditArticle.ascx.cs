/*
 * Edits one article and its icon image. The article is chosen by the articleId query string value.
 * The icon URL is kept in ViewState["articleImageUrl"] between postbacks, and both handlers keep
 * that entry, the image control and the stored article in step. Deleting the picture removes the
 * file, clears the URL and saves the stored article at once. Saving the article can upload a
 * replacement image, which deletes the previous file only after the upload succeeds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 后台管理平台_编辑文章页的用户控件类
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.ModifyArticle)]
    public class EditArticle : AdminFramedTemplatedWebControl
    {
        private ArticleView editArticle;
        IButton btnAddArticle;
        DeleteImageLinkButton btnPicDelete;
        FileUpload fileUpload;
        ResizeableImage imgPic;

        private int articleId;

        protected override void AttachChildControls()
        {
            this.articleId = Globals.SafeInt(this.Page.Request.QueryString["articleId"], 0);

            this.editArticle = (ArticleView)this.FindControl("editArticle");

            // The upload, image and delete controls live inside the article view's template, so
            // they are found through editArticle and not through this control.
            fileUpload = (FileUpload)editArticle.FindControl("fileUpload");
            imgPic = (ResizeableImage)editArticle.FindControl("imgPic");
            btnPicDelete = (DeleteImageLinkButton)editArticle.FindControl("btnPicDelete");

            btnAddArticle = ButtonManager.Create(FindControl("btnAddArticle"));
            btnPicDelete.Click += new EventHandler(btnPicDelete_Click);
            btnAddArticle.Click += new EventHandler(btnAddArticle_Click);

            if (!Page.IsPostBack)
            {
                ArticleInfo article = Articles.GetArticle(articleId);
                editArticle.Item = article;
                
                imgPic.ImageUrl = article.IconUrl;
                // The URL is remembered in view state so a later postback can restore it onto the
                // item built from the form.
                ViewState["articleImageUrl"] = article.IconUrl;
            }
            
        }

        //删除图片
        private void btnPicDelete_Click(object sender, EventArgs e)
        {
            // The article is reloaded from storage, so the delete saves the stored fields, not any
            // unsaved edits in the form.
            ArticleInfo article = Articles.GetArticle(articleId);
            // A failure to remove the file is ignored, so the record is still cleared even if the
            // image file is already gone.
            try
            {
                // 物理删除图片
                HiUploader.DeleteImage(article.IconUrl);
            }
            catch { }

            // The image URL is cleared in three places, the record, the image control and view
            // state, so a later save does not bring the old path back.
            article.IconUrl = imgPic.ImageUrl = null;
            ViewState["articleImageUrl"] = null;
            if (Articles.UpdateArticle(article))
            {
                // Once the URL is null both expressions are false, so the image and its delete
                // button are hidden after a successful update.
                btnPicDelete.Visible = !String.IsNullOrEmpty(imgPic.ImageUrl);
                imgPic.Visible = !String.IsNullOrEmpty(imgPic.ImageUrl);
            }
        }

        private void btnAddArticle_Click(object sender, EventArgs e)
        {
            ArticleInfo article = editArticle.Item;

            // The remembered URL, whether loaded on the first request or set by an upload, is
            // copied onto the item built from the form.
            if (ViewState["articleImageUrl"] != null)
            {
                article.IconUrl = (string)ViewState["articleImageUrl"];
            }

            // Content is checked before the upload, so a rejected article never leaves a newly
            // uploaded file behind.
            if (string.IsNullOrEmpty(article.Content))
            {
                this.ShowMsg("文章内容不能为空", false);
                return;
            }

            //处理上传图片
            if (fileUpload.HasFile)
            {
                try
                {
                    // The new file is uploaded before the old one is deleted. If the upload
                    // throws, the old image and its view-state entry stay unchanged and the
                    // handler returns.
                    article.IconUrl = imgPic.ImageUrl = HiUploader.UploadArticleImage(fileUpload.PostedFile);
                    if (ViewState["articleImageUrl"] != null)
                    {
                        HiUploader.DeleteImage((string)ViewState["articleImageUrl"]);
                    }
                    // The view state now names the new file, so a second upload in the same
                    // session deletes this one.
                    ViewState["articleImageUrl"] = article.IconUrl;
                }
                catch
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                    return;
                }
            }

            // The id comes from the URL, so the update targets the article named in the query
            // string.
            article.ArticleId = articleId;
            if (Comments.Components.Articles.UpdateArticle(article))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditArticle", "IDS_Message_EditArticle_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditArticle", "IDS_ErrorMessage_EditArticle_Error"), false);
            }
        }
    }
}
