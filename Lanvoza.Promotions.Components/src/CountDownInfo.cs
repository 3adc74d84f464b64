/*
 * Plain data holder for a countdown sale: a product id, its countdown price, an end date, content
 * text and a display order, all as settable auto-properties.
 */
namespace Lanvoza.Promotions.Components
{
    using System;

    public class CountDownInfo
    {
        public int CountDownId { get; set; }

        public int ProductId { get; set; }

        public decimal CountDownPrice { get; set; }

        public DateTime EndDate { get; set; }

        public string Content { get; set; }

        public int DisplaySequence { get; set; }
    }
}
