/*
 * Lists the image files in the folder chosen in a FolderBrowser as a clickable table, and lets the
 * user pick one for a field in the parent window. AttachChildControls adds two hidden fields that
 * remember the selected cell and file path, registers a script that reads and writes them, and
 * renders the table; a folder change renders the table again. A click marks a cell through
 * SelectItem, and a double click writes the file path into the parent element named by the target
 * query value through Selected. The table markup and the script depend on each other's node order.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Web;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 图片选择器
    /// </summary>
    [ParseChildren(true)]
    public class ImageSelector : AdminTemplatedWebControl
    {
        private FolderBrowser folders;
        private HtmlGenericControl contents;
        private HiddenField selectedItem;
        private HiddenField selectedFile;
        /// <summary>
        /// The script is registered under this key, and registration is skipped when a block with
        /// this key is already registered.
        /// </summary>
        private readonly string scriptKey = "ContentScript";

        #region CustomProperties
        /// <summary>
        /// Gets/Sets the Columns count for each row
        /// </summary>
        public virtual int Columns
        {
            // Defaults to three cells per row when view state holds nothing. ShowImages uses this
            // value to decide when to start a new table row.
            get { if (ViewState["NumberOfItemListColumns"] == null) return 3; else return (int)ViewState["NumberOfItemListColumns"]; }
            set { ViewState["NumberOfItemListColumns"] = value; }
        }

        /// <summary>
        /// Gets/Sets the CssClass for the Item Name
        /// </summary>
        public virtual string ItemNameCssClass
        {
            // This class, like the other three CSS class properties, defaults to an empty string
            // and is written both into the markup and into the selection script.
            get { if (ViewState["ItemNameCssClass"] == null) return string.Empty; else return (string)ViewState["ItemNameCssClass"]; }
            set { ViewState["ItemNameCssClass"] = value; }
        }

        /// <summary>
        /// Gets/Sets the CssClass for the Item Name when selected
        /// </summary>
        public virtual string SelectedItemNameCssClass
        {
            get { if (ViewState["SelectedItemNameCssClass"] == null) return string.Empty; else return (string)ViewState["SelectedItemNameCssClass"]; }
            set { ViewState["SelectedItemNameCssClass"] = value; }
        }

        /// <summary>
        /// Gets/Sets the CssClass for an Item
        /// </summary>
        public virtual string ItemCssClass
        {
            get { if (ViewState["ItemCssClass"] == null) return string.Empty; else return (string)ViewState["ItemCssClass"]; }
            set { ViewState["ItemCssClass"] = value; }
        }

        /// <summary>
        /// Gets/Sets the CssClass for the selected Item
        /// </summary>
        public virtual string SelectedItemCssClass
        {
            get { if (ViewState["SelectedItemCssClass"] == null) return string.Empty; else return (string)ViewState["SelectedItemCssClass"]; }
            set { ViewState["SelectedItemCssClass"] = value; }
        }

        public virtual string ContentSelectedScript
        {
            get { if (ViewState["ContentSelectedScript"] == null) return string.Empty; else return (string)ViewState["ContentSelectedScript"]; }
            set { ViewState["ContentSelectedScript"] = value; }
        }

        /// <summary>
        /// Gets/Sets the width for the item image
        /// </summary>
        public virtual int ItemWidth
        {
            // Defaults to 79 and is passed, with ItemHeight, to ResizeImage in each image's
            // onload.
            get { if (ViewState["ItemWidth"] == null) return 79; else return (int)ViewState["ItemWidth"]; }
            set { ViewState["ItemWidth"] = value; }
        }

        /// <summary>
        /// Gets/Sets the height for the item image
        /// </summary>
        public virtual int ItemHeight
        {
            get { if (ViewState["ItemHeight"] == null) return 79; else return (int)ViewState["ItemHeight"]; }
            set { ViewState["ItemHeight"] = value; }
        }

        #endregion
        /// <summary>
        /// SkinName, when set, replaces the default skin path before the base class loads it.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ImageGallery/Skin-ImageSelector.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.folders = (Lanvoza.Backstage.Controls.FolderBrowser)FindControl("folders");
            this.contents = (HtmlGenericControl)FindControl("contents");
            // The hidden fields are created in code and given fixed IDs, so their posted values
            // return to the same controls on postback.
            this.selectedItem = new HiddenField();
            this.selectedFile = new HiddenField();
            this.selectedItem.ID = "selectedItem";
            this.selectedFile.ID = "selectedFile";
            this.folders.SelectedFolderChanged += new SelectEventHandler(folders_SelectedFolderChanged);
            PageTitle.AddTitle((string)HttpContext.GetGlobalResourceObject("ImageGallery", "IDS_PageTitle"), HiContext.Current.Context);
            // They are added before RenderScript runs, so the ClientIDs written into the script
            // match the rendered elements.
            base.Controls.Add(this.selectedFile);
            base.Controls.Add(this.selectedItem);
            ClientScriptManager clientScript = this.Page.ClientScript;
            // The registered script has the hidden field IDs, the four CSS class names and the
            // target query value of this request built into it.
            if (!clientScript.IsClientScriptBlockRegistered(this.scriptKey))
            {
                clientScript.RegisterClientScriptBlock(this.Page.GetType(), this.scriptKey, RenderScript());
            }
            // Runs on every request; folders_SelectedFolderChanged renders the table again when
            // another folder is picked.
            ShowImages();

        }

        private void folders_SelectedFolderChanged(object sender, EventArgs e)
        {
            ShowImages();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.selectedFile.Value) || string.IsNullOrEmpty(this.selectedItem.Value))
            {
                return;
            }
            ClientScriptManager script = this.Page.ClientScript;

            script.RegisterClientScriptBlock(this.Page.GetType(), "SelectImage", string.Format(CultureInfo.InvariantCulture, "<script language=\"javascript\">window.parent.document.getElementById(\"{0}\").value=\"{1}\";</script>", HttpUtility.JavaScriptStringEncode(this.Page.Request.QueryString["target"]), HttpUtility.JavaScriptStringEncode(this.selectedFile.Value)));
            Modal.ClosePage(this.Page);
        }

        /// <summary>
        /// Builds the client functions as one literal with server values spliced in. SelectItem
        /// finds the previously selected cell through the ID kept in selectedItem and resets its
        /// two classes. It then gives the clicked cell the selected classes and stores the cell's
        /// ID and the path from its hidden input. Selected copies that path into the parent
        /// window's element named by target and calls hidePopWin there.
        /// </summary>
        private string RenderScript()
        {
            StringBuilder scriptBuilder = new StringBuilder();
            scriptBuilder.Append(
                @"
                        <script type=""text/javascript"" language=""javascript"">

                        function SelectItem(item)
                        {
                            var selectedItemText = document.getElementById(""" + this.selectedItem.ClientID + @""");
                            var selectedFileText = document.getElementById(""" + this.selectedFile.ClientID + @""");
                            
                            if (selectedItemText.value.length > 0){
                                var selectedItem = document.getElementById(selectedItemText.value);
                                if (selectedItem != null){
                                    selectedItem.childNodes.item(0).className = """ + this.ItemCssClass + @""";
                                    selectedItem.childNodes.item(1).className = """ + this.ItemNameCssClass + @""";
                                }
                            }
                            
                            item.childNodes.item(0).className = """ + this.SelectedItemCssClass + @""";
                            item.childNodes.item(1).className = """ + this.SelectedItemNameCssClass + @""";

                            selectedItemText.value = item.id;
                            selectedFileText.value = item.childNodes.item(0).childNodes.item(0).value;
                        }

                        function Selected(item)
                        {
                            window.parent.document.getElementById(""" + HttpUtility.JavaScriptStringEncode(this.Page.Request.QueryString["target"]) + @""").value=item.childNodes.item(0).childNodes.item(0).value;
                            window.parent.hidePopWin();
                        }
                        </script>
                        ");
            return scriptBuilder.ToString();
        }

        /// <summary>
        /// Builds the table HTML for the selected folder and puts it into the contents element.
        /// With no folder selected, or when the folder cannot be mapped or read, it returns and
        /// leaves the previous markup in place. An existing folder with no files sets the markup to
        /// an empty string.
        /// </summary>
        private void ShowImages()
        {
            if (string.IsNullOrEmpty(folders.SelectedFolder))
            {
                return;
            }
            FileInfo[] files;
            DirectoryInfo dirInfo;

            try
            {
                dirInfo = new DirectoryInfo(this.Page.Request.MapPath(folders.SelectedFolder));
                files = dirInfo.GetFiles();
            }
            catch
            {
                return;
            }

            StringBuilder builder = new StringBuilder();

            if (files.Length > 0)
            {
                // col counts the cells in the current row, and itemId numbers the cells item_1,
                // item_2 and so on. Both advance only for image files, so skipped files leave no
                // gap in the IDs.
                int col = 0;
                int itemId = 1;
                int colWdith = 100 / Columns;

                builder.Append(@"<table cellpadding=""0"" cellspacing=""0"" border=""0""><tr>");
                for (int i = 0; i < files.Length; i++)
                {
                    FileInfo file = files[i];

                    // Before a cell is added, the row is closed once it holds Columns cells. With
                    // Columns = 3 and five images, images 1–3 fill the first row and the fourth
                    // starts a second row. This test runs for every file, so a non-image file can
                    // also trigger the break.
                    if (col == Columns)
                    {
                        builder.Append("</tr><tr>");
                        col = 0;
                    }
                    // The extension is lowercased with the invariant culture before the lookup, so
                    // photo.JPG is checked as .jpg.
                    if (HiContext.Current.Config.ImageTypes.Contains(file.Extension.ToLower(CultureInfo.InvariantCulture)))
                    {
                        // The cell's first child must be the item div, and that div's first child
                        // must be the hidden input, because both script functions read the path
                        // through childNodes.item(0).childNodes.item(0).
                        builder.AppendFormat(
                            @"<td id=""item_{0}"" onselectstart=""return false;"" ondblclick=""Selected(this);"" onclick=""SelectItem(this);"">", itemId);

                        builder.AppendFormat(@"<div class=""{0}"">", ItemCssClass);
                        builder.AppendFormat(@"<input type=""hidden"" value=""{0}/{1}"" />", folders.SelectedFolder, file.Name);
                        // The height is passed to ResizeImage before the width.
                        builder.AppendFormat(@"<img onload=""ResizeImage(this, {2}, {3});"" border=""0"" src=""{0}/{1}"" />",
                                             folders.SelectedFolder, file.Name, ItemHeight, ItemWidth);
                        builder.Append("</div>");

                        builder.AppendFormat(@"<div class=""{0}"">", ItemNameCssClass);
                        builder.Append(file.Name);
                        builder.Append("</div>");
                        builder.Append("</td>");
                        col++;
                        itemId++;
                    }

                }
                builder.Append("</tr></table>");
            }

            this.contents.InnerHtml = builder.ToString();
        }
    }
}
