/*
 * Builds the admin sales-total report with two tabs. One tab shows figures for a chosen year, and
 * the other shows figures for a chosen year and month. Each tab reads its selectors, gets a table
 * and a separate overall total from SalesManager, binds the table to its grid, and finds the
 * largest SaleTotal by scanning the rows. The selected statistic type decides which grid column is
 * visible and whether numbers are printed raw or through Formatter.FormatMoneyForAdmin. Both tabs
 * bind once on the first request; after that, each refreshes only when its own query button is
 * clicked.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    public class SaleTotalStatistics : AdminFramedTemplatedWebControl
    {
        private TabContainer tabContainerSaleTotalControl;
        private TabPanel tabpanelMonthSaleTotal;
        private YearDropDownList dropMonthForYaer;
        private SaleStatisticsTypeRadioButtonList radioMonthForSaleType;
        private Button btnQueryMonthSaleTotal;
        private GridView grdMonthSaleTotalStatistics;
        private Label lblMonthAllTotal;
        private Literal litMonthAllTotal;
        private Label lblMonthMaxTotal;
        private Literal litMonthMaxTotal;
        private TabPanel tabpanelDaySaleTotal;
        private YearDropDownList dropDayForYear;
        private MonthDropDownList dropMoth;
        private SaleStatisticsTypeRadioButtonList radioDayForSaleType;
        private Button btnQueryDaySaleTotal;
        private GridView grdDaySaleTotalStatistics;
        private Label lblDayAllTotal;
        private Literal litDayAllTotal;
        private Label lblDayMaxTotal;
        private Literal litDayMaxTotal;


        /// <summary>
        /// Picks the skin template: the default Admin/Sales file when SkinName is null, otherwise
        /// SkinName itself. The choice is made before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-SaleTotalStatistics.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each child control is looked up through the tab container and then the panel that
            // holds it, not directly on this control. A control missing from the skin leaves its
            // field null, and the first use of that field throws.
            this.tabContainerSaleTotalControl = (TabContainer)this.FindControl("tabContainerSaleTotalControl");
            this.tabpanelMonthSaleTotal = (TabPanel)this.tabContainerSaleTotalControl.FindControl("tabpanelMonthSaleTotal");
            this.dropMonthForYaer = (YearDropDownList)this.tabpanelMonthSaleTotal.FindControl("dropMonthForYaer");
            this.radioMonthForSaleType = (SaleStatisticsTypeRadioButtonList)this.tabpanelMonthSaleTotal.FindControl("radioMonthForSaleType");
            this.btnQueryMonthSaleTotal = (Button)this.tabpanelMonthSaleTotal.FindControl("btnQueryMonthSaleTotal");
            this.grdMonthSaleTotalStatistics = (GridView)this.tabpanelMonthSaleTotal.FindControl("grdMonthSaleTotalStatistics");
            this.lblMonthAllTotal = (Label)this.tabpanelMonthSaleTotal.FindControl("lblMonthAllTotal");
            this.litMonthAllTotal = (Literal)this.tabpanelMonthSaleTotal.FindControl("litMonthAllTotal");
            this.lblMonthMaxTotal = (Label)this.tabpanelMonthSaleTotal.FindControl("lblMonthMaxTotal");
            this.litMonthMaxTotal = (Literal)this.tabpanelMonthSaleTotal.FindControl("litMonthMaxTotal");
            this.tabpanelDaySaleTotal = (TabPanel)this.tabContainerSaleTotalControl.FindControl("tabpanelDaySaleTotal");
            this.dropDayForYear = (YearDropDownList)this.tabpanelDaySaleTotal.FindControl("dropDayForYear");
            this.dropMoth = (MonthDropDownList)this.tabpanelDaySaleTotal.FindControl("dropMoth");
            this.radioDayForSaleType = (SaleStatisticsTypeRadioButtonList)this.tabpanelDaySaleTotal.FindControl("radioDayForSaleType");
            this.btnQueryDaySaleTotal = (Button)this.tabpanelDaySaleTotal.FindControl("btnQueryDaySaleTotal");
            this.grdDaySaleTotalStatistics = (GridView)this.tabpanelDaySaleTotal.FindControl("grdDaySaleTotalStatistics");
            this.lblDayAllTotal = (Label)this.tabpanelDaySaleTotal.FindControl("lblDayAllTotal");
            this.litDayAllTotal = (Literal)this.tabpanelDaySaleTotal.FindControl("litDayAllTotal");
            this.lblDayMaxTotal = (Label)this.tabpanelDaySaleTotal.FindControl("lblDayMaxTotal");
            this.litDayMaxTotal = (Literal)this.tabpanelDaySaleTotal.FindControl("litDayMaxTotal");


            // The click handlers are attached on every request, postbacks included, so the button
            // events can be raised.
            this.btnQueryMonthSaleTotal.Click += new EventHandler(this.btnQueryMonthSaleTotal_Click);
            this.btnQueryDaySaleTotal.Click += new EventHandler(this.btnQueryDaySaleTotal_Click);

            // Both grids are filled from the selectors' initial values only on the first load. On
            // postbacks, changing a selector alone refreshes nothing until the matching query
            // button is clicked.
            if (!Page.IsPostBack)
            {
                this.BindMonthSaleTotalStatistics();
                this.BindDaySaleTotalStatistics();
            }
        }

        private void btnQueryMonthSaleTotal_Click(object sender, EventArgs e)
        {
            this.BindMonthSaleTotalStatistics();
        }
        private void btnQueryDaySaleTotal_Click(object sender, EventArgs e)
        {
            this.BindDaySaleTotalStatistics();
        }

        /// <summary>
        /// Fills the month tab. It gets a table for the selected year and type, shows the matching
        /// column and binds the grid, then sets the year total and the largest row value together
        /// with their captions.
        /// </summary>
        private void BindMonthSaleTotalStatistics()
        {
            System.Data.DataTable MonthSaleTotalStatistics = SalesManager.GetMonthSaleTotal(this.dropMonthForYaer.SelectedValue, this.radioMonthForSaleType.SelectedValue);
            // The grid keeps a quantity column at index 1 and an amount column at index 2. Only
            // the one matching the selected type is shown, and its header takes the radio item's
            // text. Any type other than SaleQuantity is treated as an amount.
            if (this.radioMonthForSaleType.SelectedValue == Lanvoza.SalesManagement.Components.SaleStatisticsType.SaleQuantity)
            {
                this.grdMonthSaleTotalStatistics.Columns[1].Visible = true;
                this.grdMonthSaleTotalStatistics.Columns[1].HeaderText = this.radioMonthForSaleType.SelectedItem.Text;
                this.grdMonthSaleTotalStatistics.Columns[2].Visible = false;
            }
            else
            {
                this.grdMonthSaleTotalStatistics.Columns[1].Visible = false;
                this.grdMonthSaleTotalStatistics.Columns[2].Visible = true;
                this.grdMonthSaleTotalStatistics.Columns[2].HeaderText = this.radioMonthForSaleType.SelectedItem.Text;
            }
            this.grdMonthSaleTotalStatistics.DataSource = MonthSaleTotalStatistics;
            this.grdMonthSaleTotalStatistics.DataBind();

            // The caption is a format string from the SaleTotalStatistics global resources, whose
            // {0} placeholder is filled with the selected type's text.
            this.lblMonthAllTotal.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SaleTotalStatistics", "IDS_Label_AllTotal"), new object[] { this.radioMonthForSaleType.SelectedItem.Text });
            // The overall figure comes from its own SalesManager call for the whole year, not from
            // summing the grid rows.
            decimal saleTotal = SalesManager.GetYearSaleTotal(this.dropMonthForYaer.SelectedValue, this.radioMonthForSaleType.SelectedValue);
            // Quantities print with plain decimal.ToString; amounts go through the admin money
            // formatter.
            if (this.radioMonthForSaleType.SelectedValue == Lanvoza.SalesManagement.Components.SaleStatisticsType.SaleQuantity)
            {
                this.litMonthAllTotal.Text = saleTotal.ToString();
            }
            else
            {
                this.litMonthAllTotal.Text = Formatter.FormatMoneyForAdmin(saleTotal);
            }

            this.lblMonthMaxTotal.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SaleTotalStatistics", "IDS_Label_MaxTotal"), new object[] { this.radioMonthForSaleType.SelectedItem.Text });
            // The maximum is found by scanning the SaleTotal column from a start of 0. For
            // example, rows of 120, 340 and 95 give 340, while an empty table or rows that are all
            // zero or negative leave 0. Each SaleTotal must hold a decimal, because the cast
            // throws on DBNull or any other type.
            decimal monthMaxTotal = 0;
            foreach (System.Data.DataRow dr in MonthSaleTotalStatistics.Rows)
            {
                if (((decimal)dr["SaleTotal"]) > monthMaxTotal)
                {
                    monthMaxTotal = (decimal)dr["SaleTotal"];
                }
            }
            if (this.radioMonthForSaleType.SelectedValue == Lanvoza.SalesManagement.Components.SaleStatisticsType.SaleQuantity)
            {
                this.litMonthMaxTotal.Text = monthMaxTotal.ToString();
            }
            else
            {
                this.litMonthMaxTotal.Text = Formatter.FormatMoneyForAdmin(monthMaxTotal);
            }

        }

        /// <summary>
        /// Follows the same steps as the month tab, keyed by year and month. The table comes from
        /// GetDaySaleTotal, and the overall figure comes from the three-argument GetMonthSaleTotal
        /// for that month.
        /// </summary>
        private void BindDaySaleTotalStatistics()
        {
            System.Data.DataTable DaySaleTotalStatistics = SalesManager.GetDaySaleTotal(this.dropDayForYear.SelectedValue, this.dropMoth.SelectedValue, this.radioDayForSaleType.SelectedValue);
            // Column 1 is used for quantities and column 2 for amounts, the same as on the month
            // grid.
            if (this.radioDayForSaleType.SelectedValue == Lanvoza.SalesManagement.Components.SaleStatisticsType.SaleQuantity)
            {
                this.grdDaySaleTotalStatistics.Columns[1].Visible = true;
                this.grdDaySaleTotalStatistics.Columns[1].HeaderText = this.radioDayForSaleType.SelectedItem.Text;
                this.grdDaySaleTotalStatistics.Columns[2].Visible = false;
            }
            else
            {
                this.grdDaySaleTotalStatistics.Columns[1].Visible = false;
                this.grdDaySaleTotalStatistics.Columns[2].Visible = true;
                this.grdDaySaleTotalStatistics.Columns[2].HeaderText = this.radioDayForSaleType.SelectedItem.Text;
            }
            this.grdDaySaleTotalStatistics.DataSource = DaySaleTotalStatistics;
            this.grdDaySaleTotalStatistics.DataBind();

            this.lblDayAllTotal.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SaleTotalStatistics", "IDS_Label_AllTotal"), new object[] { this.radioDayForSaleType.SelectedItem.Text });
            decimal saleTotal = SalesManager.GetMonthSaleTotal(this.dropDayForYear.SelectedValue, this.dropMoth.SelectedValue, this.radioDayForSaleType.SelectedValue);
            if (this.radioDayForSaleType.SelectedValue == Lanvoza.SalesManagement.Components.SaleStatisticsType.SaleQuantity)
            {
                this.litDayAllTotal.Text = saleTotal.ToString();
            }
            else
            {
                this.litDayAllTotal.Text = Formatter.FormatMoneyForAdmin(saleTotal);
            }

            this.lblDayMaxTotal.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SaleTotalStatistics", "IDS_Label_MaxTotal"), new object[] { this.radioDayForSaleType.SelectedItem.Text });
            // Finds the largest day value the same way as the month maximum, so an empty month
            // also shows 0.
            decimal dayMaxTotal = 0;
            foreach (System.Data.DataRow dr in DaySaleTotalStatistics.Rows)
            {
                if (((decimal)dr["SaleTotal"]) > dayMaxTotal)
                {
                    dayMaxTotal = (decimal)dr["SaleTotal"];
                }
            }
            if (this.radioDayForSaleType.SelectedValue == Lanvoza.SalesManagement.Components.SaleStatisticsType.SaleQuantity)
            {
                this.litDayMaxTotal.Text = dayMaxTotal.ToString();
            }
            else
            {
                this.litDayMaxTotal.Text = Formatter.FormatMoneyForAdmin(dayMaxTotal);
            }

        }
    }
}
