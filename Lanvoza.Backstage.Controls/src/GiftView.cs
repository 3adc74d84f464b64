/*
 * Binds an admin form for general gifts to gift objects in both directions. OnInit picks the skin
 * template, and AttachChildControls finds the template's fields by ID. The page then calls
 * LoadGift to fill the form from a stored gift. To save, it either calls FillGift to copy the form
 * back onto an existing gift, or reads Item to build a new GeneralGiftInfo. Text going into a gift
 * is trimmed and HTML-encoded, and text coming out is decoded, except the rich-text description.
 * Stock, Unit and Weight work even when the template omits those boxes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FredCK.FCKeditorV2;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    public class GiftView : AdminTemplatedWebControl
    {
        GeneralGiftInfo gift;

        /// <summary>
        /// Rows that DisplayControl shows or hides. Each one may be absent from a template, so
        /// every use is null-checked.
        /// </summary>
        HtmlTableRow tblrStock;
        HtmlTableRow tblrUnit;
        HtmlTableRow tblrWeight;

        TextBox txtGiftName;
        TextBox txtSKU;
        TextBox txtWeight;

        TextBox txtExchangePoints;
        TextBox txtStock;
        TextBox txtFaceValue;
        TextBox txtCostPrice;
        TextBox txtMarketPrice;
        TextBox txtSalePrice;
        TextBox txtUnit;
        TextBox txtShortDescription;

        FCKeditor fcDescription;

        FileUpload imageUpload;

        TextBox txtGiftTitle;
        TextBox txtTitleDescription;
        TextBox txtTitleKeywords;

        /// <summary>
        /// Uses SkinName when one is set, otherwise the default gift template. The file name is
        /// assigned before the base OnInit is called.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-GiftView.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        /// <summary>
        /// Each lookup uses an 'as' cast, so a control that is missing from the template, or is of
        /// another type, leaves its field null. Only txtUnit, txtWeight, txtStock and the three
        /// rows are null-checked later. The other fields are used directly by Item, LoadGift and
        /// FillGift, so a template must supply them.
        /// </summary>
        protected override void AttachChildControls()
        {
            tblrStock = this.FindControl("tblrStock") as HtmlTableRow;
            tblrUnit = this.FindControl("tblrUnit") as HtmlTableRow;
            tblrWeight = this.FindControl("tblrWeight") as HtmlTableRow;

            txtGiftName = this.FindControl("txtGiftName") as TextBox;
            txtUnit = this.FindControl("txtUnit") as TextBox;
            txtSKU = this.FindControl("txtSKU") as TextBox;
            txtWeight = this.FindControl("txtWeight") as TextBox;

            txtFaceValue = this.FindControl("tblrFaceValue") as TextBox;
            txtExchangePoints = this.FindControl("txtExchangePoints") as TextBox;
            txtStock = this.FindControl("txtStock") as TextBox;
            txtCostPrice = this.FindControl("txtCostPrice") as TextBox;
            txtMarketPrice = this.FindControl("txtMarketPrice") as TextBox;
            txtSalePrice = this.FindControl("txtSalePrice") as TextBox;

            txtShortDescription = this.FindControl("txtShortDescription") as TextBox;

            fcDescription = this.FindControl("fcDescription") as FCKeditor;

            imageUpload = this.FindControl("imageUpload") as FileUpload;

            txtGiftTitle = this.FindControl("txtGiftTitle") as TextBox;
            txtTitleDescription = this.FindControl("txtTitleDescription") as TextBox;
            txtTitleKeywords = this.FindControl("txtTitleKeywords") as TextBox;

            txtGiftName.Focus();
        }

        /// <summary>
        /// Each read builds a new GeneralGiftInfo from the current form contents, the giftId
        /// query-string value and ViewState.
        /// </summary>
        public GeneralGiftInfo Item
        {
            set
            {
                gift = value;
            }
            get
            {
                GeneralGiftInfo gift = new GeneralGiftInfo();

                // The ID comes from the query string, not the form, with 0 given as SafeInt's
                // default.
                gift.GiftId = Globals.SafeInt(this.Page.Request.QueryString["giftId"], 0);
                gift.Name = Globals.HtmlEncode(txtGiftName.Text.Trim());
                gift.SKU = Globals.HtmlEncode(txtSKU.Text.Trim());
                if (txtUnit != null)
                {
                    gift.Unit = Globals.HtmlEncode(txtUnit.Text.Trim());
                }
                if (txtWeight != null)
                {
                    gift.Weight = Globals.SafeInt(txtWeight.Text.Trim(), 0);
                }
                gift.ExchangePoints = Globals.SafeInt(txtExchangePoints.Text.Trim(), 0);
                // A gift built here is always a general gift and always enabled, whatever was
                // stored before.
                gift.GiftType = GiftTypes.General;
                gift.Enabled = true;

                // Stock is set only when the stock box exists and holds text. The same empty-text
                // rule applies to the prices, descriptions and page metadata below: an empty box
                // leaves that property at the new object's default.
                if (txtStock != null && !string.IsNullOrEmpty(txtStock.Text))
                {
                    gift.Stock = Globals.SafeInt(txtStock.Text.Trim(), 0);
                }
                if (!string.IsNullOrEmpty(txtCostPrice.Text))
                {
                    gift.CostPrice = Globals.SafeDecimal(txtCostPrice.Text.Trim(), 0);
                }
                if (!string.IsNullOrEmpty(txtMarketPrice.Text))
                {
                    gift.MarketPrice = Globals.SafeDecimal(txtMarketPrice.Text.Trim(), 0);
                }
                if (!string.IsNullOrEmpty(txtSalePrice.Text))
                {
                    gift.SalePrice = Globals.SafeDecimal(txtSalePrice.Text.Trim(), 0);
                }

                if (!string.IsNullOrEmpty(txtShortDescription.Text))
                {
                    gift.ShortDescription = Globals.HtmlEncode(txtShortDescription.Text.Trim());
                }
                // The rich-text description is only trimmed, not HTML-encoded, so the editor's
                // markup is kept as markup. LoadGift puts it back without decoding.
                if (!string.IsNullOrEmpty(fcDescription.Value))
                {
                    gift.LongDescription = fcDescription.Value.Trim();
                }
                if (!string.IsNullOrEmpty(txtGiftTitle.Text))
                {
                    gift.Title = Globals.HtmlEncode(txtGiftTitle.Text.Trim());
                }
                if (!string.IsNullOrEmpty(txtTitleDescription.Text))
                {
                    gift.Meta_Description = Globals.HtmlEncode(txtTitleDescription.Text.Trim());
                }
                if (!string.IsNullOrEmpty(txtTitleKeywords.Text))
                {
                    gift.Meta_Keywords = Globals.HtmlEncode(txtTitleKeywords.Text.Trim());
                }

                if (imageUpload.HasFile)
                {
                    // Any image URLs already in ViewState are carried forward unless the upload
                    // below replaces them.
                    gift.InFocusImageUrl = ViewState["InFocusImageUrl"] as string;
                    gift.ThumbnailsUrl = ViewState["ThumbnailsUrl"] as string;
                    if (imageUpload.PostedFile != null)
                    {
                        try
                        {
                            // The same posted file is uploaded twice. The plain call gives the
                            // main image URL, and the call with the 300, 300 arguments gives the
                            // thumbnail URL.
                            gift.InFocusImageUrl = HiUploader.UploadImage(imageUpload.PostedFile);
                            gift.ThumbnailsUrl = HiUploader.UploadImage(imageUpload.PostedFile, 300, 300);

                            // An empty URL from either upload is turned into an exception. It then
                            // reaches the same catch, and the same message, as an exception thrown
                            // by the uploader itself.
                            if (string.IsNullOrEmpty(gift.InFocusImageUrl) || string.IsNullOrEmpty(gift.ThumbnailsUrl))
                            {
                                throw new UploadImageException(HttpContext.GetGlobalResourceObject("GiftView", "IDS_ErrorMessage_UploadImage") as string);
                            }

                        }
                        catch
                        {
                            // The error is shown through ShowMsg and swallowed, so the getter
                            // still returns the gift. Any URL assigned before the failure stays on
                            // it, and a URL not yet assigned keeps its ViewState value.
                            this.ShowMsg(HttpContext.GetGlobalResourceObject("GiftView", "IDS_ErrorMessage_UploadImage") as string, false);

                        }

                    }
                }
                else                
                {
                    // With no new file, each ViewState URL is copied only when its key is present;
                    // otherwise the property is left unset.
                    if (ViewState["InFocusImageUrl"] != null)
                    {
                        gift.InFocusImageUrl = (string)ViewState["InFocusImageUrl"];
                    }
                    if (ViewState["ThumbnailsUrl"] != null)
                    {
                        gift.ThumbnailsUrl = (string)ViewState["ThumbnailsUrl"];
                    }
                }

                return gift;
            }
        }        

        /// <summary>
        /// 装载实物信息
        /// </summary>
        public void LoadGift(GiftInfo gift)
        {
            // Copies a stored gift into the form, HTML-decoding the text that FillGift and Item
            // encode.
            txtGiftName.Text = Globals.HtmlDecode(gift.Name);
            txtSKU.Text = Globals.HtmlDecode(gift.SKU);            
            txtExchangePoints.Text = gift.ExchangePoints.ToString(CultureInfo.InvariantCulture);
            // This branch relies on a gift of type General being a GeneralGiftInfo instance. It
            // goes through the Stock, Unit and Weight properties, so a template without those
            // boxes is tolerated. Other gift types leave those boxes as they are.
            switch (gift.GiftType)
            {
                case GiftTypes.General:
                    this.Stock = (gift as GeneralGiftInfo).Stock;
                    this.Unit = (gift as GeneralGiftInfo).Unit;
                    this.Weight = (gift as GeneralGiftInfo).Weight;
                    break;
            }     
            // Prices are shown with two decimals and invariant separators; for example, 1234.5
            // becomes 1,234.50.
            txtCostPrice.Text = gift.CostPrice.ToString("N2", CultureInfo.InvariantCulture);
            txtMarketPrice.Text = gift.MarketPrice.ToString("N2", CultureInfo.InvariantCulture);
            txtSalePrice.Text = gift.SalePrice.ToString("N2", CultureInfo.InvariantCulture);            
            // Optional texts are written only when the gift has a value. Nothing is cleared first,
            // so an empty value leaves the box's current text in place.
            if (!string.IsNullOrEmpty(gift.ShortDescription))
            {
                txtShortDescription.Text = Globals.HtmlDecode(gift.ShortDescription);                
            }
            if (!string.IsNullOrEmpty(gift.LongDescription))
            {
                fcDescription.Value = gift.LongDescription;
            }
            if (!string.IsNullOrEmpty(gift.Title))
            {
                txtGiftTitle.Text = Globals.HtmlDecode(gift.Title);                
            }
            if (!string.IsNullOrEmpty(gift.Meta_Description))
            {
                txtTitleDescription.Text = Globals.HtmlDecode(gift.Meta_Description);                 
            }
            if (!string.IsNullOrEmpty(gift.Meta_Keywords))
            {
                txtTitleKeywords.Text = Globals.HtmlDecode(gift.Meta_Keywords);                
            }
        }

        /// <summary>
        /// 填充实物信息
        /// </summary>
        public void FillGift(GiftInfo gift)
        {                

            // Writes the form onto the given gift object in place and forces Enabled to true. Its
            // ID, type and image URLs are left untouched.
            gift.Name = Globals.HtmlEncode(txtGiftName.Text.Trim());
            gift.SKU = Globals.HtmlEncode(txtSKU.Text.Trim());            
            gift.ExchangePoints = Globals.SafeInt(txtExchangePoints.Text.Trim(), 0);            
            gift.Enabled = true;

            // For general gifts, Stock and Weight are copied only when their boxes parse as
            // integers, so a blank or non-numeric entry keeps the gift's previous value. Unit is
            // always copied, and it becomes null when the template has no unit box.
            switch (gift.GiftType)
            {
                case GiftTypes.General:
                    if (this.Stock != null)
                    {
                        (gift as GeneralGiftInfo).Stock = this.Stock.Value;
                    }
                    (gift as GeneralGiftInfo).Unit = this.Unit;
                    if (this.Weight != null)
                    {
                        (gift as GeneralGiftInfo).Weight = this.Weight.Value;
                    }
                    break;
            }

            // Unlike name, SKU and points above, these fields are overwritten only when their box
            // is non-empty. Clearing a box leaves the stored value unchanged rather than blanking
            // it.
            if (!string.IsNullOrEmpty(txtCostPrice.Text))
            {
                gift.CostPrice = Globals.SafeDecimal(txtCostPrice.Text.Trim(), 0);
            }
            if (!string.IsNullOrEmpty(txtMarketPrice.Text))
            {
                gift.MarketPrice = Globals.SafeDecimal(txtMarketPrice.Text.Trim(), 0);
            }
            if (!string.IsNullOrEmpty(txtSalePrice.Text))
            {
                gift.SalePrice = Globals.SafeDecimal(txtSalePrice.Text.Trim(), 0);
            }

            if (!string.IsNullOrEmpty(txtShortDescription.Text))
            {
                gift.ShortDescription = Globals.HtmlEncode(txtShortDescription.Text.Trim());
            }
            if (!string.IsNullOrEmpty(fcDescription.Value))
            {
                gift.LongDescription = fcDescription.Value.Trim();
            }

            if (!string.IsNullOrEmpty(txtGiftTitle.Text))
            {
                gift.Title = Globals.HtmlEncode(txtGiftTitle.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtTitleDescription.Text))
            {
                gift.Meta_Description = Globals.HtmlEncode(txtTitleDescription.Text.Trim());
            }
            if (!string.IsNullOrEmpty(txtTitleKeywords.Text))
            {
                gift.Meta_Keywords = Globals.HtmlEncode(txtTitleKeywords.Text.Trim());
            }           

        }

        /// <summary>
        /// Returns null when the template has no unit box, and the setter then does nothing;
        /// otherwise it returns the trimmed text.
        /// </summary>
        public string Unit
        {
            get
            {
                if (txtUnit == null)
                {
                    return null;
                }
                return txtUnit.Text.Trim();
            }
            set
            {
                if (txtUnit != null)
                {
                    txtUnit.Text = value;
                }
            }
        }

        /// <summary>
        /// Null covers three cases: no stock box in the template, an empty box, or text that
        /// int.TryParse rejects.
        /// </summary>
        public int? Stock
        {
            get
            {
                if (txtStock == null)
                {
                    return null;
                }
                int result;
                // int.TryParse with default settings accepts surrounding whitespace but not group
                // separators or decimals. So " 12 " gives 12, while "1,000" and "2.5" give null.
                if (string.IsNullOrEmpty(txtStock.Text) || !int.TryParse(txtStock.Text, out result))
                {
                    return null;
                }
                return new int?(result);
            }
            // A null value empties the box. A number is written in invariant culture as plain
            // digits, which the getter parses back.
            set
            {
                if (txtStock != null)
                {
                    if (value.HasValue)
                    {
                        txtStock.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        txtStock.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same rules as Stock: null for a missing box, empty text or rejected text,
        /// and the setter writes digits or an empty string. The Item getter reads the weight box
        /// directly instead of using this property.
        /// </summary>
        public int? Weight
        {
            get
            {
                if (txtWeight == null)
                {
                    return null;
                }
                int result;
                if (string.IsNullOrEmpty(txtWeight.Text) || !int.TryParse(txtWeight.Text, out result))
                {
                    return null;
                }
                return new int?(result);
            }
            set
            {
                if (txtWeight != null)
                {
                    if (value.HasValue)
                    {
                        txtWeight.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        txtWeight.Text = string.Empty;
                    }
                }
            }
        }

        public FileUpload ImageUpload
        {
            get
            {
                return imageUpload;
            }
        }

        /// <summary>
        /// 显示控件
        /// </summary>
        public void DisplayControl(GiftTypes giftType)
        {
            // Shows the stock, unit and weight rows only for GiftTypes.General and hides them for
            // every other type. Rows missing from the template are skipped.
            if (tblrStock!=null)
            {
                tblrStock.Visible = (giftType == GiftTypes.General);
            }
            if (tblrUnit != null)
            {
                tblrUnit.Visible = (giftType == GiftTypes.General);
            }
            if (tblrWeight != null)
            {
                tblrWeight.Visible = (giftType == GiftTypes.General);
            }

        }

        /// <summary>
        /// 确保子控件已绑定
        /// </summary>
        public void EnsureControls()
        {
            // Exposes the protected EnsureChildControls so a page can force child-control creation
            // before using this control's other members.
            EnsureChildControls();
        }
    }
}
