/*
 * Lets an admin assemble a package's products. Choosing a category posts back and refills the
 * product list, the add button checks the chosen product and stores its details in the view-state
 * dictionary, and deleting a grid row removes it. Every change rebinds the grid from that
 * dictionary, so the grid shows what PackageProducts holds. EnsureControls lets outside code run
 * the child-control setup on demand.
 */
namespace Lanvoza.Backstage.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Lanvoza.Common;
	using Lanvoza.Web.Controls;

	/// <summary>
	/// 套餐商品自定义控件: picks the products a new package holds (a category narrows the product
	/// list); they are kept in the view state, keyed by product id, until the product is saved.
	/// </summary>
	[ParseChildren(true)]
	public class PackageProductsView : AdminTemplatedWebControl
	{
		private ProductCategoriesDropDownList dropCategories;
		private ProductDropDownList dropProducts;
		private IButton btnAdd;
		private GridView grdPackageProducts;

		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				ExternalSkinFileName = "Admin/ProductCatalog/View/View-PackageProducts.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			dropCategories = (ProductCategoriesDropDownList)FindControl("dropPackageCategories");
			dropProducts = (ProductDropDownList)FindControl("dropPackageProducts");
			btnAdd = ButtonManager.Create(FindControl("btnPackageAdd"));
			grdPackageProducts = (GridView)FindControl("grdPackageProducts");

			// AutoPostBack makes a category change post back at once, so the handler below can
			// refill the product list.
			dropCategories.AutoPostBack = true;
			dropCategories.SelectedIndexChanged += new EventHandler(dropCategories_SelectedIndexChanged);
			btnAdd.Click += new EventHandler(btnAdd_Click);
			grdPackageProducts.RowDeleting += new GridViewDeleteEventHandler(grdPackageProducts_RowDeleting);

			// Categories are bound only on the first request; on postbacks the list comes back
			// from view state with the user's choice, which a rebind would reset.
			if (!Page.IsPostBack)
			{
				dropCategories.DataBind();
			}
		}

		private void dropCategories_SelectedIndexChanged(object sender, EventArgs e)
		{
			dropProducts.CategoryId = dropCategories.SelectedValue;
			dropProducts.DataBind();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Checks run in order: a product is chosen, it is not already in the package, and the
			// catalog still returns it. Any failure shows a message and leaves the package
			// unchanged.
			if (!dropProducts.SelectedValue.HasValue)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("PackageProductsView", "IDS_ErrorMessage_ProductRequired"), false);
				return;
			}
			int productId = dropProducts.SelectedValue.Value;
			// Without this check, Dictionary.Add would throw ArgumentException for a product added
			// twice.
			if (PackageProducts.ContainsKey(productId))
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("PackageProductsView", "IDS_ErrorMessage_ProductExit"), false);
				return;
			}
			ProductInfo product = ProductCatalog.GetProductDetails(productId, false);
			if (product == null)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("PackageProductsView", "IDS_ErrorMessage_InvalidProduct"), false);
				return;
			}
			PackageProducts.Add(productId, product);
			BindPackageProducts();
		}

		private void grdPackageProducts_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// The grid's data key is the product id.
			PackageProducts.Remove((int)grdPackageProducts.DataKeys[e.RowIndex].Value);
			// Rebinding after each change keeps row indexes in line with the dictionary, since
			// DataKeys is looked up by row index.
			BindPackageProducts();
		}

		/// <summary>
		/// 套餐商品, keyed by product id; kept in the view state, so ProductInfo must be serializable.
		/// </summary>
		public Dictionary<int, ProductInfo> PackageProducts
		{
			get
			{
				// The first read stores an empty dictionary, so callers never get null. The object
				// returned is the one held in view state, so Add and Remove on it are persisted.
				if (this.ViewState["PackageProducts"] == null)
				{
					this.ViewState["PackageProducts"] = new Dictionary<int, ProductInfo>();
				}
				return (Dictionary<int, ProductInfo>)this.ViewState["PackageProducts"];
			}
			set
			{
				this.ViewState["PackageProducts"] = value;
			}
		}

		public void BindPackageProducts()
		{
			// Copies the values into a list for the grid; Dictionary promises no order, so row
			// order is not guaranteed to follow the order of adding.
			grdPackageProducts.DataSource = new List<ProductInfo>(PackageProducts.Values);
			grdPackageProducts.DataBind();
		}

		public void EnsureControls()
		{
			EnsureChildControls();
		}
	}
}
