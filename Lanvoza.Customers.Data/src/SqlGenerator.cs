/*
 * Builds SQL text for product pricing, user searches, balance, draw-request, freeze and deduction
 * records, favorites and point history. Each static method starts a StringBuilder with a fixed
 * SELECT, appends an AND clause for each filter set on its argument, then appends an ORDER BY. The
 * methods return the text and execute nothing themselves. Most statements begin with a
 * read-uncommitted isolation setting, so the returned string holds two statements. The three
 * user-search builders pass their string filters through DataHelper.CleanSearchString and write
 * the results back onto the query object before composing.
 */
using System.Text;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Customers.Data
{
    /// <summary>
    /// SQL 脚本生成器
    /// </summary>
    public sealed class SqlGenerator
    {
        /// <summary>
        /// With the only constructor private, no instance can be created outside the class, so
        /// every call goes through the static methods.
        /// </summary>
        private SqlGenerator()
        { }

        /// <summary>
        /// 构建设置等级折扣的SQL语句
        /// </summary>
        public static string BuildSetPriceProductQuery(UserRankInfo userRank, int? categoryId)
        {
            // The sale price is worked out by SQL itself: PriceType, PriceOperations and
            // PriceValue are formatted in that order between the column list and "AS SalePrice",
            // so together they must form a valid expression. For example, the values A, * and 0.9
            // produce "A * 0.9 AS SalePrice". "WHERE 1=1" lets the optional category clause start
            // with AND.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT  ProductId, {0} {1} {2} AS SalePrice FROM Lanvoza_Products p WHERE 1=1",
                userRank.PriceType, userRank.PriceOperations, userRank.PriceValue);

            // Without a category id, every product row is returned.
            if (categoryId.HasValue)
            {
                // A product matches when it is in the given category or in any category whose Path
                // starts with that category's Path followed by '|'. So if category 5 has Path P,
                // categories with a Path of the form P|… are included along with 5 itself.
                sb.AppendFormat(" AND (p.CategoryId = {0}  OR  p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0}) + '|%'))",
                    categoryId.Value);
            }
            return sb.ToString();
        }
        #region 代理商管理

        /// <summary>
        /// 构建查询代理商或分销商用户的sql语句脚本
        /// </summary>
        public static string BuildAgentQuery(UserSearchQuery query)
        {
            // A null query is rejected here. The balance and deduction builders further down
            // dereference their query without this check.
            if (query == null) throw new System.ArgumentNullException("query");

            // The cleaned values replace the originals on the caller's object, so the query is
            // changed in place. Building twice from the same object cleans the values a second
            // time.
            query.UserName = DataHelper.CleanSearchString(query.UserName);
            query.AgentName = DataHelper.CleanSearchString(query.AgentName);
            query.SortBy = DataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = DataHelper.CleanSearchString(query.SortOrder);

            StringBuilder sb = new StringBuilder();
            // The isolation statement is sent ahead of the SELECT in the same batch, so the read
            // does not wait on rows locked by other writers.
            sb.Append("SET Transaction Isolation Level Read UNCOMMITTED ");

            // SubordinateUserNumb is a correlated count of users whose ParentUserId is this row's
            // id. ReferralUserNumb and ParentUserName are constants here, which keeps the column
            // set the same as BuildMemberQuery. "UserRank is not null" is the base predicate that
            // every later filter extends with AND.
            sb.Append(" SELECT P.hi_UserId, ( select Count(Hi_UserId) from vw_Users_FullUser where ParentUserId=p.hi_UserId ) as SubordinateUserNumb, 0 as ReferralUserNumb, '' as ParentUserName From vw_Users_FullUser P where UserRank is not null ");
            // The three search flags are checked independently and may all apply. Setting
            // IsAgentSearch together with IsMemberSearch yields IsAgentRank=1 and IsAgentRank=0,
            // which matches no row.
            if (query.IsAgentSearch)
                sb.Append(" AND IsAgentRank=1");
            if (query.IsAgentMemberSearch)
                sb.Append(" and IsMemberCreated =1");
            if (query.IsMemberSearch)
                sb.Append(" and  IsAgentRank=0 and IsMemberCreated =0");
            // UserAccountStatus.All adds no filter. Any other status is compared by its integer
            // enum value.
            if (query.Status != UserAccountStatus.All)
            {
                sb.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }
            if (query.ParentUserId.HasValue)
            {
                sb.AppendFormat(" AND ParentUserId = {0}", query.ParentUserId.Value);
            }
            if (query.ReferralUserId.HasValue)
            {
                sb.AppendFormat(" AND ReferralUserId = {0}", query.ReferralUserId.Value);
            }
            if (!string.IsNullOrEmpty(query.AgentName))
            {
                // The agent name is resolved to an id through a scalar subquery. If no user has
                // that name, the comparison matches nothing. If several users share it, SQL Server
                // rejects the subquery for returning more than one value.
                sb.AppendFormat(" and ParentUserId=(select Hi_UserId from vw_Users_FullUser where UserName = '{0}' ) ", query.AgentName);
            }
            if (!string.IsNullOrEmpty(query.UserName))
            {
                // The wildcards on both sides make this a contains-anywhere match on the user
                // name.
                sb.AppendFormat(" and UserName LIKE '%{0}%' ", query.UserName);
            }


            if (query.RankId != null)
            {
                sb.AppendFormat(" and UserRank = {0}", query.RankId);
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                // SortBy and SortOrder are placed after ORDER BY as they are. An empty SortOrder
                // leaves the database's default ascending order.
                sb.AppendFormat(" ORDER BY {0} {1}", query.SortBy, query.SortOrder);
            }
            else
            {
                // When no sort column is given, the newest user ids come first.
                sb.Append(" ORDER BY hi_UserId desc");
            }

            return sb.ToString();
        }
        #endregion

        #region 会员管理

        /// <summary>
        /// 构建查询代理商或分销商用户的sql语句脚本
        /// </summary>
        public static string BuildMemberQuery(UserSearchQuery query)
        {
            if (query == null) throw new System.ArgumentNullException("query");

            query.UserName = DataHelper.CleanSearchString(query.UserName);
            query.AgentName = DataHelper.CleanSearchString(query.AgentName);
            query.SortBy = DataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = DataHelper.CleanSearchString(query.SortOrder);

            StringBuilder sb = new StringBuilder();
            sb.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            // Here the columns are the reverse of BuildAgentQuery: SubordinateUserNumb is fixed at
            // 0, and ReferralUserNumb counts the users whose ReferralUserId points at this row.
            sb.Append(" SELECT P.hi_UserId,");
            sb.Append(" 0 as SubordinateUserNumb,");
            sb.Append(" ( select Count(Hi_UserId) from vw_Users_FullUser where ReferralUserId=p.hi_UserId ) as ReferralUserNumb,");
            // The parent's user name is looked up only for agent-member searches. Otherwise an
            // empty string fills the column so the shape stays the same.
            if (query.IsAgentMemberSearch)
            {
                sb.Append(" ( select UserName from vw_Users_FullUser where hi_UserId = p.ParentUserId ) as ParentUserName");
            }
            else
            {
                sb.Append(" '' as ParentUserName");
            }
            sb.Append(" From vw_Users_FullUser P where UserRank is not null");

            if (query.IsAgentSearch)
                sb.Append(" AND IsAgentRank=1");
            if (query.IsAgentMemberSearch)
                sb.Append(" and IsMemberCreated =1");
            if (query.IsMemberSearch)
                sb.Append(" and  IsAgentRank=0 and IsMemberCreated =0");

            if (query.Status != UserAccountStatus.All)
            {
                sb.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }
            if (query.ParentUserId.HasValue)
            {
                sb.AppendFormat(" AND ParentUserId = {0}", query.ParentUserId.Value);
            }
            if (query.ReferralUserId.HasValue)
            {
                sb.AppendFormat(" AND ReferralUserId = {0}", query.ReferralUserId.Value);
            }
            if (!string.IsNullOrEmpty(query.AgentName))
            {
                sb.AppendFormat(" and ParentUserId=(select Hi_UserId from vw_Users_FullUser where UserName = '{0}' ) ", query.AgentName);
            }
            if (!string.IsNullOrEmpty(query.UserName))
            {
                sb.AppendFormat(" and UserName LIKE '%{0}%' ", query.UserName);
            }
            if (query.RankId != null)
            {
                sb.AppendFormat(" and UserRank = {0}", query.RankId);
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                sb.AppendFormat(" ORDER BY {0} {1}", query.SortBy, query.SortOrder);
            }
            else
            {
                sb.Append(" ORDER BY hi_UserId desc");
            }

            return sb.ToString();
        }
        #endregion

        #region 发送电子邮件

        /// <summary>
        /// 构建查询代理商或分销商用户的sql语句脚本
        /// </summary>
        public static string BuildEmailMemberQuery(UserSearchQuery query)
        {
            if (query == null) throw new System.ArgumentNullException("query");

            query.UserName = DataHelper.CleanSearchString(query.UserName);
            query.AgentName = DataHelper.CleanSearchString(query.AgentName);
            query.SortBy = DataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = DataHelper.CleanSearchString(query.SortOrder);

            StringBuilder sb = new StringBuilder();
            sb.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            // Returns the contact and account columns needed to mail members instead of only ids.
            // The filters and ordering after this match the other two user builders.
            sb.Append(" SELECT P.hi_UserId, P.UserName, P.RealName, P.Email, P.QQ, P.MSN, P.CellPhone, P.TelPhone, P.UserPoints, P.BirthDate, P.Address, P.Expenditure, P.Balance From vw_Users_FullUser P where UserRank is not null");

            if (query.IsAgentSearch)
                sb.Append(" AND IsAgentRank=1");
            if (query.IsAgentMemberSearch)
                sb.Append(" and IsMemberCreated =1");
            if (query.IsMemberSearch)
                sb.Append(" and  IsAgentRank=0 and IsMemberCreated =0");

            if (query.Status != UserAccountStatus.All)
            {
                sb.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }
            if (query.ParentUserId.HasValue)
            {
                sb.AppendFormat(" AND ParentUserId = {0}", query.ParentUserId.Value);
            }
            if (query.ReferralUserId.HasValue)
            {
                sb.AppendFormat(" AND ReferralUserId = {0}", query.ReferralUserId.Value);
            }
            if (!string.IsNullOrEmpty(query.AgentName))
            {
                sb.AppendFormat(" and ParentUserId=(select Hi_UserId from vw_Users_FullUser where UserName = '{0}' ) ", query.AgentName);
            }
            if (!string.IsNullOrEmpty(query.UserName))
            {
                sb.AppendFormat(" and UserName LIKE '%{0}%' ", query.UserName);
            }

            if (query.RankId != null)
            {
                sb.AppendFormat(" and UserRank = {0}", query.RankId);
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                sb.AppendFormat(" ORDER BY {0} {1}", query.SortBy, query.SortOrder);
            }
            else
            {
                sb.Append(" ORDER BY hi_UserId desc");
            }

            return sb.ToString();
        }
        #endregion
        #region 资金账户

        #region 资金明细

        /// <summary>
        /// 构建查询资金明细的Sql脚本
        /// </summary>
        public static string BuildBalanceDetailsQuery(BalanceDetailQuery query)
        {
            StringBuilder sb = new StringBuilder();
            // This setting has no trailing space; the SELECT appended next starts with one, so the
            // two statements stay separated.
            sb.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            sb.Append(" SELECT B.JournalNumber FROM Lanvoza_BalanceDetails B  WHERE 1 = 1");

            // The user name must match exactly, with no wildcards. Unlike the user builders, the
            // cleaned value is used inline and the query object is left unchanged.
            if (!string.IsNullOrEmpty(query.UserName))
                sb.AppendFormat(" AND B.UserId IN (SELECT hi_UserId FROM vw_Users_FullUser WHERE UserName='{0}')",
                    DataHelper.CleanSearchString(query.UserName));

            // Both date bounds are inclusive and are quoted after formatting by
            // DataHelper.GetSafeDateTimeFormat. Either bound can be left null to leave that side
            // open.
            if (query.FromDate != null)
                sb.AppendFormat(" AND TradeDate >= '{0}'", DataHelper.GetSafeDateTimeFormat(query.FromDate.Value));

            if (query.ToDate != null)
                sb.AppendFormat(" AND TradeDate <= '{0}'", DataHelper.GetSafeDateTimeFormat(query.ToDate.Value));

            // TradeTypes.None means no trade-type filter.
            if (query.TradeType != TradeTypes.None)
                sb.AppendFormat(" AND TradeType = {0}", (int)query.TradeType);

            sb.Append(" ORDER BY JournalNumber DESC");
            return sb.ToString();
        }

        #endregion

        #region 提现记录

        public static string BuildBalanceDrawRequestQuery(BalanceDrawRequestQuery query)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            // Same shape as the balance-detail query, over draw requests. The user is matched
            // through the Applicant column and the dates through RequestTime.
            sb.Append(" SELECT B.JournalNumber FROM Lanvoza_BalanceDrawRequest B WHERE 1 = 1");

            if (!string.IsNullOrEmpty(query.UserName))
                sb.AppendFormat(" AND B.Applicant IN (SELECT hi_UserId FROM vw_Users_FullUser WHERE UserName='{0}')",
                    DataHelper.CleanSearchString(query.UserName));

            if (query.FromDate != null)
                sb.AppendFormat(" AND RequestTime >= '{0}'", DataHelper.GetSafeDateTimeFormat(query.FromDate.Value));

            if (query.ToDate != null)
                sb.AppendFormat(" AND RequestTime <= '{0}'", DataHelper.GetSafeDateTimeFormat(query.ToDate.Value));

            // BalanceDrawRequestStatus.None leaves every request status in the result.
            if (query.DealResult != BalanceDrawRequestStatus.None)
                sb.AppendFormat(" AND RequestStatus = {0}", (int)query.DealResult);

            sb.Append(" ORDER BY JournalNumber DESC");
            return sb.ToString();
        }

        #endregion

        #region 冻结详细

        public static string BuildBalanceFreezeDetailsQuery(BalanceFreezeDetailQuery query)
        {
            // The page's sort fields are cleaned and written back onto the query. The statement
            // below still always ends with ORDER BY JournalNumber DESC, so they do not change this
            // text.
            query.Page.SortBy = DataHelper.CleanSearchString(query.Page.SortBy);
            query.Page.SortOrder = DataHelper.CleanSearchString(query.Page.SortOrder);
            StringBuilder sb = new StringBuilder();
            sb.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            sb.Append(" SELECT B.JournalNumber FROM Lanvoza_BalanceFreezeDetails B  WHERE 1 = 1");

            if (!string.IsNullOrEmpty(query.UserName))
                sb.AppendFormat(" AND B.UserId IN (SELECT hi_UserId FROM vw_Users_FullUser WHERE UserName='{0}')",
                    DataHelper.CleanSearchString(query.UserName));

            if (query.FromDate != null)
                sb.AppendFormat(" AND FreezeTime >= '{0}'", DataHelper.GetSafeDateTimeFormat(query.FromDate.Value));

            if (query.ToDate != null)
                sb.AppendFormat(" AND FreezeTime <= '{0}'", DataHelper.GetSafeDateTimeFormat(query.ToDate.Value));

            sb.Append(" ORDER BY JournalNumber DESC");
            return sb.ToString();
        }
        #endregion

        #region 预扣流程

        public static string BuildDeductRequestQuery(int userId, DeductRequestQuery query)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            sb.Append(" SELECT DeductId FROM Lanvoza_DeductRequest");
            // The user id is the base predicate, so every result belongs to that one user. Date
            // and type filters narrow it further.
            sb.AppendFormat(" WHERE UserId = {0}", userId);

            if (query.FromDate != null)
                sb.AppendFormat(" AND DeductDate >= '{0}'", DataHelper.GetSafeDateTimeFormat(query.FromDate.Value));

            if (query.ToDate != null)
                sb.AppendFormat(" AND DeductDate <= '{0}'", DataHelper.GetSafeDateTimeFormat(query.ToDate.Value));

            if (query.DeductType != DeductRequestType.None)
                sb.AppendFormat(" AND DeductType = {0}", (int)query.DeductType);

            sb.Append(" ORDER BY DeductDate DESC");

            return sb.ToString();
        }
        #endregion

        #endregion

        #region "我的收藏"

        public static string BuildFavoriteQuery(int userId, string tags)
        {
            StringBuilder builder = new StringBuilder();
            // This statement has no isolation prefix. Only favorites whose product is in the
            // Upselling=1 set are returned.
            builder.AppendFormat(" SELECT FavoriteId FROM Lanvoza_Favorite WHERE UserId = {0} ", userId);
            builder.Append(" AND ProductId IN (SELECT ProductId FROM Lanvoza_Products WHERE Upselling=1) ");
            if (!string.IsNullOrEmpty(tags))
            {
                // Tags are matched as a substring after passing through
                // DataHelper.CleanSearchString.
                builder.AppendFormat(" AND Tags LIKE '%{0}%'", DataHelper.CleanSearchString(tags));
            }
            builder.AppendFormat(" ORDER BY FavoriteId DESC");
            return builder.ToString();
        }
        #endregion

        #region 积分明细
        public static string BuildUserPointsQuery(UserPointsQuery query)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT JournalNumber FROM Lanvoza_PointDetails ");
            // The user filter is taken from HiContext.Current.User rather than from the method's
            // arguments.
            sb.AppendFormat(" WHERE UserId = {0} ", HiContext.Current.User.UserId);
            sb.Append(" Order By TradeDate DESC");
            return sb.ToString();
        }
        #endregion
    }
}
