/*
 * Implements the core data operations against a SQL database through one configured Database
 * object. Each data method builds a fresh DbCommand, binds its parameters, executes the command
 * and maps the result into domain objects, mostly through the static CoreDataProvider populate
 * helpers. The operations cover site and sub-site settings, users, roles and privileges, manager
 * listings, the operation log, user ranks, and banned addresses and networks. Paged listings share
 * one pattern: the first result set becomes a DataTable and a second result set carries the total
 * count, which is read only on request. The database field is the only state the methods share,
 * and commands are never reused across calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;                                                                                                                        
using System.Globalization;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.CoreService.Data;

namespace Lanvoza.SystemServices.Data
{
    /// <summary>
    /// Each override either calls a stored procedure or runs inline parameterised SQL text. Either
    /// way it goes through the Database instance created in the constructor, so every operation
    /// uses the same configured connection settings.
    /// </summary>
    public class SqlCoreDataProvider : CoreDataProvider
    {
        /// <summary>
        /// Exposes the same instance the methods here use, so callers can build their own commands
        /// against the same configured database.
        /// </summary>
        public override Database Database
        {
            get { return database; }
        }
        /// <summary>
        /// Assigned once in the constructor and never reassigned here. Every data method reads it,
        /// so it must be set before any of them runs.
        /// </summary>
        private Database database;

        public SqlCoreDataProvider()
        {
            // The parameterless factory call returns the default database named in the
            // application's data configuration. Which connection this provider uses is therefore
            // decided by configuration, not by code.
            this.database = DatabaseFactory.CreateDatabase();
        }

        #region Site Context Methods, Implementations

        /// <summary>
        /// Counts profiles whose URL binding is approved. This is the same count that
        /// GetSubSiteSettings compares against the licensed quantity, so callers can see how close
        /// the bindings are to that limit.
        /// </summary>
        public override int GetUrlBoundCount()
        {
            // COUNT over the UserId column always returns exactly one row. Rows with a NULL UserId
            // are not counted.
            DbCommand dbCommand = database.GetSqlStringCommand("SELECT COUNT(UserId) FROM Lanvoza_UserProfile WHERE Agent_IsUrlBindApproved = 1");
            // ExecuteScalar returns the count boxed as an object. Convert.ToInt32 with the
            // invariant culture turns it into an int whatever its boxed numeric type.
            return Convert.ToInt32(database.ExecuteScalar(dbCommand), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Resolves a sub-site from its URL. It returns null in three cases: the approved bindings
        /// exceed the licence, no approved binding matches the URL, or the binding's expiry is
        /// already past.
        /// </summary>
        public override SubSiteSettings GetSubSiteSettings(string subSiteUrl)
        {
            SubSiteSettings  settings = null;
            // Both statements run in one batch so a single round trip yields the count and the
            // row. The count must stay first because the reader is read in that order.
            DbCommand dbCommand = database.GetSqlStringCommand("SELECT COUNT(UserId) FROM Lanvoza_UserProfile WHERE Agent_IsUrlBindApproved = 1;SELECT hi_UserId, UserName, Agent_Expires, Agent_IsUrlBindApproved, Agent_SiteUrl, Agent_LogoUrl, Agent_Footer, Agent_SiteName, Agent_SiteDescription, Agent_Theme, Agent_IsShowTQServer, Agent_TQServices, Agent_OnlineServices FROM vw_Users_FullUser WHERE Agent_SiteUrl = @SubSiteUrl AND Agent_IsUrlBindApproved = 1 AND Agent_Expires > GETDATE()");
            // This single parameter feeds @SubSiteUrl in the second statement. The first statement
            // takes no parameters.
            database.AddInParameter(dbCommand, "SubSiteUrl", DbType.String, subSiteUrl);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // The return value of Read is not checked. This relies on the COUNT statement
                // always producing exactly one row, which GetInt32(0) then reads.
                reader.Read();
                // The first result set is the count of approved URL bindings; when it exceeds the
                // licensed quantity no sub-site resolves at all, even a valid one. For example,
                // with 6 approved bindings and a licensed quantity of 5, every lookup returns
                // null.
                if (reader.GetInt32(0) > UrlBindLicenser.GetQuantity())
                {
                    // Returning from inside the using block still disposes the reader, so the
                    // early exit leaves no open reader.
                    return null;
                }
                else
                {
                    // The second result set holds the matching sub-site, limited to approved
                    // bindings that have not expired. No row leaves settings null.
                    if (reader.NextResult() && reader.Read())
                    {
                        // At this point the reader is positioned on the second result set. The
                        // helper reads the columns listed in that SELECT, so the select list and
                        // the helper must stay in step.
                        settings = CoreDataProvider.PopulateSubSiteSettingsFromDataReader(reader);
                    }
                }
            }
            // Null unless the second result set produced a row and the licence check passed.
            return settings;
        }

        /// <summary>
        /// Loads the single site settings row. If the full populate helper throws, a minimal
        /// settings object is built from three columns of the same row. That minimal object is
        /// saved back and returned in place of the full one.
        /// </summary>
        public override SiteSettings LoadSiteSettings()
        {
            SiteSettings settings = null;

            DbCommand dbCommand = database.GetStoredProcCommand("sp_SiteSettings_Get");

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                try
                {
                    // With no row there is no exception and the method returns null, not a default
                    // object.
                    if (reader.Read())
                    {
                        settings = CoreDataProvider.PopulateSiteSettingsFromIDataReader(reader);
                    }
                }
                catch
                {
                    // The fallback reads the row that is still current. It assumes the SettingsId,
                    // SettingsKey and ApplicationName columns are readable even though the full
                    // population failed. Every other property keeps the SiteSettings default.
                    settings = new SiteSettings();
                    settings.SettingsId = (Int32)reader["SettingsId"];
                    settings.PublicSiteKey = (Guid)reader["SettingsKey"];
                    settings.ApplicationName = (reader["ApplicationName"] as string);
                    // SaveSiteSettings runs its own command while this reader is still open. It
                    // sends this minimal object's serialised form to the save procedure. If the
                    // save throws, the exception leaves the method after the finally block has
                    // run.
                    SaveSiteSettings(settings);
                }
                finally
                {
                    // The finally block closes the connection even when the fallback save has
                    // thrown.
                    if (dbCommand.Connection != null) dbCommand.Connection.Close();
                }
            }
            return settings;
        }

        /// <summary>
        /// Persists site settings through one procedure call and does nothing for null. No
        /// SettingsId or PublicSiteKey is passed. The procedure receives only the application name,
        /// the disabled flag and the serialised settings.
        /// </summary>
        public override void SaveSiteSettings(SiteSettings siteSettings)
        {
            if (siteSettings == null) return;

            DbCommand dbCommand = database.GetStoredProcCommand("sp_SiteSettings_Save");
            database.AddInParameter(dbCommand, "ApplicationName", DbType.String, siteSettings.ApplicationName);
            // The Disabled flag is always written as false, so any save marks the settings as
            // enabled.
            database.AddInParameter(dbCommand, "Disabled", DbType.Int16, false);
            // All settings beyond the application name travel as one serialised string. The stored
            // procedure receives no separate columns for them.
            database.AddInParameter(dbCommand, "SettingsXML", DbType.String, Serializer.ConvertToString(siteSettings));
            database.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region User Methods, Implementations

        /// <summary>
        /// Takes two round trips. The first procedure returns the anonymous user's id through an
        /// output parameter, and GetUser then loads that user's full record.
        /// </summary>
        public override User GetAnonymousUser()
        {
            Int32 anonId;
            DbCommand dbCommand = database.GetStoredProcCommand("sp_GetAnonymousUserID");
            // The size 4 is the byte width of an Int32 output value.
            database.AddOutParameter(dbCommand, "UserId", DbType.Int32, 4);
            database.ExecuteNonQuery(dbCommand);
            // Unboxing to Int32 throws InvalidCastException if the procedure leaves the output as
            // DBNull.
            anonId = (Int32)database.GetParameterValue(dbCommand, "UserId");

            // The anonymous user is fetched by the id the procedure returns, under the fixed name
            // "Anonymous", and is marked online and editable.
            return GetUser(anonId, "Anonymous", true, true, string.Empty);
        }

        /// <summary>
        /// Loads one user through sp_user_Get. Besides the lookup keys, the call also passes the
        /// online flag and the last action. The result is null when the procedure returns no row.
        /// </summary>
        public override User GetUser(Int32 userId, String username, Boolean isOnline, Boolean isEditable, String lastAction)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_user_Get");
            // The user name is sent only when non-empty. Otherwise the procedure looks the user up
            // by id alone.
            if (!string.IsNullOrEmpty(username))
                database.AddInParameter(dbCommand, "UserName", DbType.String, username);

            // The id is always sent, even when a user name is also given.
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            database.AddInParameter(dbCommand, "IsOnline", DbType.Boolean, isOnline);
            database.AddInParameter(dbCommand, "LastAction", DbType.String, lastAction);

            User user = null;

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // The helper maps the whole current row into a User, so its column
                    // expectations follow the procedure's select list.
                    user = hi_PopulateUserFromIDataReader(reader);
                }

                reader.Close();
            }

            return user;
        }

        /// <summary>
        /// Creates, updates or deletes a user in two stores: the membership record through
        /// UserProviderManager and the profile through sp_User_CreateUpdateDelete. The action
        /// chooses which parameters are sent. The procedure's scalar result becomes the out status.
        /// A create or update whose status does not match the action throws CreateUserException.
        /// </summary>
        public override User CreateUpdateDeleteUser(User user, DataProviderAction action, out CreateUserStatus status)
        {
            // Setting the out status first means the null-user early return still reports
            // UnexpectedError to the caller.
            status = CreateUserStatus.UnexpectedError;

            if (user == null)
                return null;

            DbCommand spCommand = database.GetStoredProcCommand("sp_User_CreateUpdateDelete");

            // The membership-side record is created or updated before the profile procedure runs.
            // Anonymous creates skip that step.
            UserProviderManager manager = new UserProviderManager(user);

            // A delete does not touch the manager here. Only the procedure runs for it, and this
            // method removes no membership record.
            if (action == DataProviderAction.Create && !user.IsAnonymous)
                manager.Create();
            else if (action == DataProviderAction.Update)
                manager.Update();

            // The enum is sent as its integer value, and the procedure branches on that number.
            database.AddInParameter(spCommand, "Action", DbType.Int32, (Int32)action);

            // On create the profile id comes back as an output parameter. On update or delete the
            // existing id is sent in.
            if (action == DataProviderAction.Create)
                database.AddOutParameter(spCommand, "hi_UserId", DbType.Int32, 4);
            else
                database.AddInParameter(spCommand, "hi_UserId", DbType.Int32, manager.CurrentUser.UserId);

            // A delete sends only Action and hi_UserId. Every profile field below applies to
            // create and update only.
            if (action == DataProviderAction.Create || action == DataProviderAction.Update)
            {
                // This UserId is the membership provider's Guid key. It is distinct from the
                // integer hi_UserId that identifies the profile row.
                database.AddInParameter(spCommand, "UserId", DbType.Guid, manager.CurrentUser.Member.ProviderUserKey);
                // The account status enum is narrowed to Int16 to match the procedure's parameter
                // type.
                database.AddInParameter(spCommand, "UserAccountStatus", DbType.Int16, (Int16)manager.CurrentUser.AccountStatus);
                database.AddInParameter(spCommand, "IsAnonymous", DbType.Boolean, manager.CurrentUser.IsAnonymous);
                database.AddInParameter(spCommand, "IsIgnored", DbType.Boolean, manager.CurrentUser.IsIgnored);
                database.AddInParameter(spCommand, "ForceLogin", DbType.Boolean, manager.CurrentUser.ForceLogin);

                database.AddInParameter(spCommand, "AppUserToken", DbType.String, manager.CurrentUser.AppUserToken);

                database.AddInParameter(spCommand, "BirthDate", DbType.DateTime, manager.CurrentUser.BirthDate);
                database.AddInParameter(spCommand, "Gender", DbType.Int32, manager.CurrentUser.Gender);

                // The member-list, private-message, online-status, email and HTML-email flags are
                // bound as Int16. The trade-password flag just below is bound as Boolean.
                database.AddInParameter(spCommand, "EnableDisplayInMemberList", DbType.Int16, manager.CurrentUser.EnableDisplayInMemberList);
                database.AddInParameter(spCommand, "EnablePrivateMessages", DbType.Int16, manager.CurrentUser.EnablePrivateMessages);
                database.AddInParameter(spCommand, "EnableOnlineStatus", DbType.Int16, manager.CurrentUser.EnableOnlineStatus);
                database.AddInParameter(spCommand, "EnableEmail", DbType.Int16, manager.CurrentUser.EnableEmail);
                database.AddInParameter(spCommand, "EnableHtmlEmail", DbType.Int16, manager.CurrentUser.EnableHtmlEmail);
                database.AddInParameter(spCommand, "EnableTradePassword", DbType.Boolean, manager.CurrentUser.EnableTradePassword);
                database.AddInParameter(spCommand, "RealName", DbType.String, manager.CurrentUser.RealName);
                database.AddInParameter(spCommand, "RegionId", DbType.Int32, manager.CurrentUser.RegionId);

                // Rank, parent and referral ids are sent only when set and positive. A null or 0
                // leaves the parameter absent, so the procedure's default applies.
                if (manager.CurrentUser.UserRank != null && manager.CurrentUser.UserRank > 0)
                    database.AddInParameter(spCommand, "UserRank", DbType.Int32, manager.CurrentUser.UserRank.Value);
                      
                if(manager.CurrentUser.ParentUserId != null && manager.CurrentUser.ParentUserId >0)
                    database.AddInParameter(spCommand, "ParentUserId", DbType.Int32, manager.CurrentUser.ParentUserId.Value);
                
                if (manager.CurrentUser.ReferralUserId != null&&manager.CurrentUser.ReferralUserId>0)
                    database.AddInParameter(spCommand, "ReferralUserId", DbType.Int32, manager.CurrentUser.ReferralUserId.Value);

                // Agent sub-site fields are sent only for users that carry settings.
                if (manager.CurrentUser.Settings != null)
                {
                    // Nine agent fields are sent from Settings. Agent_IsShowTQServer and
                    // Agent_TQServices, which GetSubSiteSettings reads, are not among the
                    // parameters here.
                    database.AddInParameter(spCommand, "Agent_Expires", DbType.DateTime, manager.CurrentUser.Settings.Expires);
                    database.AddInParameter(spCommand, "Agent_Footer", DbType.String, manager.CurrentUser.Settings.Footer);
                    database.AddInParameter(spCommand, "Agent_IsUrlBindApproved", DbType.Boolean, manager.CurrentUser.Settings.IsUrlBindApproved);
                    database.AddInParameter(spCommand, "Agent_LogoUrl", DbType.String, manager.CurrentUser.Settings.LogoUrl);
                    database.AddInParameter(spCommand, "Agent_SiteDescription", DbType.String, manager.CurrentUser.Settings.SiteDescription);
                    database.AddInParameter(spCommand, "Agent_SiteName", DbType.String, manager.CurrentUser.Settings.SiteName);
                    database.AddInParameter(spCommand, "Agent_SiteUrl", DbType.String, manager.CurrentUser.Settings.SiteUrl);
                    database.AddInParameter(spCommand, "Agent_Theme", DbType.String, manager.CurrentUser.Settings.Theme);
                    database.AddInParameter(spCommand, "Agent_OnlineServices", DbType.String, manager.CurrentUser.Settings.OnlineService);
                }

                // The address and phone fields are always sent for create and update, null values
                // included.
                database.AddInParameter(spCommand, "Address", DbType.String, manager.CurrentUser.Address);
                database.AddInParameter(spCommand, "QQ", DbType.String, manager.CurrentUser.QQ);
                database.AddInParameter(spCommand, "MSN", DbType.String, manager.CurrentUser.MSN);
                database.AddInParameter(spCommand, "TelPhone", DbType.String, manager.CurrentUser.TelPhone);
                database.AddInParameter(spCommand, "CellPhone", DbType.String, manager.CurrentUser.CellPhone);

                // Trade password fields are sent only while the trade password is enabled, so
                // disabling it does not overwrite the stored hash, salt and format.
                if (manager.CurrentUser.EnableTradePassword)
                {
                    database.AddInParameter(spCommand, "TradePassword", DbType.String, manager.CurrentUser.TradePassword);
                    database.AddInParameter(spCommand, "TradePasswordSalt", DbType.String, manager.CurrentUser.TradePasswordSalt);
                    database.AddInParameter(spCommand, "TradePasswordFormat", DbType.Int32, (Int32)manager.CurrentUser.TradePasswordFormat);
                }
            }

            // The procedure reports its outcome as the first column of the first row, read as a
            // CreateUserStatus value.
            status = (CreateUserStatus)Convert.ToInt32(database.ExecuteScalar(spCommand), CultureInfo.InvariantCulture);

            // The new id is read only after a successful create, because the output parameter is
            // set only then.
            if (action == DataProviderAction.Create && status == CreateUserStatus.Created)
                manager.CurrentUser.UserId = (Int32)database.GetParameterValue(spCommand, "hi_UserId");

            // Only create and update are checked. A delete returns normally and reports its
            // outcome solely through the out status.
            switch (action)
            {
                case DataProviderAction.Create:
                    // For example, a create that returns DuplicateUserName or any other
                    // non-Created status lands here, even though the profile procedure has already
                    // run.
                    if (status != CreateUserStatus.Created)
                    {
                        // A failed profile insert deletes the membership record created above
                        // before throwing, so the two stores do not drift apart.
                        manager.Delete();
                        // By the time this throws, the out status already holds the failing value.
                        // The exception carries the same status.
                        throw new CreateUserException(status);
                    }
                    break;
                case DataProviderAction.Update:
                    // A failed update throws without undoing the earlier manager.Update() call.
                    if (status != CreateUserStatus.Updated)
                    {
                        throw new CreateUserException(status);
                    }
                    break;
            }

            // Returns the manager's CurrentUser. After a successful create it carries the UserId
            // read from the output parameter.
            return manager.CurrentUser;
        }

        /// <summary>
        /// Looks up a profile id by email address. It returns 0 when the procedure yields no row.
        /// Only the first row is read.
        /// </summary>
        public override int GetUserIDByEmail(string emailAddress)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_User_GetByEmail");
            int userId = 0;
            database.AddInParameter(dbCommand, "Email", DbType.String, emailAddress);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // The cast requires the hi_UserId column to be a non-null int. A DBNull there
                    // throws.
                    userId = (Int32)reader["hi_UserId"];
                }
                reader.Close();
            }
            return userId;
        }

        public override int GetUserIDByAppUserToken(string appUserToken)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_GetUserIDByAppToken");
            int userId = 0;
            database.AddInParameter(dbCommand, "AppUserToken", DbType.String, appUserToken);
            // ExecuteScalar returns null when the procedure yields no rows at all. That null also
            // passes the DBNull check below, and Convert.ToInt32(null) returns 0, so a missing row
            // gives 0 as well.
            object result = database.ExecuteScalar(dbCommand);

            // A missing token yields DBNull, which maps to 0, meaning no user.
            if (result != DBNull.Value)
            {
                userId = Convert.ToInt32(result, CultureInfo.InvariantCulture);
            }
            return userId;
        }

        /// <summary>
        /// Replaces a user's security question and answer. Both values are passed to the procedure
        /// exactly as received, and nothing is returned.
        /// </summary>
        public override void UserChangePasswordAnswer(Int32 userId, String newQuestion, String newAnswer)
        {

            DbCommand dbCommand = database.GetStoredProcCommand("sp_User_PasswordAnswer_Change");
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            database.AddInParameter(dbCommand, "PasswordQuestion", DbType.String, newQuestion);
            database.AddInParameter(dbCommand, "PasswordAnswer", DbType.String, newAnswer);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns one page of users filtered by generated SQL and free search text. The first
        /// result set becomes Data. The total goes into TotalRecords only when IncludeRecordCount
        /// is set.
        /// </summary>
        public override DbQueryResult GetUsers(UserQuery query)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_Users_Get");

            DbQueryResult result = new DbQueryResult();

            database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.PageIndex);
            database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.PageSize);
            // The filter is built by SqlGenerator from the query and travels as a string
            // parameter. The procedure decides how it is applied.
            database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildUserQuery(query));
            database.AddInParameter(dbCommand, "SearchText", DbType.String, query.SearchText);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);

                // The count set is read only if the caller asked for it. Otherwise TotalRecords
                // keeps its default.
                if (reader.NextResult() && query.IncludeRecordCount)
                {
                    // Read's result is not checked. The count set must contain a row, and its
                    // first column must be a non-null int for the cast.
                    reader.Read();
                    result.TotalRecords = (Int32)reader[0];
                }
                reader.Close();
            }

            return result;
        }

        /// <summary>
        /// Writes the user's account status together with the inverted ForceLogin flag, and ignores
        /// null. For example, a user with ForceLogin true is stored with false. The in-memory user
        /// object keeps its old value.
        /// </summary>
        public override void ToggleUserForceLogin(User user)
        {
            if (user == null) return;

            DbCommand dbCommand = database.GetStoredProcCommand("sp_User_ToggleSettings");
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, user.UserId);
            // The account status is written from the passed object on every toggle, so a stale
            // object also overwrites the stored status.
            database.AddInParameter(dbCommand, "UserAccountStatus", DbType.Int32, (Int32)user.AccountStatus);
            // The stored value is the inverse of the current flag, so each call toggles
            // ForceLogin.
            database.AddInParameter(dbCommand, "ForceLogin", DbType.Boolean, !user.ForceLogin);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Checks a security answer through an output flag. Unlike most methods here, the user is
        /// identified by a Guid membership key passed as Object, not by the integer profile id.
        /// </summary>
        public override Boolean ValidateUserPasswordAnswer(Object userId, String answer)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_Users_ValidateAnswereAnswer");
            database.AddInParameter(dbCommand, "UserId", DbType.Guid, userId);
            database.AddInParameter(dbCommand, "PasswordAnswer", DbType.String, answer);
            // The size 1 sets the output parameter's width for the bit result.
            database.AddOutParameter(dbCommand, "IsValid", DbType.Boolean, 1);
            database.ExecuteNonQuery(dbCommand);
            // Unboxing throws InvalidCastException if the procedure leaves IsValid as DBNull.
            return (Boolean)database.GetParameterValue(dbCommand, "IsValid");
        }


        /// <summary>
        /// Sends the user name and the trade password as given. The procedure decides validity and
        /// reports it through the IsValid output.
        /// </summary>
        public override Boolean ValidUserTradePassword(String username, String password)
        {
            DbCommand spCommand = database.GetStoredProcCommand("sp_User_ValidTradePassword");
            database.AddInParameter(spCommand, "Username", DbType.String, username);
            database.AddInParameter(spCommand, "TradePassword", DbType.String, password);
            database.AddOutParameter(spCommand, "IsValid", DbType.Boolean, 1);

            database.ExecuteNonQuery(spCommand);
            return (Boolean)database.GetParameterValue(spCommand, "IsValid");
        }

        /// <summary>
        /// Stores a new trade password with its format and salt through sp_User_SetDealPassword.
        /// Success is read from the procedure's output parameter, not from the affected row count.
        /// </summary>
        public override Boolean ChangeTradePassword(String username, String newPassword, Int32 passwordFormat, String salt)
        {
            DbCommand spCommand = database.GetStoredProcCommand("sp_User_SetDealPassword");

            database.AddInParameter(spCommand, "Username", DbType.String, username);
            database.AddInParameter(spCommand, "NewPassword", DbType.String, newPassword);
            database.AddInParameter(spCommand, "TradePasswordFormat", DbType.Int32, passwordFormat);
            database.AddInParameter(spCommand, "TradePasswordSalt", DbType.String, salt);
            database.AddOutParameter(spCommand, "Success", DbType.Boolean, 1);

            database.ExecuteNonQuery(spCommand);


            return (Boolean)database.GetParameterValue(spCommand, "Success");
        }

        /// <summary>
        /// Writes the trade password, format and salt straight to the profile row with inline SQL
        /// instead of a procedure. The row is matched on its UserId column.
        /// </summary>
        public override Boolean InitTradePassword(Int32 userId, String password, Int32 passwordFormat, String salt)
        {
            DbCommand dbCommand = database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET TradePassword = @TradePassword, TradePasswordFormat = @TradePasswordFormat, TradePasswordSalt = @TradePasswordSalt WHERE UserId = @UserId");

            database.AddInParameter(dbCommand, "TradePassword", DbType.String, password);
            database.AddInParameter(dbCommand, "TradePasswordFormat", DbType.Int32, passwordFormat);
            database.AddInParameter(dbCommand, "TradePasswordSalt", DbType.String, salt);
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            // True only when exactly one profile row was updated. A user id with no profile row
            // yields false.
            return (database.ExecuteNonQuery(dbCommand) == 1);
        }

        /// <summary>
        /// Reports whether an email address already belongs to a different user. For example, user
        /// 7 re-saving the address it already holds gets false unless another user also has that
        /// address. A null email matches nothing and also gives false.
        /// </summary>
        public override Boolean EmailExitis(Int32 userId, String emailAddress)
        {
            Boolean existed = false;

            // The comparison ignores case and excludes the given user, so users keep their own
            // address when they re-save their profile.
            DbCommand dbcommond = database.GetSqlStringCommand("SELECT  Email FROM vw_Users_FullUser Where  Lower(Email)=Lower(@Email) AND hi_userId !=@hi_UserId");
            database.AddInParameter(dbcommond, "Email", DbType.String, emailAddress);
            database.AddInParameter(dbcommond, "hi_UserId", DbType.Int32, userId);
            using (IDataReader reader = database.ExecuteReader(dbcommond))
            {
                if (reader.Read())
                {
                    // One row is enough, so the reader is not read any further.
                    existed = true;
                }
            }

            return existed;
        }

        /// <summary>
        /// Binds an OpenId and its type to a user name through a procedure. The result is true only
        /// when exactly one affected row is reported.
        /// </summary>
        public override Boolean BindOpenId(String username, String openId, String openIdType)
        {
            DbCommand dbCommond = database.GetStoredProcCommand("aspnet_OpenId_Bind");
            database.AddInParameter(dbCommond, "UserName", DbType.String, username);
            database.AddInParameter(dbCommond, "OpenId", DbType.String, openId);
            database.AddInParameter(dbCommond, "OpenIdType", DbType.String, openIdType);
            return (database.ExecuteNonQuery(dbCommond) == 1);
        }

        /// <summary>
        /// Finds the user name bound to an OpenId. The result is null when no user matches.
        /// </summary>
        public override String GetUsernameWithOpenId(String openId, String openIdType)
        {
            String username = null;
            // OpenId and its type are matched without regard to case. Only the first matching user
            // name is returned.
            DbCommand dbCommond = database.GetSqlStringCommand("SELECT UserName FROM aspnet_Users WHERE LOWER(OpenId)=LOWER(@OpenId) AND LOWER(OpenIdType)=LOWER(@OpenIdType)");
            database.AddInParameter(dbCommond, "OpenId", DbType.String, openId);
            database.AddInParameter(dbCommond, "OpenIdType", DbType.String, openIdType);
            using (IDataReader reader = database.ExecuteReader(dbCommond))
            {
                if (reader.Read())
                {
                    username = reader.GetString(0);
                }
            }
            return username;
        }
        #endregion

        #region Roles
        /// <summary>
        /// Returns every role of a user as Role objects in an ArrayList. A user with no roles gives
        /// an empty list, not null.
        /// </summary>
        public override ArrayList GetRoles(Int32 userId)
        {

            DbCommand dbCommand = database.GetStoredProcCommand("sp_Roles_Get");
            ArrayList roleList = new ArrayList();

            database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    Role role = CoreDataProvider.PopulateRoleFromIDataReader(reader);

                    roleList.Add(role);
                }

                reader.Close();
            }

            return roleList;
        }

        /// <summary>
        /// Returns the user's privileges as numeric strings, scoped to the application name from
        /// the current context's site settings. For example, privilege rows 12 and 40 become the
        /// strings "12" and "40".
        /// </summary>
        public override String[] GetPrivilegesForUser(String userName)
        {
            // A null or empty name returns an empty array without touching the database.
            if (String.IsNullOrEmpty(userName))
                return new String[0];

            String[] permissionSet = null;
            DbCommand dbCommand = database.GetStoredProcCommand("sp_UserPrivileges_Get");

            // HiContext.Current and its SiteSettings are read for every non-empty name, so both
            // must be available at the time of the call.
            database.AddInParameter(dbCommand, "ApplicationName", DbType.String, HiContext.Current.SiteSettings.ApplicationName);
            database.AddInParameter(dbCommand, "UserName", DbType.String, userName);
            StringCollection privsList = new StringCollection();

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Privileges are numeric in the database and are turned into invariant-culture
                    // strings for the permission set.
                    privsList.Add(reader.GetInt32(0).ToString(CultureInfo.InvariantCulture));
                }

                reader.Close();
            }

            // A user with no privileges also gets a fresh empty array, matching the empty-name
            // case.
            if (privsList.Count == 0)
            {
                return new String[0];
            }

            permissionSet = new String[privsList.Count];
            // CopyTo keeps the order in which the reader returned the privileges.
            privsList.CopyTo(permissionSet, 0);
            return permissionSet;
        }

        /// <summary>
        /// Deletes a user through sp_User_Delete and reads the outcome from the Status output. The
        /// cast below throws if that output is left as DBNull.
        /// </summary>
        public override Int32 DeleteUser(int userId)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_User_Delete");
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            database.ExecuteNonQuery(dbCommand);

            // Status 0 from the procedure maps to 0. Any other status collapses to -1.
            if ((Int32)database.GetParameterValue(dbCommand, "Status") == 0)
                return 0;

            return -1;
        }

        /// <summary>
        /// Returns one page of a role's users. The role id and account status do not go to the
        /// procedure as parameters; they reach it only through the SQL that SqlGenerator builds.
        /// The count is read only when page.IsCount is set.
        /// </summary>
        public override DbQueryResult UsersInRole(Pagination page, Guid roleId, UserAccountStatus accountStatus)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_Users_UsersInRole_Get");

            DbQueryResult result = new DbQueryResult();

            database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, page.PageIndex);
            database.AddInParameter(dbCommand, "PageSize", DbType.Int32, page.PageSize);

            database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildUsersInRoleQuery(page, roleId, accountStatus));

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);

                if (reader.NextResult() && page.IsCount)
                {
                    reader.Read();
                    result.TotalRecords = (Int32)reader[0];
                }

                reader.Close();
            }

            return result;
        }

        public override Role GetRole(Guid roleId, String roleName)
        {

            // Looks up a role by id or by name. The name is sent on every call, even when an id is
            // given.
            DbCommand dbCommand = database.GetStoredProcCommand("sp_Role_Get");

            // Guid.Empty is sent as NULL so the procedure can look up the role by name instead.
            if (roleId == Guid.Empty)
            {
                database.AddInParameter(dbCommand, "RoleId", DbType.Guid, DBNull.Value);
            }
            else
            {
                database.AddInParameter(dbCommand, "RoleId", DbType.Guid, roleId);
            }

            database.AddInParameter(dbCommand, "RoleName", DbType.String, roleName);
            Role role = null;

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // The same populate helper as GetRoles maps the row, so both methods expect
                    // the same column layout.
                    role = CoreDataProvider.PopulateRoleFromIDataReader(reader);
                }

                reader.Close();
            }

            return role;
        }

        /// <summary>
        /// Creates, updates or deletes a role through one procedure and returns the role's id. A
        /// null role returns Guid.Empty without calling the database. For update and delete, the
        /// returned id is simply role.RoleID.
        /// </summary>
        public override Guid CreateUpdateDeleteRole(Role role, String applicationName, DataProviderAction action)
        {
            if (role == null)
                return Guid.Empty;

            DbCommand dbCommand = database.GetStoredProcCommand("sp_Roles_CreateUpdateDelete");

            // Every path after the early return overwrites this initial empty value.
            Guid roldId = Guid.Empty;

            // Create receives the new role id as an output parameter. Update and delete send the
            // existing id, and the method returns that id unchanged.
            if (action == DataProviderAction.Create)
                database.AddOutParameter(dbCommand, "RoleId", DbType.Guid, 16);
            else
                database.AddInParameter(dbCommand, "RoleId", DbType.Guid, role.RoleID);

            // Delete is signalled by the DeleteRole flag rather than by a separate procedure.
            if (action == DataProviderAction.Delete)
                database.AddInParameter(dbCommand, "DeleteRole", DbType.Boolean, true);
            // A delete sends no name or description, only the id and the DeleteRole flag.
            if (action == DataProviderAction.Update || action == DataProviderAction.Create)
            {
                database.AddInParameter(dbCommand, "Name", DbType.String, role.Name);
                database.AddInParameter(dbCommand, "Description", DbType.String, role.Description);
            }

            database.ExecuteNonQuery(dbCommand);



            if (action == DataProviderAction.Create)
            {
                // Unboxing throws InvalidCastException if the procedure leaves the output RoleId
                // as DBNull.
                roldId = (Guid)database.GetParameterValue(dbCommand, "RoleId");
            }
            else
            {
                roldId = role.RoleID;
            }

            return roldId;
        }

        public override void AddDeletePrivilegeInRoles(Guid roleId, String privilege)
        {
            // The procedure receives a single call for the pair, whether the privilege is being
            // added or deleted.
            DbCommand dbCommand = database.GetStoredProcCommand("sp_PrivilegeInRoles_AddDelete");
            database.AddInParameter(dbCommand, "RoleId", DbType.Guid, roleId);
            // The privilege is sent as a string here, while GetPrivilegeByRoles and
            // PrivilegeInRoles treat the stored privilege as Int32.
            database.AddInParameter(dbCommand, "Privilege", DbType.String, privilege);
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Lists a role's privilege numbers with inline SQL. A role with none returns an empty
        /// list.
        /// </summary>
        public override IList<int> GetPrivilegeByRoles(Guid roleId)
        {
            IList<int> privileges = new List<int>();

            DbCommand dbCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_PrivilegeInRoles WHERE RoleId=@RoleId");
            database.AddInParameter(dbCommand, "RoleId", DbType.Guid, roleId);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Only the Privilege column of the SELECT * result is used. The cast requires
                    // that column to be a non-null int.
                    privileges.Add((Int32)reader["Privilege"]);
                }
            }

            return privileges;
        }

        /// <summary>
        /// Returns true when at least one row pairs the role with the privilege. Only the first row
        /// is checked.
        /// </summary>
        public override bool PrivilegeInRoles(Guid roleId, int privilege)
        {
            bool result = false;

            DbCommand dbCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_PrivilegeInRoles WHERE RoleId=@RoleId AND Privilege=@Privilege");
            database.AddInParameter(dbCommand, "RoleId", DbType.Guid, roleId);
            database.AddInParameter(dbCommand, "Privilege", DbType.Int32, privilege);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    result = true;
                }
            }

            return result;
        }
        #endregion

        #region Manager information
        public override DbQueryResult GetManagers(ManagerQuery query)
        {
            // This method reuses the user paging procedure; only the generated filter differs from
            // GetUsers.
            DbCommand dbCommand = database.GetStoredProcCommand("sp_Users_Get");

            DbQueryResult result = new DbQueryResult();

            // The paging and search parameters match GetUsers exactly, so the procedure treats
            // both calls alike apart from the filter text.
            database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.PageIndex);
            database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.PageSize);
            database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildManagerQuery(query));
            database.AddInParameter(dbCommand, "SearchText", DbType.String, query.SearchText);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);

                // The count gate here uses IsCount, whereas GetUsers uses IncludeRecordCount. As
                // there, NextResult runs before the flag is checked.
                if (reader.NextResult() && query.IsCount)
                {
                    reader.Read();
                    result.TotalRecords = (Int32)reader[0];
                }
                reader.Close();
            }

            return result;
        }

        /// <summary>
        /// 获取角色下成员列表
        /// </summary>
        /// <param name="query">参数对象</param>
        /// <returns></returns>
        public override DbQueryResult GetUserInRolesManagers(ManagerQuery query)
        {
            // This also reuses the user paging procedure, filtered to the members of a role.
            DbCommand dbCommand = database.GetStoredProcCommand("sp_Users_Get");

            // Like GetManagers, this method differs from GetUsers only in the generator that
            // builds sqlPopulate, here BuildUserInRoleManagerQuery.
            DbQueryResult result = new DbQueryResult();

            database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.PageIndex);
            database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.PageSize);
            database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildUserInRoleManagerQuery(query));
            database.AddInParameter(dbCommand, "SearchText", DbType.String, query.SearchText);
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);

                if (reader.NextResult() && query.IsCount)
                {
                    reader.Read();
                    result.TotalRecords = (Int32)reader[0];
                }
                reader.Close();
            }

            return result;
        }
        #endregion

        #region Operation log

        /// <summary>
        /// Appends one operation log row and ignores null entries. AddedTime comes from the entry,
        /// so the stored time is whatever the caller set.
        /// </summary>
        public override void WriteOperationLogEntry(OperationLogEntry entry)
        {
            if (entry == null)
                return;

            DbCommand spCommand = database.GetStoredProcCommand("sp_ManageLogs_Add");
            database.AddInParameter(spCommand, "PageUrl", DbType.String, entry.PageUrl);
            database.AddInParameter(spCommand, "AddedTime", DbType.DateTime, entry.AddedTime);
            database.AddInParameter(spCommand, "UserName", DbType.String, entry.UserName);
            database.AddInParameter(spCommand, "IPAddress", DbType.String, entry.IpAddress);
            // The privilege enum is stored by its integer value.
            database.AddInParameter(spCommand, "Privilege", DbType.Int32, (Int32)entry.Privilege);
            database.AddInParameter(spCommand, "Description", DbType.String, entry.Description);
            database.ExecuteNonQuery(spCommand);
        }

        /// <summary>
        /// Deletes logs one id at a time with a single reused command and sums the affected-row
        /// counts. An empty list issues no calls and returns 0. For example, ids 5 and 9 each
        /// removing one row return 2.
        /// </summary>
        public override Int32 DeleteLogs(IList<long> logIdList)
        {
            Int32 result = 0;

            DbCommand dbCommand = database.GetStoredProcCommand("sp_ManageLogs_Delete");

            // One command is reused for every id, with only the parameter value changing per call.
            // The returned total sums the affected rows.
            database.AddInParameter(dbCommand, "LogId", DbType.Int64);
            int logId;
            foreach (long log in logIdList)
            {
                // The log id is narrowed to int before it is bound to the Int64 parameter.
                logId = (int)log;
                database.SetParameterValue(dbCommand, "LogId", logId);
                result += database.ExecuteNonQuery(dbCommand);
            }

            return result;
        }

        /// <summary>
        /// Deletes a single log entry. Unlike DeleteLogs, the id is bound here as a full long.
        /// </summary>
        public override Boolean DeleteLog(long logId)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_ManageLogs_Delete");

            database.AddInParameter(dbCommand, "LogId", DbType.Int64, logId);
            database.ExecuteNonQuery(dbCommand);

            // Always returns true, whatever number of rows were removed.
            return true;
        }

        public override void DeleteAllLog()
        {
            // TRUNCATE removes every log entry and cannot be filtered.
            DbCommand dbCommand = database.GetSqlStringCommand("TRUNCATE TABLE Lanvoza_Logs");

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns one page of log entries. A null query returns an empty result without touching
        /// the database.
        /// </summary>
        public override DbQueryResult GetLogs(OperationLogQuery query)
        {
            if (query == null)
                return new DbQueryResult();

            DbQueryResult result = new DbQueryResult();

            DbCommand dbCommand = database.GetStoredProcCommand("sp_ManageLogsQuery_Get");

            database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            // IsCount is also passed to the procedure itself, so the procedure can skip producing
            // the count set.
            database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildLogsQuery(query));

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
                // When no count is requested, the second result set is not read at all.
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    // The cast requires the first count column to be a non-null int.
                    result.TotalRecords = (Int32)reader[0];
                }
            }

            return result;
        }

        /// <summary>
        /// Lists each distinct user name in the log table. A NULL name becomes an empty string,
        /// because DBNull.ToString returns String.Empty.
        /// </summary>
        public override IList<string> GetOperationUserNames()
        {
            IList<string> names = new List<string>();
            DbCommand dbCommand = database.GetSqlStringCommand("SELECT DISTINCT UserName FROM Lanvoza_Logs");
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    names.Add(reader["UserName"].ToString());
                }
            }
            return names;
        }


        #endregion

        #region User Rank

        public override Int32 DeleteUserRanks(List<Int32> listRankId)
        {
            Int32 result = 0;

            // The ranks are deleted with inline SQL, one statement per id, and the list is not
            // wrapped in a transaction here.
            DbCommand dbCommand = database.GetSqlStringCommand("DELETE FROM Lanvoza_UserRanks WHERE RankId = @RankId");

            // The parameter is declared without a value and is set before each execution.
            database.AddInParameter(dbCommand, "RankId", DbType.Int32);

            // The result counts the deletes that were issued, not the rows removed, so an unknown
            // id still adds 1.
            foreach (Int32 rankId in listRankId)
            {
                database.SetParameterValue(dbCommand, "RankId", rankId);
                database.ExecuteNonQuery(dbCommand);
                result++;
            }

            return result;
        }

        /// <summary>
        /// Returns user ranks filtered by the agent and member-created flags, which are always
        /// applied. The query must be non-null because both flags are read from it.
        /// </summary>
        public override IList<UserRankInfo> GetUserRanks(UserRankQuery query)
        {
            IList<UserRankInfo> list = new List<UserRankInfo>();

            DbCommand dbCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_UserRanks WHERE IsAgentRank = @IsAgentRank AND IsMemberCreated = @IsMemberCreated");

            database.AddInParameter(dbCommand, "IsAgentRank", DbType.Boolean, query.IsAgentRank);
            database.AddInParameter(dbCommand, "IsMemberCreated", DbType.Boolean, query.IsMemberCreated);

            // The creator filter is appended only when a creator is given. Without one, ranks from
            // every creator match.
            if (query.CreatorUserId.HasValue)
            {
                // The clause is appended to the command text and its parameter is added, both
                // before the command executes. The extra condition must come after the existing
                // WHERE.
                dbCommand.CommandText += " AND CreatorUserId = @CreatorUserId";
                database.AddInParameter(dbCommand, "CreatorUserId", DbType.Int32, query.CreatorUserId);
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // PopupUserRank maps the SELECT * columns, so it relies on the rank table's
                    // layout.
                    list.Add(CoreDataProvider.PopupUserRank(reader));
                }
            }

            return list;
        }

        /// <summary>
        /// Sets UserRank on profile rows, one inline UPDATE per dictionary entry. For example, {12:
        /// 3, 15: 1} issues two updates and returns 2, even if one of those users has no profile
        /// row.
        /// </summary>
        public override Int32 UpdateUserRanks(IDictionary userRankList)
        {
            Int32 result = 0;

            DbCommand dbCommand = database.GetSqlStringCommand("Update Lanvoza_UserProfile SET UserRank = @UserRank WHERE UserId = @UserId");

            // Both parameters are declared once and given new values on each loop pass.
            database.AddInParameter(dbCommand, "UserId", DbType.Int32);
            database.AddInParameter(dbCommand, "UserRank", DbType.Int32);

            // Keys are user ids and values are ranks; both must be boxed Int32 or the cast throws.
            // The result counts the updates issued.
            foreach (DictionaryEntry userRankEntry in userRankList)
            {
                database.SetParameterValue(dbCommand, "UserId", (Int32)userRankEntry.Key);
                database.SetParameterValue(dbCommand, "UserRank", (Int32)userRankEntry.Value);
                database.ExecuteNonQuery(dbCommand);
                result++;
            }

            return result;
        }

        /// <summary>
        /// Loads one rank by id. The result is null when no row matches.
        /// </summary>
        public override UserRankInfo GetUserRank(Int32 rankId)
        {
            UserRankInfo info = null;

            DbCommand dbCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_UserRanks WHERE RankId = @RankId");
            database.AddInParameter(dbCommand, "RankId", DbType.Int32, rankId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    info = CoreDataProvider.PopupUserRank(reader);
                }
            }

            return info;
        }

        #endregion

        #region

        /// <summary>
        /// Creates, updates or deletes a banned address through one procedure. No id is sent, only
        /// the address, the date and the action, and ba must not be null.
        /// </summary>
        public override void CreateUpdateDeleteBannedAddress(BannedAddress ba, DataProviderAction action)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_cg_BannedAddress_CreateUpdateDelete");

            database.AddInParameter(dbCommand, "NetworkAddress", DbType.String, ba.Address);
            database.AddInParameter(dbCommand, "BannedDate", DbType.DateTime, ba.Date);
            // The action value selects create, update or delete inside the procedure.
            database.AddInParameter(dbCommand, "ActionType", DbType.Int32, (Int32)action);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Network changes send the network's banned id alongside the range and date, so update and
        /// delete can target one row. The network must not be null.
        /// </summary>
        public override void CreateUpdateDeleteBannedNetwork(BannedNetwork network, DataProviderAction action)
        {
            DbCommand dbCommand = database.GetStoredProcCommand("sp_cg_BannedNetwork_CreateUpdateDelete");

            database.AddInParameter(dbCommand, "StartingAddress", DbType.String, network.Address);
            database.AddInParameter(dbCommand, "EndingAddress", DbType.String, network.EndAddress);
            database.AddInParameter(dbCommand, "BannedDate", DbType.DateTime, network.Date);
            database.AddInParameter(dbCommand, "BannedNetworkID", DbType.Int32, network.BannedId);
            database.AddInParameter(dbCommand, "ActionType", DbType.Int32, (Int32)action);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Loads every banned address into a Hashtable keyed by the address string.
        /// </summary>
        public override IDictionary FetchBannedAddresses()
        {
            Hashtable hashtable = new Hashtable();

            DbCommand dbCommand = database.GetStoredProcCommand("sp_cg_BannedAddresses_Get");

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                BannedAddress ba = null;
                while (reader.Read())
                {
                    ba = new BannedAddress();
                    // The as cast yields null for a NULL NetworkAddress, and Hashtable.Add then
                    // throws ArgumentNullException for the null key.
                    ba.Address = reader["NetworkAddress"] as string;
                    // The DateTime cast throws if BannedDate is NULL.
                    ba.Date = (DateTime)reader["BannedDate"];

                    // Addresses are the keys, so a duplicate address row makes Hashtable.Add
                    // throw.
                    hashtable.Add(ba.Address, ba);
                }
                reader.Close();
            }

            return hashtable;
        }

        /// <summary>
        /// Loads every banned network into a Hashtable keyed by its integer id. The start and end
        /// addresses are kept as the strings read.
        /// </summary>
        public override IDictionary FetchBannedNetworks()
        {
            Hashtable hashtable = new Hashtable();

            DbCommand dbCommand = database.GetStoredProcCommand("sp_cg_BannedNetworks_Get");

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                BannedNetwork network = null;
                while (reader.Read())
                {
                    network = new BannedNetwork();
                    // The as casts leave NULL addresses as null on the network object without
                    // throwing.
                    network.Address = reader["StartingAddress"] as string;
                    network.EndAddress = reader["EndingAddress"] as string;
                    network.Date = (DateTime)reader["BannedDate"];
                    // The cast requires BannedNetworkID to be a non-null int. That id then becomes
                    // the table key.
                    network.BannedId = (Int32)reader["BannedNetworkID"];

                    // Networks are keyed by their banned id, so overlapping ranges can coexist.
                    hashtable.Add(network.BannedId, network);
                }
                reader.Close();
            }

            return hashtable;
        }
        #endregion
    }
}
