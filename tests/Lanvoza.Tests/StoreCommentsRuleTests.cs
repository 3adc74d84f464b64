using System.Collections.Generic;
using System.Linq;
using Lanvoza.Comments.Components;
using Xunit;

namespace Lanvoza.Tests
{
    public class StoreCommentsRuleTests
    {
        [Fact]
        public void ArticleListKeepsNumberedRangeCappedByMaxNum()
        {
            IList<int> newestFirst = Enumerable.Range(1, 10).ToList();
            Assert.Equal(new[] { 3, 4, 5, 6 }, Articles.TakeRange(newestFirst, 3, 8, 4));
            Assert.Equal(new[] { 9, 10 }, Articles.TakeRange(newestFirst, 9, null, null));
        }

        [Fact]
        public void CategoryIdListDropsWhatIsNotANumber()
        {
            Assert.Equal(new[] { 3, 7 }, Articles.ParseIds("( 3, x ,7)"));
        }
    }
}
