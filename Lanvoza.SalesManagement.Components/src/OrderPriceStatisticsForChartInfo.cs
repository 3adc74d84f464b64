/*
 * Pairs an integer time point with a price, giving one point of an order-price chart series.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class OrderPriceStatisticsForChartInfo
    {
        private int timePoint;
        public int TimePoint
        {
            get { return this.timePoint; }
            set {  this.timePoint = value;   }
        }

        private decimal price;
        public decimal Price
        {
            get { return this.price; }
            set { this.price = value; }
        }
    }
}
