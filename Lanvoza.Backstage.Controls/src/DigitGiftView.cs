/*
 * Admin form for creating or editing a digital gift. A caller passes an existing gift through the
 * Item setter, which must happen before AttachChildControls runs on the first request. That method
 * then copies the gift's fields into the form, decoding stored HTML-encoded text and keeping
 * existing image URLs in view state. The Item getter goes the other way and builds a new
 * DigitGiftInfo from the form, encoding text fields, reading the id from the giftId query string
 * and uploading any newly chosen images.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using FredCK.FCKeditorV2;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	public class DigitGiftView : AdminTemplatedWebControl
	{

		/// <summary>
		/// A null gift leaves the form blank, as for a new gift.
		/// </summary>
		DigitGiftInfo gift = null;
		TextBox txtGiftName;
		TextBox txtSKU;
		TextBox txtExchangePoints;
		CheckBox chkEnabled;
		TextBox txtFaceValue;

		TextBox txtCostPrice;
		TextBox txtMarketPrice;
		TextBox txtSalePrice;

		TextBox txtShortDescription;
		FCKeditor fcDescription;

		FileUpload ThumbnailsUrl;
		FileUpload InFocusImageUrl;

		TextBox txtGiftTitle;
		TextBox txtTitleDescription;
		TextBox txtTitleKeywords;

		/// <summary>
		/// With no SkinName set, the default digital-gift skin is used.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				ExternalSkinFileName = "Admin/ProductCatalog/Skin-DigitGiftView.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.txtGiftName = (TextBox)this.FindControl("txtGiftName");
			this.txtSKU = (TextBox)this.FindControl("txtSKU");
			this.txtExchangePoints = (TextBox)this.FindControl("txtExchangePoints");
			this.chkEnabled = (CheckBox)this.FindControl("chkEnabled");

			this.txtCostPrice = (TextBox)this.FindControl("txtCostPrice");
			this.txtMarketPrice = (TextBox)this.FindControl("txtMarketPrice");
			this.txtSalePrice = (TextBox)this.FindControl("txtSalePrice");
			this.txtFaceValue = (TextBox)this.FindControl("txtFaceValue");

			this.txtShortDescription = (TextBox)this.FindControl("txtShortDescription");
			this.fcDescription = (FCKeditor)this.FindControl("fcDescription");

			this.ThumbnailsUrl = (FileUpload)this.FindControl("ThumbnailsUrl");
			this.InFocusImageUrl = (FileUpload)this.FindControl("InFocusImageUrl");

			this.txtGiftTitle = (TextBox)this.FindControl("txtGiftTitle");
			this.txtTitleDescription = (TextBox)this.FindControl("txtTitleDescription");
			this.txtTitleKeywords = (TextBox)this.FindControl("txtTitleKeywords");
			// Fields are filled only on the first request, so values the user typed survive
			// postbacks.
			if (!Page.IsPostBack)
			{
				if (this.gift != null)
				{
					this.txtGiftName.Text = Globals.HtmlDecode(this.gift.Name);
					this.txtSKU.Text = Globals.HtmlDecode(this.gift.SKU);
					this.txtExchangePoints.Text = this.gift.ExchangePoints.ToString(CultureInfo.InvariantCulture);
					this.chkEnabled.Checked = gift.Enabled;

					// "N2" with the invariant culture gives two decimals and a comma group
					// separator, e.g. 1234.5 becomes "1,234.50".
					this.txtCostPrice.Text = gift.CostPrice.ToString("N2", CultureInfo.InvariantCulture);
					this.txtMarketPrice.Text = gift.MarketPrice.ToString("N2", CultureInfo.InvariantCulture);
					this.txtSalePrice.Text = gift.SalePrice.ToString("N2", CultureInfo.InvariantCulture);
					this.txtFaceValue.Text = gift.FaceValue.ToString("N2", CultureInfo.InvariantCulture);
					this.chkEnabled.Checked = this.gift.Enabled;
					if (!string.IsNullOrEmpty(gift.ShortDescription))
					{
						this.txtShortDescription.Text = Globals.HtmlDecode(gift.ShortDescription);
					}
					if (!string.IsNullOrEmpty(gift.LongDescription))
					{
						this.fcDescription.Value = Globals.HtmlDecode(gift.LongDescription);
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
					if (!string.IsNullOrEmpty(gift.ThumbnailsUrl))
					{
						// Image URLs are kept in view state across postbacks so the getter can
						// keep them or replace them.
						this.ViewState["ThumbnailsUrl"] = gift.ThumbnailsUrl;
					}
					if (!string.IsNullOrEmpty(gift.InFocusImageUrl))
					{
						this.ViewState["InFocusImageUrl"] = gift.InFocusImageUrl;
					}
				}
			}
			this.txtGiftName.Focus();
		}

		/// <summary>
		/// Reading Item has side effects: it can upload files and delete old images, so it should
		/// be read once per save.
		/// </summary>
		public DigitGiftInfo Item
		{
			get
			{
				DigitGiftInfo item = new DigitGiftInfo();
				// A missing or non-numeric giftId gives 0.
				item.GiftId = Globals.SafeInt(Page.Request.QueryString["giftId"], 0);
				item.Name = Globals.HtmlEncode(this.txtGiftName.Text.Trim());
				item.SKU = Globals.HtmlEncode(this.txtSKU.Text.Trim());
				// Weight is always 0 for this gift type.
				item.Weight = 0;
				item.ExchangePoints = Globals.SafeInt(this.txtExchangePoints.Text.Trim(), 0);
				item.GiftType = GiftTypes.DigitalGift;
				item.Enabled = this.chkEnabled.Checked;
				// Empty price boxes leave the DigitGiftInfo default. Non-numeric text falls back
				// to 0.
				if (!String.IsNullOrEmpty(this.txtCostPrice.Text))
				{
					item.CostPrice = Globals.SafeDecimal(this.txtCostPrice.Text.Trim(), 0);
				}
				if (!String.IsNullOrEmpty(this.txtMarketPrice.Text))
				{
					item.MarketPrice = Globals.SafeDecimal(this.txtMarketPrice.Text.Trim(), 0);
				}
				if (!String.IsNullOrEmpty(this.txtSalePrice.Text))
				{
					item.SalePrice = Globals.SafeDecimal(this.txtSalePrice.Text.Trim(), 0);
				}
				if (!String.IsNullOrEmpty(this.txtFaceValue.Text))
				{
					item.FaceValue = Globals.SafeDecimal(this.txtFaceValue.Text.Trim(), 0);
				}
				if (!String.IsNullOrEmpty(this.txtShortDescription.Text))
				{
					item.ShortDescription = Globals.HtmlEncode(this.txtShortDescription.Text.Trim());
				}
				if (!String.IsNullOrEmpty(this.fcDescription.Value))
				{
					// The editor's HTML is stored as entered, without HtmlEncode.
					item.LongDescription = this.fcDescription.Value.Trim();
				}
				if (!String.IsNullOrEmpty(this.txtGiftTitle.Text))
				{
					item.Title = Globals.HtmlEncode(this.txtGiftTitle.Text.Trim());
				}
				if (!String.IsNullOrEmpty(this.txtTitleDescription.Text))
				{
					item.Meta_Description = Globals.HtmlEncode(this.txtTitleDescription.Text.Trim());
				}
				if (!String.IsNullOrEmpty(this.txtTitleKeywords.Text))
				{
					item.Meta_Keywords = Globals.HtmlEncode(this.txtTitleKeywords.Text.Trim());
				}
				// The remembered URL is the starting value, used when no new file is posted.
				if (this.ViewState["ThumbnailsUrl"] != null)
				{
					item.ThumbnailsUrl = (string)this.ViewState["ThumbnailsUrl"];
				}

				// After a successful upload the new URL replaces the remembered one, and only then
				// is the old image deleted. If the upload throws, the remembered URL stays.
				if (this.ThumbnailsUrl.HasFile)
				{
					try
					{
						item.ThumbnailsUrl = HiUploader.UploadImage(this.ThumbnailsUrl.PostedFile);
						if (this.ViewState["ThumbnailsUrl"] != null)
						{
							HiUploader.DeleteImage(this.ViewState["ThumbnailsUrl"] as string);
						}
					}
					catch
					{ }
				}
				if (this.ViewState["InFocusImageUrl"] != null)
				{
					item.InFocusImageUrl = (string)this.ViewState["InFocusImageUrl"];
				}

				// Same keep-or-replace sequence as for the thumbnail, applied to the in-focus
				// image.
				if (this.InFocusImageUrl.HasFile)
				{
					try
					{
						item.InFocusImageUrl = HiUploader.UploadImage(this.InFocusImageUrl.PostedFile);

						if (this.ViewState["InFocusImageUrl"] != null)
						{
							HiUploader.DeleteImage(this.ViewState["InFocusImageUrl"] as string);
						}

					}
					catch
					{ }
				}

				return item;
			}
			set
			{
				this.gift = value;
			}
		}
	}
}
