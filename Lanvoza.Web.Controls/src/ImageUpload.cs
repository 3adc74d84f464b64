/*
 * Keeps a product's picture list on the client between requests: RenderContents writes it into a
 * hidden field joined by |, and on the next POST the UploadImages getter reads that field back
 * through ParseImages once per request and caches it. CallBackTrigger edits that cached list and
 * CurrentDisplayUrl, so it has to run before rendering for the change to show. OnPreRender
 * registers the page script that ties the upload button, the delete buttons and the upload frame's
 * answer to the nearest CallBack ancestor by its ID. The thumbnails come from a DataList bound
 * again to the list on every render.
 */
namespace Lanvoza.Web.Controls
{
    using ASPNET.WebControls;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The pictures of a product, uploaded one at a time: the chosen file is posted through a hidden
    /// frame to /UploadHandler.ashx?path=UploadPath, which saves it and answers UploadComplate(url);
    /// the control then asks the CallBack it stands in ("Upload", url) and shows the list again.
    /// Each picture has a 删除 button ("Delete", url: removed from the list, the file is kept);
    /// clicking a thumbnail shows it large. The list travels with the form in a hidden field, so
    /// UploadImages is what the page shows when it is posted.
    /// </summary>
    public class ImageUpload : WebControl, INamingContainer
    {
        /// <summary>
        /// Both are handed to the item template in CreateChildControls, the size as width and
        /// height alike.
        /// </summary>
        private const string DeleteText = "删除";
        private static readonly Unit ThumbnailSize = Unit.Pixel(80);

        /// <summary>
        /// Null until first read in a request; the getter then fills it from the posted hidden
        /// field, and it stays the one list that CallBackTrigger and RenderContents share.
        /// </summary>
        private ArrayList uploadImages;
        private DataList dlstItems;

        public event UploadImageEventHandler ImageUploaded;

        public event DeleteImageEventHandler ImageDeleted;

        public ImageUpload()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// The folder (site-relative, e.g. "/Storage/master/Album/20263") uploads are saved in.
        /// </summary>
        public string UploadPath
        {
            get
            {
                return (string) this.ViewState["UploadPath"];
            }
            set
            {
                this.ViewState["UploadPath"] = value;
            }
        }

        /// <summary>
        /// The picture shown large; the first picture of the list when unset.
        /// </summary>
        public string CurrentDisplayUrl
        {
            get
            {
                string url = (string) this.ViewState["CurrentDisplayUrl"];
                // The fallback is not stored, so it follows the list: with [a, b] and nothing
                // stored the getter gives a, and after a is deleted it gives b.
                if (string.IsNullOrEmpty(url) && (this.UploadImages.Count > 0))
                {
                    url = (string) this.UploadImages[0];
                }
                return url;
            }
            set
            {
                this.ViewState["CurrentDisplayUrl"] = value;
            }
        }

        /// <summary>
        /// The site-relative urls of the pictures, in upload order.
        /// </summary>
        public ArrayList UploadImages
        {
            get
            {
                if (this.uploadImages == null)
                {
                    // Outside a POST, or with no HttpContext, PostedImages is null and the list
                    // starts empty, so a first GET shows no pictures unless the page sets
                    // UploadImages.
                    this.uploadImages = ParseImages(this.PostedImages);
                }
                return this.uploadImages;
            }
            set
            {
                // Null becomes an empty list, so later Contains, Count and Add calls never meet
                // null.
                this.uploadImages = value ?? new ArrayList();
            }
        }

        private string ImagesFieldName
        {
            get
            {
                // Based on UniqueID so each control on the page has its own field and the name
                // written at render is the form key looked up here.
                return this.UniqueID + "_images";
            }
        }

        private string PostedImages
        {
            get
            {
                HttpContext context = HttpContext.Current;
                // Only a POST carries the hidden field, so any other request method gives null and
                // an empty list.
                if ((context == null) || (context.Request.HttpMethod != "POST"))
                {
                    return null;
                }
                return context.Request.Form[this.ImagesFieldName];
            }
        }

        /// <summary>
        /// The urls of the hidden field: "|" between them, empty parts skipped.
        /// </summary>
        public static ArrayList ParseImages(string value)
        {
            ArrayList images = new ArrayList();
            if (string.IsNullOrEmpty(value))
            {
                return images;
            }
            // Example: "a.jpg||b.jpg|" gives [a.jpg, b.jpg].
            foreach (string url in value.Split('|'))
            {
                if (url.Length > 0)
                {
                    images.Add(url);
                }
            }
            return images;
        }

