/*
 * Lets an admin pick one product in a popup. The grid shows search results five per page, and the
 * OK button writes the chosen product's key into an element of the parent window and then closes
 * the dialog. Searching and paging both rebind through BindData, which takes the criteria from
 * ProductSearch and the page index from the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class SelectProductForOrder : AdminTemplatedWebControl
    {
        private GridView grdProduct;
        private IButton btnOk;
        private ProductSearch productSearch;
        private CurrentPage currentPage;
        private Pager pager;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-SelectProductForOrder.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdProduct = (GridView)this.FindControl("grdProduct");
            this.productSearch = (ProductSearch)this.FindControl("productSearch");
            this.btnOk = ButtonManager.Create(this.FindControl("btnOk"));
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            if (!Page.IsPostBack)
            {
                this.BindData();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search sets the pager index to -1 before rebinding, rather than keeping the
            // page the previous results were on.
            this.pager.PageIndex = -1;
            this.BindData();
        }

        /// <summary>
        /// Takes the first checked radio button among the rows shown. If none is checked, nothing
        /// is written and the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            GroupRadioButton radioButton = null;
            foreach (GridViewRow rowP in this.grdProduct.Rows)
            {
                radioButton = (GroupRadioButton)rowP.FindControl("radioButton");
                if (radioButton.Checked)
                {
                    // Convert.ToInt32 accepts the data key whether it is stored as an int, another
                    // numeric type, or a numeric string.
                    int gid = Convert.ToInt32(grdProduct.DataKeys[rowP.RowIndex].Value, CultureInfo.InvariantCulture);
                    // The element id comes from the target query value and is JavaScript-string
                    // encoded so it stays inside the quoted literal. The script sets that
                    // element's value in the parent window to the product key.
                    this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "SelectProduct", string.Format(CultureInfo.InvariantCulture, "<script language=\"javascript\">window.parent.document.getElementById(\"{0}\").value=\"{1}\";</script>", new object[] { HttpUtility.JavaScriptStringEncode(this.Page.Request.QueryString["target"]), gid }));
                    Lanvoza.Web.Controls.Modal.ClosePage(this.Page);
                    break;
                }
            }
        }

        private void BindData()
        {
            Lanvoza.Common.ProductQuery q = productSearch.Item;
            // The page size is fixed at 5 and copied to the pager, which needs it, along with
            // TotalRecords, before CalculateTotalPages is called below.
            q.Page.PageSize = 5;
            pager.PageSize = q.Page.PageSize;
            q.Page.PageIndex = pager.PageIndex;
            RecordTable products = Lanvoza.Common.ProductCatalog.GetProducts(q);
            grdProduct.DataSource = products.Items;
            grdProduct.DataBind();

            pager.TotalRecords = currentPage.TotalRecords = products.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
    }
}
