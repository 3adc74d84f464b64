/*
 * Builds a buy-to-send promotion from a promotion form, a quantity form and a list of chosen
 * products. Products are picked in a dialog whose grid and pager refresh through callbacks.
 * Checked rows there are merged into the ProductIds list kept in view state. That list is paged
 * ten at a time into grdPromoteSales, where rows can be removed singly or by checkbox. On submit
 * the two forms and the id list are combined into one GiveInfo and passed to
 * Promotion.CreatePromote, whose status picks the message shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
	[ParseChildren(true)]
	[PrivilegeCheck(Privilege.AddDiscount)]
	public class AddBuyToSend : AdminFramedTemplatedWebControl
	{
		private PromoteView addpromoteSales;
		private BuyToSendView addBuyToSend;
		private IButton btnAddBuyToSend;
		private DeleteImageLinkButton lbtnDeleteCheck;
		private GridView grdPromoteSales;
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
		/// The search box and both callback controls are looked up inside dialogProducts, and the
		/// product grid and dialog pager inside their callbacks, so each container must be found
		/// before its child.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
			this.addBuyToSend = (BuyToSendView)this.FindControl("addBuyToSend");
			this.btnAddBuyToSend = ButtonManager.Create(this.FindControl("btnAddBuyToSend"));
			this.lbtnDeleteCheck = (DeleteImageLinkButton)this.FindControl("lbtnDeleteCheck");
			this.grdPromoteSales = (GridView)this.FindControl("grdPromoteSales");
			this.butToSendPager = (ASPNET.WebControls.Pager)this.FindControl("butToSendPager");
			this.dialogProducts = (ASPNET.WebControls.Dialog)this.FindControl("dialogProducts");
			this.txtSearchText = (TextBox)this.dialogProducts.FindControl("txtSearchText");
			this.dropCategories = (ProductCategoriesDropDownList)this.FindControl("dropCategories");
			this.CB_Products = (ASPNET.WebControls.CallBack)this.dialogProducts.FindControl("CB_Products");
			this.grdProducts = (ASPNET.WebControls.Grid)this.CB_Products.FindControl("grdProducts");
			this.btnAddProduct = ButtonManager.Create(this.FindControl("btnAddProduct"));
			this.CB_Pager = (ASPNET.WebControls.CallBack)this.dialogProducts.FindControl("CB_Pager");
			this.pager = (ASPNET.WebControls.Pager)this.CB_Pager.FindControl("pager");
			this.lbtnDeleteCheck.Click += new System.EventHandler(this.lbtnDeleteCheck_Click);
			this.butToSendPager.IndexChanged += new System.EventHandler(this.butToSendPager_IndexChanged);
			this.grdPromoteSales.RowDeleting += new GridViewDeleteEventHandler(this.grdPromoteSales_RowDeleting);
			this.grdProducts.CallBackReBindData += new ASPNET.WebControls.CallBackReBindDataEventHandler(this.grdProducts_CallBackReBindData);
			this.CB_Products.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Products_Callback);
			this.CB_Pager.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Pager_Callback);
			this.btnAddProduct.Click += new System.EventHandler(this.btnAddProduct_Click);
			this.btnAddBuyToSend.Click += new System.EventHandler(this.btnAddBuyToSend_Click);
			// On the first load the category list is bound before BindProducts, because
			// BindProducts reads its selected value to filter the dialog grid.
			if (!Page.IsPostBack)
			{
				this.dropCategories.DataBind();
				this.BindProducts(null);
			}
		}
		/// <summary>
		/// Takes the stored list, drops the key of every checked row on the current page, then
		/// writes the list back; assigning through the setter stores it even when the getter made a
		/// fresh one.
		/// </summary>
		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			IList<int> productIds = this.ProductIds;
			foreach (GridViewRow gridViewRow in this.grdPromoteSales.Rows)
			{
				CheckBox checkBox = (CheckBox)gridViewRow.FindControl("checkboxCol");
				if (checkBox.Checked)
				{
					productIds.Remove((int)this.grdPromoteSales.DataKeys[gridViewRow.RowIndex].Value);
				}
			}
			this.ProductIds = productIds;
			this.BindPromoteProducts();
		}
		private void butToSendPager_IndexChanged(object sender, EventArgs e)
		{
			this.BindPromoteProducts();
		}
		/// <summary>
		/// Removes the clicked row's product id from the list returned by ProductIds and rebinds
		/// the current page.
		/// </summary>
		private void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			int productId = (int)this.grdPromoteSales.DataKeys[e.RowIndex].Value;
			this.ProductIds.Remove(productId);
			this.BindPromoteProducts();
		}
		/// <summary>
		/// Rebinds the dialog grid at the pager's current index and renders only the grid into the
		/// callback output.
		/// </summary>
		private void grdProducts_CallBackReBindData(object sender, ASPNET.WebControls.CallBackReBindEventArgs e)
		{
			this.BindProducts(null);
			this.grdProducts.RenderControl(e.Output);
		}
		private void CB_Products_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
		{
			this.grdProducts.CallBackTrigger((ASPNET.WebControls.CallBack)sender, e);
			// A BindProducts request is a new search, so it restarts at page 1 instead of keeping
			// the old pager index.
			if (e.Parameters[0] == "BindProducts")
			{
				this.BindProducts(new int?(1));
				this.grdProducts.RenderControl(e.Output);
			}
		}
		/// <summary>
		/// Renders the pager's current state into the callback output without querying products
		/// again.
		/// </summary>
		private void CB_Pager_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
		{
			this.pager.RenderControl(e.Output);
		}
		/// <summary>
		/// Adds each checked dialog row's key, read from CallBackDataKeys, and skips ids already in
		/// the list so a product appears only once; then it saves the list and shows the page.
		/// </summary>
		private void btnAddProduct_Click(object sender, EventArgs e)
		{
			IList<int> productIds = this.ProductIds;
			foreach (GridViewRow gridViewRow in this.grdProducts.Rows)
			{
				CheckBox checkBox = (CheckBox)gridViewRow.FindControl("checkboxCol");
				if (checkBox.Checked)
				{
					int productId = (int)this.grdProducts.CallBackDataKeys[gridViewRow.RowIndex];
					if (!productIds.Contains(productId))
					{
						productIds.Add(productId);
					}
				}
			}
			this.ProductIds = productIds;
			this.BindPromoteProducts();
		}
		private void btnAddBuyToSend_Click(object sender, EventArgs e)
		{
			GiveInfo giveInfo = this.addBuyToSend.Item;
			PromoteSalesInfo promoteSalesInfo = this.addpromoteSales.Item;
			if (!this.addpromoteSales.IsValid)
			{
				this.ShowMsg(this.addpromoteSales.CurrentErrors, false);
				return;
			}
			// Counts only the rows bound on the current page of grdPromoteSales, so at least one
			// selected product must be shown there.
			if (this.grdPromoteSales.Rows.Count == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_Message_NullProducts"), false);
				return;
			}
			// Id 0 is passed for the new promotion. Name, description and time span come from the
			// promotion form, and the buy and give quantities from the quantity form.
			GiveInfo promotion = new GiveInfo(0, promoteSalesInfo.Name, PromoteType.BuyToSend, promoteSalesInfo.Description, promoteSalesInfo.StartTime, promoteSalesInfo.ClosingTime, giveInfo.BuyQuantity, giveInfo.GiveQuantity);
			promotion.IncludeList = this.ProductIds;
			PromoteActionStatus promoteActionStatus = Promotions.Components.Promotion.CreatePromote(promotion);
			if (promoteActionStatus == PromoteActionStatus.Success)
			{
				this.addBuyToSend.Reset();
				this.addpromoteSales.Reset();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddBuyToSend", "IDS_Message_Success"), true);
				return;
			}
			// On a duplicate name or a repeated condition the forms keep their input for
			// correction; only success and the fallback error reset them.
			if (promoteActionStatus == PromoteActionStatus.DuplicateName)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddBuyToSend", "IDS_Message_DuplicateName"), false, true);
				return;
			}
			if (promoteActionStatus == PromoteActionStatus.TheSameCondition)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
				return;
			}
			this.addBuyToSend.Reset();
			this.addpromoteSales.Reset();
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddBuyToSend", "IDS_ErrorMessage_Error"), false);
		}
		/// <summary>
		/// Queries eight products per page, filtered by keyword and category and sorted by the
		/// grid's current sort. With no page index the pager's index is reused; with one, the
		/// query, grid and pager are all set to it, e.g. 1 after a new search.
		/// </summary>
		private void BindProducts(int? pageIndex)
		{
			ProductQuery productQuery = new ProductQuery();
			productQuery.Keywords = this.txtSearchText.Text.Trim();
			productQuery.CategoryId = this.dropCategories.SelectedValue;
			productQuery.Page.PageSize = 8;
			if (!pageIndex.HasValue)
			{
				productQuery.Page.PageIndex = this.pager.PageIndex;
			}
			else
			{
				this.pager.PageIndex = (this.grdProducts.PageIndex = (productQuery.Page.PageIndex = pageIndex.Value));
			}
			productQuery.Page.IsCount = true;
			productQuery.Page.SortBy = this.grdProducts.SortOrderBy;
			productQuery.Page.SortOrder = this.grdProducts.SortOrder;
			DbQueryResult products = ProductCatalog.GetProducts(productQuery);
			this.grdProducts.DataSource = products.Data;
			this.grdProducts.DataBind();
			// The total count from the result goes to both pager and grid so that their page
			// counts match.
			this.pager.TotalRecords = (this.grdProducts.TotalRecords = products.TotalRecords);
			this.pager.PageSize = (this.grdProducts.PageSize = 8);
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}
		/// <summary>
		/// Keeps the selected product ids in view state across postbacks. When nothing is stored, a
		/// new empty list is returned but not saved, so changes to it reach view state only through
		/// the setter.
		/// </summary>
		public IList<int> ProductIds
		{
			get
			{
				if (this.ViewState["ProductIds"] == null)
				{
					return new List<int>();
				}
				return (IList<int>)this.ViewState["ProductIds"];
			}
			set
			{
				this.ViewState["ProductIds"] = value;
			}
		}
		/// <summary>
		/// Cuts one page of ten ids out of the stored list and loads those products into
		/// grdPromoteSales. The pager index is treated as starting at 1: on page 2 with 13 ids,
		/// firstIndex is 10 and positions 10 to 12 are taken, with the loop stopping at the end of
		/// the list.
		/// </summary>
		private void BindPromoteProducts()
		{
			IList<int> productIds = this.ProductIds;
			IList<int> pageProductIds = new List<int>();
			this.butToSendPager.PageSize = 10;
			int firstIndex = this.butToSendPager.PageSize * (this.butToSendPager.PageIndex - 1);
			int index = firstIndex;
			while (index < firstIndex + this.butToSendPager.PageSize && index < productIds.Count)
			{
				pageProductIds.Add(productIds[index]);
				index++;
			}
			this.grdPromoteSales.DataSource = ProductCatalog.GetProducts(pageProductIds);
			this.grdPromoteSales.DataBind();
			this.butToSendPager.TotalRecords = productIds.Count;
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}
	}
}
