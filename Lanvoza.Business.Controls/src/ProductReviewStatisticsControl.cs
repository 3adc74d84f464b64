/*
 * Shows a product's review breakdown by star rating: a count, a percentage and a bar width for
 * each rating from 5 down to 1, plus an average-rating image, a total review count and a reply
 * count. OnInit picks the skin file. AttachChildControls then looks up the skin's named controls
 * and, on the first request only, reads ProductId from the query string and hands it to
 * ReviewStatistics. ReviewStatistics makes one catalog query per rating and derives the
 * percentages from the sum of those counts. The bar widths and the rounded average both come from
 * those percentages.
 */
using System;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
    public class ProductReviewStatisticsControl : Lanvoza.Web.Controls.TemplatedWebControl
	{
        /// <summary>
        /// Per-rating review counts, filled by ID in AttachChildControls; the skin must contain
        /// each of these controls, since ReviewStatistics writes to them without null checks.
        /// </summary>
        private Label lblCount5;
        private Label lblCount4;
        private Label lblCount3;
        private Label lblCount2;
        private Label lblCount1;
        private Label lblcountAll;
        private Label lblReplyCount;

        /// <summary>
        /// Each rating's share of all rated reviews, shown with one decimal and a trailing percent
        /// sign.
        /// </summary>
        private Label lblPercentage5;
        private Label lblPercentage4;
        private Label lblPercentage3;
        private Label lblPercentage2;
        private Label lblPercentage1;

        /// <summary>
        /// Bar elements whose inline width is set in proportion to the matching percentage.
        /// </summary>
        private HtmlGenericControl divStatistic5;
        private HtmlGenericControl divStatistic4;
        private HtmlGenericControl divStatistic3;
        private HtmlGenericControl divStatistic2;
        private HtmlGenericControl divStatistic1;

        ProductRateImage imgAverageValue;
        /// <summary>
        /// Request context captured when the control is constructed; it is used only to URL-decode
        /// the product ID.
        /// </summary>
        HiContext hiContext = HiContext.Current;
        protected override void OnInit(EventArgs e)
        {
            // Without an explicit SkinName the default skin file is used; the choice is made
            // before base.OnInit runs.
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-ProductReviewStatisticsControl.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The explicit casts throw InvalidCastException if the skin has a control of another
            // type under that ID; a missing ID gives null.
            lblCount5 = (Label)FindControl("lblCount5");
            lblCount4 = (Label)FindControl("lblCount4");
            lblCount3 = (Label)FindControl("lblCount3");
            lblCount2 = (Label)FindControl("lblCount2");
            lblCount1 = (Label)FindControl("lblCount1");
            lblcountAll = (Label)FindControl("lblcountAll");
            lblReplyCount = (Label)FindControl("lblReplyCount");

            lblPercentage5 = (Label)FindControl("lblPercentage5");
            lblPercentage4 = (Label)FindControl("lblPercentage4");
            lblPercentage3 = (Label)FindControl("lblPercentage3");
            lblPercentage2 = (Label)FindControl("lblPercentage2");
            lblPercentage1 = (Label)FindControl("lblPercentage1");

            divStatistic5 = (HtmlGenericControl)FindControl("divStatistic5");
            divStatistic4 = (HtmlGenericControl)FindControl("divStatistic4");
            divStatistic3 = (HtmlGenericControl)FindControl("divStatistic3");
            divStatistic2 = (HtmlGenericControl)FindControl("divStatistic2");
            divStatistic1 = (HtmlGenericControl)FindControl("divStatistic1");

            imgAverageValue = (ProductRateImage)FindControl("imgAverageValue");

            // Statistics are computed only on the first request; postbacks do not query the
            // catalog again.
            if (!Page.IsPostBack)
            {
                // The decoded query value is kept in view state; when ProductId is absent from the
                // query, null is stored and the method stops.
                this.ViewState["ProductId"] = hiContext.Context.Server.UrlDecode(Page.Request.QueryString["ProductId"]);

                if (this.ViewState["ProductId"] == null)
                {
                    return;
                }

                int productId;
                // A value that is not a whole number, such as "abc" or "12.5", ends the method and
                // leaves every label as the skin defines it.
                if (!int.TryParse(this.ViewState["ProductId"].ToString(), out productId))
                {
                    return;
                }

                ReviewStatistics(productId);
            }
        }

        /// <summary>
        /// 评分统计
        /// </summary>
        private void ReviewStatistics(int productId)
        {
            //评价数量
            int score5 = ProductCatalog.GetProductReviewStatistics(productId, 5);

            lblCount5.Text = score5.ToString();

            int score4 = ProductCatalog.GetProductReviewStatistics(productId, 4);
            lblCount4.Text = score4.ToString();

            int score3 = ProductCatalog.GetProductReviewStatistics(productId, 3);
            lblCount3.Text = score3.ToString();

            int score2 = ProductCatalog.GetProductReviewStatistics(productId, 2);
            lblCount2.Text = score2.ToString();

            int score1 = ProductCatalog.GetProductReviewStatistics(productId, 1);
            lblCount1.Text = score1.ToString();

            //全部评价
            int countAll = score5 + score4 + score3 + score2 + score1;

            //评价百分比
            decimal percentage5 = 0;
            decimal percentage4 = 0;
            decimal percentage3 = 0;
            decimal percentage2 = 0;
            decimal percentage1 = 0;

            // With no rated reviews every percentage stays 0, which avoids dividing by zero; each
            // bar is then 1px wide and the average stays 0.
            if (countAll != 0)
            {
                // Example: counts 3, 1, 0, 0, 0 give countAll 4, so percentage5 is 75 and
                // percentage4 is 25. The invariant "N1" text is "75.0" before it passes through
                // Globals.SafeDecimal with fallback 0.
                percentage5 = ((decimal)score5 / countAll) * 100;
                lblPercentage5.Text = Globals.SafeDecimal(percentage5.ToString("N1", CultureInfo.InvariantCulture), 0).ToString() + " %";



                percentage4 = ((decimal)score4 / countAll) * 100;
                lblPercentage4.Text = Globals.SafeDecimal(percentage4.ToString("N1", CultureInfo.InvariantCulture), 0).ToString() + " %";

                percentage3 = ((decimal)score3 / countAll) * 100;
                lblPercentage3.Text = Globals.SafeDecimal(percentage3.ToString("N1", CultureInfo.InvariantCulture), 0).ToString() + " %";

                percentage2 = ((decimal)score2 / countAll) * 100;
                lblPercentage2.Text = Globals.SafeDecimal(percentage2.ToString("N1", CultureInfo.InvariantCulture), 0).ToString() + " %";

                percentage1 = ((decimal)score1 / countAll) * 100;
                lblPercentage1.Text = Globals.SafeDecimal(percentage1.ToString("N1", CultureInfo.InvariantCulture), 0).ToString() + " %";
            }
            else
            {
                lblPercentage5.Text = "0.0 %";
                lblPercentage4.Text = "0.0 %";
                lblPercentage3.Text = "0.0 %";
                lblPercentage2.Text = "0.0 %";
                lblPercentage1.Text = "0.0 %";
            }
            //设置进度条样式
            divStatistic5.Attributes.Add("style", "width:" + Convert.ToDecimal(percentage5 * Convert.ToDecimal(4.2) + 1) + "px;overflow: hidden;");
            // Each bar is percentage × 4.2 + 1 pixels wide, so 0% gives 1, 75% gives 316 and 100%
            // gives 421.
            divStatistic5.Attributes.Add("style", "width:" + Convert.ToDecimal(percentage5 * Convert.ToDecimal(4.2) + 1) + "px;overflow: hidden;");


            divStatistic4.Attributes.Add("style", "width:" + Convert.ToDecimal(percentage4 * Convert.ToDecimal(4.2) + 1) + "px;overflow: hidden;");
            divStatistic3.Attributes.Add("style", "width:" + Convert.ToDecimal(percentage3 * Convert.ToDecimal(4.2) + 1) + "px;overflow: hidden;");
            divStatistic2.Attributes.Add("style", "width:" + Convert.ToDecimal(percentage2 * Convert.ToDecimal(4.2) + 1) + "px;overflow: hidden;");
            divStatistic1.Attributes.Add("style", "width:" + Convert.ToDecimal(percentage1 * Convert.ToDecimal(4.2) + 1) + "px;overflow: hidden;");

            //平均值
            decimal average = 0;
            // The sum of rating × percentage / 100 is the mean rating weighted by review counts;
            // with the counts above it is 5 × 0.75 + 4 × 0.25 = 4.75.
            average = 5 * percentage5 / 100;
            average += 4 * percentage4 / 100;
            average += 3 * percentage3 / 100;
            average += 2 * percentage2 / 100;
            average += 1 * percentage1 / 100;


            // When there are no ratings, the image's Rate is not set and keeps whatever value the
            // skin gives it.
            if (average != 0)
            {
                // Convert.ToInt32 rounds to the nearest integer, and halves go to the even number,
                // so 4.75 gives 5 and 4.5 gives 4.
                imgAverageValue.Rate = Convert.ToInt32(average);
            }

            //全部评价数量
            lblcountAll.Text = ProductCatalog.GetProductReviewStatistics(productId, 0).ToString();
            // The total label above comes from its own catalog query with rating argument 0, not
            // from countAll; the reply count is a further separate query.
            lblReplyCount.Text = ProductCatalog.GetProductReviewReplysCount(productId).ToString();

        }

	}
}
