/*
 * Imports products in bulk from an uploaded CSV file in one of four layouts, chosen by four radio
 * buttons. AttachChildControls finds the template's controls and wires the upload button.
 * btnUpload_Click then splits the file into records and builds each product in three steps:
 * FillProductInfo supplies the form-wide category, brand, supplier and flags, one
 * FillProductOf…Info method maps that layout's columns, and CheckProductInfo checks the result.
 * Products that pass go to ProductCatalog.AddProduct one by one. All branches share success and
 * failure counters and a running display sequence, and a single ShowMsg reports the outcome.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Every field below is filled from the template by AttachChildControls, which must run before
    /// btnUpload_Click uses them.
    /// </summary>
    [PrivilegeCheck(Privilege.ProductBatchUpload), ParseChildren(true)]
    public class ProductBatchUpload : AdminFramedTemplatedWebControl
    {
        private IButton btnDown;
        private IButton btnUpload;
        /// <summary>
        /// The five check boxes hold flags that FillProductInfo copies onto every imported product.
        /// Recommended, new, hot, special offer and on-sale apply to the whole upload, not per row.
        /// </summary>
        private System.Web.UI.WebControls.CheckBox ckbHot;
        private System.Web.UI.WebControls.CheckBox ckbIsSell;
        private System.Web.UI.WebControls.CheckBox ckbNew;
        private System.Web.UI.WebControls.CheckBox ckbRecommend;
        private System.Web.UI.WebControls.CheckBox ckbSpecial;
        /// <summary>
        /// Each drop-down's selection is copied onto every product, and only when it has a value.
        /// The category selection must be present or the upload stops before reading the file.
        /// </summary>
        private BrandCategoriesDropDownList dropBrandCategories;
        private ProductCategoriesDropDownList dropCategories;
        private SupplierDropDownList dropSuppliers;
        private FileUpload fileUpload;
        /// <summary>
        /// When checked, the file is read as tab-separated rows mapped by FillProductOfLanvozaInfo.
        /// This branch is tested first in btnUpload_Click.
        /// </summary>
        private System.Web.UI.WebControls.RadioButton rdbtnUploadType;
        /// <summary>
        /// When checked, comma-separated lines starting with "-1," are mapped by
        /// FillProductOfPaiPaiInfo.
        /// </summary>
        private System.Web.UI.WebControls.RadioButton rdbtnUploadTypePaipai;
        /// <summary>
        /// When checked, the whole file is split into quote-led records and matched against a
        /// regular expression, then mapped by FillProductOfTaobaoInfo.
        /// </summary>
        private System.Web.UI.WebControls.RadioButton rdbtnUploadTypeTaobao;
        /// <summary>
        /// When checked, only comma-separated lines ending in ",,0,0,0,0,0" are mapped by
        /// FillProductOfYiquInfo.
        /// </summary>
        private System.Web.UI.WebControls.RadioButton rdbtnUploadTypeYiQu;

        /// <summary>
        /// Looks each control up by its template ID. The explicit casts throw InvalidCastException
        /// if the control with that ID has another type. A missing ID leaves the field null, so the
        /// first use of that field fails.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.btnDown = ButtonManager.Create(this.FindControl("btnDown"));
            this.btnUpload = ButtonManager.Create(this.FindControl("btnUpload"));
            this.fileUpload = (FileUpload) this.FindControl("FileUpload");
            this.rdbtnUploadType = (System.Web.UI.WebControls.RadioButton) this.FindControl("rdbtnUploadType");
            this.rdbtnUploadTypeTaobao = (System.Web.UI.WebControls.RadioButton) this.FindControl("rdbtnUploadTypeTaobao");
            this.rdbtnUploadTypePaipai = (System.Web.UI.WebControls.RadioButton) this.FindControl("rdbtnUploadTypePaipai");
            this.rdbtnUploadTypeYiQu = (System.Web.UI.WebControls.RadioButton) this.FindControl("rdbtnUploadTypeYiQu");
            this.dropCategories = (ProductCategoriesDropDownList) this.FindControl("dropCategories");
            this.dropBrandCategories = (BrandCategoriesDropDownList) this.FindControl("dropBrandCategories");
            this.dropSuppliers = (SupplierDropDownList) this.FindControl("dropSuppliers");
            this.ckbRecommend = (System.Web.UI.WebControls.CheckBox) this.FindControl("ckbRecommend");
            this.ckbNew = (System.Web.UI.WebControls.CheckBox) this.FindControl("ckbNew");
            this.ckbHot = (System.Web.UI.WebControls.CheckBox) this.FindControl("ckbHot");
            this.ckbSpecial = (System.Web.UI.WebControls.CheckBox) this.FindControl("ckbSpecial");
            this.ckbIsSell = (System.Web.UI.WebControls.CheckBox) this.FindControl("ckbIsSell");
            // The handler is attached on every request, postbacks included, so the Click raised by
            // a postback reaches btnUpload_Click.
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
            // Defaults are applied only on first load: the plain tab-separated layout is selected,
            // the lists are bound and the on-sale box is ticked. On postback this is skipped, so
            // the user's posted choices are not overwritten.
            if (!base.Page.IsPostBack)
            {
                this.rdbtnUploadType.Checked = true;
                this.dropCategories.DataBind();
                this.dropBrandCategories.DataBind();
                this.dropSuppliers.DataBind();
                this.ckbIsSell.Checked = true;
            }
        }

        /// <summary>
        /// Accepts a product only if its name is non-empty, its sale price is not exactly 0, and
        /// its SKU holds no ASCII comma, full-width comma or single quote. Negative prices pass.
        /// Every caller fills an empty SKU before calling, so SKU is never empty here. Example: SKU
        /// "A,1" is rejected, and "A-1" passes.
        /// </summary>
        private bool CheckProductInfo(ProductInfo product)
        {
            if (string.IsNullOrEmpty(product.ProductName))
            {
                return false;
            }
            if (product.SalePrice == 0M)
            {
                return false;
            }
            if ((product.SKU.IndexOf(",") != -1) || (product.SKU.IndexOf("，") != -1))
            {
                return false;
            }
            if (product.SKU.IndexOf("'") != -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a new ProductInfo on each call, and the layout mappers then mutate it. A fresh
        /// object per record keeps one row's values from leaking into the next.
        /// </summary>
        private ProductInfo FillProductInfo()
        {
            ProductInfo info = new ProductInfo();
            // An unselected category leaves CategoryId at its default. btnUpload_Click refuses to
            // start when no category is selected, so during an import this is always set.
            if (this.dropCategories.SelectedValue.HasValue)
            {
                info.CategoryId = this.dropCategories.SelectedValue.Value;
            }
            if (this.dropBrandCategories.SelectedValue.HasValue)
            {
                info.BrandId = new int?(this.dropBrandCategories.SelectedValue.Value);
            }
            if (this.dropSuppliers.SelectedValue.HasValue)
            {
                info.SupplierId = new int?(this.dropSuppliers.SelectedValue.Value);
            }
            info.Recommended = this.ckbRecommend.Checked;
            info.Latest = this.ckbNew.Checked;
            info.Hotsale = this.ckbHot.Checked;
            info.SpecialOffer = this.ckbSpecial.Checked;
            info.Upselling = this.ckbIsSell.Checked;
            // The timestamp is taken per record, so products from one upload can carry slightly
            // different added dates.
            info.AddedDate = DateTime.Now;
            return info;
        }

        /// <summary>
        /// Maps a tab-separated row of exactly 14 columns, indexes 0 to 13. The caller throws for
        /// more than 14 columns. Fewer raise IndexOutOfRangeException here, which the caller counts
        /// as a failed row.
        /// </summary>
        private ProductInfo FillProductOfLanvozaInfo(ProductInfo productToAdd, string[] aryline)
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            // SKU, name and the other text fields lose one pair of surrounding quotes and are then
            // HTML-encoded. The other three mappers do not encode.
            productToAdd.SKU = Globals.HtmlEncode(this.TrimQuotes(aryline[0]));
            productToAdd.ProductName = Globals.HtmlEncode(this.TrimQuotes(aryline[1]));
            // Unlike its neighbours, the short description is HTML-encoded without TrimQuotes, so
            // surrounding quotes are kept in it.
            productToAdd.ShortDescription = Globals.HtmlEncode(aryline[2]);
            // Doubled quotes, as CSV escapes them, are collapsed to single quotes before the outer
            // quotes are trimmed. Example: "say ""hi""" becomes say "hi".
            productToAdd.Description = Globals.HtmlEncode(this.TrimQuotes(aryline[3].Replace("\"\"", "\"")));
            productToAdd.Title = Globals.HtmlEncode(this.TrimQuotes(aryline[4]));
            productToAdd.Meta_Description = Globals.HtmlEncode(this.TrimQuotes(aryline[5]));
            productToAdd.Meta_Keywords = Globals.HtmlEncode(this.TrimQuotes(aryline[6]));
            productToAdd.Unit = Globals.HtmlEncode(this.TrimQuotes(aryline[7]));
            // Weight is set only when column 8 is a positive integer. Otherwise it stays unset.
            if (Globals.SafeInt(aryline[8], 0) > 0)
            {
                productToAdd.Weight = new int?(Convert.ToInt32(this.TrimQuotes(aryline[8])));
            }
            if (!string.IsNullOrEmpty(aryline[9]))
            {
                // Column 9 is a bare file name under the site's Original folder. Example: with
                // ImageUrlPrefix "/Storage/" and "a.jpg", InFocusImageUrl becomes
                // "/Storage/Original/a.jpg".
                productToAdd.InFocusImageUrl = siteSettings.ImageUrlPrefix + "Original/" + this.TrimQuotes(aryline[9]);
            }
            productToAdd.CostPrice = new decimal?(Globals.SafeDecimal(this.TrimQuotes(aryline[10]), 0M));
            productToAdd.MarketPrice = new decimal?(Globals.SafeDecimal(this.TrimQuotes(aryline[11]), 0M));
            // Column 12 is the sale price. A result of 0 here is what CheckProductInfo later
            // rejects.
            productToAdd.SalePrice = Globals.SafeDecimal(this.TrimQuotes(aryline[12]), 0M);
            // Stock is set only for a positive integer. Otherwise it keeps its default, which the
            // caller turns into 100 when it is 0.
            if (Globals.SafeInt(aryline[13], 0) > 0)
            {
                productToAdd.Stock = Convert.ToInt32(aryline[13]);
            }
            if (!string.IsNullOrEmpty(productToAdd.InFocusImageUrl))
            {
                // The thumbnail takes the last path segment of the main image with an "x_" prefix.
                // Example: "/Storage/Original/a.jpg" gives "/Storage/Thumbnails/x_a.jpg".
                productToAdd.ThumbnailsUrl = siteSettings.ImageUrlPrefix + "Thumbnails/x_" + productToAdd.InFocusImageUrl.Substring(productToAdd.InFocusImageUrl.LastIndexOf("/") + 1);
            }
            return productToAdd;
        }

        /// <summary>
        /// The caller strips the leading "-1," before splitting on commas, so column 0 is the name.
        /// Column 5 is the stock, 9 the price, 23 the image path and 24 the description. A short
        /// row throws IndexOutOfRangeException, which the caller counts as a failure.
        /// </summary>
        private ProductInfo FillProductOfPaiPaiInfo(ProductInfo productToAdd, string[] aryline)
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            productToAdd.ProductName = this.TrimQuotes(aryline[0]);
            productToAdd.Description = this.TrimQuotes(aryline[0x18]).Replace("\"\"", "\"");
            string textToAdd = string.Empty;
            if (!string.IsNullOrEmpty(aryline[0x17]))
            {
                // The image field is a backslash-separated path, and only its last segment is
                // kept. Example: "pics\a.jpg" gives "a.jpg". The same name feeds both the original
                // and thumbnail URLs.
                textToAdd = this.TrimQuotes(aryline[0x17]).Substring(this.TrimQuotes(aryline[0x17]).LastIndexOf(@"\") + 1);
                productToAdd.InFocusImageUrl = siteSettings.ImageUrlPrefix + "Original/" + textToAdd;
            }
            // decimal.Parse uses the current culture and throws on an empty or non-numeric price,
            // which makes the whole row fail.
            productToAdd.SalePrice = decimal.Parse(this.TrimQuotes(aryline[9]));
            // An empty stock field leaves Stock at its default, and the caller replaces 0 with
            // 100.
            if (!string.IsNullOrEmpty(this.TrimQuotes(aryline[5])))
            {
                productToAdd.Stock = int.Parse(this.TrimQuotes(aryline[5]));
            }
            if (!string.IsNullOrEmpty(textToAdd))
            {
                productToAdd.ThumbnailsUrl = siteSettings.ImageUrlPrefix + "Thumbnails/x_" + textToAdd;
            }
            return productToAdd;
        }

        /// <summary>
        /// Maps one record matched by the Taobao pattern. Groups are named f1..f39 by field
        /// position. f1 is the name, f8 the price, f10 the stock, f25 the description, and f36 (or
        /// f26 as a fallback) the image. When the pattern did not match, every group is empty and
        /// decimal.Parse of f8 throws. The caller counts that record as failed.
        /// </summary>
        private ProductInfo FillProductOfTaobaoInfo(ProductInfo productToAdd, Match m)
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            // Description, image and name are set before the price parse at f8. If that parse
            // throws, this partly filled object is dropped and the caller builds a new one for the
            // next record.
            productToAdd.Description = m.Groups["f25"].Value;
            if (!string.IsNullOrEmpty(productToAdd.Description))
            {
                productToAdd.Description = productToAdd.Description.Replace("\"\"", "\"");
                productToAdd.Description = this.Trim(productToAdd.Description);
            }
            // f36 is captured inside quotes in the pattern, so it needs no trimming. The f26
            // fallback is unquoted in the pattern and may still carry quote characters, so it goes
            // through Trim.
            string imageField = m.Groups["f36"].Value;
            if (string.IsNullOrEmpty(imageField))
            {
                imageField = m.Groups["f26"].Value;
                imageField = this.Trim(imageField);
            }
            if (!string.IsNullOrEmpty(imageField))
            {
                // A value ending in ';' is a list, and only its first entry is used. Example:
                // "abc:0:0:|;def:0:0:|;" splits to "abc:0:0:|", which the replacement turns into
                // "abc.jpg".
                if (imageField.EndsWith(";"))
                {
                    string[] imageEntries = imageField.Split(new char[] { ';' });
                    string firstImage = imageEntries[0].Replace(":0:0:|", ".jpg");
                    // Everything from the first "http:" onward is cut off, leaving only the text
                    // before it as the file name.
                    if (firstImage.Contains("http:"))
                    {
                        firstImage = firstImage.Substring(0, firstImage.IndexOf("http:"));
                    }
                    productToAdd.InFocusImageUrl = siteSettings.ImageUrlPrefix + "Original/" + firstImage;
                }
                else
                {
                    // A value not ending in ';' is used whole as the file name.
                    productToAdd.InFocusImageUrl = siteSettings.ImageUrlPrefix + "Original/" + imageField;
                }
            }
            productToAdd.ProductName = m.Groups["f1"].Value;
            if (!string.IsNullOrEmpty(productToAdd.ProductName))
            {
                productToAdd.ProductName = this.Trim(productToAdd.ProductName);
            }
            // With no match or an empty f8, decimal.Parse throws. The caller catches this and
            // records the record index as failed.
            productToAdd.SalePrice = decimal.Parse(m.Groups["f8"].Value);
            if (!string.IsNullOrEmpty(m.Groups["f10"].Value))
            {
                // int.Parse throws on a non-integer stock, failing the record. An empty f10
                // instead gets the default of 100.
                productToAdd.Stock = int.Parse(m.Groups["f10"].Value);
            }
            else
            {
                productToAdd.Stock = 100;
            }
            if (!string.IsNullOrEmpty(productToAdd.InFocusImageUrl))
            {
                productToAdd.ThumbnailsUrl = siteSettings.ImageUrlPrefix + "Thumbnails/x_" + productToAdd.InFocusImageUrl.Substring(productToAdd.InFocusImageUrl.LastIndexOf("/") + 1);
            }
            return productToAdd;
        }

        /// <summary>
        /// The line was split on every comma, so a product name that contains commas spreads over
        /// several columns. The loop rejoins columns from index 1 until one parses as an integer.
        /// That column's index then anchors all later offsets: stock at index+1, price at index+4,
        /// description from index+5.
        /// </summary>
        private ProductInfo FillProductOfYiquInfo(ProductInfo productToAdd, string[] aryline)
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            int index = 1;
            string productName = this.TrimQuotes(aryline[0]);
            int number;
            // If no column parses as an integer, index runs past the array and throws
            // IndexOutOfRangeException, which the caller counts as a failed line.
            while (!int.TryParse(this.TrimQuotes(aryline[index]), out number))
            {
                // Example: columns "Red and "Blue" and 5 give the name Red,Blue and index 2.
                productName = productName + "," + this.TrimQuotes(aryline[index]);
                index++;
            }
            int descriptionIndex = index + 5;
            string description = this.TrimQuotes(aryline[descriptionIndex]);
            // Description columns are joined without their separating commas up to, but not
            // including, column Length-82. The image is then read at descriptionIndex+4. After the
            // loop, descriptionIndex equals the larger of index+6 and Length-82.
            for (descriptionIndex++; descriptionIndex < (aryline.Length - 0x52); descriptionIndex++)
            {
                description = description + this.TrimQuotes(aryline[descriptionIndex]);
            }
            productToAdd.Description = description.Replace("\"\"", "\"");
            if (!string.IsNullOrEmpty(aryline[descriptionIndex + 4]))
            {
                productToAdd.InFocusImageUrl = siteSettings.ImageUrlPrefix + "Original/" + this.TrimQuotes(aryline[descriptionIndex + 4]).Substring(this.TrimQuotes(aryline[descriptionIndex + 4]).LastIndexOf(@"\") + 1);
            }
            productToAdd.ProductName = productName;
            // The price sits four columns after the anchor. decimal.Parse throws on a bad value,
            // failing the line.
            productToAdd.SalePrice = decimal.Parse(this.TrimQuotes(aryline[index + 4]));
            // The emptiness test looks at the raw field, but int.Parse reads the quote-trimmed
            // one.
            if (!string.IsNullOrEmpty(aryline[index + 1]))
            {
                productToAdd.Stock = int.Parse(this.TrimQuotes(aryline[index + 1]));
            }
            if (!string.IsNullOrEmpty(productToAdd.InFocusImageUrl))
            {
                productToAdd.ThumbnailsUrl = siteSettings.ImageUrlPrefix + "Thumbnails/x_" + productToAdd.InFocusImageUrl.Substring(productToAdd.InFocusImageUrl.LastIndexOf("/") + 1);
            }
            return productToAdd;
        }

        /// <summary>
        /// Imports the uploaded file in the selected layout and reports the result. lineNumber is
        /// the physical line count, and failedRows holds the failed row numbers joined by '、'.
        /// Rows run one by one, so products already added stay added when
        /// later rows fail.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Without a posted file, only the message is shown and nothing is read.
            if (!this.fileUpload.HasFile)
            {
                this.ShowMsg("没有CSV文件", false);
            }
            else
            {
                string fileName = this.fileUpload.PostedFile.FileName;
                // Only the last three characters are compared, uppercased. So "a.csv" and "A.CsV"
                // pass, while "a.csv.txt" fails.
                if (!fileName.Substring(fileName.Length - 3, 3).ToUpper().Equals("CSV"))
                {
                    this.ShowMsg("CSV文件格式不对", false);
                }
                else
                {
                    string line;
                    string[] cols;
                    ProductInfo info;
                    Random random;
                    SKUItemCollection items;
                    SKUItem item;
                    // These counters are shared by all four branches. lineNumber is used by the
                    // three line-based layouts, and the regular-expression branch numbers records
                    // by their index instead.
                    int lineNumber = 0;
                    int failedCount = 0;
                    int successCount = 0;
                    string failedRows = string.Empty;
                    // SelectedValue is a nullable int, so this comparison stops the import when no
                    // category is chosen.
                    if (!(this.dropCategories.SelectedValue != null))
                    {
                        this.ShowMsg("请选择要上传的分类", false);
                    }
                    else
                    {
                        int contentLength = this.fileUpload.PostedFile.ContentLength;
                        byte[] buffer = new byte[contentLength];
                        Stream inputStream = this.fileUpload.PostedFile.InputStream;
                        inputStream.Read(buffer, 0, contentLength);
                        // Read above advanced the stream, so it is rewound to let the reader start
                        // from the file's first byte.
                        inputStream.Position = 0L;
                        // Encoding.Default is the system's default encoding, so files saved in
                        // another encoding can decode with garbled text.
                        StreamReader reader = new StreamReader(inputStream, Encoding.Default);
                        // New products start two past the highest existing sequence, and the value
                        // advances only after a successful add. Example: with a maximum of 10, the
                        // first product added gets 12 and the next 13, even if failed rows lie
                        // between them.
                        int displaySequence = ProductCatalog.GetMaxSequence() + 2;
                        // Only the first checked radio button's branch runs. The tab-separated
                        // layout is tested first.
                        if (this.rdbtnUploadType.Checked)
                        {
                            while ((line = reader.ReadLine()) != null)
                            {
                                lineNumber++;
                                // Line 1 is the header. Reported row numbers are lineNumber - 1, so the
                                // first data row is reported as 1.
                                if (lineNumber <= 1)
                                {
                                    continue;
                                }
                                try
                                {
                                    cols = line.Split(new char[] { '\t' });
                                    // A row with more than 14 tab-separated columns is thrown out
                                    // at once. The catch below records it as failed.
                                    if (cols.Length > 14)
                                    {
                                        throw new Exception();
                                    }
                                    info = null;
                                    info = this.FillProductInfo();
                                    info = this.FillProductOfLanvozaInfo(info, cols);
                                    // A stock of 0, whether missing or zero in the file, becomes
                                    // 100.
                                    if (info.Stock == 0)
                                    {
                                        info.Stock = 100;
                                    }
                                    info.DisplaySequence = displaySequence;
                                    if (string.IsNullOrEmpty(info.SKU))
                                    {
                                        random = new Random();
                                        info.SKU = string.Format("{0}{1}", random.Next(9).ToString() + random.Next(9) + random.Next(9) + random.Next(9) + random.Next(9), lineNumber);
                                    }
                                    // Each product gets exactly one SKU item carrying the
                                    // product's own SKU and stock.
                                    items = new SKUItemCollection();
                                    item = new SKUItem
                                    {
                                        SKU = info.SKU,
                                        Stock = info.Stock
                                    };
                                    items.Add(item);
                                    // The album entry reuses the main image's file name under the
                                    // Album folder. Example: "/Storage/Original/a.jpg" gives
                                    // "/Storage/Album/a.jpg".
                                    ArrayList imagesToAdd = new ArrayList();
                                    if (!string.IsNullOrEmpty(info.InFocusImageUrl))
                                    {
                                        imagesToAdd.Add(HiContext.Current.SiteSettings.ImageUrlPrefix + "Album/" + info.InFocusImageUrl.Substring(info.InFocusImageUrl.LastIndexOf("/") + 1));
                                    }
                                    if (!this.CheckProductInfo(info))
                                    {
                                        failedCount++;
                                        if (string.IsNullOrEmpty(failedRows))
                                        {
                                            failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                        }
                                        else
                                        {
                                            failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                        }
                                    }
                                    else
                                    {
                                        // Only a Success status counts the product and advances
                                        // displaySequence. Any other status reports the row as
                                        // failed.
                                        if (ProductCatalog.AddProduct(info, items, null, imagesToAdd, null, null) == ProductActionStatus.Success)
                                        {
                                            successCount++;
                                            displaySequence++;
                                            continue;
                                        }
                                        failedCount++;
                                        if (string.IsNullOrEmpty(failedRows))
                                        {
                                            failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                            continue;
                                        }
                                        failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                        continue;
                                    }
                                    continue;
                                }
                                catch
                                {
                                    failedCount++;
                                    if (string.IsNullOrEmpty(failedRows))
                                    {
                                        failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                    }
                                    continue;
                                }
                            }
                        }
                        else if (this.rdbtnUploadTypeTaobao.Checked)
                        {
                            // The whole file is read at once because a record can span several
                            // physical lines. Splitting at a newline followed by a quote starts
                            // each record at a line that begins with '"' and removes that quote.
                            // This is why f1 in the pattern runs up to the closing quote.
                            // records[0] is everything before the first such line, and it is
                            // skipped.
                            string input = reader.ReadToEnd();
                            string[] records = Regex.Split(input, "\n\"", RegexOptions.Multiline | RegexOptions.Compiled);
                            // Fields are lazy captures separated by tabs, with quotes around the
                            // fields the export quotes. Singleline lets '.' cross newlines, so a
                            // multi-line description stays inside f25. ExplicitCapture keeps only
                            // the named groups f1 to f39.
                            string pattern = "(?<f1>.*?)\"(\\s+)(?<f2>.*?)\\t\"(?<f3>.*?)\"(\\s+)(?<f4>.*?)\\t\"(?<f5>.*?)\"(\\s+)\"(?<f6>.*?)\"\\t\"(?<f7>.*?)\"\\t(?<f8>.*?)\\t(?<f9>.*?)\\t(?<f10>.*?)\\t(?<f11>.*?)\\t(?<f12>.*?)\\t(?<f13>.*?)\\t(?<f14>.*?)\\t(?<f15>.*?)\\t(?<f16>.*?)\\t(?<f17>.*?)\\t(?<f18>.*?)\\t(?<f19>.*?)\\t(?<f20>.*?)\\t(?<f21>.*?)\\t(?<f22>.*?)\\t\"(?<f23>.*?)\"\\t(?<f24>.*?)\\t\"(?<f25>.*?)\"\\t(?<f26>.*?)\\t\"(?<f27>.*?)\"\\t(?<f28>.*?)\\t(?<f29>.*?)\\t(?<f30>.*?)\\t(?<f31>.*?)\\t\"(?<f32>.*?)\"\\t(?<f33>.*?)\\t(?<f34>.*?)\\t(?<f35>.*?)\\t\"(?<f36>.*?)\"\\t\"(?<f37>.*?)\"\\t\"(?<f38>.*?)\"\\t\"(?<f39>.*?)\"\\t";
                            Regex regex = new Regex(pattern, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.ExplicitCapture);
                            int index = 1;
                            // Records are reported by their index in records, so the first data
                            // record is reported as 1.
                            while (index < records.Length)
                            {
                                // Match is unanchored and finds the first place in the record
                                // where the whole pattern fits. A failed match leaves every group
                                // empty.
                                Match m = regex.Match(records[index]);
                                // The base product is built outside the try, so a mapping failure
                                // drops only this record.
                                ProductInfo product = this.FillProductInfo();
                                try
                                {
                                    product = this.FillProductOfTaobaoInfo(product, m);
                                }
                                catch
                                {
                                    failedCount++;
                                    if (string.IsNullOrEmpty(failedRows))
                                    {
                                        failedRows = index.ToString(CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        failedRows = failedRows + "、" + index.ToString(CultureInfo.InvariantCulture);
                                    }
                                    index++;
                                    continue;
                                }
                                product.DisplaySequence = displaySequence;
                                if (!string.IsNullOrEmpty(product.InFocusImageUrl))
                                {
                                    // The local path is the application base directory plus the
                                    // URL after its first '/', with slashes turned into
                                    // backslashes. Example: "/Storage/Original/a.jpg" gives the
                                    // base directory plus "Storage\Original\a.jpg", and the album
                                    // path swaps "Original\" for "Album\".
                                    string path = AppDomain.CurrentDomain.BaseDirectory + product.InFocusImageUrl.Substring(product.InFocusImageUrl.IndexOf("/") + 1).Replace("/", @"\");
                                    string destFileName = path.Replace(@"Original\", @"Album\");
                                    FileInfo originalFile = new FileInfo(path);
                                    FileInfo albumFile = new FileInfo(destFileName);
                                    if (originalFile.Exists)
                                    {
                                        originalFile.MoveTo(path);
                                    }
                                    if (albumFile.Exists)
                                    {
                                        albumFile.MoveTo(destFileName);
                                    }
                                }
                                // FillProductOfTaobaoInfo sets no SKU, so here the generated SKU
                                // is suffixed with the record index rather than a line number.
                                if (string.IsNullOrEmpty(product.SKU))
                                {
                                    random = new Random();
                                    product.SKU = string.Format("{0}{1}", random.Next(9).ToString() + random.Next(9) + random.Next(9) + random.Next(9) + random.Next(9), index);
                                }
                                items = new SKUItemCollection();
                                item = new SKUItem
                                {
                                    SKU = product.SKU,
                                    Stock = product.Stock
                                };
                                items.Add(item);
                                ArrayList manyImagesToAdd = new ArrayList();
                                if (!string.IsNullOrEmpty(product.InFocusImageUrl))
                                {
                                    manyImagesToAdd.Add(HiContext.Current.SiteSettings.ImageUrlPrefix + "Album/" + product.InFocusImageUrl.Substring(product.InFocusImageUrl.LastIndexOf("/") + 1));
                                }
                                // Failure reporting matches the other branches but uses the record
                                // index. Exceptions outside the mapping call are not caught in
                                // this loop.
                                if (!this.CheckProductInfo(product))
                                {
                                    failedCount++;
                                    if (string.IsNullOrEmpty(failedRows))
                                    {
                                        failedRows = index.ToString(CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        failedRows = failedRows + "、" + index.ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                                else if (ProductCatalog.AddProduct(product, items, null, manyImagesToAdd, null, null) == ProductActionStatus.Success)
                                {
                                    successCount++;
                                    displaySequence++;
                                }
                                else
                                {
                                    failedCount++;
                                    if (string.IsNullOrEmpty(failedRows))
                                    {
                                        failedRows = index.ToString(CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        failedRows = failedRows + "、" + index.ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                                index++;
                            }
                        }
                        else if (this.rdbtnUploadTypeYiQu.Checked)
                        {
                            // Only lines after the header that end in ",,0,0,0,0,0" are imported.
                            // Other lines are skipped without counting as failures, but they still
                            // advance lineNumber, so reported numbers stay tied to physical lines.
                            while ((line = reader.ReadLine()) != null)
                            {
                                lineNumber++;
                                if ((lineNumber > 1) && line.EndsWith(",,0,0,0,0,0"))
                                {
                                    try
                                    {
                                        // A plain comma split. FillProductOfYiquInfo itself
                                        // rejoins the name columns that this split separates.
                                        cols = line.Split(new char[] { ',' });
                                        info = this.FillProductInfo();
                                        info = this.FillProductOfYiquInfo(info, cols);
                                        if (info.Stock == 0)
                                        {
                                            info.Stock = 100;
                                        }
                                        info.DisplaySequence = displaySequence;
                                        if (string.IsNullOrEmpty(info.SKU))
                                        {
                                            random = new Random();
                                            info.SKU = string.Format("{0}{1}", random.Next(9).ToString() + random.Next(9) + random.Next(9) + random.Next(9) + random.Next(9), lineNumber);
                                        }
                                        items = new SKUItemCollection();
                                        item = new SKUItem
                                        {
                                            SKU = info.SKU,
                                            Stock = info.Stock
                                        };
                                        items.Add(item);
                                        ArrayList manyImages = new ArrayList();
                                        if (!string.IsNullOrEmpty(info.InFocusImageUrl))
                                        {
                                            manyImages.Add(HiContext.Current.SiteSettings.ImageUrlPrefix + "Album/" + info.InFocusImageUrl.Substring(info.InFocusImageUrl.LastIndexOf("/") + 1));
                                        }
                                        if (!this.CheckProductInfo(info))
                                        {
                                            failedCount++;
                                            if (string.IsNullOrEmpty(failedRows))
                                            {
                                                failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                            }
                                            else
                                            {
                                                failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                            }
                                        }
                                        else if (ProductCatalog.AddProduct(info, items, null, manyImages, null, null) == ProductActionStatus.Success)
                                        {
                                            successCount++;
                                            displaySequence++;
                                        }
                                        else
                                        {
                                            failedCount++;
                                            if (string.IsNullOrEmpty(failedRows))
                                            {
                                                failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                            }
                                            else
                                            {
                                                failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        failedCount++;
                                        if (string.IsNullOrEmpty(failedRows))
                                        {
                                            failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                        }
                                        else
                                        {
                                            failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                        }
                                    }
                                }
                            }
                        }
                        else if (this.rdbtnUploadTypePaipai.Checked)
                        {
                            while ((line = reader.ReadLine()) != null)
                            {
                                lineNumber++;
                                // Only lines after the header that begin with "-1," are imported.
                                // The prefix is removed before splitting, so column 0 holds the
                                // name.
                                if ((lineNumber > 1) && line.StartsWith("-1,"))
                                {
                                    try
                                    {
                                        line = line.Substring(3);
                                        cols = line.Split(new char[] { ',' });
                                        info = this.FillProductInfo();
                                        info = this.FillProductOfPaiPaiInfo(info, cols);
                                        if (info.Stock == 0)
                                        {
                                            info.Stock = 100;
                                        }
                                        // FillProductOfPaiPaiInfo sets no SKU, so one is always
                                        // generated here from random digits and lineNumber.
                                        if (string.IsNullOrEmpty(info.SKU))
                                        {
                                            random = new Random();
                                            info.SKU = string.Format("{0}{1}", random.Next(9).ToString() + random.Next(9) + random.Next(9) + random.Next(9) + random.Next(9), lineNumber);
                                        }
                                        info.DisplaySequence = displaySequence;
                                        items = new SKUItemCollection();
                                        item = new SKUItem
                                        {
                                            SKU = info.SKU,
                                            Stock = info.Stock
                                        };
                                        items.Add(item);
                                        ArrayList imagesToAdd = new ArrayList();
                                        if (!string.IsNullOrEmpty(info.InFocusImageUrl))
                                        {
                                            imagesToAdd.Add(HiContext.Current.SiteSettings.ImageUrlPrefix + "Album/" + info.InFocusImageUrl.Substring(info.InFocusImageUrl.LastIndexOf("/") + 1));
                                        }
                                        if (!this.CheckProductInfo(info))
                                        {
                                            failedCount++;
                                            if (string.IsNullOrEmpty(failedRows))
                                            {
                                                failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                            }
                                            else
                                            {
                                                failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                            }
                                        }
                                        else
                                        {
                                            if (ProductCatalog.AddProduct(info, items, null, imagesToAdd, null, null) == ProductActionStatus.Success)
                                            {
                                                successCount++;
                                                displaySequence++;
                                                continue;
                                            }
                                            failedCount++;
                                            if (string.IsNullOrEmpty(failedRows))
                                            {
                                                failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                                continue;
                                            }
                                            failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                            continue;
                                        }
                                        continue;
                                    }
                                    catch
                                    {
                                        failedCount++;
                                        if (string.IsNullOrEmpty(failedRows))
                                        {
                                            failedRows = (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                        }
                                        else
                                        {
                                            failedRows = failedRows + "、" + (lineNumber - 1).ToString(CultureInfo.InvariantCulture);
                                        }
                                        continue;
                                    }
                                }
                            }
                        }
                        // With no failures, only the success count is shown. Otherwise the message
                        // lists the failed row numbers and the usual causes: missing name or
                        // price, duplicate or punctuated SKU, or a malformed image field.
                        if (string.IsNullOrEmpty(failedRows))
                        {
                            this.ShowMsg(string.Format("成功上传{0}件商品，无失败上传商品", successCount.ToString(CultureInfo.InvariantCulture)), true);
                        }
                        else
                        {
                            this.ShowMsg(string.Format("成功上传{0}件商品，同时 csv 中第{1}行记录的商品失败请检查商品名称、一口价是否填写;货号是否和网店中的商品货号重复;图片字段是否按要求填写;商品货号是否包含\"，\"、\",\"、\"'\"特殊符号", successCount.ToString(CultureInfo.InvariantCulture), failedRows), false, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes at most one double quote from each end, leaving inner or repeated quotes alone.
        /// Examples: "abc" in quotes becomes abc, and a lone quote becomes an empty string. A null
        /// value throws NullReferenceException.
        /// </summary>
        private string TrimQuotes(string value)
        {
            if (value.StartsWith("\""))
            {
                value = value.Substring(1);
            }
            if (value.EndsWith("\""))
            {
                value = value.Substring(0, value.Length - 1);
            }
            return value;
        }

        /// <summary>
        /// Unlike TrimQuotes, this loops until no double quote remains at either end. Example:
        /// ""x"" becomes x where TrimQuotes would leave "x". Whitespace is not removed.
        /// </summary>
        private string Trim(string value)
        {
            while (value.StartsWith("\""))
            {
                value = value.Substring(1);
            }
            while (value.EndsWith("\""))
            {
                value = value.Substring(0, value.Length - 1);
            }
            return value;
        }
    }
}
