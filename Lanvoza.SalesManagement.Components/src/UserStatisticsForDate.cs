/*
 * Pairs a time point with a count of users, for statistics by date.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class UserStatisticsForDate
    {
        public int TimePoint { get; set; }

        public int UserCounts { get; set; }
    }
}
