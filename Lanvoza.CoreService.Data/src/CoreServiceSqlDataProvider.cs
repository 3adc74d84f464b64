/*
 * Implements CoreServiceDataProvider through Enterprise Library. Each method gets a Database from
 * DatabaseFactory, binds parameters to a stored procedure or parameterised SQL text, runs it, and
 * maps reader rows into domain objects through Populate helpers. Paged listings read their rows
 * from the first result set and may read a total count from the next one. Creating or updating an
 * agent or member first runs CreateUpdateDeleteUser for the base user row. Only then does it write
 * the agent or member table, using the user id that the first step supplies. No connection or
 * command is kept between calls; the only instance state is set in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Globalization;
using Lanvoza.SystemServices.Core;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.CoreService.Data
{
    /// <summary>
    /// Every public method opens its own Database and builds a new command, so an instance holds no
    /// open connection between calls. The methods therefore carry no required call order among
    /// themselves.
    /// </summary>
    public class CoreServiceSqlDataProvider : CoreServiceDataProvider
    {
        /// <summary>
        /// Configuration name passed to DatabaseFactory.CreateDatabase by most methods to pick
        /// which configured database to use; the constructor sets it once.
        /// </summary>
        private readonly string providerName = string.Empty;
        private ProviderHelper sqlHelper;

        /// <summary>
        /// _providerName is stored exactly as given, with no check for null or empty, and every
        /// providerName-based method depends on it naming a configured database.
        /// </summary>
        public CoreServiceSqlDataProvider(string _providerName)
        {
            this.providerName = _providerName;
            this.sqlHelper = ProviderHelper.Instance();
        }

        #region CalculateSiteStatistics

        /// <summary>
        /// Recalculates the site statistics in order to maintain accurate statistics and daily accumulation
        /// </summary>
        public override void CalculateSiteStatistics(int updateWindow)
        {
            // Adds no logic of its own: it runs sp_System_UpdateSite with updateWindow as the only
            // input, unchanged, and discards any result.
            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_System_UpdateSite");
            database.AddInParameter(cmd, "UpdateWindow", DbType.Int32, updateWindow);
            database.ExecuteNonQuery(cmd);
        }
        #endregion

        #region LoadSiteStatistics
        /// <summary>
        /// Gets the site statistic data out of the datastore and into a class which can get easily passed around and consumed
        /// </summary>
        public override SiteStatistics LoadSiteStatistics()
        {
            // Only the first row of sp_Site_Statistics is read. With no rows, the stats object is
            // returned exactly as its constructor left it.
            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Site_Statistics");
            SiteStatistics stats = new SiteStatistics();
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                try
                {
                    if (rdr.Read())
                    {
                        // The direct casts need the four columns to come back as int, string, int
                        // and int with no NULLs. A DBNull or another type throws
                        // InvalidCastException at that column, so the fields after it stay unset.
                        stats.TotalUsers = (int)rdr["TotalUsers"];
                        stats.NewUsersInPast24Hours = (int)rdr["NewUsersInPast24Hours"];
                        stats.NewestUser = (string)rdr["NewestUser"];
                        stats.NewestUserId = (int)rdr["NewestUserID"];
                    }
                }
                catch
                {
                    // After a failed read, the command's connection is closed if one is attached.
                    // The exception is not rethrown, so the caller still receives the stats
                    // object, possibly partly filled.
                    if (cmd.Connection != null)
                    {
                        cmd.Connection.Close();
                    }
                }
                finally
                {
                    // The finally closes the reader whether or not the catch ran; the using block
                    // then disposes it.
                    rdr.Close();
                }
            }

            return stats;
        }
        #endregion

        #region Sites
        /// <summary>
        /// Creates a site along with its administrator account
        /// </summary>
        public override CreateSiteStatus CreateSite(string siteUrl, string applicationName, string adminEmail, string adminUsername, string adminPassword, MembershipPasswordFormat passwordFormat, bool createSamples)
        {
            // The seven inputs go to sp_System_CreateShop as received. passwordFormat is sent as
            // its enum's int value, and this method does nothing to adminPassword before binding
            // it.
            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_System_CreateShop");
            database.AddInParameter(cmd, "SiteUrl", DbType.String, siteUrl);
            database.AddInParameter(cmd, "ApplicationName", DbType.String, applicationName);
            database.AddInParameter(cmd, "AdminEmail", DbType.String, adminEmail);
            database.AddInParameter(cmd, "AdminUserName", DbType.String, adminUsername);
            database.AddInParameter(cmd, "AdminPassword", DbType.String, adminPassword);
            database.AddInParameter(cmd, "PasswordFormat", DbType.Int32, (Int32)passwordFormat);
            database.AddInParameter(cmd, "CreateSamples", DbType.Boolean, createSamples);
            // Status is a 4-byte int output parameter. Its value can be read only after
            // ExecuteNonQuery has finished.
            database.AddOutParameter(cmd, "Status", DbType.Int32, 4);
            database.ExecuteNonQuery(cmd);
            // The unboxing cast needs the procedure to set Status; a DBNull output makes it throw
            // InvalidCastException.
            int result = (int)database.GetParameterValue(cmd, "Status");
            // Maps the procedure's codes to CreateSiteStatus. For example, -3 returns Email and 0
            // returns Success, while an unlisted value such as 5 or -9 falls to UnknownError.
            switch (result)
            {
                case -1:
                    return CreateSiteStatus.ApplicationName;
                case -2:
                    return CreateSiteStatus.UserName;
                case -3:
                    return CreateSiteStatus.Email;
                case -4:
                    return CreateSiteStatus.UrlReserve;
                case 0:
                    return CreateSiteStatus.Success;
                default:
                    return CreateSiteStatus.UnknownError;
            }
        }

        public override bool DeleteSite(int siteId)
        {
           return false;
        }
        #endregion

        #region GetSites
        public override DataTable GetSites()
        {
            return null;
        }
        #endregion

        #region GetAnonymousUser
        /// <summary>
        /// Gets a user who is an anonymous user
        /// </summary>
        public override User GetAnonymousUser()
        {
            // Makes two round trips: sp_GetAnonymousUserID supplies the id through an output
            // parameter, and GetUser then loads the full record for it.
            int userId;
            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_GetAnonymousUserID");
            database.AddOutParameter(cmd, "UserId", DbType.Int32, 4);
            database.ExecuteNonQuery(cmd);
            userId = (int)database.GetParameterValue(cmd, "UserId");
            // Passes the literal name "Anonymous", isOnline and isEditable both true, and an empty
            // lastAction. Because the name is non-empty, GetUser sends both this name and the id
            // to its procedure.
            return this.GetUser(userId, "Anonymous", true, true, string.Empty);
        }
        #endregion

        #region Avatars
        /// <summary>
        /// Gets a user's avatar from the data store
        /// </summary>
        public override Avatar GetUserAvatar(int userId)
        {
            // Stays null when the procedure returns no rows, and that null is the not-found result
            // callers receive.
            Avatar userAvatar = null;
            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_User_Avatar");
            database.AddInParameter(cmd, "UserId", DbType.Int32, userId);
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                // If several rows come back, each one is built in turn and the last one is
                // returned.
                while (rdr.Read())
                {
                    userAvatar = PopulateAvatarFromIReader(rdr);
                }

                rdr.Close();
            }

            return userAvatar;
        }

        /// <summary>
        /// Creates, updates, or deletes a user's avatar
        /// </summary>
        public override void CreateUpdateDeleteAvatar(int userID, Avatar avatar, DataProviderAction action)
        {
            // A null avatar returns at once, without touching the database.
            if (avatar == null)
                return;

            // CreateDatabase() with no name uses the default database from configuration rather
            // than providerName, unlike most methods in this class.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("sp_Image_CreateUpdateDelete");
            database.AddInParameter(cmd, "UserID", DbType.Int32, userID);
            database.AddInParameter(cmd, "Content", DbType.Binary, avatar.Content);
            database.AddInParameter(cmd, "ContentType", DbType.String, avatar.ContentType);
            database.AddInParameter(cmd, "ContentSize", DbType.Int32, avatar.Length);
            // One procedure serves create, update and delete: the action goes as its int value,
            // and the content, type and size fields are bound for every action, delete included.
            database.AddInParameter(cmd, "Action", DbType.Int32, (int)action);
            // The timestamp is taken from the clock in UTC at call time, not from the avatar
            // object.
            database.AddInParameter(cmd, "DateLastUpdated", DbType.DateTime, System.DateTime.UtcNow);
            database.ExecuteNonQuery(cmd);
        }
        #endregion

        #region GetUser
        /// <summary>
        /// Gets a user from the data store
        /// </summary>
        public override User GetUser(int userId, string username, bool isOnline, bool isEditable, string lastAction)
        {
            // The same lookup pattern is used for agents and members: optional UserName, then
            // UserId plus the online flag and last action, with the first row mapped.
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_user_Get");
            // UserName is added only when non-empty, so a lookup by id alone sends no UserName
            // parameter at all.
            if (!string.IsNullOrEmpty(username))
            {
                database.AddInParameter(cmd, "UserName", DbType.String, username);
            }
            database.AddInParameter(cmd, "UserId", DbType.Int32, userId);
            database.AddInParameter(cmd, "IsOnline", DbType.Boolean, isOnline);
            database.AddInParameter(cmd, "LastAction", DbType.String, lastAction);

            User user = null;
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                // Only the first row is used, and null means no match. isEditable is handed
                // unchanged to the populate helper.
                if (rdr.Read())
                {
                    user = hi_PopulateUserFromIDataReader(rdr, isEditable);
                }
                rdr.Close();
            }
            return user;
        }
        #endregion

        #region CreateOrUpdateUser
        /// <summary>
        /// Create, Update or Delete a user
        /// </summary>
        public override User CreateUpdateDeleteUser(User user, DataProviderAction action, out CreateUserStatus status)
        {
            // status starts as UnknownFailure, so the out value is set even on the early return
            // for a null user.
            status = CreateUserStatus.UnknownFailure;
            if (user == null)
                return null;
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_User_CreateUpdateDelete");
            // The manager wraps the user. Its Create (skipped for anonymous users) or Update runs
            // before the procedure, and Delete calls neither. Its CurrentUser supplies every value
            // bound below and is the object returned.
            UserProviderManager extendedAttributesManager = new UserProviderManager(user);
            if (action == DataProviderAction.Create && !user.IsAnonymous)
                extendedAttributesManager.Create();
            else if (action == DataProviderAction.Update)
                extendedAttributesManager.Update();

            database.AddInParameter(cmd, "Action", DbType.Int32, (int)action);

            // For Create, hi_UserId is an output that the procedure fills; for Update and Delete,
            // the existing id is sent in instead.
            if (action == DataProviderAction.Create)
            {
                database.AddOutParameter(cmd, "hi_UserId", DbType.Int32, 4);
            }
            else
            {
                database.AddInParameter(cmd, "hi_UserId", DbType.Int32, extendedAttributesManager.CurrentUser.UserId);
            }

            // Profile, settings and serialized properties are bound only for Create and Update, so
            // a Delete sends just Action and hi_UserId.
            if (action == DataProviderAction.Create || action == DataProviderAction.Update)
            {
                // ProviderUserKey from the membership Member is bound as a Guid, so
                // CurrentUser.Member must be present or this line throws NullReferenceException.
                database.AddInParameter(cmd, "UserId", DbType.Guid, extendedAttributesManager.CurrentUser.Member.ProviderUserKey);
                database.AddInParameter(cmd, "UserAccountStatus", DbType.Int16, (short)extendedAttributesManager.CurrentUser.AccountStatus);
                database.AddInParameter(cmd, "IsAnonymous", DbType.Boolean, extendedAttributesManager.CurrentUser.IsAnonymous);
                database.AddInParameter(cmd, "IsIgnored", DbType.Boolean, extendedAttributesManager.CurrentUser.IsIgnored);
                database.AddInParameter(cmd, "ForceLogin", DbType.Boolean, extendedAttributesManager.CurrentUser.ForceLogin);
                database.AddInParameter(cmd, "AppUserToken", DbType.String, extendedAttributesManager.CurrentUser.AppUserToken);

                // GetSerializerData yields the extended properties as two strings, Keys and
                // Values, which are sent together as the PropertyNames and PropertyValues pair.
                SerializerData serializerData = extendedAttributesManager.CurrentUser.GetSerializerData();
                database.AddInParameter(cmd, "PropertyNames", DbType.String, serializerData.Keys);
                database.AddInParameter(cmd, "PropertyValues", DbType.String, serializerData.Values);

                database.AddInParameter(cmd, "TimeZone", DbType.Double, extendedAttributesManager.CurrentUser.Profile.Timezone);

                // These avatar and preference flags are bound as Int16, while EnableTradePassword
                // below is bound as Boolean.
                database.AddInParameter(cmd, "IsAvatarApproved", DbType.Int16, extendedAttributesManager.CurrentUser.IsAvatarApproved);
                database.AddInParameter(cmd, "EnableAvatar", DbType.Int16, extendedAttributesManager.CurrentUser.EnableAvatar);
                database.AddInParameter(cmd, "EnableDisplayInMemberList", DbType.Int16, extendedAttributesManager.CurrentUser.EnableDisplayInMemberList);
                database.AddInParameter(cmd, "EnablePrivateMessages", DbType.Int16, extendedAttributesManager.CurrentUser.EnablePrivateMessages);
                database.AddInParameter(cmd, "EnableOnlineStatus", DbType.Int16, extendedAttributesManager.CurrentUser.EnableOnlineStatus);
                database.AddInParameter(cmd, "EnableEmail", DbType.Int16, extendedAttributesManager.CurrentUser.EnableEmail);
                database.AddInParameter(cmd, "EnableHtmlEmail", DbType.Int16, extendedAttributesManager.CurrentUser.EnableHtmlEmail);
                database.AddInParameter(cmd, "EnableTradePassword", DbType.Boolean, extendedAttributesManager.CurrentUser.EnableTradePassword);

                database.AddInParameter(cmd, "RealName", DbType.String, extendedAttributesManager.CurrentUser.RealName);
                database.AddInParameter(cmd, "RegionId", DbType.Int32, extendedAttributesManager.CurrentUser.RegionId);

                // The trade password, its salt and its format are added only when
                // EnableTradePassword is true. Otherwise the procedure receives none of these
                // three parameters.
                if (extendedAttributesManager.CurrentUser.EnableTradePassword)
                {
                    database.AddInParameter(cmd, "TradePassword", DbType.String, extendedAttributesManager.CurrentUser.TradePassword);
                    database.AddInParameter(cmd, "TradePasswordSalt", DbType.String, extendedAttributesManager.CurrentUser.TradePasswordSalt);
                    database.AddInParameter(cmd, "TradePasswordFormat", DbType.Int32, (int)extendedAttributesManager.CurrentUser.TradePasswordFormat);
                }
            }
            // ExecuteScalar's first column is the procedure's status code. It is converted with
            // invariant culture and cast straight to CreateUserStatus, so the procedure's numbers
            // must line up with that enum's values.
            status = (CreateUserStatus)Convert.ToInt32(database.ExecuteScalar(cmd), CultureInfo.InvariantCulture);
            // The generated id is copied back only after a successful create; on any other outcome
            // CurrentUser.UserId keeps its previous value.
            if (action == DataProviderAction.Create && status == CreateUserStatus.Success)
            {
                extendedAttributesManager.CurrentUser.UserId = (int)database.GetParameterValue(cmd, "hi_UserId");
            }
            // Failure handling differs by action. A failed Create first undoes the manager's
            // Create through Delete and then throws CreateUserException. An Update throws unless
            // the status is Updated. Delete has no status check here.
            switch (action)
            {
                case DataProviderAction.Create:
                    if (status != CreateUserStatus.Success)
                    {
                        extendedAttributesManager.Delete();
                        throw new CreateUserException(status);
                    }
                    break;
                case DataProviderAction.Update:
                    if (status != CreateUserStatus.Updated)
                    {
                        throw new CreateUserException(status);
                    }
                    break;
            }
            // Reached only when no exception was thrown; the final status is also available to the
            // caller through the out parameter.
            return extendedAttributesManager.CurrentUser;
        }

        public override User CreateUserAgent(UserAgent userAgent, out CreateUserStatus status)
        {
            // A null agent returns null with status UnknownFailure and makes no database call.
            status = CreateUserStatus.UnknownFailure;
            if (userAgent == null)
                return null;

            // The base user row is written first. The agent insert below needs the UserId that
            // this create assigns.
            User result = CreateUpdateDeleteUser(userAgent, DataProviderAction.Create, out status);

            // The Lanvoza_Agents insert runs only when the create returned a user with a positive
            // id and a Success status.
            if (result != null && result.UserId > 0 && status == CreateUserStatus.Success)
            {
                Database database = DatabaseFactory.CreateDatabase(this.providerName);
                DbCommand cmd = database.GetSqlStringCommand("INSERT INTO Lanvoza_Agents(UserId, TempletId, AgentRank, Expires, IsUrlBindApproved, SiteUrl, LogoUrl, Footer, SiteName, SiteDescription, Theme) VALUES(@UserId, @TempletId, @AgentRank, @Expires, @IsUrlBindApproved, @SiteUrl, @LogoUrl, @Footer, @SiteName, @SiteDescription, @Theme)");
                database.AddInParameter(cmd, "UserId", DbType.Int32, result.UserId);
                // A missing TempletId is stored as 0. AgentRank is read through .Value, which
                // throws InvalidOperationException when it has no value.
                database.AddInParameter(cmd, "TempletId", DbType.Int32, (userAgent.TempletId.HasValue) ? userAgent.TempletId.Value : 0);
                database.AddInParameter(cmd, "AgentRank", DbType.Int32, userAgent.AgentRank.Value);
                database.AddInParameter(cmd, "Expires", DbType.DateTime, userAgent.Expires);
                database.AddInParameter(cmd, "IsUrlBindApproved", DbType.Boolean, userAgent.IsUrlBindApproved);
                database.AddInParameter(cmd, "SiteUrl", DbType.String, userAgent.SiteUrl);
                database.AddInParameter(cmd, "LogoUrl", DbType.String, userAgent.LogoUrl);
                database.AddInParameter(cmd, "Footer", DbType.String, userAgent.Footer);
                database.AddInParameter(cmd, "SiteName", DbType.String, userAgent.SiteName);
                database.AddInParameter(cmd, "SiteDescription", DbType.String, userAgent.SiteDescription);
                database.AddInParameter(cmd, "Theme", DbType.String, userAgent.Theme);

                // If the insert affects anything other than one row, status becomes
                // UnknownFailure. The base user row remains and result is still returned, so
                // callers have to look at status, not just at a non-null return.
                if (database.ExecuteNonQuery(cmd) != 1)
                    status = CreateUserStatus.UnknownFailure;
            }

            return result;
        }

        /// <summary>
        /// Same two-step pattern as CreateUserAgent, with the second row going to Lanvoza_Members.
        /// </summary>
        public override User CreateUserMember(UserMember userMember, out CreateUserStatus status)
        {
            // A null member returns null with status UnknownFailure and makes no database call.
            status = CreateUserStatus.UnknownFailure;
            if (userMember == null)
                return null;

            User result = CreateUpdateDeleteUser(userMember, DataProviderAction.Create, out status);

            if (result != null && result.UserId > 0 && status == CreateUserStatus.Success)
            {
                Database database = DatabaseFactory.CreateDatabase(this.providerName);
                DbCommand cmd = database.GetSqlStringCommand("INSERT INTO Lanvoza_Members(UserId, TempletId, UserRank, ParentUserId, ReferralUserId) VALUES(@UserId, @TempletId, @UserRank, @ParentUserId, @ReferralUserId)");
                database.AddInParameter(cmd, "UserId", DbType.Int32, result.UserId);
                // TempletId, ParentUserId and ReferralUserId are stored as 0 when they have no
                // value. UserRank has no fallback and throws InvalidOperationException when empty.
                database.AddInParameter(cmd, "TempletId", DbType.Int32, (userMember.TempletId.HasValue) ? userMember.TempletId.Value : 0);
                database.AddInParameter(cmd, "UserRank", DbType.Int32, userMember.UserRank.Value);
                database.AddInParameter(cmd, "ParentUserId", DbType.Int32, (userMember.ParentUserId.HasValue) ? userMember.ParentUserId.Value : 0);
                database.AddInParameter(cmd, "ReferralUserId", DbType.Int32, (userMember.ReferralUserId.HasValue) ? userMember.ReferralUserId.Value : 0);

                // Uses the same one-row check as the agent insert: the base user already exists
                // when this downgrades status.
                if (database.ExecuteNonQuery(cmd) != 1)
                    status = CreateUserStatus.UnknownFailure;
            }

            return result;
        }

        public override CreateUserStatus UpdateUserAgent(UserAgent userAgent)
        {
            // A null agent returns UnknownFailure without any write.
            if (userAgent == null)
                return CreateUserStatus.UnknownFailure;

            CreateUserStatus status;
            // The base user row is updated first and the returned user is discarded. Only the out
            // status decides whether the agent row is written.
            CreateUpdateDeleteUser(userAgent, DataProviderAction.Update, out status);

            if (status == CreateUserStatus.Updated)
            {
                Database database = DatabaseFactory.CreateDatabase(this.providerName);
                DbCommand cmd = database.GetSqlStringCommand("UPDATE Lanvoza_Agents SET TempletId = @TempletId, AgentRank = @AgentRank, Expires = @Expires, IsUrlBindApproved = @IsUrlBindApproved , SiteUrl = @SiteUrl, LogoUrl = @LogoUrl, Footer = @Footer, SiteName = @SiteName, SiteDescription = @SiteDescription, Theme = @Theme WHERE UserId = @UserId");
                // The cast reads the base User's UserId, which is the key shared with
                // Lanvoza_Agents.
                database.AddInParameter(cmd, "UserId", DbType.Int32, userAgent.UserId);
                database.AddInParameter(cmd, "TempletId", DbType.Int32, (userAgent.TempletId.HasValue) ? userAgent.TempletId.Value : 0);
                database.AddInParameter(cmd, "AgentRank", DbType.Int32, userAgent.AgentRank.Value);
                database.AddInParameter(cmd, "Expires", DbType.DateTime, userAgent.Expires);
                database.AddInParameter(cmd, "IsUrlBindApproved", DbType.Boolean, userAgent.IsUrlBindApproved);
                database.AddInParameter(cmd, "SiteUrl", DbType.String, userAgent.SiteUrl);
                database.AddInParameter(cmd, "LogoUrl", DbType.String, userAgent.LogoUrl);
                database.AddInParameter(cmd, "Footer", DbType.String, userAgent.Footer);
                database.AddInParameter(cmd, "SiteName", DbType.String, userAgent.SiteName);
                database.AddInParameter(cmd, "SiteDescription", DbType.String, userAgent.SiteDescription);
                database.AddInParameter(cmd, "Theme", DbType.String, userAgent.Theme);

                // If the update matches zero rows or several (for example, when no Lanvoza_Agents
                // row exists for this UserId), status becomes UnknownFailure even though the base
                // user row has already been updated.
                if (database.ExecuteNonQuery(cmd) != 1)
                    status = CreateUserStatus.UnknownFailure;
            }

            return status;
        }

        public override CreateUserStatus UpdateUserMember(UserMember userMember)
        {
            if (userMember == null)
                return CreateUserStatus.UnknownFailure;

            CreateUserStatus status;
            CreateUpdateDeleteUser(userMember, DataProviderAction.Update, out status);

            if (status == CreateUserStatus.Updated)
            {
                Database database = DatabaseFactory.CreateDatabase(this.providerName);
                // Only TempletId, UserRank and ParentUserId are rewritten. ReferralUserId, which
                // is set when the member is created, is left out of this statement.
                DbCommand cmd = database.GetSqlStringCommand("UPDATE Lanvoza_Members SET TempletId = @TempletId, UserRank = @UserRank, ParentUserId = @ParentUserId WHERE UserId = @UserId");
                database.AddInParameter(cmd, "UserId", DbType.Int32, userMember.UserId);
                database.AddInParameter(cmd, "TempletId", DbType.Int32, (userMember.TempletId.HasValue) ? userMember.TempletId.Value : 0);
                database.AddInParameter(cmd, "UserRank", DbType.Int32, userMember.UserRank.Value);
                database.AddInParameter(cmd, "ParentUserId", DbType.Int32, (userMember.ParentUserId.HasValue) ? userMember.ParentUserId.Value : 0);

                // The one-row check mirrors UpdateUserAgent: the base user change stays in place
                // when this reports UnknownFailure.
                if (database.ExecuteNonQuery(cmd) != 1)
                    status = CreateUserStatus.UnknownFailure;
            }

            return status;
        }

        public override RecordSet<int, UserAgent> GetAgents(AgentQuery query)
        {
            // Paged listing. The procedure receives PageIndex, PageSize passed through
            // SQLHelper.GetSafeSqlInt, a SQL fragment built from the query by SqlGenerator, and
            // the raw SearchText.
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_UserAgents_Get");
            RecordSet<int, UserAgent> records = new RecordSet<int, UserAgent>();

            database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.PageIndex);
            database.AddInParameter(cmd, "PageSize", DbType.Int32, SQLHelper.GetSafeSqlInt(query.PageSize));
            database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildUserAgentQuery(query));
            database.AddInParameter(cmd, "SearchText", DbType.String, query.SearchText);

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Each row is keyed by hi_UserId, converted with invariant culture, and every
                    // listed agent is built with isEditable false.
                    records.RecordDictionary.Add(Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), hi_PopulateUserAgentFromIDataReader(reader, false));
                }

                // A second result set, when present, holds the total count in its first column,
                // which must be an int for the cast. Without it, TotalRecords keeps its default.
                if (reader.NextResult())
                {
                    reader.Read();
                    records.TotalRecords = (int)reader[0];
                }

                reader.Close();
            }

            return records;
        }

        public override RecordSet<int, UserMember> GetMembers(MemberQuery query)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_UserMembers_Get");
            RecordSet<int, UserMember> records = new RecordSet<int, UserMember>();

            database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.PageIndex);
            database.AddInParameter(cmd, "PageSize", DbType.Int32, SQLHelper.GetSafeSqlInt(query.PageSize));
            database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildUserMemberQuery(query));
            database.AddInParameter(cmd, "SearchText", DbType.String, query.SearchText);

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Follows the same contract as GetAgents: rows are keyed by hi_UserId, members
                    // are built as non-editable, and the total comes from the next result set.
                    records.RecordDictionary.Add(Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), hi_PopulateUserMemberFromIDataReader(reader, false));
                }

                if (reader.NextResult())
                {
                    reader.Read();
                    records.TotalRecords = (int)reader[0];
                }

                reader.Close();
            }

            return records;
        }

        public override UserAgent GetUserAgent(int userId, string username, bool isOnline, bool isEditable, string lastAction)
        {
            // Mirrors GetUser against sp_UserAgent_Get, returning the first row as a UserAgent or
            // null when none matches.
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_UserAgent_Get");
            if (!string.IsNullOrEmpty(username))
            {
                database.AddInParameter(cmd, "UserName", DbType.String, username);
            }
            database.AddInParameter(cmd, "UserId", DbType.Int32, userId);
            database.AddInParameter(cmd, "IsOnline", DbType.Boolean, isOnline);
            database.AddInParameter(cmd, "LastAction", DbType.String, lastAction);

            UserAgent userAgent = null;
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                if (rdr.Read())
                {
                    userAgent = hi_PopulateUserAgentFromIDataReader(rdr, isEditable);
                }
                rdr.Close();
            }
            return userAgent;
        }

        public override UserAgent GetUserAgent(string url, int quantity)
        {
            UserAgent userAgent = null;
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // Runs two statements in one batch. The first counts agents with an approved, non-null
            // SiteUrl binding. The second selects the approved agent whose SiteUrl equals url
            // ignoring case and whose Expires is later than the supplied time.
            DbCommand cmd = database.GetSqlStringCommand("SELECT COUNT(hi_UserId) FROM vw_Users_FullUserAgent WHERE IsUrlBindApproved = 1 AND SiteUrl IS NOT NULL;SELECT * FROM vw_Users_FullUserAgent WHERE IsUrlBindApproved = 1 AND SiteUrl IS NOT NULL AND LOWER(SiteUrl) = LOWER(@SiteUrl) AND Expires > @Expires");
            // Expires is compared against DateTime.UtcNow, so stored expiry times are matched as
            // UTC values.
            database.AddInParameter(cmd, "Expires", DbType.DateTime, DateTime.UtcNow);
            database.AddInParameter(cmd, "SiteUrl", DbType.String, url);

            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                // The lookup is answered only while the approved count is within quantity. With
                // quantity 50, a count of 50 goes on to read the match, but a count of 51 returns
                // null without reading the second result. No match, or an expired one, also gives
                // null.
                if (rdr.Read() && rdr.GetInt32(0) <= quantity)
                {
                    if (rdr.NextResult() && rdr.Read())
                    {
                        // Uses the populate overload that takes no isEditable argument.
                        userAgent = hi_PopulateUserAgentFromIDataReader(rdr);
                    }
                }
            }

            return userAgent;
        }

        public override UserMember GetUserMember(int userId, string username, bool isOnline, bool isEditable, string lastAction)
        {
            // Mirrors GetUser against sp_UserMember_Get, returning the first row as a UserMember
            // or null.
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_UserMember_Get");
            if (!string.IsNullOrEmpty(username))
            {
                database.AddInParameter(cmd, "UserName", DbType.String, username);
            }
            database.AddInParameter(cmd, "UserId", DbType.Int32, userId);
            database.AddInParameter(cmd, "IsOnline", DbType.Boolean, isOnline);
            database.AddInParameter(cmd, "LastAction", DbType.String, lastAction);

            UserMember userMember = null;
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                if (rdr.Read())
                {
                    userMember = hi_PopulateUserMemberFromIDataReader(rdr, isEditable);
                }
                rdr.Close();
            }
            return userMember;
        }

        public override int GetUserIDByEmail(string emailAddress)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_User_GetByEmail");
            // 0 is the not-found value. When several rows come back, only the first row's
            // hi_UserId is used.
            int UserId = 0;
            database.AddInParameter(cmd, "Email", DbType.String, emailAddress);
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                if (rdr.Read())
                {
                    UserId = (int)rdr["hi_UserId"];
                }
                rdr.Close();
            }
            return UserId;
        }

        /// <summary>
        /// 根据第三方Token获取UserId
        /// </summary>
        public override int GetUserIDByAppUserToken(string appUserToken)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_GetUserIDByAppToken");
            int result = 0;
            database.AddInParameter(cmd, "AppUserToken", DbType.String, appUserToken);
            // ExecuteScalar returns null when no row comes back and DBNull when the value is NULL.
            // Both end as 0: DBNull through the check, and null because Convert.ToInt32(null)
            // returns 0.
            object rdr = database.ExecuteScalar(cmd);
            if (rdr != DBNull.Value)
            {
                result = Convert.ToInt32(rdr, CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// Change a user's password question and answer
        /// </summary>
        public override void UserChangePasswordAnswer(int userId, string newQuestion, string newAnswer)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // The question and answer are bound exactly as passed, and the method reports nothing
            // about whether a row changed.
            DbCommand cmd = database.GetStoredProcCommand("sp_User_PasswordAnswer_Change");
            database.AddInParameter(cmd, "UserId", DbType.Int32, userId);
            database.AddInParameter(cmd, "PasswordQuestion", DbType.String, newQuestion);
            database.AddInParameter(cmd, "PasswordAnswer", DbType.String, newAnswer);

            database.ExecuteNonQuery(cmd);
        }
        #endregion

        #region Users Count and Users
        /// <summary>
        /// Gets a collection of users from the data store
        /// </summary>
        public override RecordSet<int, User> GetUsers(UserQuery query)
        {
            // spb_Users_Get follows the same paging contract as GetAgents, with SearchText sent
            // alongside the generated SQL fragment.
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_Users_Get");

            RecordSet<int, User> records = new RecordSet<int, User>();
            database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.PageIndex);
            database.AddInParameter(cmd, "PageSize", DbType.Int32, SQLHelper.GetSafeSqlInt(query.PageSize));

            database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildUserQuery(query));
            database.AddInParameter(cmd, "SearchText", DbType.String, query.SearchText);

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    records.RecordDictionary.Add(Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), hi_PopulateUserFromIDataReader(reader, false));
                }

                // NextResult is called before IncludeRecordCount is tested, so the reader always
                // moves past the rows. The total is read only when the query asks for it;
                // otherwise TotalRecords keeps its default.
                if (reader.NextResult() && query.IncludeRecordCount)
                {
                    reader.Read();
                    records.TotalRecords = (int)reader[0];
                }

                reader.Close();
            }

            return records;
        }

        public override int UserCount(UserQuery query)
        {
            // A null query returns 0 without a database call.
            if (query == null)
            {
                return 0;
            }

            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Users_Count_Get");
            // Status is cast to int but declared Int16, so its enum values must fit in a short.
            database.AddInParameter(cmd, "UserAccountStatus", DbType.Int16, (int)query.Status);
            database.AddInParameter(cmd, "FilterIncludesEmailAddress", DbType.Boolean, query.SearchEmail);
            database.AddInParameter(cmd, "IncludeHiddenUsers", DbType.Boolean, query.IncludeHiddenUsers);
            // No username filter is sent (NULL) when SearchText is empty or exactly "all".
            // CompareTo is case-sensitive, so "All" is treated as a real filter.
            if (string.IsNullOrEmpty(query.SearchText) || query.SearchText.CompareTo("all") == 0)
            {
                database.AddInParameter(cmd, "UsernameFilter", DbType.String, DBNull.Value);
            }
            else
            {
                // Every * becomes %; for example "jo*n" becomes "jo%n". The rewritten text is
                // stored back into query.SearchText, so the caller's query object changes too.
                query.SearchText = query.SearchText.Replace("*", "%");
                database.AddInParameter(cmd, "UsernameFilter", DbType.String, query.SearchText);
            }
            // The scalar must come back as a boxed int; a NULL or another type throws on the cast.
            return (int)database.ExecuteScalar(cmd);
        }

        public override void ToggleUserForceLogin(User user)
        {
            if (user == null)
                return;

            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_User_ToggleSettings");
            database.AddInParameter(cmd, "UserId", DbType.Int32, user.UserId);
            database.AddInParameter(cmd, "UserAccountStatus", DbType.Int32, (int)user.AccountStatus);
            database.AddInParameter(cmd, "IsAvatarApproved", DbType.Boolean, user.IsAvatarApproved);
            // Sends the opposite of the current ForceLogin while re-sending account status and
            // avatar approval as they are. The user object is not changed, so it still shows the
            // value from before the toggle.
            database.AddInParameter(cmd, "ForceLogin", DbType.Boolean, !user.ForceLogin);
            database.ExecuteNonQuery(cmd);
        }

        #endregion

        #region Authorization
        /// <summary>
        /// Verifies whether a user's password answer is valid
        /// </summary>
        public override bool ValidateUserPasswordAnswer(object userId, string answer)
        {
            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Users_ValidateAnswereAnswer");
            // userId is an object bound as DbType.Guid, so it has to be a Guid value the provider
            // can bind.
            database.AddInParameter(cmd, "UserId", DbType.Guid, userId);
            database.AddInParameter(cmd, "PasswordAnswer", DbType.String, answer);
            // The verdict comes back in the IsValid output parameter; the comparison itself is
            // done by the procedure.
            database.AddOutParameter(cmd, "IsValid", DbType.Boolean, 1);
            database.ExecuteNonQuery(cmd);
            // If the procedure leaves IsValid NULL, the bool cast throws InvalidCastException.
            return (bool)database.GetParameterValue(cmd, "IsValid");
        }

        /// <summary>
        /// 验证交易密码
        /// </summary>
        public override bool ValidUserTradePassword(string username, string password)
        {
            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_User_ValidTradePassword");
            // The password is sent as passed; the procedure decides validity and reports it
            // through IsValid.
            database.AddInParameter(cmd, "Username", DbType.String, username);
            database.AddInParameter(cmd, "TradePassword", DbType.String, password);
            database.AddOutParameter(cmd, "IsValid", DbType.Boolean, 1);
            database.ExecuteNonQuery(cmd);
            return (bool)database.GetParameterValue(cmd, "IsValid");
        }

        /// <summary>
        /// 变更交易密码
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="newPassword">新密码</param>
        /// <param name="passwordFormat">密码格式</param>
        /// <param name="salt">HashSalt</param>
        /// <returns>true/false</returns>
        public override bool ChangeTradePassword(string username, string newPassword, int passwordFormat, string salt)
        {
            Database database = DatabaseFactory.CreateDatabase(providerName);
            // This method does no encoding of newPassword. It sends it together with
            // passwordFormat and salt, and returns the procedure's Success output.
            DbCommand cmd = database.GetStoredProcCommand("sp_User_SetDealPassword");
            database.AddInParameter(cmd, "Username", DbType.String, username);
            database.AddInParameter(cmd, "NewPassword", DbType.String, newPassword);
            database.AddInParameter(cmd, "TradePasswordFormat", DbType.Int32, passwordFormat);
            database.AddInParameter(cmd, "TradePasswordSalt", DbType.String, salt);
            database.AddOutParameter(cmd, "Success", DbType.Boolean, 1);
            database.ExecuteNonQuery(cmd);
            return (bool)database.GetParameterValue(cmd, "Success");
        }

        #endregion

        #region Email

        /// <summary>
        /// 验证Email是否存在
        /// </summary>
        public override bool EmailExitis(int userId, string emailAddress)
        {
            bool UserId = false;
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // Returns true when any other user (a different hi_UserId) holds the address,
            // comparing without regard to case. A user checking an address only they hold gets
            // false, but the same address in other letter case held by a second user gives true.
            DbCommand cmd = database.GetSqlStringCommand("SELECT  Email FROM vw_Users_FullUser Where  Lower(Email)=Lower(@Email) AND hi_userId !=@hi_UserId");
            database.AddInParameter(cmd, "Email", DbType.String, emailAddress);
            database.AddInParameter(cmd, "hi_UserId", DbType.Int32, userId);
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                if (rdr.Read())
                {
                    UserId = true;
                }
            }
            return UserId;
        }
        #endregion

        #region Roles

        /// <summary>
        /// Get all the roles to which a user belongs
        /// </summary>
        public override Hashtable GetRoles(int userId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Roles_Get");
            // Roles are keyed by RoleID; Hashtable.Add throws ArgumentException if the procedure
            // returns the same role twice.
            Hashtable roles = new Hashtable();
            database.AddInParameter(cmd, "UserId", DbType.Int32, userId);

            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                while (rdr.Read())
                {
                    Role role = PopulateRoleFromIDataReader(rdr);
                    roles.Add(role.RoleID, role);
                }
                rdr.Close();
            }

            return roles;
        }

        /// <summary>
        /// Gets all the privileges that a user has been assigend
        /// </summary>
        public override string[] GetPrivilegesForUser(string userName)
        {
            // A null or empty userName returns an empty array without running any query.
            if (string.IsNullOrEmpty(userName))
            {
                return new string[0];
            }
            string[] privileges = null;
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_UserPrivileges_Get");
            // ApplicationName is read from HiContext.Current, so this method needs a current
            // context with loaded site settings.
            database.AddInParameter(cmd, "ApplicationName", DbType.String, HiContext.Current.SiteSettings.ApplicationName);
            database.AddInParameter(cmd, "UserName", DbType.String, userName);

            StringCollection privilegeCollection = new StringCollection();
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                // The first two columns are read as ints, so a NULL or non-int value in either
                // throws.
                while (rdr.Read())
                {
                    //存入形如(2:2)的二元组
                    privilegeCollection.Add(rdr.GetInt32(0).ToString(CultureInfo.InvariantCulture) + ":" + rdr.GetInt32(1).ToString(CultureInfo.InvariantCulture));
                }
                rdr.Close();
            }

            // No rows also gives a new empty array, so callers never receive null from this
            // method.
            if (privilegeCollection.Count == 0)
            {
                return new string[0];
            }

            privileges = new string[privilegeCollection.Count];
            privilegeCollection.CopyTo(privileges, 0);

            return privileges;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes a user from the data store
        /// </summary>
        public override int DeleteUser(int userId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand deleteCommand = database.GetStoredProcCommand("sp_User_Delete");
            database.AddInParameter(deleteCommand, "UserId", DbType.Int32, userId);
            // Returns -1 when the procedure reports fewer than one affected row and 0 otherwise,
            // so 0 means success here.
            if (database.ExecuteNonQuery(deleteCommand) < 1)
                return -1;
            return 0;
        }
        #endregion

        #region UsersInRole

        /// <summary>
        /// Gets a collection of users from the data store that belongs to a role
        /// </summary>
        public override RecordSet<int, User> UsersInRole(Pagination page, Guid roleId, UserAccountStatus accountStatus)
        {
            // Uses the same paging contract, with the SQL built from page, roleId and
            // accountStatus. Rows use the populate overload without isEditable, and the total is
            // read only when page.IsCount is set.
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Users_UsersInRole_Get");
            RecordSet<int, User> records = new RecordSet<int, User>();

            database.AddInParameter(cmd, "PageIndex", DbType.Int32, page.PageIndex);
            database.AddInParameter(cmd, "PageSize", DbType.Int32, SQLHelper.GetSafeSqlInt(page.PageSize));

            database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildUsersInRoleQuery(page, roleId, accountStatus));

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    records.RecordDictionary.Add(Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), hi_PopulateUserFromIDataReader(reader));
                }

                if (reader.NextResult() && page.IsCount)
                {
                    reader.Read();
                    records.TotalRecords = (int)reader[0];
                }

                reader.Close();
            }

            return records;
        }
        #endregion

        #region Roles

        /// <summary>
        /// Get a role from the data store by-name
        /// </summary>
        public override Role GetRole(Guid roleId, string roleName)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Role_Get");

            // An empty Guid is sent as NULL, so a caller can look a role up by roleName alone;
            // otherwise both the id and the name are sent.
            if (roleId == Guid.Empty)
            {
                database.AddInParameter(cmd, "RoleId", DbType.Guid, DBNull.Value);
            }
            else
            {
                database.AddInParameter(cmd, "RoleId", DbType.Guid, roleId);
            }

            database.AddInParameter(cmd, "RoleName", DbType.String, roleName);

            Role role = null;
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                if (rdr.Read())
                {
                    role = PopulateRoleFromIDataReader(rdr);
                }

                rdr.Close();
            }

            // A miss throws ResourceNotFoundException, carrying roleId's string form, instead of
            // returning null.
            if (role == null)
            {
                throw new ResourceNotFoundException(roleId.ToString());
            }

            return role;
        }

        public override Guid CreateUpdateDeleteRole(Role role, string applicationName, DataProviderAction action)
        {
            // A null role returns Guid.Empty with no database call.
            if (role == null)
            {
                return Guid.Empty;
            }

            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Roles_CreateUpdateDelete");

            Guid roleId = Guid.Empty;
            // Create reads RoleId back as a 16-byte Guid output, while Update and Delete send the
            // existing role.RoleID.
            if (action == DataProviderAction.Create)
            {
                database.AddOutParameter(cmd, "RoleId", DbType.Guid, 16);
            }
            else
            {
                database.AddInParameter(cmd, "RoleId", DbType.Guid, role.RoleID);
            }

            // Delete is signalled by the extra DeleteRole flag, and it sends neither Name nor
            // Description.
            if (action == DataProviderAction.Delete)
            {
                database.AddInParameter(cmd, "DeleteRole", DbType.Boolean, true);
            }

            if (action == DataProviderAction.Update || action == DataProviderAction.Create)
            {
                database.AddInParameter(cmd, "Name", DbType.String, role.Name);
                database.AddInParameter(cmd, "Description", DbType.String, role.Description);
            }

            database.ExecuteNonQuery(cmd);

            // Returns the new id for a create and role.RoleID otherwise; after a create,
            // role.RoleID itself is not changed.
            if (action == DataProviderAction.Create)
            {
                roleId = (Guid)database.GetParameterValue(cmd, "RoleId");
            }
            else
            {
                roleId = role.RoleID;
            }

            return roleId;
        }

        #endregion

        #region EventLog

        /// <summary>
        /// Gets an event log entry from the database given its entryId
        /// </summary>
        public override EventLogEntry GetEventLogEntry(int entryId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_EventLog_GetEntry");
            database.AddInParameter(cmd, "EntryId", DbType.Int32, entryId);
            EventLogEntry entry = null;
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                // Returns null when no entry has that id.
                if (reader.Read())
                {
                    entry = PopulateEventLogEntryFromIDataReader(reader);
                }
                reader.Close();
            }
            return entry;
        }
        /// <summary>
        /// 获取事件日志条目
        /// </summary>
        public override IList<EventLogEntry> GetEventLogEntries()
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_EventLog_GetEntries");
            IList<EventLogEntry> entries = new List<EventLogEntry>();
            // Loads every entry the procedure returns, in its order, with no paging.
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    entries.Add(PopulateEventLogEntryFromIDataReader(reader));
                }
                reader.Close();
            }
            return entries;
        }

        /// <summary>
        /// Writes an event log entry to the database
        /// </summary>
        public override void WriteEventLogEntry(EventLogEntry entry)
        {
            // A null entry returns without a database call.
            if (entry == null)
            {
                return;
            }
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_EventLog_Add");
            database.AddInParameter(cmd, "EventType", DbType.Int32, entry.EventType);
            database.AddInParameter(cmd, "EventId", DbType.Int32, entry.EventID);
            database.AddInParameter(cmd, "Message", DbType.String, entry.Message);
            database.AddInParameter(cmd, "Category", DbType.String, entry.Category);
            database.AddInParameter(cmd, "MachineName", DbType.String, entry.MachineName);
            // EventDate is taken from the entry, not from the clock at write time.
            database.AddInParameter(cmd, "EventDate", DbType.DateTime, entry.EventDate);
            database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 清除某个日期之前的日志
        /// </summary>
        public override void ClearEventLog(DateTime date)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_EventLog_Clear");
            // The cut-off date is passed unchanged; which entries count as before it is decided by
            // spb_EventLog_Clear.
            database.AddInParameter(cmd, "Date", DbType.DateTime, date);
            database.ExecuteNonQuery(cmd);
        }
        #endregion
        #region Log
        /// <summary>
        /// 为指定的资源和操作添加一条操作日志
        /// </summary>
        /// <param name="resourceId">权限对象(资源)的标识</param>
        /// <param name="operationId">操作的标识</param>
        /// <param name="entry">日志消息</param>
        public override void WriteOperationLogEntry(int resourceId, int operationId, OperationLogEntry entry)
        {
            if (entry == null)
            {
                return;
            }
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_ManageLogs_Add");
            // resourceId and operationId come from the arguments, while the remaining fields come
            // from the entry.
            database.AddInParameter(cmd, "ResourceId", DbType.Int32, resourceId);
            database.AddInParameter(cmd, "OperationId", DbType.Int32, operationId);
            database.AddInParameter(cmd, "PageUrl", DbType.String, entry.PageUrl);
            database.AddInParameter(cmd, "AddedTime", DbType.DateTime, entry.AddedTime);
            database.AddInParameter(cmd, "UserName", DbType.String, entry.UserName);
            database.AddInParameter(cmd, "IPAddress", DbType.String, entry.IpAddress);
            database.AddInParameter(cmd, "Description", DbType.String, entry.Description);
            database.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// 批量删除日志
        /// </summary>
        /// <param name="logIdList">日志编号列表</param>
        /// <returns>删除成功的数据行数</returns>
        public override int DeleteLogs(IList<long> logIdList)
        {
            int i = 0;
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_ManageLogs_Delete");
            // One command is prepared with a LogId parameter that has no value yet, then reused;
            // only the value changes on each pass.
            database.AddInParameter(cmd, "LogId", DbType.Int64);
            int tempLogId;
            foreach (long LogId in logIdList)
            {
                tempLogId = (int)LogId;
                database.SetParameterValue(cmd, "LogId", tempLogId);
                // Returns the sum of the rows each call reports. For example, two deleted logs
                // plus one id with no row give 1 + 1 + 0 = 2. An empty list returns 0 without any
                // call.
                i += database.ExecuteNonQuery(cmd);
            }
            return i;
        }
        /// <summary>
        /// 删除指定编号的日志
        /// </summary>
        /// <param name="logId">日志编号</param>
        /// <returns>操作结果</returns>
        public override bool DeleteLog(long logId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_ManageLogs_Delete");
            database.AddInParameter(cmd, "LogId", DbType.Int64, logId);
            // The affected-row count is not checked, so any call that completes without throwing
            // returns true.
            database.ExecuteNonQuery(cmd);
            return true;
        }
        /// <summary>
        /// 获取系统操作日志列表
        /// </summary>
        /// <param name="query">日志查询条件</param>
        /// <returns>日志字典集(日志编号为键)</returns>
        public override RecordSet<long, OperationLogEntry> GetLogs(OperationLogQuery query)
        {
            // A null query gives an empty record set rather than null.
            if (query == null)
            {
                return new RecordSet<long, OperationLogEntry>();
            }

            RecordSet<long, OperationLogEntry> record = new RecordSet<long, OperationLogEntry>();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);

            DbCommand cmd = database.GetStoredProcCommand("spb_ManageLogsQuery_Get");
            database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.Page.PageIndex);
            database.AddInParameter(cmd, "PageSize", DbType.Int32, query.Page.PageSize);
            database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.Page.IsCount);
            database.AddInParameter(cmd, "SqlPopulate", DbType.String, SqlGenerator.BuildLogsQuery(query));

            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                OperationLogEntry entry = null;
                while (rdr.Read())
                {
                    entry = PopulateOperationLogEntryFromIDataReader(rdr);
                    // Entries are keyed by their LogId.
                    record.RecordDictionary.Add(entry.LogId, entry);
                }
                // IsCount is tested first, so NextResult is skipped when no total is wanted;
                // otherwise TotalRecords comes from the next result's first column.
                if (query.Page.IsCount && rdr.NextResult())
                {
                    rdr.Read();
                    record.TotalRecords = (int)rdr[0];
                }
            }

            return record;
        }
        /// <summary>
        /// 获取日志表中的用户名称列表
        /// </summary>
        public override IList<string> GetOperationUserNames()
        {
            IList<string> usernameList = new List<string>();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // DISTINCT returns each user name once, in whatever order the database produces.
            DbCommand cmd = database.GetSqlStringCommand("SELECT DISTINCT UserName FROM Lanvoza_Logs");
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // A NULL UserName becomes an empty string through DBNull's ToString.
                    usernameList.Add(reader["UserName"].ToString());
                }
            }
            return usernameList;
        }
        #endregion

        #region Exceptions

        /// <summary>
        /// Logs and HiException to the datastore so that it can be displayed in the control panel for the administrator
        /// </summary>
        public override void LogException(HiException exception)
        {
            if (exception == null)
                return;
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Exceptions_Log");

            // Any failure while binding or executing is caught and discarded, so this call does
            // not throw back to the caller. The finally closes the command's connection if one is
            // attached.
            try
            {
                database.AddInParameter(cmd, "ExceptionHash", DbType.String, exception.GetHashCode());
                database.AddInParameter(cmd, "Category", DbType.Int32, exception.Category);
                // The Exception column gets the full text of the innermost exception from
                // GetBaseException, while ExceptionMessage keeps this exception's own Message.
                database.AddInParameter(cmd, "Exception", DbType.String, exception.GetBaseException().ToString());
                database.AddInParameter(cmd, "ExceptionMessage", DbType.String, exception.Message);
                database.AddInParameter(cmd, "UserAgent", DbType.String, exception.UserAgent);
                database.AddInParameter(cmd, "IPAddress", DbType.String, exception.IPAddress);
                database.AddInParameter(cmd, "HttpReferrer", DbType.String, exception.HttpReferrer);
                database.AddInParameter(cmd, "HttpVerb", DbType.String, exception.HttpVerb);
                database.AddInParameter(cmd, "PathAndQuery", DbType.String, exception.HttpPathAndQuery);
                database.AddInParameter(cmd, "DateCreated", DbType.DateTime, exception.DateCreated);
                database.AddInParameter(cmd, "DateLastOccurred", DbType.DateTime, exception.DateLastOccurred);
                database.ExecuteNonQuery(cmd);
            }
            catch { }
            finally
            {
                if (cmd.Connection != null)
                {
                    cmd.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Gets all the exceptions that have been grouped by exception type in order to show a count of how many times one particular type has happened
        /// </summary>
        public override RecordSet<int, HiException> GetExceptions(Pagination pagin)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("spb_Exceptions_Get");

            RecordSet<int, HiException> record = new RecordSet<int, HiException>();
            // PageIndex, PageSize and IsCount go straight to spb_Exceptions_Get, which does the
            // paging.
            database.AddInParameter(cmd, "PageIndex", DbType.Int32, pagin.PageIndex);
            database.AddInParameter(cmd, "PageSize", DbType.Int32, pagin.PageSize);
            database.AddInParameter(cmd, "IsCount", DbType.Boolean, pagin.IsCount);

            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                while (rdr.Read())
                {
                    HiException entry = PopulateExceptionFromIDataReader(rdr);
                    // Entries are keyed by ExceptionID.
                    record.RecordDictionary.Add(entry.ExceptionID, entry);
                }
                if (pagin.IsCount && rdr.NextResult())
                {
                    rdr.Read();
                    // GetInt32 requires the count column to be an int.
                    record.TotalRecords = rdr.GetInt32(0);
                }
                rdr.Close();
            }

            return record;
        }

        /// <summary>
        /// Deletes a batch of exceptions out of the datasource
        /// </summary>
        public override void DeleteExceptions(IList<int> deleteList)
        {
            // "WHERE 1 = 1" lets the OR group be appended without tracking which clause comes
            // first. A null or empty list deletes nothing. For example, ids 4 and 9 give "... WHERE
            // 1 = 1  AND (ExceptionID = 4 OR ExceptionID = 9)".
            if (deleteList == null || deleteList.Count == 0)
            {
                return;
            }
            StringBuilder query = new StringBuilder();
            query.Append("DELETE FROM Lanvoza_Exceptions WHERE 1 = 1 ");

            if (deleteList != null && deleteList.Count > 0)
            {
                query.Append(" AND (");
                for (int i = 0; i < deleteList.Count; i++)
                {
                    query.AppendFormat("ExceptionID = {0}", deleteList[i]);

                    if (i + 1 != deleteList.Count)
                    {
                        query.Append(" OR ");
                    }
                    else
                    {
                        query.Append(")");
                    }
                }
            }

            // The whole batch of ids is removed by this single DELETE statement.
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetSqlStringCommand(query.ToString());
            database.ExecuteNonQuery(cmd);
        }

        #endregion

        #region Disallowed Names
        /// <summary>
        /// Gets a list of names that have been banned in the disallowed names table
        /// </summary>
        public override IList<string> GetDisallowedNames()
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_DisallowedNames_Get");
            IList<string> names = new List<string>();

            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                while (rdr.Read())
                {
                    // Convert.ToString turns a NULL DisallowedName into an empty string.
                    names.Add(Convert.ToString(rdr["DisallowedName"], CultureInfo.InvariantCulture));
                }
                rdr.Close();
            }

            return names;
        }

        /// <summary>
        /// Manages the disallowed names, banning usernames, subsite names, and domain names from being created
        /// </summary>
        public override void CreateUpdateDeleteDisallowedName(string name, string replacement, DataProviderAction action)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_DisallowedName_CreateUpdateDelete");
            // DeleteName is true only for Delete; Create and Update both send false.
            if (action == DataProviderAction.Delete)
            {
                database.AddInParameter(cmd, "DeleteName", DbType.Boolean, true);
            }
            else
            {
                database.AddInParameter(cmd, "DeleteName", DbType.Boolean, false);
            }
            database.AddInParameter(cmd, "Name", DbType.String, name);
            // Replacement is sent only for Update; every other action sends NULL for it.
            if (action == DataProviderAction.Update)
            {
                database.AddInParameter(cmd, "Replacement", DbType.String, replacement);
            }
            else
            {
                database.AddInParameter(cmd, "Replacement", DbType.String, DBNull.Value);
            }

            database.ExecuteNonQuery(cmd);
        }
        #endregion

        #region ImageData
        /// <summary>
        /// 插入图片数据
        /// </summary>
        public override int CreateUpdateDeleteImage(ImageData image, DataProviderAction action)
        {
            if (image == null)
                return 0;

            // Like the avatar method, this uses the default configured database rather than
            // providerName.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("sp_ImageData_CreateUpdateDelete");

            if (action == DataProviderAction.Create)
            {
                database.AddOutParameter(cmd, "ImageId", DbType.Int32, 4);
            }
            else
            {
                database.AddInParameter(cmd, "ImageId", DbType.Int32, image.ImageId);
            }

            database.AddInParameter(cmd, "Action", DbType.Int32, (int)action);

            // Delete sends only ImageId and Action, while the content fields go with Create and
            // Update.
            if (action != DataProviderAction.Delete)
            {
                database.AddInParameter(cmd, "Content", DbType.Binary, image.Content);
                database.AddInParameter(cmd, "ContentType", DbType.String, image.ContentType);
                database.AddInParameter(cmd, "ContentSize", DbType.Int32, image.Length);
                // DateLastUpdated is filled from image.DateCreated.
                database.AddInParameter(cmd, "DateLastUpdated", DbType.DateTime, image.DateCreated);
            }

            // Success means exactly one affected row: a create then returns the new ImageId (for
            // example 42), and an update or delete returns 1. Any other row count returns 0, as
            // does a null image.
            if ((database.ExecuteNonQuery(cmd) == 1))
            {
                if (action == DataProviderAction.Create)
                {
                    return (int)database.GetParameterValue(cmd, "ImageId");
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 查询图片数据
        /// </summary>
        public override ImageData GetImage(int imageId)
        {
            ImageData image = null;
            // Uses the default configured database, like CreateUpdateDeleteImage.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetSqlStringCommand("SELECT * FROM Lanvoza_Images WHERE ImageId = @ImageId");
            database.AddInParameter(cmd, "ImageId", DbType.Int32, imageId);
            using (IDataReader rdr = database.ExecuteReader(cmd))
            {
                // Returns null when no image has that id.
                if (rdr.Read())
                {
                    image = PopulateImageFromIReader(rdr);
                }
            }
            return image;
        }
        #endregion

        #region SaveVisitorsList
        public override void SaveVisitorsList(Hashtable visitors)
        {
            // A null or empty table returns at once.
            if (visitors == null || visitors.Count == 0)
            {
                return;
            }
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Page_Visits_Add");
            // Parameters are declared once without values and filled for each visitor, so the same
            // command runs once per Visitor entry.
            database.AddInParameter(cmd, "IP", DbType.String);
            database.AddInParameter(cmd, "VisitCount", DbType.Int32);
            Visitor visitor = null;
            foreach (string ipKey in visitors.Keys)
            {
                // Values that are not Visitor instances are skipped, and the IP sent is the
                // visitor's IPAddy rather than the table key.
                visitor = visitors[ipKey] as Visitor;
                if (visitor != null)
                {
                    database.SetParameterValue(cmd, "IP", visitor.IPAddy);
                    database.SetParameterValue(cmd, "VisitCount", visitor.PageHitCount);
                    database.ExecuteNonQuery(cmd);
                }
            }
        }
        #endregion

        #region 货币

        /// <summary>
        /// 创建、更新、或删除货币
        /// </summary>
        public override CurrencyActionStatus CreateUpdateDeleteCurrency(CurrencyInfo currency, DataProviderAction action)
        {
            if (currency == null)
                return CurrencyActionStatus.UnknownError;

            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetStoredProcCommand("sp_Currency_CreateUpdateDelete");
            database.AddInParameter(cmd, "Action", DbType.Int32, (int)action);
            database.AddOutParameter(cmd, "Status", DbType.Int32, (int)CurrencyActionStatus.UnknownError);
            database.AddInParameter(cmd, "Code", DbType.String, currency.Code);
            database.AddInParameter(cmd, "Name", DbType.String, currency.Name);
            database.AddInParameter(cmd, "Symbol", DbType.String, currency.Symbol);
            database.AddInParameter(cmd, "ExchangeRate", DbType.Decimal, currency.ExchangeRate);
            database.ExecuteNonQuery(cmd);
            // The Status output is unboxed to int and cast to CurrencyActionStatus, so the
            // procedure must set it to a number that enum defines.
            return (CurrencyActionStatus)(int)database.GetParameterValue(cmd, "Status");

        }

        /// <summary>
        /// 删除货币
        /// </summary>
        public override int DeleteCurrency(IList<string> code)
        {
            int i = 0;
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            DbCommand cmd = database.GetSqlStringCommand("DELETE FROM Lanvoza_Currencys WHERE Code = @Code");
            database.AddInParameter(cmd, "Code", DbType.String);
            foreach (string C in code)
            {
                database.SetParameterValue(cmd, "Code", C);
                database.ExecuteNonQuery(cmd);
                // i counts codes sent, one per statement run, not rows deleted, so a code with no
                // matching row still adds 1.
                i++;
            }
            return i;
        }
        /// <summary>
        /// 提取货币
        /// </summary>
        public override CurrencyInfo GetCurrency(string code)
        {
            CurrencyInfo info = null;
            // A null code returns a new empty CurrencyInfo, while a code with no match returns
            // null.
            if (code == null)
                return new CurrencyInfo();

            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // LOWER on both sides makes the match case-insensitive; for example "usd" finds a row
            // stored as "USD".
            DbCommand cmd = database.GetSqlStringCommand("SELECT * FROM Lanvoza_Currencys WHERE LOWER(Code) = LOWER(@Code)");
            database.AddInParameter(cmd, "Code", DbType.String, code);
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    info = PopulateCurrencyFromDataReader(reader);
                }
            }
            return info;
        }

        /// <summary>
        /// 货币列表
        /// </summary>
        public override IList<CurrencyInfo> GetCurrencys()
        {
            IList<CurrencyInfo> list = new List<CurrencyInfo>();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // Returns all currencies, with no ORDER BY.
            DbCommand cmd = database.GetSqlStringCommand("SELECT * FROM Lanvoza_Currencys");
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    list.Add(PopulateCurrencyFromDataReader(reader));
                }
            }
            return list;
        }

        #endregion

        #region 资源和权限

        public override IList<ResourceGroupInfo> GetMainResourceGroup()
        {
            IList<ResourceGroupInfo> list = new List<ResourceGroupInfo>();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // Top-level groups are those with a NULL ParentId, ordered by DisplaySequence;
            // GetChildResourceGroup then reads one level below a given group.
            DbCommand cmd = database.GetSqlStringCommand("SELECT * FROM Lanvoza_ResourceGroups WHERE ParentId IS NULL ORDER BY DisplaySequence");

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    list.Add(PopulateResourceGroupFromDataReader(reader));
                }
            }
            return list;
        }

        public override IList<ResourceGroupInfo> GetChildResourceGroup(int parentId)
        {
            IList<ResourceGroupInfo> list = new List<ResourceGroupInfo>();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // Returns only the direct children of parentId, not deeper descendants.
            DbCommand cmd = database.GetSqlStringCommand("SELECT * FROM Lanvoza_ResourceGroups WHERE ParentId=@ParentId ORDER BY DisplaySequence");
            database.AddInParameter(cmd, "ParentId", DbType.Int32, parentId);

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    list.Add(PopulateResourceGroupFromDataReader(reader));
                }
            }
            return list;
        }

        public override IList<ResourceBroseInfo> GetResourceDetail(int groupId)
        {
            IList<ResourceBroseInfo> list = new List<ResourceBroseInfo>();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // The inner joins keep only resources in the group that have at least one privilege
            // linked to an existing operation, and DISTINCT collapses a resource with several
            // operations into one row.
            DbCommand cmd = database.GetSqlStringCommand("SELECT DISTINCT(r.ResourceId),r.ResourceName FROM Lanvoza_ResourceGroups g  INNER JOIN Lanvoza_Resources r ON g.GroupId = r.GroupId INNER JOIN Lanvoza_Privilege p  ON r.ResourceId = p.ResourceId INNER JOIN Lanvoza_Operation o  ON p.OperationId=o.OperationId WHERE g.GroupId=@GroupId ORDER BY r.ResourceId");
            database.AddInParameter(cmd, "GroupId", DbType.Int32, groupId);

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    list.Add(PopulateResourceBrowseFromDataReader(reader));
                }
            }
            return list;
        }

        public override IList<ResourceBroseInfo> GetOperationDetail(int resourceId)
        {
            IList<ResourceBroseInfo> list = new List<ResourceBroseInfo>();
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // Returns one row per operation linked to the resource through Lanvoza_Privilege,
            // ordered by OperationId.
            DbCommand cmd = database.GetSqlStringCommand("SELECT r.ResourceId,r.ResourceName,o.OperationId,o.OperationName FROM Lanvoza_ResourceGroups g  INNER JOIN Lanvoza_Resources r ON g.GroupId = r.GroupId INNER JOIN Lanvoza_Privilege p  ON r.ResourceId = p.ResourceId INNER JOIN Lanvoza_Operation o  ON p.OperationId=o.OperationId WHERE r.ResourceId=@ResourceId ORDER BY o.OperationId");
            database.AddInParameter(cmd, "ResourceId", DbType.Int32, resourceId);

            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    list.Add(PopulateOperationFromDataReader(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 添加或删除角色权限
        /// </summary>
        public override void AddDeletePrivilegeInRoles(Guid roleId, int resourceId, int operationId, DataProviderAction action)
        {
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // The action is sent as its int value, and spb_PrivilegeInRoles_AddDelete chooses
            // whether to add or remove the link.
            DbCommand cmd = database.GetStoredProcCommand("spb_PrivilegeInRoles_AddDelete");
            database.AddInParameter(cmd, "RoleId", DbType.Guid, roleId);
            database.AddInParameter(cmd, "ResourceId", DbType.Int32, resourceId);
            database.AddInParameter(cmd, "OperationId", DbType.Int32, operationId);
            database.AddInParameter(cmd, "Action", DbType.Int32, (int)action);
            database.ExecuteNonQuery(cmd);
        }

        public override bool PrivilegeInRoles(Guid roleId, int resourceId, int operationId)
        {
            bool result = false;
            Database database = DatabaseFactory.CreateDatabase(this.providerName);
            // True when the role holds the privilege for this resource and operation pair. If no
            // privilege row matches the pair, the subquery yields NULL, no row matches, and the
            // result is false.
            DbCommand cmd = database.GetSqlStringCommand("SELECT * FROM Lanvoza_PrivilegeInRoles WHERE RoleId=@RoleId AND PrivilegeId=(SELECT PrivilegeId FROM Lanvoza_Privilege WHERE ResourceId=@ResourceId AND OperationId=@OperationId)");
            database.AddInParameter(cmd, "RoleId", DbType.Guid, roleId);
            database.AddInParameter(cmd, "ResourceId", DbType.Int32, resourceId);
            database.AddInParameter(cmd, "OperationId", DbType.Int32, operationId);
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    result = true;
                }
            }
            return result;
        }

        #endregion
    }
}
