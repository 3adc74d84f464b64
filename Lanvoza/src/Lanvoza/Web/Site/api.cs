/*
 * Serves a SOAP web service through which a client reads catalog reference tables and products and
 * pushes products and images into the store. The lookup methods each hand a table name to
 * ProductCatalog. UploadProduct and UpdateProduct first turn line-based key=value text into a
 * ProductInfo through ConvertToProduct, then pass it on with the SKU, attribute and image tables.
 * The image methods decode posted bytes into a bitmap, save it under the site's image prefix and
 * return the relative URLs they wrote, the product variant in the same key=value form that
 * ConvertToProduct reads.
 */
using System;
using System.Web;
using System.Web.Services;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Collections.Generic;
using Microsoft.Web.Services3;
using Lanvoza.SystemServices;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Site
{
    /// <summary>
    /// PolicyAttribute from Microsoft.Web.Services3 applies the named WSE policy to every web
    /// method of this class.
    /// </summary>
    [WebService(Namespace = "http://www.shopservice.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [PolicyAttribute("HiServerPolicy")]
    public class api : System.Web.Services.WebService
    {
        [WebMethod]
        public bool TestConnection()
        {
            // Returns true without further work, so a successful call only confirms that the
            // service and its policy accepted the request.
            return true;
        }

        [WebMethod]
        public string GetSettings()
        {
            SiteSettings setting = SiteSettingsManager.GetSiteSettings();

            // The reply is the site URL, a semicolon, then the version info text.
            return setting.SiteUrl + ";" + SiteStatistics.LanvozaVersionInfo;
        }

        [WebMethod]
        public DataSet GetSuppliers()
        {
            return ProductCatalog.GetDataByTableName("Lanvoza_Suppliers");
        }

        [WebMethod]
        public DataSet GetProductTypes()
        {
            return ProductCatalog.GetDataByTableName("Lanvoza_ProductTypes");
        }

        [WebMethod]
        public DataSet GetBrandCategories()
        {
            return ProductCatalog.GetDataByTableName("Lanvoza_BrandCategories");
        }

        [WebMethod]
        public DataSet GetCategories()
        {
            return ProductCatalog.GetDataByTableName("Lanvoza_Categories");
        }

        [WebMethod]
        public DataSet GetAttributes()
        {
            return ProductCatalog.GetDataByTableName("Lanvoza_Attributes;Lanvoza_AttributeValues");
        }

        [WebMethod]
        public DataSet DownloadProducts(string query)
        {
            return ProductCatalog.GetProductByQuery(query);
        }

        [WebMethod]
        public bool UploadProduct(string productInfo, DataTable productSKUs, DataTable productAttributes, DataTable productImages)
        {
            // ConvertToProduct runs before the catalog call, so a malformed productInfo throws
            // here and nothing is uploaded.
            return ProductCatalog.UploadProduct(this.ConvertToProduct(productInfo), productSKUs, productAttributes, productImages);
        }

        [WebMethod]
        public bool UpdateProduct(string productInfo, DataTable productSKUs, DataTable productAttributes, DataTable productImages)
        {
            return ProductCatalog.UpdateProduct(this.ConvertToProduct(productInfo), productSKUs, productAttributes, productImages);
        }

        /// <summary>
        /// Reads productInfo line by line and splits each line at its first "=", so "Title=a=b"
        /// gives key "Title" and value "a=b". A line with no "=" makes Substring throw, and a
        /// repeated key makes Dictionary.Add throw.
        /// </summary>
        private ProductInfo ConvertToProduct(string productInfo)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            StringReader reader = new StringReader(productInfo);
            string line = reader.ReadLine();
            int separatorIndex;
            while (line != null)
            {
                separatorIndex = line.IndexOf("=");
                data.Add(line.Substring(0, separatorIndex), line.Substring(separatorIndex + 1));
                line = reader.ReadLine();
            }

            ProductInfo product = new ProductInfo();
            // Keys that are absent leave the ProductInfo defaults in place. The int, decimal and
            // bool parses throw FormatException on bad text, and the numeric parses use the
            // current culture.
            if (data.ContainsKey("TypeId"))
            {
                product.TypeId = int.Parse(data["TypeId"]);
            }
            if (data.ContainsKey("BrandId"))
            {
                product.BrandId = int.Parse(data["BrandId"]);
            }
            if (data.ContainsKey("CategoryId"))
            {
                product.CategoryId = int.Parse(data["CategoryId"]);
            }

            if (data.ContainsKey("CostPrice"))
            {
                product.CostPrice = decimal.Parse(data["CostPrice"]);
            }
            if (data.ContainsKey("Description"))
            {
                // The text arrives one entry per line, so line breaks inside a value are sent as
                // the literal characters \r\n and restored to a real CRLF here.
                product.Description = data["Description"].Replace("\\r\\n", "\r\n");
            }
            if (data.ContainsKey("Hotsale"))
            {
                product.Hotsale = bool.Parse(data["Hotsale"]);
            }
            if (data.ContainsKey("InFocusImageUrl"))
            {
                product.InFocusImageUrl = data["InFocusImageUrl"];
            }
            if (data.ContainsKey("Latest"))
            {
                product.Latest = bool.Parse(data["Latest"]);
            }
            if (data.ContainsKey("MarketPrice"))
            {
                product.MarketPrice = decimal.Parse(data["MarketPrice"]);
            }
            if (data.ContainsKey("Meta_Description"))
            {
                product.Meta_Description = data["Meta_Description"];
            }
            if (data.ContainsKey("Meta_Keywords"))
            {
                product.Meta_Keywords = data["Meta_Keywords"];
            }
            if (data.ContainsKey("ProductId"))
            {
                // Unlike the other integer fields, ProductId goes through Globals.SafeInt with a
                // fallback of 0 rather than int.Parse.
                product.ProductId = Globals.SafeInt(data["ProductId"], 0);
            }
            if (data.ContainsKey("ProductName"))
            {
                product.ProductName = data["ProductName"];
            }
            if (data.ContainsKey("MinQuantity"))
            {
                product.MinQuantity = int.Parse(data["MinQuantity"]);
            }
            if (data.ContainsKey("QuantityLimit"))
            {
                product.QuantityLimit = int.Parse(data["QuantityLimit"]);
            }
            if (data.ContainsKey("Recommended"))
            {
                product.Recommended = bool.Parse(data["Recommended"]);
            }
            if (data.ContainsKey("SalePrice"))
            {
                product.SalePrice = decimal.Parse(data["SalePrice"]);
            }
            if (data.ContainsKey("ShortDescription"))
            {
                product.ShortDescription = data["ShortDescription"].Replace("\\r\\n", "\r\n");
            }
            if (data.ContainsKey("SKU"))
            {
                product.SKU = data["SKU"];
            }
            if (data.ContainsKey("SpecialOffer"))
            {
                product.SpecialOffer = bool.Parse(data["SpecialOffer"]);
            }
            if (data.ContainsKey("Stock"))
            {
                product.Stock = int.Parse(data["Stock"]);
            }
            if (data.ContainsKey("SupplierId"))
            {
                product.SupplierId = int.Parse(data["SupplierId"]);
            }
            if (data.ContainsKey("ThumbnailsUrl"))
            {
                product.ThumbnailsUrl = data["ThumbnailsUrl"];
            }
            if (data.ContainsKey("Title"))
            {
                product.Title = data["Title"];
            }
            if (data.ContainsKey("Unit"))
            {
                product.Unit = data["Unit"];
            }
            if (data.ContainsKey("Upselling"))
            {
                product.Upselling = bool.Parse(data["Upselling"]);
            }
            if (data.ContainsKey("Weight"))
            {
                product.Weight = int.Parse(data["Weight"]);
            }
            if (data.ContainsKey("VistiCounts"))
            {
                product.VistiCounts = int.Parse(data["VistiCounts"]);
            }
            if (data.ContainsKey("DisplaySequence"))
            {
                product.DisplaySequence = int.Parse(data["DisplaySequence"]);
            }
            data.Clear();
            return product;
        }

        [WebMethod]
        public string UploadAlbumImage(byte[] fs, string filename)
        {
            // Path.GetFileName drops any directory part, so "a/b/c.png" becomes "c.png". A name
            // that is empty or made only of dots is replaced by a 32-hex-digit GUID plus ".jpg".
            filename = Path.GetFileName(filename);
            if (string.IsNullOrEmpty(filename) || filename.Trim('.').Length == 0)
            {
                filename = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture) + ".jpg";
            }

            // The URL is relative to the application path, which is prepended only when it is
            // mapped to a disk path for saving.
            string url = HiContext.Current.SiteSettings.ImageUrlPrefix + "Album/" + filename;

            using (MemoryStream ms = new MemoryStream(fs))
            {
                // The Bitmap constructor throws if the bytes are not a readable image, and then no
                // file is written.
                using (Bitmap img = new Bitmap(ms))
                {
                    // Save with only a path picks the output format from the bitmap itself, not
                    // from the file extension.
                    img.Save(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + url));
                }
            }

            return url;
        }

        [WebMethod]
        public string UploadProductImage(byte[] fs, string filename)
        {
            filename = Path.GetFileName(filename);
            if (string.IsNullOrEmpty(filename) || filename.Trim('.').Length == 0)
            {
                filename = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture) + ".jpg";
            }

            SiteSettings settings = HiContext.Current.SiteSettings;
            // The same file name is used in three folders, and the thumbnail also gets an "x_"
            // prefix, so a later upload with the same name overwrites all three files.
            string albumImgUrl = settings.ImageUrlPrefix + "Album/" + filename;
            string originalImgUrl = settings.ImageUrlPrefix + "Original/" + filename;
            string thumbnailImageUrl = settings.ImageUrlPrefix + "Thumbnails/x_" + filename;

            using (MemoryStream ms = new MemoryStream(fs))
            {
                using (Bitmap img = new Bitmap(ms))
                {
                    img.Save(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + albumImgUrl));

                    img.Save(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + originalImgUrl));

                    // An image within both configured thumbnail limits is copied unchanged. For
                    // example, with limits of 160 by 160, an image of 120 by 100 is saved as is,
                    // while 800 by 600 goes to ResizeImage.
                    if (img.Height <= settings.ProductThumbnailPictureHeight && img.Width <= settings.ProductThumbnailPictureWidth)
                    {
                        img.Save(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + thumbnailImageUrl));
                    }
                    else
                    {
                        // ResizeImage receives the original byte stream with height before width
                        // and JPEG as the format, and its result is wrapped in a new Bitmap for
                        // saving.
                        using (Bitmap thumb = new Bitmap(ResourcesHelper.ResizeImage(ms, settings.ProductThumbnailPictureHeight, settings.ProductThumbnailPictureWidth, ImageFormat.Jpeg)))
                        {
                            thumb.Save(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + thumbnailImageUrl));
                        }
                    }
                }
            }

            // The keys match those ConvertToProduct reads, so the returned text can be put into
            // productInfo. The album URL is saved but not returned.
            return string.Format("InFocusImageUrl={0}|ThumbnailsUrl={1}", originalImgUrl, thumbnailImageUrl);
        }
    }
}
