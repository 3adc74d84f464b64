/*
 * Backs the gift edit form by copying a GiftInfo into the template's text boxes and rich editor
 * with LoadGift, and back again with FillGift. Short text fields are HTML-decoded on load and
 * HTML-encoded on save, while the long description passes through the editor unchanged. Stock and
 * weight are held as text and exposed as nullable integers that read as null when the box is empty
 * or not a whole number. The child controls must be bound before either method runs;
 * EnsureControls lets a hosting page force that.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    public class GiftView : AdminTemplatedWebControl
    {
        private TextBox txtGiftName;
        private TextBox txtWeight;
        private TextBox txtStock;
        private TextBox txtCostPrice;
        private TextBox txtMarketPrice;
        private TextBox txtSalePrice;
        private TextBox txtUnit;
        private TextBox txtNeedPoint;
        private FileUpload imageUpload;
        private TextBox txtShortDescription;
        /// <summary>
        /// Rich-text editor for the long description; its Text is stored without HTML encoding.
        /// </summary>
        private kindeditor.Net.KindeditorControl fcDescription;
        private TextBox txtGiftTitle;
        private TextBox txtTitleDescription;
        private TextBox txtTitleKeywords;
        /// <summary>
        /// Binds every field by ID. Except for Unit, Stock and Weight, which check for null, the
        /// fields are used later without null checks, so the template is expected to contain all of
        /// them.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtGiftName = (TextBox)this.FindControl("txtGiftName");
            this.txtUnit = (TextBox)this.FindControl("txtUnit");
            this.txtWeight = (TextBox)this.FindControl("txtWeight");
            this.txtCostPrice = (TextBox)this.FindControl("txtCostPrice");
            this.txtMarketPrice = (TextBox)this.FindControl("txtMarketPrice");
            this.txtSalePrice = (TextBox)this.FindControl("txtSalePrice");
            this.txtStock = (TextBox)this.FindControl("txtStock");
            this.txtNeedPoint = (TextBox)this.FindControl("txtNeedPoint");
            this.imageUpload = (FileUpload)this.FindControl("imageUpload");
            this.txtShortDescription = (TextBox)this.FindControl("txtShortDescription");
            this.fcDescription = (kindeditor.Net.KindeditorControl)this.FindControl("fcDescription");
            this.txtGiftTitle = (TextBox)this.FindControl("txtGiftTitle");
            this.txtTitleDescription = (TextBox)this.FindControl("txtTitleDescription");
            this.txtTitleKeywords = (TextBox)this.FindControl("txtTitleKeywords");
            // Puts the cursor in the name box when the form renders.
            this.txtGiftName.Focus();
        }
        /// <summary>
        /// Stock, Unit and Weight go through the properties below, so a missing text box for any of
        /// them is skipped rather than failing.
        /// </summary>
        public void LoadGift(GiftInfo gift)
        {
            this.Stock = gift.Stock;
            this.Unit = gift.Unit;
            this.Weight = new int?(gift.Weight);
            this.txtGiftName.Text = Globals.HtmlDecode(gift.Name);
            // The "F" format under the invariant culture gives two decimals with a dot, for
            // example 12.5 shows as "12.50".
            this.txtCostPrice.Text = gift.CostPrice.ToString("F", CultureInfo.InvariantCulture);
            this.txtMarketPrice.Text = gift.MarketPrice.ToString("F", CultureInfo.InvariantCulture);
            this.txtSalePrice.Text = gift.SalePrice.ToString("F", CultureInfo.InvariantCulture);
            this.txtNeedPoint.Text = gift.NeedPoint.ToString();
            // Empty optional strings leave the control's current text untouched rather than
            // clearing it.
            if (!string.IsNullOrEmpty(gift.ShortDescription))
            {
                this.txtShortDescription.Text = Globals.HtmlDecode(gift.ShortDescription);
            }
            if (!string.IsNullOrEmpty(gift.LongDescription))
            {
                // Not decoded, matching FillGift, which stores the editor text without encoding.
                this.fcDescription.Text = gift.LongDescription;
            }
            if (!string.IsNullOrEmpty(gift.Title))
            {
                this.txtGiftTitle.Text = Globals.HtmlDecode(gift.Title);
            }
            if (!string.IsNullOrEmpty(gift.Meta_Description))
            {
                this.txtTitleDescription.Text = Globals.HtmlDecode(gift.Meta_Description);
            }
            if (!string.IsNullOrEmpty(gift.Meta_Keywords))
            {
                this.txtTitleKeywords.Text = Globals.HtmlDecode(gift.Meta_Keywords);
            }
        }
        /// <summary>
        /// Writes every form field into the given gift, overwriting the gift's previous values
        /// except for Weight when it cannot be read.
        /// </summary>
        public void FillGift(GiftInfo gift)
        {
            gift.Name = Globals.HtmlEncode(this.txtGiftName.Text.Trim());
            // Saving through this form always marks the gift as enabled.
            gift.Enabled = true;
            gift.Unit = this.Unit;
            // A blank or non-numeric stock box stores a null stock. A number such as "25" stores
            // 25.
            int? stock = this.Stock;
            if (stock.HasValue)
            {
                GiftInfo target = gift;
                stock = this.Stock;
                target.Stock = new int?(stock.Value);
            }
            else
            {
                gift.Stock = null;
            }
            // Unlike Stock, an unreadable weight leaves the gift's existing Weight unchanged,
            // because GiftInfo.Weight is a plain int.
            if (this.Weight.HasValue)
            {
                gift.Weight = this.Weight.Value;
            }
            // Price and point text is trimmed and passed to the Globals parsing helpers with zero
            // as the second argument.
            gift.CostPrice = Globals.SafeDecimal(this.txtCostPrice.Text.Trim(), 0M);
            gift.MarketPrice = Globals.SafeDecimal(this.txtMarketPrice.Text.Trim(), 0M);
            gift.SalePrice = Globals.SafeDecimal(this.txtSalePrice.Text.Trim(), 0M);
            gift.NeedPoint = Globals.SafeInt(this.txtNeedPoint.Text.Trim(), 0);
            gift.ShortDescription = Globals.HtmlEncode(this.txtShortDescription.Text.Trim());
            gift.LongDescription = this.fcDescription.Text.Trim();
            gift.Title = Globals.HtmlEncode(this.txtGiftTitle.Text.Trim());
            gift.Meta_Description = Globals.HtmlEncode(this.txtTitleDescription.Text.Trim());
            gift.Meta_Keywords = Globals.HtmlEncode(this.txtTitleKeywords.Text.Trim());
        }
        /// <summary>
        /// Returns null only when the template has no unit box; otherwise it returns the trimmed
        /// text, which may be empty.
        /// </summary>
        public string Unit
        {
            get
            {
                if (this.txtUnit == null)
                {
                    return null;
                }
                return this.txtUnit.Text.Trim();
            }
            set
            {
                if (this.txtUnit != null)
                {
                    this.txtUnit.Text = value;
                }
            }
        }
        /// <summary>
        /// Example: "" and "abc" both read as null, and "7" reads as 7. Negative numbers parse as
        /// well.
        /// </summary>
        public int? Stock
        {
            get
            {
                if (this.txtStock == null)
                {
                    return null;
                }
                int num;
                if (string.IsNullOrEmpty(this.txtStock.Text) || !int.TryParse(this.txtStock.Text, out num))
                {
                    return null;
                }
                return new int?(num);
            }
            // Assigning null clears the box. Assignments are ignored when the box is missing.
            set
            {
                if (this.txtStock != null)
                {
                    if (value.HasValue)
                    {
                        // Written with the invariant culture so the getter can parse it back.
                        this.txtStock.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                        return;
                    }
                    this.txtStock.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// Same parsing and formatting rules as Stock.
        /// </summary>
        public int? Weight
        {
            get
            {
                if (this.txtWeight == null)
                {
                    return null;
                }
                int num;
                if (string.IsNullOrEmpty(this.txtWeight.Text) || !int.TryParse(this.txtWeight.Text, out num))
                {
                    return null;
                }
                return new int?(num);
            }
            set
            {
                if (this.txtWeight != null)
                {
                    if (value.HasValue)
                    {
                        this.txtWeight.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                        return;
                    }
                    this.txtWeight.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// Exposes the image picker so the hosting page can read the uploaded file; nothing in this
        /// class reads it.
        /// </summary>
        public FileUpload ImageUpload
        {
            get
            {
                return this.imageUpload;
            }
        }
        /// <summary>
        /// Public wrapper around the protected EnsureChildControls so a page can make sure the
        /// fields are bound before calling LoadGift or FillGift.
        /// </summary>
        public void EnsureControls()
        {
            this.EnsureChildControls();
        }
    }
}