        /// <summary>
        /// Answers the CallBack the control stands in: ("Upload", url) adds the uploaded picture and
        /// shows it large, ("Delete", url) takes a picture off the list. The caller renders the
        /// control into the callback's output afterwards.
        /// </summary>
        public void CallBackTrigger(CallBack sender, CallBackEventArgs e)
        {
            string[] parameters = e.Parameters;
            // A call with fewer than two parameters or an empty url changes nothing; this is what
            // happens to the single-parameter 'Refresh' the script sends after a failed upload,
            // and the control is still rendered again.
            if (parameters.Length < 2 || string.IsNullOrEmpty(parameters[1]))
            {
                return;
            }
            string url = parameters[1];
            if (parameters[0] == "Upload")
            {
                // Uploading a url already in the list adds nothing and raises no ImageUploaded,
                // but it still becomes the large picture.
                if (!this.UploadImages.Contains(url))
                {
                    this.UploadImages.Add(url);
                    if (this.ImageUploaded != null)
                    {
                        this.ImageUploaded(url);
                    }
                }
                this.CurrentDisplayUrl = url;
            }
            else if (parameters[0] == "Delete")
            {
                // Deleting a url that is not listed raises no ImageDeleted.
                if (this.UploadImages.Contains(url))
                {
                    this.UploadImages.Remove(url);
                    if (this.ImageDeleted != null)
                    {
                        this.ImageDeleted(url);
                    }
                }
                // Clearing the stored url lets the getter fall back to the first remaining
                // picture, or to null when none are left, which hides the preview.
                if (this.CurrentDisplayUrl == url)
                {
                    this.CurrentDisplayUrl = null;
                }
            }
        }

        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            this.dlstItems = new DataList();
            this.dlstItems.ID = "dlstItems";
            this.dlstItems.RepeatDirection = RepeatDirection.Horizontal;
            this.dlstItems.RepeatLayout = RepeatLayout.Table;
            // View state is off because the list is bound again from UploadImages on every render
            // and never needs its items restored.
            this.dlstItems.EnableViewState = false;
            this.dlstItems.ItemTemplate = new UploadListItemTemplate(DeleteText, null, null, ThumbnailSize, ThumbnailSize);
            this.Controls.Add(this.dlstItems);
        }

        private CallBack FindCallBack()
        {
            // Starts at the direct parent and walks up, so the nearest enclosing CallBack is the
            // one used.
            for (Control parent = this.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is CallBack)
                {
                    return (CallBack) parent;
                }
            }
            return null;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            CallBack callBack = this.FindCallBack();
            // The CallBack's ID is used as the global name of its client object, through which
            // every command reaches CallBackTrigger.
            string callBackName = (callBack == null) ? string.Empty : callBack.ID;
            // The functions find elements by ids built from the ClientID (_preview and _file from
            // RenderContents, _frame and _form made by the script). ImageUpload_Upload moves the
            // file input into a hidden multipart form aimed at a hidden iframe, so the page itself
            // is not posted; UploadComplate removes that form afterwards and treats an empty url
            // or '0' as a failed upload.
            string script = "function ChangePreview(url) { var img = document.getElementById('" + this.ClientID + "_preview'); if (img) { img.src = url; img.style.display = ''; } }\n"
                + "function dlstItems_Command(command, url) { window['" + callBackName + "'].callback(command, url); }\n"
                + "function UploadComplate(url) { var form = document.getElementById('" + this.ClientID + "_form'); if (form) { form.parentNode.removeChild(form); }\n"
                + "  if (!url || url == '0') { alert('图片上传失败，请选择正确的图片文件'); window['" + callBackName + "'].callback('Refresh'); }\n"
                + "  else { window['" + callBackName + "'].callback('Upload', url); } }\n"
                + "function ImageUpload_Upload(id, action) { var file = document.getElementById(id + '_file'); if (!file || !file.value) { alert('请选择要上传的图片'); return; }\n"
                + "  var frame = document.getElementById(id + '_frame'); if (!frame) { frame = document.createElement('iframe'); frame.id = id + '_frame'; frame.name = id + '_frame'; frame.style.display = 'none'; document.body.appendChild(frame); }\n"
                + "  var form = document.createElement('form'); form.id = id + '_form'; form.method = 'post'; form.enctype = 'multipart/form-data'; form.encoding = 'multipart/form-data'; form.action = action; form.target = frame.name; form.style.display = 'none';\n"
                + "  document.body.appendChild(form); form.appendChild(file); form.submit(); }\n";
            // Registered under one type and key, so the block is written once per page however
            // many of these controls render.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(ImageUpload), "ImageUpload", script, true);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            this.EnsureChildControls();
            string current = this.CurrentDisplayUrl;
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_preview");
            // With no picture the preview gets an empty src and display:none; otherwise the url is
            // resolved against the application path.
            writer.AddAttribute(HtmlTextWriterAttribute.Src, string.IsNullOrEmpty(current) ? string.Empty : Common_Image.ResolveImageUrl(current, Globals.ApplicationPath));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, string.IsNullOrEmpty(current) ? "display:none;max-width:300px;max-height:300px;" : "max-width:300px;max-height:300px;");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "_file");
            writer.AddAttribute("accept", "image/*");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            // The upload path is url-encoded into the query string, and the whole action is then
            // JavaScript-encoded because it is passed as a quoted script argument.
            string action = Globals.ApplicationPath + "/UploadHandler.ashx?path=" + HttpUtility.UrlEncode(this.UploadPath ?? string.Empty);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "上传");
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format(CultureInfo.InvariantCulture, "ImageUpload_Upload('{0}', '{1}');", this.ClientID, HttpUtility.JavaScriptStringEncode(action)));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_images");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ImagesFieldName);
            // Example: pictures a.jpg and b.jpg are written as a.jpg|b.jpg, the value ParseImages
            // splits on the next post; this field is how the list survives between requests.
            writer.AddAttribute(HtmlTextWriterAttribute.Value, string.Join("|", (string[]) this.UploadImages.ToArray(typeof(string))));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            // Bound at render time, so additions and deletions made by CallBackTrigger show in the
            // same response.
            this.dlstItems.DataSource = this.UploadImages;
            this.dlstItems.DataBind();
            this.dlstItems.RenderControl(writer);
        }
    }
}
