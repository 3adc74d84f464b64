/*
 * Renders a buy or notify-me hyperlink for a product SKU. OnDataBinding stores the item's SKU and,
 * when present, its Stock in view state, and Render chooses the text, image and URL from them. The
 * image URL properties resolve their stored paths against the application root or the skin folder
 * each time they are read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Shopping.Components;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	public class Private_ShoppingCart : HyperLink
	{
		#region 属性
		/// <summary>
		/// 库存
		/// </summary>
		public int? Stock
		{
			get
			{
				if (this.ViewState["Stock"] != null)
				{
					// The stored value is reparsed through Globals.SafeInt with a fallback of 0.
					return Globals.SafeInt(this.ViewState["Stock"].ToString(), 0);
				}

				return null;
			}
			set { this.ViewState["Stock"] = value; }
		}

		/// <summary>
		/// SKU
		/// </summary>
		public string SKU
		{
			get
			{
				if (this.ViewState["SKU"] != null)
				{
					return this.ViewState["SKU"].ToString();
				}

				return String.Empty;
			}
			set { this.ViewState["SKU"] = value; }
		}
		#endregion

		private string buyImageUrl;
		private string noteImageUrl;
		private string destinedImageUrl;
		private string overDateImageUrl;

		/// <summary>
		/// A "~" path is resolved from the application root. A path starting with "/" is appended
		/// to the skin path directly, and any other path gets a "/" in between, so "images/buy.gif"
		/// becomes the skin path plus "/images/buy.gif". Null or empty input is returned as is.
		/// </summary>
		private string RaleImageUrl(string oldImageUrl)
		{
			if (!string.IsNullOrEmpty(oldImageUrl))
			{
				if (oldImageUrl.StartsWith("~"))
				{
					oldImageUrl = ResolveUrl(oldImageUrl);
				}
				else if (oldImageUrl.StartsWith("/"))
				{
					oldImageUrl = Globals.GetSkinPath() + oldImageUrl;
				}
				else
				{
					oldImageUrl = Globals.GetSkinPath() + "/" + oldImageUrl;
				}
			}
			return oldImageUrl;
		}

		public string BuyImageUrl
		{
			get { return RaleImageUrl(this.buyImageUrl); }
			set { this.buyImageUrl = value; }
		}

		public string NoteImageUrl
		{
			get { return RaleImageUrl(this.noteImageUrl); }
			set { this.noteImageUrl = value; }
		}

		public string DestinedImageUrl
		{
			get { return RaleImageUrl(this.destinedImageUrl); }
			set { this.destinedImageUrl = value; }
		}

		public string OverDateImageUrl
		{
			get { return RaleImageUrl(this.overDateImageUrl); }
			set { this.overDateImageUrl = value; }
		}

		#region 呈现
		protected override void OnDataBinding(EventArgs e)
		{
			// ToString is called on the SKU value directly, so the data item must provide one.
			this.SKU = DataBinder.Eval(Page.GetDataItem(), "SKU").ToString();
			object val = DataBinder.Eval(Page.GetDataItem(), "Stock");
			// Without a stock value, Stock keeps what it held, null by default, and Render treats
			// null as buyable.
			if (val != null && val != DBNull.Value)
			{
				this.Stock = (int)val;
			}
			base.OnDataBinding(e);
		}

		/// <summary>
		/// Renders the <see cref="Private_ShoppingCart"/> control to the specified HTML writer.
		/// </summary>
		/// <param name="writer">The <see cref="System.Web.UI.HtmlTextWriter"/> object that receives the control content.</param>
		protected override void Render(HtmlTextWriter writer)
		{
			// With no SKU, neither branch runs and the link renders with whatever text, image and
			// URL it already had.
			if (!string.IsNullOrEmpty(this.SKU))
			{
				if (this.Stock != null)
				{
					if (this.Stock <= 0)
					{
						this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note");
						this.ImageUrl = this.NoteImageUrl;
						this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", this.SKU);
					}
				}

				if (this.Stock == null || this.Stock > 0)
				{
					this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy");
					this.ImageUrl = this.BuyImageUrl;
					this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("addshoppingCart", CartItemType.Product, this.SKU);
				}
			}
			base.Render(writer);
		}
		#endregion
	}
}
