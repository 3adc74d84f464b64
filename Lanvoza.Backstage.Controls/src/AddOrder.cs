/*
 * Builds a back-office order by hand. Products are searched and paged in grdSelectProduct, one is
 * picked and loaded into the detail fields, and it is then added with a chosen price, quantity and
 * options to a cart list kept in view state. BindProduct turns that list into a shopping cart,
 * applies promotions and shows the lines, total and discount; deleting a row edits the list and
 * rebinds. Creating the order converts the cart to an OrderInfo, applies promotions, checks stock
 * and saves a temporary order before redirecting to a payment page chosen by order type. The order
 * type is locked while the cart has rows, because the same selection also filters the product
 * search.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true)]

	public class AddOrder : AdminFramedTemplatedWebControl

	{

		/// <summary>
		/// Grid of the current cart lines, bound by BindProduct to shoppingCart.LineItems; its row
		/// indexes are used as positions in ShoppingCartItem when a row is deleted.
		/// </summary>
		private CustomGridView grdProducts;

		private ProductSearch productSearch;

		/// <summary>
		/// Paged product search results; each row has a GroupRadioButton with id "radioButton" and
		/// the product id as its data key.
		/// </summary>
		private GridView grdSelectProduct;

		private CurrentPage currentPage;

		private Pager pager;

		private IButton btnSelectProduct;

		private OrderTypeRadioButtonList radlOrderTypes;

		private RadioButton radioMarketPrice;

		private RadioButton radioSalePrice;

		/// <summary>
		/// Selects the price typed into txtPrice instead of a catalog price; btnAddToOrder_Click
		/// shows how the three price radios combine.
		/// </summary>
		private RadioButton radioSalf;

		private TextBox txtUserName;

		/// <summary>
		/// Holds the id of the picked product; as a Literal its text persists across postbacks and
		/// is parsed back to an int when loading details, adding to the cart and looking up
		/// options.
		/// </summary>
		private Literal litProductId;

		private Literal litProductName;

		private Literal litSku;

		private Literal litMarketPrice;

		private Literal litSalePrice;

		private TextBox txtPrice;

		private ProductOptionSelector optionSelector;

		private TextBox txtQuantity;

		private IButton btnAddToOrder;

		private IButton btnCreateOrder;

		private Literal lblTotalMoney;

		private Literal litDiscountName;

		private Literal litDiscountValue;

		/// <summary>
		/// Cart items kept in view state so they survive postbacks; the getter creates and stores
		/// an empty list on first access, so it never returns null, and changes made to the
		/// returned list are what later requests see.
		/// </summary>
		public IList<ShoppingCartItemInfo> ShoppingCartItem
		{
			get
			{
				if (base.ViewState["ShoppingCartItem"] == null)
				{
					base.ViewState["ShoppingCartItem"] = new List<ShoppingCartItemInfo>();
				}
				return (IList<ShoppingCartItemInfo>)base.ViewState["ShoppingCartItem"];
			}
			set
			{
				base.ViewState["ShoppingCartItem"] = value;
			}
		}

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Sales/Skin-AddOrder.ascx";
			}
			else
			{
				base.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		/// <summary>
		/// Finds each control by id in the skin and wires the handlers; the first product page and
		/// the cart are bound only on the first request, and after that the grids keep their rows
		/// from view state until an event rebinds them.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.grdProducts = (this.FindControl("grdProducts") as CustomGridView);
			this.txtUserName = (this.FindControl("txtUserName") as TextBox);
			this.grdSelectProduct = (this.FindControl("grdSelectProduct") as GridView);
			this.productSearch = (this.FindControl("productSearch") as ProductSearch);
			this.currentPage = (this.FindControl("currentPage") as CurrentPage);
			this.pager = (this.FindControl("pager") as Pager);
			this.btnSelectProduct = ButtonManager.Create(this.FindControl("btnSelectProduct"));
			this.radlOrderTypes = (this.FindControl("radlOrderTypes") as OrderTypeRadioButtonList);
			this.radioMarketPrice = (this.FindControl("radioMarketPrice") as RadioButton);
			this.radioSalePrice = (this.FindControl("radioSalePrice") as RadioButton);
			this.radioSalf = (this.FindControl("radioSalf") as RadioButton);
			this.litProductId = (this.FindControl("litProductId") as Literal);
			this.litProductName = (this.FindControl("litProductName") as Literal);
			this.litSku = (this.FindControl("litSku") as Literal);
			this.litMarketPrice = (this.FindControl("litMarketPrice") as Literal);
			this.litSalePrice = (this.FindControl("litSalePrice") as Literal);
			this.txtPrice = (this.FindControl("txtPrice") as TextBox);
			this.optionSelector = (this.FindControl("optionSelector") as ProductOptionSelector);
			this.txtQuantity = (this.FindControl("txtQuantity") as TextBox);
			this.btnAddToOrder = ButtonManager.Create(this.FindControl("btnAddToOrder"));
			this.btnCreateOrder = ButtonManager.Create(this.FindControl("btnCreateOrder"));
			this.lblTotalMoney = (this.FindControl("lblTotalMoney") as Literal);
			this.litDiscountName = (this.FindControl("litDiscountName") as Literal);
			this.litDiscountValue = (this.FindControl("litDiscountValue") as Literal);
			this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
			this.btnSelectProduct.Click += new EventHandler(this.btnSelectProduct_Click);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			this.btnAddToOrder.Click += new EventHandler(this.btnAddToOrder_Click);
			this.btnCreateOrder.Click += new EventHandler(this.btnCreateOrder_Click);
			this.grdProducts.RowDeleting += new GridViewDeleteEventHandler(this.grdProducts_RowDeleting);
			if (!base.Page.IsPostBack)
			{
				this.LoadSelectProduct();
				this.BindProduct();
			}
		}

		/// <summary>
		/// The row index is used directly as a position in ShoppingCartItem, so the grid rows must
		/// stay in the same order as that list; rebinding then updates the totals and the
		/// order-type lock.
		/// </summary>
		private void grdProducts_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			this.ShoppingCartItem.RemoveAt(e.RowIndex);
			this.BindProduct();
		}

		private void btnCreateOrder_Click(object sender, EventArgs e)
		{
			// Both checks stop with the same message: the list may hold entries while the
			// converted order still has no line items.
			if (this.ShoppingCartItem.Count == 0)
			{
				this.ShowMsg("必须先添加商品", false);
			}
			else
			{
				OrderInfo orderInfo = this.OrderInfo;
				if (orderInfo.LineItems.Count == 0)
				{
					this.ShowMsg("必须先添加商品", false);
				}
				else
				{
					PromoteProcessor.ProcessOrder(orderInfo);
					IList<LineItemInfo> outStockItems = OrderProcessor.CheckOrderStock(orderInfo);
					// Adds one formatted message for each item that exceeds stock, quoting its
					// description and OutStockQuantity; two short items give two lines, and
					// nothing is saved.
					if (outStockItems.Count > 0)
					{
						StringBuilder stringBuilder = new StringBuilder();
						for (int i = 0; i < outStockItems.Count; i++)
						{
							stringBuilder.Append(Formatter.FormatErrorMessage(string.Format("[{0}]最多只能购买{1}件", outStockItems[i].ItemDescription, outStockItems[i].OutStockQuantity)));
						}
						this.ShowMsg(stringBuilder.ToString(), false);
					}
					else
					{
						// A null or empty id leaves the page as it is, with no message; otherwise
						// the redirect goes to the card payment page for OrderType.Card and to the
						// common payment page for every other type.
						string orderId = OrderProcessor.CreateTemporaryOrder(orderInfo);
						if (!string.IsNullOrEmpty(orderId))
						{
							if (orderInfo.OrderType == OrderType.Card)
							{
								base.Page.Response.Redirect(string.Format("SetOrderCardPayment.aspx?orderId={0}", orderId));
							}
							else
							{
								base.Page.Response.Redirect(string.Format("SetOrderCommonPayment.aspx?orderId={0}", orderId));
							}
						}
					}
				}
			}
		}

		private void btnAddToOrder_Click(object sender, EventArgs e)
		{
			// litProductName is filled only by LoadProductInfo and emptied by ClearProduct, so an
			// empty name means no product is loaded.
			if (string.IsNullOrEmpty(this.litProductName.Text))
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CreateOrder", "IDS_ErrorMessage_SearchProduct"), false);
			}
			else
			{
				ShoppingCartItemInfo cartItem = null;
				cartItem = ShoppingCartHelper.GetCartItem(Globals.SafeInt(this.litProductId.Text, 0));
				// The radios are tested in order and a later match overwrites an earlier one, so
				// if several were checked the market price would win; with none checked the price
				// stays 0. A typed price goes through SafeDecimal with 0m as its second argument.
				decimal price = 0m;
				if (this.radioSalf.Checked)
				{
					price = Globals.SafeDecimal(this.txtPrice.Text, 0m);
				}
				if (this.radioSalePrice.Checked)
				{
					price = cartItem.ItemPrice;
				}
				if (this.radioMarketPrice.Checked)
				{
					price = cartItem.ItemMarketPrice;
				}
				// The chosen price goes to both ItemPrice and ItemAdjustedPrice, so the line
				// starts unadjusted; typing 88.5 with radioSalf checked sets both to 88.5.
				cartItem.ItemPrice = price;
				cartItem.ItemAdjustedPrice = price;
				cartItem.Quantity = Globals.SafeInt(this.txtQuantity.Text, 1);
				foreach (ShoppingCartItemOptionInfo optionItem in this.OptionItems)
				{
					cartItem.Options.Add(optionItem);
				}
				// After adding, the cart is rebound, the add button is hidden and the detail
				// fields are reset, so another item needs a new product selection.
				this.ShoppingCartItem.Add(cartItem);
				this.BindProduct();
				this.btnAddToOrder.Visible = false;
				this.ClearProduct();
			}
		}

		/// <summary>
		/// Rebuilds the shown cart from ShoppingCartItem on every call instead of keeping a cart
		/// object, and runs promotions again so the totals and the discount match the current
		/// items.
		/// </summary>
		private void BindProduct()
		{
			ShoppingCartInfo shoppingCart = ShoppingCartProcessor.GetShoppingCart(this.ShoppingCartItem);
			if (shoppingCart != null)
			{
				PromoteProcessor.ProcessShoppingCart(shoppingCart);
				this.grdProducts.DataSource = shoppingCart.LineItems;
				this.grdProducts.DataBind();
				this.lblTotalMoney.Text = Formatter.FormatMoneyForAdmin(shoppingCart.GetTotal());
				// Discount fields are cleared first so a discount from an earlier bind does not
				// stay on screen when none applies now.
				this.litDiscountName.Text = string.Empty;
				this.litDiscountValue.Text = string.Empty;
				if (!string.IsNullOrEmpty(shoppingCart.DiscountName))
				{
					this.litDiscountName.Text = shoppingCart.DiscountName;
					switch (shoppingCart.DiscountValueType)
					{
					case DiscountValueType.Money:
						this.litDiscountValue.Text = "－" + Formatter.FormatMoneyForAdmin(shoppingCart.DiscountValue);
						break;
					case DiscountValueType.Rate:
						// DiscountValue is read as tenths: with an amount of 200 and a value of 8,
						// the saving shown is 200 − 8/10 × 200 = 40. Any other DiscountValueType
						// leaves the value blank.
						this.litDiscountValue.Text = "－" + Formatter.FormatMoneyForAdmin(shoppingCart.GetAmount() - shoppingCart.DiscountValue / 10m * shoppingCart.GetAmount());
						break;
					}
				}
			}
			else
			{
				this.grdProducts.DataSource = null;
				this.grdProducts.DataBind();
				this.lblTotalMoney.Text = string.Empty;
				this.litDiscountName.Text = string.Empty;
				this.litDiscountValue.Text = string.Empty;
			}
			// While the cart has rows the order type cannot change; LoadSelectProduct uses the
			// same selection as its product type filter, so the cart and the search stay on one
			// type.
			if (this.grdProducts.Rows.Count > 0)
			{
				this.radlOrderTypes.Enabled = false;
			}
			else
			{
				this.radlOrderTypes.Enabled = true;
			}
		}

		/// <summary>
		/// The page size is fixed at 5 and copied to the pager before the pager's index is read;
		/// CalculateTotalPages is called only after TotalRecords and PageSize are set on the pager.
		/// </summary>
		private void LoadSelectProduct()
		{
			ProductQuery productQuery = this.productSearch.Item;
			// The selected order type value is cast directly to ProductType, so the two enums must
			// share their numeric values.
			productQuery.ProductType = (ProductType)this.radlOrderTypes.SelectedValue;
			productQuery.Page.PageSize = 5;
			this.pager.PageSize = productQuery.Page.PageSize;
			productQuery.Page.PageIndex = this.pager.PageIndex;
			RecordTable productToCreateOrder = ProductCatalog.GetProductToCreateOrder(productQuery);
			this.grdSelectProduct.DataSource = productToCreateOrder.Items;
			this.grdSelectProduct.DataBind();
			this.pager.TotalRecords = (this.currentPage.TotalRecords = productToCreateOrder.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.LoadSelectProduct();
		}

		/// <summary>
		/// Takes the first row whose radio button is checked. If none is checked, litProductId
		/// keeps its earlier text, so the product picked before is loaded again; if it was never
		/// set, nothing loads.
		/// </summary>
		private void btnSelectProduct_Click(object sender, EventArgs e)
		{
			GroupRadioButton groupRadioButton = null;
			foreach (GridViewRow row in this.grdSelectProduct.Rows)
			{
				groupRadioButton = (GroupRadioButton)row.FindControl("radioButton");
				if (groupRadioButton.Checked)
				{
					this.litProductId.Text = this.grdSelectProduct.DataKeys[row.RowIndex].Value.ToString();
					break;
				}
			}
			if (!string.IsNullOrEmpty(this.litProductId.Text))
			{
				this.LoadProductInfo();
			}
		}

		private void productSearch_ReSearch(object sender, EventArgs e)
		{
			this.LoadSelectProduct();
		}

		/// <summary>
		/// Clears the detail fields first so values from the previous product never mix with the
		/// new one; details and sale price are fetched for the anonymous user, and the add button
		/// appears only when the product exists.
		/// </summary>
		private void LoadProductInfo()
		{
			this.ClearProduct();
			ProductBrowseInfo productDetails = ProductCatalog.GetProductDetails(int.Parse(this.litProductId.Text), Users.GetAnonymousUser().UserId);
			if (productDetails != null && productDetails.Product != null)
			{
				ProductInfo product = productDetails.Product;
				this.litProductName.Text = product.ProductName;
				this.optionSelector.DataSource = product.Options;
				this.optionSelector.DataBind();
				// Without a market price the field stays empty from ClearProduct.
				if (product.MarketPrice.HasValue)
				{
					this.litMarketPrice.Text = Formatter.FormatMoneyForAdmin(product.MarketPrice.Value);
				}
				this.litSalePrice.Text = Formatter.FormatMoneyForAdmin(productDetails.UserPrice);
				this.litSku.Text = product.SKU;
				this.btnAddToOrder.Visible = true;
			}
		}

		/// <summary>
		/// Maps each option picked in optionSelector to a cart option for the current product;
		/// lookups that return null are skipped, so the list can be shorter than the selection, or
		/// empty.
		/// </summary>
		private IList<ShoppingCartItemOptionInfo> OptionItems
		{
			get
			{
				IList<ShoppingCartItemOptionInfo> cartOptions = new List<ShoppingCartItemOptionInfo>();
				foreach (ProductLookupListInfo selectedItem in this.optionSelector.SelectedItems)
				{
					ShoppingCartItemOptionInfo shoppingCartItemOptionInfo = null;
					shoppingCartItemOptionInfo = ShoppingCartHelper.GetCartOption(Globals.SafeInt(this.litProductId.Text, 0), selectedItem.CLListId, selectedItem.CLLItemId);
					if (shoppingCartItemOptionInfo != null)
					{
						cartOptions.Add(shoppingCartItemOptionInfo);
					}
				}
				return cartOptions;
			}
		}

		/// <summary>
		/// Resets the detail form to its defaults: quantity 1, sale price selected, and options
		/// unbound.
		/// </summary>
		private void ClearProduct()
		{
			this.litProductName.Text = string.Empty;
			this.litMarketPrice.Text = string.Empty;
			this.litSalePrice.Text = string.Empty;
			this.litSku.Text = string.Empty;
			this.txtPrice.Text = string.Empty;
			this.txtQuantity.Text = "1";
			this.optionSelector.DataSource = null;
			this.optionSelector.DataBind();
			this.radioMarketPrice.Checked = false;
			this.radioSalf.Checked = false;
			this.radioSalePrice.Checked = true;
		}

		/// <summary>
		/// Builds a new order from the cart on every read, so btnCreateOrder_Click reads it once
		/// and works on that copy. It sets the anonymous user id, the HTML-encoded name from
		/// txtUserName, a UTC date, the site default currency, the manager-created and temporary
		/// flags, and the order type.
		/// </summary>
		private OrderInfo OrderInfo
		{
			get
			{
				OrderInfo orderInfo = OrderProcessor.ConvertShoppingCartToOrder(ShoppingCartProcessor.GetShoppingCart(this.ShoppingCartItem));
				orderInfo.UserId = Users.GetAnonymousUser().UserId;
				orderInfo.Username = Globals.HtmlEncode(this.txtUserName.Text.Trim());
				orderInfo.OrderDate = DateTime.UtcNow;
				orderInfo.CurrencyCode = HiContext.Current.SiteSettings.DefaultCurrency;
				orderInfo.CurrencyName = "人民币";
				// The verify code hashes the order id, a fixed text and the order date in
				// invariant culture, so it must be computed after OrderDate is set.
				orderInfo.VerifyCode = Cryptographer.CreateHash(orderInfo.OrderId + "Lanvoza" + orderInfo.OrderDate.ToString(CultureInfo.InvariantCulture));
				orderInfo.IsManagerCreated = true;
				orderInfo.IsTemporary = true;
				orderInfo.OrderType = this.radlOrderTypes.SelectedValue;
				return orderInfo;
			}
		}
	}
}
