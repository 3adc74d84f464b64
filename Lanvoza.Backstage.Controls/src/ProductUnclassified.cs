using System;
using System.Collections.Generic;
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
	public class ProductUnclassified : AdminFramedTemplatedWebControl
	{
		#region 控件声明
		private ProductSearch productSearch;
		private CustomGridView grdProducts;
		private CurrentPage currentPage;
		private Pager pager;
		private ProductCategoriesDropDownList dropMoveToCategories;
		private IButton btnMove;
		private IButton btnDelete;
		#endregion

		#region 基础方法
		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductUnclassified.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			productSearch = (ProductSearch)FindControl("productSearch");
			grdProducts = (CustomGridView)FindControl("grdProducts");
			currentPage = (CurrentPage)FindControl("currentPage");
			pager = (Pager)FindControl("pager");
			btnDelete = ButtonManager.Create(FindControl("btnDelete"));
			
			dropMoveToCategories = (ProductCategoriesDropDownList)FindControl("dropMoveToCategories");
			btnMove = ButtonManager.Create(FindControl("btnMove"));

			productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(productSearch_ReSearch);
			pager.IndexChanged += new EventHandler(pager_IndexChanged);
			grdProducts.ReBindData += new CustomGridView.ReBindDataEventHandler(grdProducts_ReBindData);
			grdProducts.RowCreated += new GridViewRowEventHandler(grdProducts_RowCreated);
			grdProducts.RowDataBound += new GridViewRowEventHandler(grdProducts_RowDataBound);
			btnDelete.Click += new EventHandler(btnDelete_Click);
			btnMove.Click += new EventHandler(btnMove_Click);

			if (!Page.IsPostBack)
			{
				BindProducts();
				dropMoveToCategories.DataBind();
			}

			Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);

		}

		private void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				int productId = (int)grdProducts.DataKeys[e.Row.RowIndex].Value;

				Literal litMainCategory = (Literal)e.Row.FindControl("litMainCategory");
				object categoryId = DataBinder.Eval(e.Row.DataItem, "CategoryId");
				if (categoryId == null || categoryId == DBNull.Value)
				{
					litMainCategory.Text = "-";
				}
				else
				{
					litMainCategory.Text = ProductCatalog.GetFullCategory((int)categoryId);
					if (string.IsNullOrEmpty(litMainCategory.Text))
					{
						litMainCategory.Text = "-";
					}
				}

				ProductCategoriesDropDownList dropAddToCategories = (ProductCategoriesDropDownList)e.Row.FindControl("dropAddToCategories");
				dropAddToCategories.DataBind();

				GridView grdExtendCategories = (GridView)e.Row.FindControl("grdExtendCategories");
				grdExtendCategories.DataSource = ProductCatalog.GetExtendCategories(productId);
				grdExtendCategories.DataBind();
			}
		}

		private void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				ProductCategoriesDropDownList dropAddToCategories = (ProductCategoriesDropDownList)e.Row.FindControl("dropAddToCategories");
				dropAddToCategories.SelectedIndexChanged += new EventHandler(dropAddToCategories_SelectedIndexChanged);

				GridView grdExtendCategories = (GridView)e.Row.FindControl("grdExtendCategories");
				grdExtendCategories.RowDeleting += new GridViewDeleteEventHandler(grdExtendCategories_RowDeleting);
			}
		}


		private void grdExtendCategories_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			GridView grdExtendCategories = (GridView)sender;
			GridViewRow row = (GridViewRow)grdExtendCategories.NamingContainer;
			int categoryId = (int)grdExtendCategories.DataKeys[e.RowIndex].Value;
			
			if (ProductCatalog.RemoveProductFromCategory((int)grdProducts.DataKeys[row.RowIndex].Value, categoryId))
			{
				BindProducts();
				return;
			}
			
			ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeleteCategoryUnknowError"), false, true);
		}

		private void dropAddToCategories_SelectedIndexChanged(object sender, EventArgs e)
		{
			ProductCategoriesDropDownList dropAddToCategories = (ProductCategoriesDropDownList)sender;
			GridViewRow row = (GridViewRow)dropAddToCategories.NamingContainer;
			if (dropAddToCategories.SelectedValue==null)
			{
				return;
			}

			if(ProductCatalog.GetSubCategoriesCount((int)dropAddToCategories.SelectedValue) > 0)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_CategroyLast"), false);
				return;
			}

			if (ProductCatalog.AddProductToCategory((int)grdProducts.DataKeys[row.RowIndex].Value, (int)dropAddToCategories.SelectedValue))
			{
				BindProducts();
			}
		}

		private void btnMove_Click(object sender, EventArgs e)
		{
			int categoryId = dropMoveToCategories.SelectedValue != null ? (int)dropMoveToCategories.SelectedValue : 0;

			if (categoryId > 0 && ProductCatalog.GetSubCategoriesCount(categoryId) > 0)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_CategroyLast"), false);
				return;
			}

			ProductInfo product = new ProductInfo();
			int result = 0;
			foreach (GridViewRow row in grdProducts.Rows)
			{
				CheckBox checkboxCol = (CheckBox)row.FindControl("checkboxCol");
				if (checkboxCol == null)
				{
					continue;
				}

				if (checkboxCol.Checked)
				{
					product.ProductId = (int)grdProducts.DataKeys[row.RowIndex].Value;
					product.CategoryId = categoryId;
					ProductCatalog.UpdateProductTemplet(product);

					ProductCatalog.ResetProductAddion(product.ProductId);
					result++;
				}
			}

			if (result > 0)
			{
				productSearch.CategoryId = categoryId;
				BindProducts();
			}
		}
		#endregion

		private void grdProducts_ReBindData(object sender)
		{
			BindProducts();
		}

		private void BindProducts()
		{
			ProductQuery query = productSearch.Item;
			pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = pager.PageIndex;
			query.Page.SortOrder = grdProducts.SortOrder;
			query.Page.SortBy = grdProducts.SortOrderBy;

			RecordTable data = ProductCatalogManager.GetUnclassifiedProducts(query);
			grdProducts.DataSource = data.Items;
			grdProducts.DataBind();

			pager.TotalRecords = currentPage.TotalRecords = data.TotalRecords;
			currentPage.TotalPages = pager.CalculateTotalPages();
			currentPage.PageIndex = pager.PageIndex;

			Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			BindProducts();
		}
		
		private void btnDelete_Click(object sender, EventArgs e)
		{
			IList<int> productId = new List<int>();
			IList<string> imgUrls = new List<string>();
			int resultCount = 0;
			foreach (GridViewRow row in grdProducts.Rows)
			{
				CheckBox checkbox = (CheckBox)row.FindControl("checkboxCol");
				if (checkbox == null)
				{
					continue;
				}

				if (checkbox.Checked)
				{
					resultCount++;
					Label lblAuctionType = (Label)row.FindControl("lblAuctionType");
					Label lblThumbUrl = (Label)row.FindControl("lblThumbUrl");
					Label lblInFocusUrl = (Label)row.FindControl("lblInFocusUrl");
					AuctionType type = (AuctionType)int.Parse(lblAuctionType.Text);
					int id = (int)grdProducts.DataKeys[row.RowIndex].Value;

					if (type != AuctionType.GroupBuy || ProductCatalog.GetGroupPurchaseQuantity(id) <= 0)
					{
						productId.Add(id);
						imgUrls.Add(lblThumbUrl.Text);
						imgUrls.Add(lblInFocusUrl.Text);
					}
				}
			}

			if (resultCount == 0)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteRequiredProduct"), false);
				return;
			}
			if(productId.Count == 0)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_GroupProductDelete"), false);
				return;
			}

			int result = ProductCatalog.DeleteProduct(productId);

			foreach (string imgUrl in imgUrls)
			{
				try
				{
					HiUploader.DeleteImage(imgUrl);
				}
				catch
				{
                    // 允许文件不存在
				}
			}

			if (result > 0)
			{
				ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteProductSuccess"), result), true);
				BindProducts();
				return;
			}
			
			ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteProductUnknowError"), false, true);
		}

		private void productSearch_ReSearch(object sender, EventArgs e)
		{
			pager.PageIndex = 0;
			BindProducts();
		}
	}
}
