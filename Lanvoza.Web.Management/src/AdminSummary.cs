/*
 * Builds the admin welcome dashboard. AttachChildControls looks up one ClassShowOnDataLitl per
 * statistic, plus a version literal and a chart image. On the first request only, it loads one
 * StatisticsInfo from Sales.GetStatistics, writes each figure into its control through
 * BindStatistics, and points the image at a chart URL built by BindChartOfSevenDay. The chart
 * fetches its own seven-day price list separately, so a first load makes two Sales statistics
 * calls. Every field must be found under its exact ID before either bind method runs, because both
 * write to the controls without null checks.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Components.Validation;
using Lanvoza.Web.Management;
using Lanvoza.Web.Management.Ajax;
using Lanvoza.Web.Controls;
using Lanvoza.Components.Validation;
using Lanvoza.SalesManagement.Components;
using System.Collections.Generic;
using Lanvoza.Web.Management;
using Lanvoza.SystemServices;
using System.Globalization;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.Management)]
    [ParseChildren(true)]
    public class AdminSummary : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Each field holds the display control for one StatisticsInfo figure, found under an ID
        /// equal to the field name. The cast in AttachChildControls throws if the template puts a
        /// different control type under that ID.
        /// </summary>
        private ClassShowOnDataLitl orderNumbWaitConsignment;
        private ClassShowOnDataLitl orderNumbApplyRefund;
        private ClassShowOnDataLitl applyRequestWaitDispose;
        private ClassShowOnDataLitl productNumStokWarning;
        private ClassShowOnDataLitl leaveComments;
        private ClassShowOnDataLitl productConsultations;
        private ClassShowOnDataLitl messages;
        private ClassShowOnDataLitl orderLeaveWords;
        private ClassShowOnDataLitl orderNumbToday;
        private ClassShowOnDataLitl orderPriceToday;
        private ClassShowOnDataLitl orderProfitToday;
        private ClassShowOnDataLitl userNewAddToday;
        private ClassShowOnDataLitl agentNewAddToday;
        private ClassShowOnDataLitl userNumbBirthdayToday;
        private ClassShowOnDataLitl orderNumbYesterday;
        private ClassShowOnDataLitl orderPriceYesterday;
        private ClassShowOnDataLitl orderProfitYesterday;
        private ClassShowOnDataLitl userNumb;
        private ClassShowOnDataLitl agentNumb;
        private ClassShowOnDataLitl Balance;
        private ClassShowOnDataLitl BalanceDrawRequested;
        private ClassShowOnDataLitl productNumbOnSale;
        private ClassShowOnDataLitl productNumbInStock;
        private Literal editionNow;
        private HtmlImage imgChartOfSevenDay;

        /// <summary>
        /// Resolves every display control by ID. A missing ID leaves its field null, and the later
        /// binding then fails with a NullReferenceException on the first-load path.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.orderNumbWaitConsignment = (ClassShowOnDataLitl)this.FindControl("orderNumbWaitConsignment");
            this.orderNumbApplyRefund = (ClassShowOnDataLitl)this.FindControl("orderNumbApplyRefund");
            this.applyRequestWaitDispose = (ClassShowOnDataLitl)this.FindControl("applyRequestWaitDispose");
            this.productNumStokWarning = (ClassShowOnDataLitl)this.FindControl("productNumStokWarning");
            this.productConsultations = (ClassShowOnDataLitl)this.FindControl("productConsultations");
            this.orderLeaveWords = (ClassShowOnDataLitl)this.FindControl("orderLeaveWords");
            this.messages = (ClassShowOnDataLitl)this.FindControl("messages");
            this.leaveComments = (ClassShowOnDataLitl)this.FindControl("leaveComments");

            this.orderNumbToday = (ClassShowOnDataLitl)this.FindControl("orderNumbToday");
            this.orderPriceToday = (ClassShowOnDataLitl)this.FindControl("orderPriceToday");
            this.orderProfitToday = (ClassShowOnDataLitl)this.FindControl("orderProfitToday");
            this.userNewAddToday = (ClassShowOnDataLitl)this.FindControl("userNewAddToday");
            this.agentNewAddToday = (ClassShowOnDataLitl)this.FindControl("agentNewAddToday");
            this.userNumbBirthdayToday = (ClassShowOnDataLitl)this.FindControl("userNumbBirthdayToday");            

            this.orderNumbYesterday = (ClassShowOnDataLitl)this.FindControl("orderNumbYesterday");
            this.orderPriceYesterday = (ClassShowOnDataLitl)this.FindControl("orderPriceYesterday");
            this.orderProfitYesterday = (ClassShowOnDataLitl)this.FindControl("orderProfitYesterday");

            this.userNumb = (ClassShowOnDataLitl)this.FindControl("userNumb");
            this.agentNumb = (ClassShowOnDataLitl)this.FindControl("agentNumb");
            this.Balance = (ClassShowOnDataLitl)this.FindControl("Balance");
            this.BalanceDrawRequested = (ClassShowOnDataLitl)this.FindControl("BalanceDrawRequested");

            this.productNumbOnSale = (ClassShowOnDataLitl)this.FindControl("productNumbOnSale");
            this.productNumbInStock = (ClassShowOnDataLitl)this.FindControl("productNumbInStock");

            this.editionNow = (Literal)this.FindControl("editionNow");
            this.imgChartOfSevenDay = (HtmlImage)this.FindControl("imgChartOfSevenDay");

            // Figures are queried and bound only on the initial request; postbacks skip both Sales
            // calls and do not rewrite any of the controls.
            if (!Page.IsPostBack)
            {
                StatisticsInfo statistics = Sales.GetStatistics();
                BindStatistics(statistics);
                // The version text comes from SiteStatistics and is set only on this first load,
                // together with the figures.
                this.editionNow.Text = SiteStatistics.LanvozaVersionInfo;
                BindChartOfSevenDay();

            }
        }
        /// <summary>
        /// 绑定近七天图表数据
        /// </summary>
        private void BindChartOfSevenDay()
        {
            // Asks Sales for the last seven days of order price data. Each item's TimePoint is
            // treated here as a day of the month and paired with a Price, and the list order
            // becomes the bar order in the chart.
            IList<OrderPriceStatisticsForChartInfo> orderPriceStatisticslist = Sales.GetOrderPriceStatisticsOfSevenDays(7);
            string lablesArray = string.Empty;
            string valuesArray = string.Empty;

            foreach (OrderPriceStatisticsForChartInfo item in orderPriceStatisticslist)
            {

                // The first item is written without a leading pipe and later ones with one, giving
                // labels like "03-01|03-02" and values like "120.5|98".
                if (String.IsNullOrEmpty(lablesArray))
                {
                    // When today is one of the first six days of the month, a TimePoint above 7
                    // cannot fall in the current month's last week, so it is labelled with the
                    // previous month. Example: on the 3rd of March, TimePoint 27 becomes "02-27"
                    // while TimePoint 2 stays "03-02".
                    if (DateTime.Now.Date.Day < 7 && item.TimePoint > 7)
                    {
                        // The previous month is zero-padded when the current month is at most 10,
                        // because month minus one is then at most 9; in October this yields "09".
                        // Days up to 9 are padded the same way, so day 5 becomes "05".
                        lablesArray += (System.DateTime.Now.Month <= 10 ? "0" + (System.DateTime.Now.Month - 1).ToString(CultureInfo.InvariantCulture) : (System.DateTime.Now.Month - 1).ToString(CultureInfo.InvariantCulture)) + "-" + (item.TimePoint <= 9 ? "0" + item.TimePoint.ToString(CultureInfo.InvariantCulture) : item.TimePoint.ToString(CultureInfo.InvariantCulture));


                    }
                    else
                    {
                        // In the current-month branch the month itself is padded when it is at
                        // most 9, so September gives "09" and November gives "11".
                        lablesArray += (System.DateTime.Now.Month <= 9 ? "0" + System.DateTime.Now.Month.ToString(CultureInfo.InvariantCulture) : System.DateTime.Now.Month.ToString(CultureInfo.InvariantCulture)) + "-" + (item.TimePoint <= 9 ? "0" + item.TimePoint.ToString(CultureInfo.InvariantCulture) : item.TimePoint.ToString(CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    // Same month choice and padding as above, preceded by the pipe separator.
                    if (DateTime.Now.Date.Day < 7 && item.TimePoint > 7)
                    {
                        lablesArray += "|" + (System.DateTime.Now.Month <= 10 ? "0" + (System.DateTime.Now.Month - 1).ToString(CultureInfo.InvariantCulture) : (System.DateTime.Now.Month - 1).ToString(CultureInfo.InvariantCulture)) + "-" + (item.TimePoint <= 9 ? "0" + item.TimePoint.ToString(CultureInfo.InvariantCulture) : item.TimePoint.ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        lablesArray += "|" + (System.DateTime.Now.Month <= 9 ? "0" + System.DateTime.Now.Month.ToString(CultureInfo.InvariantCulture) : System.DateTime.Now.Month.ToString(CultureInfo.InvariantCulture)) + "-" + (item.TimePoint <= 9 ? "0" + item.TimePoint.ToString(CultureInfo.InvariantCulture) : item.TimePoint.ToString(CultureInfo.InvariantCulture));
                    }
                }

                // Prices are appended with their default string conversion, which follows the
                // current thread culture rather than the invariant culture used for the labels.
                if (String.IsNullOrEmpty(valuesArray))
                    valuesArray += item.Price;
                else
                    valuesArray += "|" + item.Price;
            }

            // The labels and values are passed with chart type "bar" into the
            // "admin_UserStatisticeChart" URL pattern. The width is appended with "&", so the
            // formatted URL is expected to already carry a query string.
            this.imgChartOfSevenDay.Src = Globals.GetSiteUrls().UrlData.FormatUrl("admin_UserStatisticeChart", new object[] { "bar", lablesArray, valuesArray }) + "&Width=450";
        }
        /// <summary>
        /// Copies each StatisticsInfo figure to its control and leaves the control empty instead of
        /// showing 0. Counts use plain ToString, and money values go through
        /// Sales.FormatMoneyForAdmin.
        /// </summary>
        private void BindStatistics(StatisticsInfo statistics)
        {
            this.orderNumbWaitConsignment.Text = statistics.OrderNumbWaitConsignment > 0 ? statistics.OrderNumbWaitConsignment.ToString() : string.Empty;
            this.orderNumbApplyRefund.Text = statistics.OrderNumbApplyRefund > 0 ? statistics.OrderNumbApplyRefund.ToString() : string.Empty;
            this.applyRequestWaitDispose.Text = statistics.ApplyRequestWaitDispose > 0 ? statistics.ApplyRequestWaitDispose.ToString() : string.Empty;
            this.productNumStokWarning.Text = statistics.ProductNumStokWarning > 0 ? statistics.ProductNumStokWarning.ToString() : string.Empty;
            this.leaveComments.Text = statistics.LeaveComments > 0 ? statistics.LeaveComments.ToString() : string.Empty;
            this.productConsultations.Text = statistics.ProductConsultations > 0 ? statistics.ProductConsultations.ToString() : string.Empty;
            this.messages.Text = statistics.Messages > 0 ? statistics.Messages.ToString() : string.Empty;
            this.orderLeaveWords.Text = statistics.OrderLeaveWords > 0 ? statistics.OrderLeaveWords.ToString() : string.Empty;

            //欢迎页近两个日重要数据
            this.orderNumbToday.Text = statistics.OrderNumbToday > 0 ? statistics.OrderNumbToday.ToString() : string.Empty;
            this.orderPriceToday.Text = statistics.OrderPriceToday > 0 ? Sales.FormatMoneyForAdmin(statistics.OrderPriceToday) : string.Empty;
            // Profit is tested with != 0 rather than > 0, so a negative profit such as -35 is
            // still displayed. Order prices and balances at or below zero show nothing.
            this.orderProfitToday.Text = statistics.OrderProfitToday != 0 ? Sales.FormatMoneyForAdmin(statistics.OrderProfitToday) : string.Empty;
            this.userNewAddToday.Text = statistics.UserNewAddToday > 0 ? statistics.UserNewAddToday.ToString() : string.Empty;
            this.agentNewAddToday.Text = statistics.AgentNewAddToday > 0 ? statistics.AgentNewAddToday.ToString() : string.Empty;
            this.orderNumbYesterday.Text = statistics.OrderNumbYesterday > 0 ? statistics.OrderNumbYesterday.ToString() : string.Empty;
            this.orderPriceYesterday.Text = statistics.OrderPriceYesterday > 0 ? Sales.FormatMoneyForAdmin(statistics.OrderPriceYesterday) : string.Empty;
            this.orderProfitYesterday.Text = statistics.OrderProfitYesterday != 0 ? Sales.FormatMoneyForAdmin(statistics.OrderProfitYesterday) : string.Empty;
            this.userNumb.Text = statistics.UserNumb > 0 ? statistics.UserNumb.ToString() : string.Empty;
            this.agentNumb.Text = statistics.AgentNumb > 0 ? statistics.AgentNumb.ToString() : string.Empty;
            this.Balance.Text = statistics.Balance > 0 ? Sales.FormatMoneyForAdmin(statistics.Balance) : string.Empty;
            this.BalanceDrawRequested.Text = statistics.BalanceDrawRequested > 0 ? Sales.FormatMoneyForAdmin(statistics.BalanceDrawRequested) : string.Empty;

            this.productNumbOnSale.Text = statistics.ProductNumbOnSale > 0 ? statistics.ProductNumbOnSale.ToString() : string.Empty;
            this.productNumbInStock.Text = statistics.ProductNumbInStock > 0 ? statistics.ProductNumbInStock.ToString() : string.Empty;
            this.userNumbBirthdayToday.Text = statistics.UserNumbBirthdayToday > 0 ? statistics.UserNumbBirthdayToday.ToString() : string.Empty;//今日生日客户数
        }
    }
}
