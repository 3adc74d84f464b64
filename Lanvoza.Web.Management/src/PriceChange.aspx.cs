/*
 * Records batch price-change rules for one product category and lists the recorded rules by date.
 * btnPriceSet_Click checks the three amount boxes, the chosen category and the remark length,
 * builds one PriceChangeLogInfo holding the market, sale and cost rules whose boxes are filled,
 * and saves it through PriceManager.PriceChangeLogAdd. BindPriceSetData serves the search button,
 * the pager and the grid's rebind event, so each of them re-queries with the current date range,
 * page size, page index and sort. First-load defaults are set in AttachChildControls before the
 * first bind.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web;
using CheckBoxList = System.Web.UI.WebControls.CheckBoxList;
using ListItemCollection = System.Web.UI.WebControls.ListItemCollection;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Page that records batch price-change rules for a category and lists the recorded rules by
    /// date; only staff with the PriceChange privilege reach it.
    /// </summary>
    [PrivilegeCheck(Privilege.PriceChange), ParseChildren(true)]
    public class PriceChange : AdminFramedTemplatedWebControl
    {
        private ProductCategoriesDropDownList dropCategories;
        /// <summary>
        /// Each price kind has a matching triple of price-type drop-down, operation drop-down and
        /// amount box, and the three triples are handled the same way in btnPriceSet_Click.
        /// </summary>
        private PriceTypeDropDownList dropMarketPriceType;
        private PriceOperationsDownList dropMarketPriceOperate;
        private TextBox txtMarketPrice;

        private PriceTypeDropDownList dropSalePriceType;
        private PriceOperationsDownList dropSalePriceOperate;
        private TextBox txtSalePrice;

        private PriceTypeDropDownList dropCostPriceType;
        private PriceOperationsDownList dropCostPriceOperate;
        private TextBox txtCostPrice;

        private TextBox txtRemark;
        private IButton btnPriceSet;

        /// <summary>
        /// These controls drive only the log list below the form; the rule form does not read them.
        /// </summary>
        private WebCalendar calendarStartDate;
        private WebCalendar calendarEndDate;
        private PageSizeDropDownList dropPageSize;
        private CustomGridView grdGroupList;
        private Pager pager;
        private IButton btnSearch;

        /// <summary>
        /// Controls are looked up by ID and cast directly, so a template control of the wrong type
        /// throws here rather than later.
        /// </summary>
        protected override void AttachChildControls()
        {
            dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
            txtRemark = (TextBox)FindControl("txtRemark");

            dropMarketPriceType = (PriceTypeDropDownList)FindControl("dropMarketPriceType");
            dropMarketPriceOperate = (PriceOperationsDownList)FindControl("dropMarketPriceOperate");
            txtMarketPrice = (TextBox)FindControl("txtMarketPrice");

            dropSalePriceType = (PriceTypeDropDownList)FindControl("dropSalePriceType");
            dropSalePriceOperate = (PriceOperationsDownList)FindControl("dropSalePriceOperate");
            txtSalePrice = (TextBox)FindControl("txtSalePrice");

            dropCostPriceType = (PriceTypeDropDownList)FindControl("dropCostPriceType");
            dropCostPriceOperate = (PriceOperationsDownList)FindControl("dropCostPriceOperate");
            txtCostPrice = (TextBox)FindControl("txtCostPrice");

            btnPriceSet = ButtonManager.Create(FindControl("btnPriceSet"));
            calendarStartDate = (WebCalendar)FindControl("calendarStartDate");
            calendarEndDate = (WebCalendar)FindControl("calendarEndDate");
            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            grdGroupList = (CustomGridView)FindControl("grdGroupList");
            pager = (Pager)FindControl("pager");
            btnSearch = ButtonManager.Create(FindControl("btnSearch"));

            btnPriceSet.Click += new EventHandler(btnPriceSet_Click);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            grdGroupList.ReBindData += new CustomGridView.ReBindDataEventHandler(grdGroupList_ReBindData);
            btnSearch.Click += new EventHandler(btnSearch_Click);

            // Price-type defaults and the category list are set only on first load so a postback
            // keeps the staff's selections.
            if (!Page.IsPostBack)
            {
                // Each type drop-down starts on its own price kind, so an untouched form bases
                // every rule on the price it changes.
                dropMarketPriceType.SelectedValue = "MarketPrice";
                dropSalePriceType.SelectedValue = "SalePrice";
                dropCostPriceType.SelectedValue = "CostPrice";

                // Category items are bound only on first load, so postbacks depend on the list
                // kept from that first bind.
                dropCategories.DataBind();

                // The first list bind uses whatever dates the two calendars start with.
                BindPriceSetData();
            }
        }

        /// <summary>
        /// 经过验证通过后创建规则，三种方式值均不存在则不符合
        /// </summary>
        private void btnPriceSet_Click(object sender, EventArgs e)
        {
            // Blank amounts become 0 here and non-blank unparseable ones are refused; the blank
            // check below decides which rules are recorded.
            decimal deMarketPrice = Globals.SafeDecimal(txtMarketPrice.Text, 0);
            decimal deSalePrice = Globals.SafeDecimal(txtSalePrice.Text, 0);
            decimal deCostPrice = Globals.SafeDecimal(txtCostPrice.Text, 0);
            decimal parsedPrice;
            // Emptiness is tested on the untrimmed text, so a box holding only spaces is not
            // blank, fails the trimmed parse and is refused with the same message as bad numbers.
            if ((!string.IsNullOrEmpty(txtMarketPrice.Text) && !decimal.TryParse(txtMarketPrice.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out parsedPrice))
                || (!string.IsNullOrEmpty(txtSalePrice.Text) && !decimal.TryParse(txtSalePrice.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out parsedPrice))
                || (!string.IsNullOrEmpty(txtCostPrice.Text) && !decimal.TryParse(txtCostPrice.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out parsedPrice)))
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("PriceChange", "IDS_Message_Set_Add_Error1"), false);
                return;
            }
            // Any negative amount is refused, and so is the case where all three are 0 or blank.
            if (deMarketPrice < 0 || deSalePrice < 0 || deCostPrice < 0 || (deMarketPrice == 0 && deSalePrice == 0 && deCostPrice == 0))
            {
                // An amount of 0 passes when another amount is non-zero; a box holding "0" still
                // records its rule because later steps test only blankness, so market "0" with
                // sale "5" saves both rules.
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("PriceChange", "IDS_Message_Set_Add_Error1"), false);
                return;
            }

            PriceChangeLogInfo priceChangeLog;
            bool changePrice;

            // Amounts are checked before the category, so a bad amount shows its message even when
            // no category is chosen.
            int? cateid = this.dropCategories.SelectedValue;
            if (!cateid.HasValue)
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("PriceChange", "IDS_Message_Set_Add_Error2"), false);
                return;
            }

            // Remarks longer than 2000 characters are refused before anything is built.
            if (txtRemark.Text.Length > 2000)
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("PriceChange", "IDS_FrontMessage_Remark_Error"), false);
                return;
            }

            priceChangeLog = new PriceChangeLogInfo();
            // SelectedValue cannot be null here because the check above already returned in that
            // case.
            priceChangeLog.CategoryId = this.dropCategories.SelectedValue.Value;
            // The rule is recorded against the signed-in staff member.
            priceChangeLog.UserId = HiContext.Current.User.UserId;
            // The remark is HTML-encoded before storage because the log is shown in a page.
            priceChangeLog.Remark = Globals.HtmlEncode(txtRemark.Text);
            // Set to true by the first filled price kind so that later kinds append to PriceRemark
            // instead of replacing it.
            changePrice = false;
            //市场价
            if (!string.IsNullOrEmpty(txtMarketPrice.Text))
            {
                priceChangeLog.MarketPrice = deMarketPrice;
                priceChangeLog.MarketPriceOperate = dropMarketPriceOperate.SelectedValue;
                priceChangeLog.MarketPriceType = dropMarketPriceType.SelectedValue;
                // Readable summary of the rule: the resource label, then the quoted type,
                // operation and amount, e.g. label"Sale price+5".
                string mpRemark = HttpContext.GetGlobalResourceObject("PriceChange", "IDS_ListField_MarketPrice") + "\"" + dropMarketPriceType.SelectedItem.Text + dropMarketPriceOperate.SelectedItem.Text + deMarketPrice + "\"";
                priceChangeLog.PriceRemark = mpRemark;
                changePrice = true;
            }

            //销售价
            if (!string.IsNullOrEmpty(txtSalePrice.Text))
            {
                // Sale and cost blocks store their fields only when their box is filled, so an
                // unfilled kind leaves its fields at the PriceChangeLogInfo defaults.
                priceChangeLog.SalePrice = deSalePrice;
                priceChangeLog.SalePriceOperate = dropSalePriceOperate.SelectedValue;
                priceChangeLog.SalePriceType = dropSalePriceType.SelectedValue;

                string spRemark = HttpContext.GetGlobalResourceObject("PriceChange", "IDS_ListField_SalePrice") + "\"" + dropSalePriceType.SelectedItem.Text + dropSalePriceOperate.SelectedItem.Text + deSalePrice + "\"";

                // changePrice tracks whether a summary was started, so later parts are appended
                // after "<br/>" instead of replacing it.
                if (changePrice)
                {
                    priceChangeLog.PriceRemark += "<br/>" + spRemark;
                }
                else
                {
                    priceChangeLog.PriceRemark = spRemark;
                    changePrice = true;
                }
            }

            //成本价
            if (!string.IsNullOrEmpty(txtCostPrice.Text))
            {
                priceChangeLog.CostPrice = deCostPrice;
                priceChangeLog.CostPriceOperate = dropCostPriceOperate.SelectedValue;
                priceChangeLog.CostPriceType = dropCostPriceType.SelectedValue;

                // With market and cost filled, the summary is the market part, then "<br/>", then
                // this cost part.
                string cpRemark = HttpContext.GetGlobalResourceObject("PriceChange", "IDS_ListField_CostPrice") + "\"" + dropCostPriceType.SelectedItem.Text + dropCostPriceOperate.SelectedItem.Text + deCostPrice + "\"";

                if (changePrice)
                {
                    priceChangeLog.PriceRemark += "<br/>" + cpRemark;
                }
                else
                {
                    // No flag update follows because no price kind comes after cost.
                    priceChangeLog.PriceRemark = cpRemark;
                }
            }


            // The log list is rebound only after a successful save, so the new rule appears in it.
            if (PriceManager.PriceChangeLogAdd(priceChangeLog))
            {
                // The form is not cleared on success, so the boxes still hold the amounts just
                // saved.
                BindPriceSetData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PriceChange", "IDS_Message_Set_Add_Success"), true);
            }
            else
            {
                // On failure nothing is rebound and the entered values stay in the form for
                // another try.
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PriceChange", "IDS_Message_Set_Add_Error"), false);
            }
        }

        /// <summary>
        /// 搜索按钮单击触发
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A new date search resets the pager's page index before binding.
            pager.PageIndex = 1;
            // BindPriceSetData passes the pager's index to the query unchanged.
            BindPriceSetData();
        }

        /// <summary>
        /// Page changes re-query with the current dates and sort, so paging keeps the date filter.
        /// </summary>
        void pager_IndexChanged(object sender, EventArgs e)
        {
            BindPriceSetData();
        }

        /// <summary>
        /// The grid raises this when it needs fresh rows, for example after a sort change, and the
        /// same query path is reused.
        /// </summary>
        void grdGroupList_ReBindData(object sender)
        {
            BindPriceSetData();
        }

        /// <summary>
        /// Builds a new query on each call from the two calendars, the page-size drop-down, the
        /// pager's index and the grid's sort, then binds the grid and pager from one result.
        /// </summary>
        private void BindPriceSetData()
        {
            PriceChangeLogQuery operation = new PriceChangeLogQuery();
            operation.FromDate = this.calendarStartDate.SelectedDate;
            operation.ToDate = this.calendarEndDate.SelectedDate;

            // The drop-down's page size is set on both the query and the pager so the pager's page
            // count matches the rows returned.
            pager.PageSize = operation.Page.PageSize = this.dropPageSize.SelectedValue;
            operation.Page.PageIndex = this.pager.PageIndex;
            // Sort field and direction are read from the grid on every bind, so a page change
            // keeps the current sort.
            operation.Page.SortOrder = this.grdGroupList.SortOrder;
            operation.Page.SortBy = this.grdGroupList.SortOrderBy;
            DbQueryResult priceChangeLogList = PriceManager.PriceChangeLogsGetByQuery(operation);
            this.grdGroupList.DataSource = priceChangeLogList.Data;
            this.grdGroupList.DataBind();
            // The total is set after binding, so the pager's page count reflects this query's full
            // result rather than the rows on this page.
            this.pager.TotalRecords = priceChangeLogList.TotalRecords;
        }
    }
}
