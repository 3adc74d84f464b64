/*
 * Turns plain text into digital-card inventory items for one product, where the product id comes
 * from the productId query string. Text is either typed in or loaded from an uploaded plain-text
 * file by btnOpen_Click, which only fills the text box. btnLoad_Click then builds one
 * DigitInventoryItemInfo per non-blank line through the Cards property and passes the list to
 * ProductCatalogManager.AddDigitInventoryItem. The row-format dropdown decides whether a line
 * holds a username, a password, or both. The due-date calendar sets the expiry of every item in a
 * batch.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class AddDigitInventoryItem : AdminFramedTemplatedWebControl
    {
        private Label lblProductName;
        private FileUpload file;
        private IButton btnOpen;
        private TextBox txtcontents;
        private Lanvoza.Web.Controls.Calendar calDueTime;
        private IButton btnLoad;
        private RowContentDropDownList dropRowContent;
        private IButton btnReturn;

        /// <summary>
        /// Uses the default admin skin path unless a SkinName was set, and assigns it before
        /// base.OnInit so the base class loads the right template.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-AddDigitInventoryItem.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Kept in ViewState so the referring URL captured on the first request survives every
        /// later postback, whose referrer would be this page.
        /// </summary>
        protected string ReferralLink
        {
            get
            {
                return (this.ViewState["ReferralLink"] as string);
            }
            set
            {
                this.ViewState["ReferralLink"] = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Captured only on the first GET. A browser that sends no Referer header leaves the
            // value null, and Return then uses the product list URL.
            if (!this.Page.IsPostBack)
            {
                Uri urlReferrer = this.Context.Request.UrlReferrer;
                if (urlReferrer != null)
                {
                    this.ReferralLink = urlReferrer.ToString();
                }
            }
        }

        /// <summary>
        /// Looks up the skin's child controls by ID and wires the three button handlers on every
        /// request, so postback clicks are dispatched.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.btnReturn = ButtonManager.Create(this.FindControl("btnReturn"));
            this.lblProductName = (Label) this.FindControl("lblProductName");
            this.btnLoad = ButtonManager.Create(this.FindControl("btnLoad"));
            this.file = (FileUpload) this.FindControl("file");
            this.btnOpen = ButtonManager.Create(this.FindControl("btnOpen"));
            this.txtcontents = (TextBox) this.FindControl("txtcontents");
            this.calDueTime = (Lanvoza.Web.Controls.Calendar) this.FindControl("calDueTime");
            this.dropRowContent = (RowContentDropDownList) this.FindControl("dropRowContent");
            this.btnLoad.Click += new EventHandler(this.btnLoad_Click);
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            if (!this.Page.IsPostBack)
            {
                // Defaults the expiry to one year after the current server time, and only on first
                // load so a date the user picked is not overwritten on postback.
                this.calDueTime.SelectedDate = new DateTime?(DateTime.Now.AddYears(1));
                this.LoadProduct();
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            if (this.ReferralLink != null)
            {
                HttpContext.Current.Response.Redirect(this.ReferralLink);
            }
            else
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductOnSales"));
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            // Defaults to -1 so a missing or non-numeric productId is rejected by the check below.
            int productId = Globals.SafeInt(this.Page.Request.QueryString["productId"], -1);
            if (productId < 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_PleaseSelect_ProductName"), false);
            }
            else if (this.txtcontents.Text.Trim().Length == 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_No_Contents"), false, true);
            }
            else
            {
                if (!this.calDueTime.SelectedDate.HasValue)
                {
                    // A cleared due date falls back to the form's default of one year from now.
                    this.calDueTime.SelectedDate = new DateTime?(DateTime.Now.AddYears(1));
                }
                // The due-date default above must run before this, because Cards reads
                // SelectedDate.Value for every item.
                IList<DigitInventoryItemInfo> cards = this.Cards;
                // Text made only of blank lines passes the Trim check above but yields zero items,
                // so it is reported the same way as empty text.
                if (cards.Count == 0)
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_No_Contents"), false, true);
                }
                else if (ProductCatalogManager.AddDigitInventoryItem(productId, cards))
                {
                    // The message template receives the item count. After a save the text box is
                    // cleared so the same batch is not submitted twice.
                    this.ShowMsg(string.Format((string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_Message_Add_Success"), cards.Count), true);
                    this.txtcontents.Text = string.Empty;
                }
                else
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_Add_Error"), false);
                }
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The checks run in order: no file, then a content type other than text/plain, then a
            // zero-length file. Only the first failing check shows its message.
            if ((this.file.PostedFile == null) || (this.file.PostedFile.FileName.Length == 0))
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_Select_File"), false);
            }
            else if (this.file.PostedFile.ContentType != "text/plain")
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_Select_TextFile"), false);
            }
            else if (this.file.PostedFile.ContentLength == 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_File_ExitsOrNull"), false);
            }
            else
            {
                // The upload is decoded as GB2312 and replaces the text box contents. Nothing is
                // saved until Load is clicked.
                using (StreamReader reader = new StreamReader(this.file.PostedFile.InputStream, Encoding.GetEncoding("gb2312")))
                {
                    this.txtcontents.Text = reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Runs only on the first request. A missing productId skips all of it and leaves the name
        /// label empty.
        /// </summary>
        private void LoadProduct()
        {
            if (this.Page.Request.QueryString["productId"] != null)
            {
                // Defaults to 0 here, unlike btnLoad_Click which uses -1, so a non-numeric id is
                // looked up as product 0 and then fails the not-found check.
                int productId = Globals.SafeInt(this.Page.Request.QueryString["productId"], 0);
                ProductInfo productDetails = ProductCatalog.GetProductDetails(productId, true);
                if (productDetails == null)
                {
                    throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_ProductNotFound"), new object[] { productId }));
                }
                // Only DigitalCard products may receive card items. Any other type throws the same
                // exception type as a missing product, with a separate message.
                if (productDetails.ProductType != Lanvoza.Common.ProductType.DigitalCard)
                {
                    throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_ProductType"), new object[] { productId }));
                }
                this.lblProductName.Text = productDetails.ProductName;
            }
        }

        /// <summary>
        /// Rebuilt from the text box on every read. Each non-blank line becomes one item whose ID
        /// is its 1-based line position, counted before blank lines are skipped.
        /// </summary>
        private IList<DigitInventoryItemInfo> Cards
        {
            get
            {
                IList<DigitInventoryItemInfo> items = new List<DigitInventoryItemInfo>();
                DigitInventoryItemInfo inventoryItem = null;
                if (!string.IsNullOrEmpty(this.txtcontents.Text))
                {
                    char[] separator = new char[] { '*' };
                    // CRLF is normalised to LF and each LF becomes '*', which is the split
                    // character. "a\r\n\r\nb" gives ["a","","b"] and item IDs 1 and 3. A '*'
                    // already inside a line also splits it.
                    string[] lines = this.txtcontents.Text.Replace("\r\n", "\n").Replace("\n", "*").Split(separator);
                    int productId = Globals.SafeInt(this.Page.Request.QueryString["productId"], 0);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        // Whitespace-only lines are skipped but still advance i, so later item IDs
                        // keep their original line positions.
                        if (lines[i].Trim().Length <= 0)
                        {
                            continue;
                        }
                        if (this.dropRowContent.SelectedValue == RowContent.UserNamePassword)
                        {
                            // Splits on single spaces. "user pass" gives name "user" and password
                            // "pass". "user" alone gives a null password. "user  pass" has two
                            // spaces, so the password is the empty second part.
                            string[] parts = lines[i].Trim().Split(" ".ToCharArray());
                            inventoryItem = new DigitInventoryItemInfo(i + 1, productId, parts[0].Trim(), (parts.Length > 1) ? parts[1].Trim() : null, DateTime.UtcNow, this.calDueTime.SelectedDate.Value);
                        }
                        else if (this.dropRowContent.SelectedValue == RowContent.UserName)
                        {
                            inventoryItem = new DigitInventoryItemInfo(i + 1, productId, lines[i].Trim(), string.Empty, DateTime.UtcNow, this.calDueTime.SelectedDate.Value);
                        }
                        else
                        {
                            // Any other dropdown value stores the whole trimmed line as the
                            // password with an empty username.
                            inventoryItem = new DigitInventoryItemInfo(i + 1, productId, string.Empty, lines[i].Trim(), DateTime.UtcNow, this.calDueTime.SelectedDate.Value);
                        }
                        items.Add(inventoryItem);
                    }
                }
                return items;
            }
        }
    }
}
