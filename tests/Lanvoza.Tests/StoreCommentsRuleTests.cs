/*
 * Checks store, comment and mail rules through static helpers, each on small fixed inputs: taking
 * a range of articles, parsing category ids, pairing sent and received messages, and building the
 * user query for email.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvoza.Comments.Components;
using Lanvoza.StoreManagement.Data;
using Lanvoza.SystemServices;
using Xunit;

namespace Lanvoza.Tests
{
    public class StoreCommentsRuleTests
    {
        [Fact]
        public void ArticleListKeepsNumberedRangeCappedByMaxNum()
        {
            IList<int> newestFirst = Enumerable.Range(1, 10).ToList();
            // The list values equal their 1-based positions, so the first result shows positions 3
            // through at most 8, cut to 4 items; with no end and no cap, the range runs from 9 to
            // the end.
            Assert.Equal(new[] { 3, 4, 5, 6 }, Articles.TakeRange(newestFirst, 3, 8, 4));
            Assert.Equal(new[] { 9, 10 }, Articles.TakeRange(newestFirst, 9, null, null));
        }

        [Fact]
        public void CategoryIdListDropsWhatIsNotANumber()
        {
            // Parentheses, spaces and the non-numeric x are all dropped, and the 3 and the 7 keep
            // their input order.
            Assert.Equal(new[] { 3, 7 }, Articles.ParseIds("( 3, x ,7)"));
        }

        [Fact]
        public void MessageIsSentOnlyAsPairsOfSendAndReceive()
        {
            IList<SendMessageInfo> sends = new List<SendMessageInfo> { new SendMessageInfo(), new SendMessageInfo() };
            // Two sends against one receive must be refused, and a lone reply with an addressee
            // and a title is refused as well.
            Assert.False(Notices.SendMessage(sends, new List<ReceiveMessageInfo> { new ReceiveMessageInfo() }));
            Assert.False(Notices.ReplyMessage(new SendMessageInfo { AddresseeId = 5, Title = "t" }));
        }

        [Fact]
        public void EmailToUserWithoutRankTakesEveryRank()
        {
            // A query with no rank set must add no UserRank filter at all, while rank 3 must
            // appear as an equality.
            Assert.DoesNotContain("UserRank =", SqlGenerator.BuildUserQuery(new UserQuery()));
            Assert.Contains("UserRank = 3", SqlGenerator.BuildUserQuery(new UserQuery { UserRank = 3 }));
        }
    }
}
