/*
 * Lets an admin attach images to the product named by the productId query value and delete them
 * again. On the first GET it checks that the product exists, then binds the image list and the
 * image-type dropdown. The add button uploads the posted file and stores it with the chosen type
 * and description. Each nested list's delete command removes one image. Both changes rebind the
 * outer DataList through LoadImages so the page shows the new set.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 添加商品图片表单。
    /// </summary>
    [ParseChildren(true)]
    public class AddProductImages : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Outer list bound to the first table from GetProductImages; its items may each hold a
        /// nested DataList named dlstImages.
        /// </summary>
        private DataList rptImagesTypes;
        private ProductImageTypeDropDownList dropImageTypes;
        private FileUpload fileUpload;
        private TextBox txtDescription;
        private Lanvoza.Web.Controls.IButton btnAdd;
        /// <summary>
        /// Read from the query on every request, postbacks included, with 0 passed to SafeInt as
        /// the fallback.
        /// </summary>
        private int productId;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                //用 common 索引内置皮肤文件
                this.ExternalSkinFileName = "Admin/ProductCatalog/Publish/Skin-ProductImagesForm.ascx";
            }
            else
            {
                //按名称使用指定的皮肤文件
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 装载子控件
        /// </summary>
        protected override void AttachChildControls()
        {
            txtDescription = (TextBox)FindControl("txtDescription");
            fileUpload = (FileUpload)FindControl("fileUpload");
            dropImageTypes = (ProductImageTypeDropDownList)FindControl("dropImageTypes");
            rptImagesTypes = (DataList)FindControl("rptImagesTypes");
            btnAdd = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnAdd"));

            productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);

            // Hooked before any DataBind, so ItemCreated fires both for items built on the first
            // load and for items rebuilt from view state on postbacks; that lets the nested delete
            // buttons raise DeleteCommand.
            rptImagesTypes.ItemCreated += new DataListItemEventHandler(rptImagesTypes_ItemCreated);

            btnAdd.Click += new EventHandler(btnAdd_Click);

            // The existence check runs only on the first GET; a missing product throws
            // ResourceNotFoundException, with the ID formatted into the resource message using the
            // invariant culture.
            if (!Page.IsPostBack)
            {
                ProductInfo product = ProductCatalog.GetProductDetails(productId, false);
                if (product == null)
                    throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture,
                        (string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductNotFound"), productId));

                LoadImages();
                dropImageTypes.DataBind();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!fileUpload.HasFile)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ImageUrlRequired"), false);
                return;
            }

            // No selected image type gives type ID 0.
            int imageTypeId = dropImageTypes.SelectedValue != null ? dropImageTypes.SelectedValue.Value : 0;
            string fileName = string.Empty;
            try
            {
                // Any exception from the upload shows the message and stops before anything is
                // added.
                fileName = HiUploader.UploadImage(fileUpload.PostedFile);
            }
            catch
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                return;
            }

            if (ProductCatalog.AddImageToProduct(productId, new ProductImageInfo(0, productId, imageTypeId, txtDescription.Text.Trim(), fileName)))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_AddImageSuccess"), true);
                // The description box is cleared only after a successful add, so after a failure
                // the typed text stays for another try.
                txtDescription.Text = string.Empty;
                LoadImages();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_AddImageUnknowError"), false, true);
            }
        }

        private void rptImagesTypes_ItemCreated(object sender, DataListItemEventArgs e)
        {
            // Only data-bearing item types are checked; header, footer and separator items are
            // skipped, and the as-cast with its null check skips items without dlstImages.
            if (e.Item.ItemType == ListItemType.AlternatingItem
                || e.Item.ItemType == ListItemType.EditItem
                || e.Item.ItemType == ListItemType.Item
                || e.Item.ItemType == ListItemType.SelectedItem)
            {
                DataList dlstImages = e.Item.FindControl("dlstImages") as DataList;
                if (dlstImages != null)
                    dlstImages.DeleteCommand += new DataListCommandEventHandler(dlstImages_DeleteCommand);
            }
        }

        // Delete Image from product
        private void dlstImages_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // The command argument must be an integer image ID; Convert.ToInt32 throws on any
            // other text.
            int imageId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            if (ProductCatalog.RemoveImageFromProduct(productId, imageId))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeleteImageSuccess"), true);
                LoadImages();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeleteImageUnknowError"), false, true);
            }
        }

        private void LoadImages()
        {
            DataSet ds = ProductCatalog.GetProductImages(this.productId);
            rptImagesTypes.DataSource = ds.Tables[0];
            rptImagesTypes.DataBind();
        }
    }
}
