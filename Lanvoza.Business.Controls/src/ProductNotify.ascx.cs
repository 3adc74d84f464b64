/*
 * Lets a visitor leave an email address to be told when an out-of-stock product is back in stock.
 * On first load, when a productID query value exists, the product's name, id and auction type are
 * given to a link control. Submitting re-reads the product and refuses when the product is missing
 * or its stock is anything but exactly zero. Otherwise it records the request and maps the
 * returned code to a success, duplicate or error message.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class ProductNotify : TemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Skin-ProductNotify.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		Common_Link_ProductDetails hlinkProductName;
		Common_ProductNotify_Email txtEmail;
		IButton btnOK;

		protected override void AttachChildControls()
		{
			this.hlinkProductName = (Common_Link_ProductDetails)FindControl("hlink_Common_Link_ProductDetails");
			this.txtEmail = (Common_ProductNotify_Email)FindControl("txt_Common_ProductNotify_Email");
			// ButtonManager.Create wraps the found control as an IButton. Its Click handler is
			// attached on every request so submits reach btnOK_Click.
			this.btnOK = ButtonManager.Create(this.FindControl("btn_Common_ProductConsultation_OKButton"));

			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("ProductNotify", "IDS_PageTitle"), HiContext.Current.Context);
			if (!Page.IsPostBack)
			{
				// Request.QueryString lookups ignore case, so "productID" here and "ProductId" in
				// btnOK_Click read the same value.
				if (this.Page.Request.QueryString["productID"] != null)
				{
					int productId = Globals.SafeInt((this.Page.Request.QueryString["productID"]), 0);
					ProductBrowseInfo product = ProductCatalog.GetProductDetails(productId);

					this.hlinkProductName.ProductName = product.Product.ProductName;
					this.hlinkProductName.ProductId = productId;
					this.hlinkProductName.AuctionType = product.Product.AuctionType;

				}

			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// With no ProductId in the query string, the submit shows no message and does nothing.
			if (this.Page.Request.QueryString["ProductId"] != null)
			{
				int productId = Globals.SafeInt((this.Page.Request.QueryString["ProductId"].ToString()), 0);


				ProductBrowseItem productDetails = BrowseWizard.GetProductDetails(productId);
				if (productDetails == null)
				{
					this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ProductNotify", "IDS_Add_ProductNotify_NoProduct"), false);
					return;
				}
				// Worked cases: Stock null or Stock 3 both show the HasStock message. Only Stock 0
				// continues to AddProductNotify.
				if (!productDetails.Stock.HasValue || productDetails.Stock != 0)
				{
					this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ProductNotify", "IDS_Add_ProductNotify_HasStock"), false);
					return;
				}
				int addResult = BrowseWizard.AddProductNotify(productId, this.txtEmail.Text);

				// Result codes: any positive value is success, -1 means a record already exists,
				// and every other value shows the error message.
				if (addResult > 0)
				{
					this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ProductNotify", "IDS_Add_ProductNotify_Seccess"), true);
				}
				else if (addResult == -1)
				{
					this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ProductNotify", "IDS_Add_ProductNotify_HasRecord"), false);
				}
				else
				{
					this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ProductNotify", "IDS_Add_ProductNotify_Error"), false);

				}
			}
		}

	}
}
