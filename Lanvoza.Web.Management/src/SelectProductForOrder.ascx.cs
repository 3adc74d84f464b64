/*
 * A framed product picker that lists the products matching a search form, five per page. Choosing
 * a row and pressing OK writes that product's id into an element of the parent page named by the
 * "target" query string. Paging rebinds the grid, and a new search resets the pager first; both go
 * through BindData, which builds its query from productSearch.Item.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ASPNET.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
	[PrivilegeCheck((ResourceObject)1902),ParseChildren(true)]
	public class SelectProductForOrder : AdminTemplatedWebControl
	{
		private GridView grdProduct;
		private IButton btnOk;
		private ProductSearch productSearch;
		private Pager pager;
		protected override void AttachChildControls()
		{
            this.grdProduct = (GridView)this.FindControl("grdProduct");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");
            this.btnOk = ButtonManager.Create(this.FindControl("btnOk"));
            this.pager = (Pager)this.FindControl("pager");
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);

			if (!Page.IsPostBack)
				BindData();
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindData();
		}
		private void productSearch_ReSearch(object sender, EventArgs e)
		{
			// The pager index is set to -1 rather than kept from the previous search, and BindData
			// passes that value straight into query.Page.PageIndex.
			pager.PageIndex = -1;
			this.BindData();
		}
		/// <summary>
		/// Only the first checked row counts, since the method returns after registering its
		/// script; if no row is checked, nothing is sent. The target id is
		/// JavaScript-string-encoded so it cannot break out of the quoted literal, and the product
		/// id is an int taken from the grid's DataKeys.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			GroupRadioButton rowCheck = null;
			foreach (GridViewRow row in grdProduct.Rows)
			{
				rowCheck = (GroupRadioButton)row.FindControl("radioButton");
				if (rowCheck.Checked)
				{

					int Id = Convert.ToInt32(grdProduct.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);

                    Page.ClientScript.RegisterClientScriptBlock(Page.GetType(),
                                "SelectProduct",
                                String.Format(CultureInfo.InvariantCulture,
                                "<script language=\"javascript\">window.parent.document.getElementById(\"{0}\").value=\"{1}\";</script>", HttpUtility.JavaScriptStringEncode(Page.Request.QueryString["target"]), Id));

					return;
				}
			}
		}
		/// <summary>
		/// The page size is fixed at 5 and copied to the pager so its page count matches the query;
		/// for example, 12 matching products give 3 pages.
		/// </summary>
		private void BindData()
		{
			ProductQuery query = productSearch.Item;
			query.Page.PageSize = 5;
			pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = pager.PageIndex;
			DbQueryResult ugd = ProductCatalog.GetProducts(query);
			this.grdProduct.DataSource = ugd.Data;
			this.grdProduct.DataBind();
			pager.TotalRecords = ugd.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}
	}
}
