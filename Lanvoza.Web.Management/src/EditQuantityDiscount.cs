/*
 * Admin page for editing a quantity-discount promotion, chosen by the activityId query value. On
 * first load it fills two views from the stored promotion: general promotion fields and
 * quantity/discount fields. It also lists the products already attached and binds a product picker
 * inside a dialog. The picker refreshes through callbacks (CB_Products, CB_Pager), while
 * attaching, detaching and saving go through postbacks. Each attach or detach that changes
 * something rebinds the attached-products grid, and saving merges both views into one
 * QuantityDiscountInfo for Promotion.UpdatePromote.
 */
using Lanvoza.Commodities.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
	[PrivilegeCheck(Privilege.EditQuantityDiscount), ParseChildren(true)]
    public class EditQuantityDiscount : AdminFramedTemplatedWebControl
	{

		private PromoteView editpromoteSales;
		private QuantityDiscountView editQuantityDiscount;
		private IButton btnEditQuantityDiscount;

		private DeleteImageLinkButton lbtnDeleteCheck;
		private GridView grdPromoteSales;

		/// <summary>
		/// Pages the attached-products grid; BindPromoteProducts fixes its page size at 10.
		/// </summary>
		private ASPNET.WebControls.Pager butToSendPager;

		private ASPNET.WebControls.Dialog dialogProducts;
		private TextBox txtSearchText;
		private ProductCategoriesDropDownList dropCategories;
		private ASPNET.WebControls.CallBack CB_Products;
		private ASPNET.WebControls.Grid grdProducts;
		private IButton btnAddProduct;

		private ASPNET.WebControls.CallBack CB_Pager;
		private ASPNET.WebControls.Pager pager;
		
		/// <summary>
		/// Key for every Promotion read and write on this page, including the
		/// PromoteSalesProductInfo rows built when attaching or detaching products.
		/// </summary>
		private int activityId ;
		protected override void AttachChildControls()
		{
            // Read on every request, postbacks and callbacks included, because every handler keys
            // its Promotion calls on it; 0 is the fallback passed to SafeInt.
            this.activityId = Globals.SafeInt( Page.Request.QueryString["activityId"],0);
			editpromoteSales = (PromoteView)FindControl("editpromoteSales");
			editQuantityDiscount = (QuantityDiscountView)FindControl("editQuantityDiscount");
			btnEditQuantityDiscount=ButtonManager.Create(FindControl("btnEditQuantityDiscount"));
			lbtnDeleteCheck = (DeleteImageLinkButton)FindControl("lbtnDeleteCheck");
			grdPromoteSales = (GridView)FindControl("grdPromoteSales");
			butToSendPager = (ASPNET.WebControls.Pager)FindControl("butToSendPager");

			dialogProducts = (ASPNET.WebControls.Dialog)FindControl("dialogProducts");
			// The search box, both callback panels and their grid and pager are looked up through
			// the containers that hold them, while dropCategories and btnAddProduct are looked up
			// directly on this control.
			this.txtSearchText =(TextBox)dialogProducts.FindControl("txtSearchText");
			this.dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
			this.CB_Products= (ASPNET.WebControls.CallBack)dialogProducts.FindControl("CB_Products");
			this.grdProducts=(ASPNET.WebControls.Grid)CB_Products.FindControl("grdProducts");
			this.btnAddProduct=ButtonManager.Create(FindControl("btnAddProduct"));
			this.CB_Pager= (ASPNET.WebControls.CallBack)dialogProducts.FindControl("CB_Pager");
			this.pager=(ASPNET.WebControls.Pager)CB_Pager.FindControl("pager");

			// Handlers are attached on each request because ASP.NET raises postback and callback
			// events against a control tree rebuilt for that request.
			lbtnDeleteCheck.Click+= new EventHandler(this.lbtnDeleteCheck_Click);
			butToSendPager.IndexChanged+=new EventHandler(butToSendPager_IndexChanged);
			grdPromoteSales.RowDeleting+=new GridViewDeleteEventHandler(grdPromoteSales_RowDeleting);

			grdProducts.CallBackReBindData += new ASPNET.WebControls.CallBackReBindDataEventHandler(this.grdProducts_CallBackReBindData);
            CB_Products.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Products_Callback);
            this.CB_Pager.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Pager_Callback);

			btnAddProduct.Click += new EventHandler(this.btnAddProduct_Click);
			btnEditQuantityDiscount.Click+=new EventHandler(btnEditQuantityDiscount_Click);

			// Data is loaded here only on the first request; on later requests the handlers below
			// rebind whatever they change.
			if (!Page.IsPostBack)
			{
				// The cast throws InvalidCastException if activityId names a promotion whose
				// object is not a QuantityDiscountInfo.
				QuantityDiscountInfo quantityDiscount = (QuantityDiscountInfo)Promotion.GetPromote(activityId);
				editQuantityDiscount.Item = quantityDiscount;
				// The same object feeds both views, and each view shows its own part of it.
				editpromoteSales.Item = quantityDiscount;
				BindPromoteProducts();
				dropCategories.DataBind();
				// Passing null makes BindProducts take the page from the picker's pager, so the
				// first load shows that pager's current page.
				BindProducts(null);
			}
		}

		#region Handles of Events
		
		/// <summary>
		/// Detaches every checked product in one call. Only grdPromoteSales.Rows is scanned, which
		/// is the page now shown, so checks on other pages play no part. The list is rebound only
		/// when at least one box was checked.
		/// </summary>
		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			CheckBox ck;
			int count = 0;
			int productId = 0;
			IList<PromoteSalesProductInfo> products = new List<PromoteSalesProductInfo>();
			PromoteSalesProductInfo product;
			foreach (GridViewRow row in grdPromoteSales.Rows)
			{
				ck = (CheckBox)row.FindControl("checkboxCol");
				FormatedMoneyLabelForAdmin FormatedMoneyLabel1 = (FormatedMoneyLabelForAdmin)row.FindControl("lblPrice");
				if (ck.Checked)
				{
					count++;
					// DataKeys is indexed by the row's position on the page and holds the product
					// id.
					productId = (int)grdPromoteSales.DataKeys[row.RowIndex].Value;
					product = new PromoteSalesProductInfo(this.activityId, productId, PromoteSalesProductType.Product);
					products.Add(product);
				}
			}
			Promotion.DeletePromoteSalesProducts(products);
			if (count > 0)
			{
				BindPromoteProducts();
			}
		}
		private void butToSendPager_IndexChanged(object sender, EventArgs e)
		{
			BindPromoteProducts();
		}
		/// <summary>
		/// Detaches the single product of the clicked row and rebinds only when Promotion reports
		/// at least one row deleted.
		/// </summary>
		private void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			int productId = (int)grdPromoteSales.DataKeys[e.RowIndex].Value;
			PromoteSalesProductInfo product = new PromoteSalesProductInfo(this.activityId, productId, PromoteSalesProductType.Product);
			IList<PromoteSalesProductInfo> products = new List<PromoteSalesProductInfo>();
			products.Add(product);
			int count  = Promotion.DeletePromoteSalesProducts(products);

			if (count > 0)
			{
				BindPromoteProducts();
			}
		}

		/// <summary>
		/// Rebinds on the pager's current page and writes the grid's HTML straight into the
		/// callback output instead of a full page render.
		/// </summary>
		private void grdProducts_CallBackReBindData(object sender, ASPNET.WebControls.CallBackReBindEventArgs e)
		{
			this.BindProducts(null);
			this.grdProducts.RenderControl(e.Output);
		}

        /// <summary>
        /// The grid gets the callback first through CallBackTrigger. A "BindProducts" parameter
        /// then rebinds the picker from page 1 with the current search text and category and writes
        /// the refreshed grid into the response.
        /// </summary>
        private void CB_Products_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
		{
			grdProducts.CallBackTrigger((ASPNET.WebControls.CallBack)sender, e);
			if (e.Parameters[0] == "BindProducts")
			{
				BindProducts(1);
				grdProducts.RenderControl(e.Output);
			}
		}
        /// <summary>
        /// Renders only the pager markup, without querying products again.
        /// </summary>
        private void CB_Pager_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
		{
			pager.RenderControl(e.Output);
		}

		/// <summary>
		/// Attaches each checked product in the picker to this promotion. Ids come from
		/// CallBackDataKeys because the picker grid is bound during callbacks. The attached list is
		/// rebound only when something was checked.
		/// </summary>
		private void btnAddProduct_Click(object sender, EventArgs e)
		{
			CheckBox ck;
			int count = 0;
			IList<PromoteSalesProductInfo> products = new List<PromoteSalesProductInfo>();
			PromoteSalesProductInfo product;
			foreach (GridViewRow row in grdProducts.Rows)
			{
				ck = (CheckBox)row.FindControl("checkboxCol");
				if (ck.Checked)
				{
					count++;
					product = new PromoteSalesProductInfo(this.activityId, (int)grdProducts.CallBackDataKeys[row.RowIndex], PromoteSalesProductType.Product);
					products.Add(product);
				}
			}
			Promotion.CreatePromoteSalesProducts(products);
			if (count > 0)
			{
				this.BindPromoteProducts();
			}			
		}
		/// <summary>
		/// Checks run in order: general fields, then quantity and discount, then attached products.
		/// The first failure shows its message and returns before anything is saved.
		/// </summary>
		private void btnEditQuantityDiscount_Click(object sender, EventArgs e)
		{
			PromoteSalesInfo promoteSales = editpromoteSales.Item;
			if (!editpromoteSales.IsValid)
			{
				this.ShowMsg(editpromoteSales.CurrentErrors, false);
				return;
			}
			QuantityDiscountInfo quantityDiscount = editQuantityDiscount.Item;
			if (!editQuantityDiscount.IsValid)
			{
				this.ShowMsg(editQuantityDiscount.CurrentErrors, false);
				return;
			}
			// Rows.Count covers only the page of the attached list now shown, so an empty grid
			// here stops the save.
			if (grdPromoteSales.Rows.Count == 0)
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_Message_NullProducts"), false);
					return;
				}
			// Name, description and dates come from the general view, while quantity and discount
			// value come from the discount view. All of them are stored under the existing
			// activityId.
			PromoteSalesInfo promotes = new QuantityDiscountInfo(activityId, promoteSales.Name, PromoteType.QuantityDiscount, promoteSales.Description, promoteSales.StartTime, promoteSales.ClosingTime, quantityDiscount.Quantity, quantityDiscount.DiscountValue);
			// Success, DuplicateName and ConditionExisted each have their own message; any other
			// status shows the generic error.
			PromoteActionStatus status = Promotion.UpdatePromote(promotes);
                if (status == PromoteActionStatus.Success)
					{
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditQuantityDiscount", "IDS_Message_Success"), true);
					}
                else if (status == PromoteActionStatus.DuplicateName)
					{
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditQuantityDiscount", "IDS_Message_DuplicateName"), false, true);
			}
                else if (status == PromoteActionStatus.ConditionExisted)
			{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
			}
			else
			{
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditQuantityDiscount", "IDS_ErrorMessage_Error"), false);
			}
			}
		#endregion

		/// <summary>
		/// Queries the picker's products 8 per page, filtered by the search text and category. A
		/// null pageIndex keeps the pager's page; a value forces pager, grid and query to that
		/// page. For example, BindProducts(1) sets all three to 1 before querying.
		/// </summary>
		private void BindProducts(int? pageIndex)
		{
			ProductQuery query = new ProductQuery();
			query.Keywords = txtSearchText.Text.Trim();
			query.CategoryId = dropCategories.SelectedValue;
			query.Page.PageSize = 8;
			if (!pageIndex.HasValue)
			{
				query.Page.PageIndex = this.pager.PageIndex;
			}
			else
			{
				pager.PageIndex = grdProducts.PageIndex = query.Page.PageIndex = pageIndex.Value;
			}
			// IsCount asks for the total row count as well, which feeds TotalRecords below.
			query.Page.IsCount = true;
			query.Page.SortBy = this.grdProducts.SortOrderBy;
			query.Page.SortOrder = grdProducts.SortOrder;
			DbQueryResult result = ProductCatalog.GetProducts(query);

			grdProducts.DataSource = result.Data;
			grdProducts.DataBind();

			pager.PageSize = 8;
			// The pager and grid share one total so that their page counts agree; for example, 17
			// records at 8 per page give 3 pages.
			pager.TotalRecords = grdProducts.TotalRecords = result.TotalRecords;

			pager.PageSize = grdProducts.PageSize = 8;
			// The pager is brought back into line with the grid's page index after binding.
			pager.PageIndex = grdProducts.PageIndex;
			// Client check-all events are registered again after each bind, because the checkbox
			// rows have just been re-created.
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}
		/// <summary>
		/// Loads the current page of products attached to this promotion, 10 per page, using the
		/// index held by butToSendPager.
		/// </summary>
		private void BindPromoteProducts()
		{
			butToSendPager.PageSize = 10;

			DbQueryResult result = Promotion.GetPromoteSalesProducts(activityId, butToSendPager.PageIndex, butToSendPager.PageSize);

			grdPromoteSales.DataSource = result.Data;
			grdPromoteSales.DataBind();
			butToSendPager.TotalRecords = result.TotalRecords;
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}
	} 
}
