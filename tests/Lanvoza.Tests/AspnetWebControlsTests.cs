/*
 * Unit checks of the pager's arithmetic and of SKU generation, run directly on the control objects
 * with no shop or database.
 */
using ASPNET.WebControls;
using Lanvoza.Commodities.Components;
using Xunit;

namespace Lanvoza.Tests
{
    public class AspnetWebControlsTests
    {
        [Theory]
        [InlineData(95, 10, 10)]
        [InlineData(100, 10, 10)]
        [InlineData(101, 10, 11)]
        [InlineData(0, 10, 0)]
        public void PagerCountsPagesFromTotalRecordsAndPageSize(int totalRecords, int pageSize, int pageCount)
        {
            // Page count is the ceiling of records over page size: 95/10 and 100/10 give 10 pages,
            // 101/10 gives 11, and no records gives 0.
            Pager pager = new Pager { TotalRecords = totalRecords, PageSize = pageSize };
            Assert.Equal(pageCount, pager.PageCount);
        }

        [Theory]
        [InlineData(15, 10)]
        [InlineData(0, 1)]
        [InlineData(-3, 1)]
        [InlineData(4, 4)]
        public void PagerKeepsCurrentPageWithinThePages(int requested, int shown)
        {
            // With 95 records in pages of 10 there are 10 pages; a requested index of 15 is held
            // at 10, while 0 or -3 is raised to 1.
            Pager pager = new Pager { TotalRecords = 95, PageSize = 10, PageIndex = requested };
            Assert.Equal(shown, pager.PageIndex);
        }

        [Fact]
        public void SkuListGetsDistinctItemNumbersAndRejectsDuplicates()
        {
            SKUItemCollection skus = new SKUItemCollection();
            skus.Add(new SKUItem(new[] { "颜色" }, new[] { "红" }));
            skus.Add(new SKUItem(new[] { "颜色" }, new[] { "蓝" }));
            // Both items share the attribute but differ in value, so generating from prefix P100
            // must give them different SKUs; copying one SKU onto the other must then make
            // validation fail.
            skus.GenerateSkus("P100");
            Assert.True(skus.ValidateSkus());
            Assert.NotEqual(skus[0].SKU, skus[1].SKU);

            skus[1].SKU = skus[0].SKU;
            Assert.False(skus.ValidateSkus());
        }
    }
}
