/*
 * Builds the admin dashboard. On first load AttachChildControls does three things: it fills
 * yesterday's and today's sale quantity, amount and profits from SalesManager.GetDaySaleTotal,
 * copies the pending-work counters from SalesManager.GetStatistics, and binds the weekly sales
 * grid. After that only the query button changes anything: it reruns BindWeekSales with the
 * statistic type chosen in the radio list, and that type also decides which grid column is shown.
 * All child controls come from the skin chosen in OnInit, so their IDs and types in the skin must
 * match the casts here.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class AdminSummary : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Money figures are set through the Money property of FormatedMoneyLabelForAdmin, while
        /// counts are plain literals given preformatted text.
        /// </summary>
        private Literal litLastDayCount;
        private FormatedMoneyLabelForAdmin litLastDayTotal;
        private FormatedMoneyLabelForAdmin litLastDayProfits;
        private Literal litDayCount;
        private FormatedMoneyLabelForAdmin litDayTotal;
        private FormatedMoneyLabelForAdmin litDayProfits;
        private Literal litWaitConfirms;
        private Literal litWaitSendGoods;
        private Literal litBuyerRefunds;
        private Literal litReviewReports;
        private Literal litProductConsultations;

        private Literal litProductArrivalNotices;
        private Literal litDrawRequests;
        private SaleStatisticsTypeRadioButtonList radioWeekForSaleType;
        private Button btnQueryWeekSaleTotal;
        private GridView grdWeekSaleTotalStatistics;
        public AdminSummary()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Skin-Summary.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each lookup is a direct cast, so a control of the wrong type in the skin throws
            // InvalidCastException. A missing query button throws when its Click handler is
            // attached below, because there is no null check.
            this.litLastDayCount = (Literal)this.FindControl("litLastDayCount");
            this.litLastDayTotal = (FormatedMoneyLabelForAdmin)this.FindControl("litLastDayTotal");
            this.litLastDayProfits = (FormatedMoneyLabelForAdmin)this.FindControl("litLastDayProfits");

            this.litDayCount = (Literal)this.FindControl("litDayCount");
            this.litDayTotal = (FormatedMoneyLabelForAdmin)this.FindControl("litDayTotal");
            this.litDayProfits = (FormatedMoneyLabelForAdmin)this.FindControl("litDayProfits");
            this.litWaitConfirms = (Literal)this.FindControl("litWaitConfirms");
            this.litWaitSendGoods = (Literal)this.FindControl("litWaitSendGoods");
            this.litBuyerRefunds = (Literal)this.FindControl("litBuyerRefunds");
            this.litReviewReports = (Literal)this.FindControl("litReviewReports");
            this.litProductConsultations = (Literal)this.FindControl("litProductConsultations");
            this.litProductArrivalNotices = (Literal)this.FindControl("litProductArrivalNotices");
            this.litDrawRequests = (Literal)this.FindControl("litDrawRequests");
            this.radioWeekForSaleType = (SaleStatisticsTypeRadioButtonList)this.FindControl("radioWeekForSaleType");
            this.btnQueryWeekSaleTotal = (Button)this.FindControl("btnQueryWeekSaleTotal");
            this.grdWeekSaleTotalStatistics = (GridView)this.FindControl("grdWeekSaleTotalStatistics");
            this.btnQueryWeekSaleTotal.Click += new EventHandler(this.btnQueryWeekSaleTotal_Click);
            // The day figures, counters and grid are computed only on the first request and are
            // not recomputed on postbacks.
            if (!base.Page.IsPostBack)
            {
                // Yesterday comes from the UTC clock shifted back one day, and year, month and day
                // are all read from the shifted value. On the first day of a month the call
                // therefore targets the last day of the previous month.
                DateTime time = DateTime.UtcNow.AddDays(-1.0);
                // Quantities are formatted with "N0" in the invariant culture, so 1234 is shown as
                // "1,234" with no decimals.
                this.litLastDayCount.Text = SalesManager.GetDaySaleTotal(time.Year, time.Month, time.Day, SaleStatisticsType.Quantity).ToString("N0", CultureInfo.InvariantCulture);
                this.litLastDayTotal.Money = SalesManager.GetDaySaleTotal(time.Year, time.Month, time.Day, SaleStatisticsType.Amount);
                this.litLastDayProfits.Money = SalesManager.GetDaySaleTotal(time.Year, time.Month, time.Day, SaleStatisticsType.Profits);
                // Today also uses UTC, so near midnight the split between the two days follows the
                // UTC date rather than the server's local date.
                DateTime now = DateTime.UtcNow;
                this.litDayCount.Text = SalesManager.GetDaySaleTotal(now.Year, now.Month, now.Day, SaleStatisticsType.Quantity).ToString("N0", CultureInfo.InvariantCulture);
                this.litDayTotal.Money = SalesManager.GetDaySaleTotal(now.Year, now.Month, now.Day, SaleStatisticsType.Amount);
                this.litDayProfits.Money = SalesManager.GetDaySaleTotal(now.Year, now.Month, now.Day, SaleStatisticsType.Profits);
                StatisticsInfo statistics = SalesManager.GetStatistics();
                // When GetStatistics returns null, the seven counter literals keep the skin's
                // text.
                if (statistics != null)
                {
                    this.litWaitConfirms.Text = statistics.WaitConfirms.ToString();
                    this.litWaitSendGoods.Text = statistics.WaitSendGoods.ToString();
                    this.litBuyerRefunds.Text = statistics.BuyerRefunds.ToString();
                    this.litReviewReports.Text = statistics.ReviewReports.ToString();
                    this.litProductConsultations.Text = statistics.ProductConsultations.ToString();
                    this.litProductArrivalNotices.Text = statistics.ProductArrivalNotices.ToString();
                    this.litDrawRequests.Text = statistics.DrawRequests.ToString();
                }
                this.BindWeekSales();
            }
        }

        private void btnQueryWeekSaleTotal_Click(object sender, EventArgs e)
        {
            this.BindWeekSales();
        }

        /// <summary>
        /// Column 1 shows quantity and column 2 shows every other statistic type. The visible
        /// column takes the selected radio item's text as its header; for example, choosing Amount
        /// hides column 1 and shows column 2 with that item's label. The grid then binds to
        /// GetWeekSaleTota for the same type, so the skin's grid needs at least three columns.
        /// </summary>
        private void BindWeekSales()
        {
            if (this.radioWeekForSaleType.SelectedValue == SaleStatisticsType.Quantity)
            {
                this.grdWeekSaleTotalStatistics.Columns[1].Visible = true;
                this.grdWeekSaleTotalStatistics.Columns[1].HeaderText = this.radioWeekForSaleType.SelectedItem.Text;
                this.grdWeekSaleTotalStatistics.Columns[2].Visible = false;
            }
            else
            {
                this.grdWeekSaleTotalStatistics.Columns[1].Visible = false;
                this.grdWeekSaleTotalStatistics.Columns[2].Visible = true;
                this.grdWeekSaleTotalStatistics.Columns[2].HeaderText = this.radioWeekForSaleType.SelectedItem.Text;
            }
            this.grdWeekSaleTotalStatistics.DataSource = SalesManager.GetWeekSaleTota(this.radioWeekForSaleType.SelectedValue);
            this.grdWeekSaleTotalStatistics.DataBind();
        }
    }
}
