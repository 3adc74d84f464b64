/*
 * Holds the core data-access contract and the helpers that turn database rows into domain objects.
 * Instance builds one provider lazily from the HiConfiguration entry named by CoreDataProviderName
 * and caches it in a static field under a lock. Callers then use its abstract operations, which
 * derived providers implement against Database. The static Populate methods each map one
 * IDataReader row. PopulateUser indexes the row's columns once, reads optional ones through
 * TryGet, consults the membership store by user name and passes agent rows on to
 * PopulateSubSiteSettingsFromDataReader. ToGuid normalises the key columns of site settings and
 * roles.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using Lanvoza.SystemServices.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// The data provider of the core (site settings, users, roles and privileges, logs, ranks,
    /// banned addresses). The configuration entry "CoreDataProvider" names the class that
    /// implements it; Instance() returns the one instance.
    /// </summary>
    public abstract class CoreDataProvider
    {
        /// <summary>
        /// Key into the HiConfiguration Providers collection that Instance looks up.
        /// </summary>
        public const string CoreDataProviderName = "CoreDataProvider";

        /// <summary>
        /// Shared by every caller once set; nothing in this class resets it.
        /// </summary>
        private static CoreDataProvider defaultInstance;
        private static readonly object instanceLock = new object();

        /// <summary>
        /// Returns the cached provider, creating it from configuration on the first call that finds
        /// the field empty.
        /// </summary>
        public static CoreDataProvider Instance()
        {
            // The outer check skips the lock once the instance exists. The inner check stops two
            // threads that both saw null from each creating a provider.
            if (defaultInstance == null)
            {
                lock (instanceLock)
                {
                    if (defaultInstance == null)
                    {
                        HiConfiguration config = HiConfiguration.GetConfig();
                        // The direct cast throws InvalidCastException if the entry under this name
                        // is some other type.
                        Provider provider = (Provider)config.Providers[CoreDataProviderName];
                        // The as cast yields null if the configured class is not a
                        // CoreDataProvider. The field then stays null, Instance returns null, and
                        // the next call repeats the lookup.
                        defaultInstance = DataProviders.CreateInstance(provider) as CoreDataProvider;
                    }
                }
            }
            return defaultInstance;
        }

        public abstract Database Database { get; }

        #region Site
        public abstract int GetUrlBoundCount();

        public abstract SubSiteSettings GetSubSiteSettings(string subSiteUrl);

        public abstract SiteSettings LoadSiteSettings();

        public abstract void SaveSiteSettings(SiteSettings siteSettings);
        #endregion

        #region Users
        public abstract User GetAnonymousUser();

        public abstract User GetUser(int userId, string username, bool isOnline, bool isEditable, string lastAction);

        public abstract User CreateUpdateDeleteUser(User user, DataProviderAction action, out CreateUserStatus status);

        public abstract int GetUserIDByEmail(string emailAddress);

        public abstract int GetUserIDByAppUserToken(string appUserToken);

        public abstract void UserChangePasswordAnswer(int userId, string newQuestion, string newAnswer);

        public abstract DbQueryResult GetUsers(UserQuery query);

        public abstract void ToggleUserForceLogin(User user);

        public abstract bool ValidateUserPasswordAnswer(object userId, string answer);

        public abstract bool ValidUserTradePassword(string username, string password);

        public abstract bool ChangeTradePassword(string username, string newPassword, int passwordFormat, string salt);

        public abstract bool InitTradePassword(int userId, string password, int passwordFormat, string salt);

        public abstract bool EmailExitis(int userId, string emailAddress);

        public abstract bool BindOpenId(string username, string openId, string openIdType);

        public abstract string GetUsernameWithOpenId(string openId, string openIdType);

        public abstract int DeleteUser(int userId);
        #endregion

        #region Roles
        public abstract ArrayList GetRoles(int userId);

        public abstract string[] GetPrivilegesForUser(string userName);

        public abstract DbQueryResult UsersInRole(Pagination page, Guid roleId, UserAccountStatus accountStatus);

        public abstract Role GetRole(Guid roleId, string roleName);

        public abstract Guid CreateUpdateDeleteRole(Role role, string applicationName, DataProviderAction action);

        public abstract void AddDeletePrivilegeInRoles(Guid roleId, string privilege);

        public abstract IList<int> GetPrivilegeByRoles(Guid roleId);

        public abstract bool PrivilegeInRoles(Guid roleId, int privilege);

        public abstract DbQueryResult GetManagers(ManagerQuery query);

        public abstract DbQueryResult GetUserInRolesManagers(ManagerQuery query);
        #endregion

        #region Operation log
        public abstract void WriteOperationLogEntry(OperationLogEntry entry);

        public abstract int DeleteLogs(IList<long> logIdList);

        public abstract bool DeleteLog(long logId);

        public abstract void DeleteAllLog();

        public abstract DbQueryResult GetLogs(OperationLogQuery query);

        public abstract IList<string> GetOperationUserNames();
        #endregion

        #region User ranks
        public abstract int DeleteUserRanks(List<int> listRankId);

        public abstract IList<UserRankInfo> GetUserRanks(UserRankQuery query);

        public abstract int UpdateUserRanks(IDictionary userRankList);

        public abstract UserRankInfo GetUserRank(int rankId);
        #endregion

        #region Banned addresses
        public abstract void CreateUpdateDeleteBannedAddress(BannedAddress ba, DataProviderAction action);

        public abstract void CreateUpdateDeleteBannedNetwork(BannedNetwork network, DataProviderAction action);

        public abstract IDictionary FetchBannedAddresses();

        public abstract IDictionary FetchBannedNetworks();
        #endregion

        #region Populate
        /// <summary>
        /// The settings of a row of Lanvoza_SiteSettings (SettingsId, SettingsKey, ApplicationName,
        /// SettingsXml). XML that cannot be read throws HiException SiteSettingSerializationError.
        /// </summary>
        public static SiteSettings PopulateSiteSettingsFromIDataReader(IDataReader reader)
        {
            SiteSettings settings;
            // The as cast turns DBNull and any non-string value into null, which the next step
            // treats like an empty column.
            string xml = reader["SettingsXml"] as string;
            try
            {
                // An empty or NULL SettingsXml yields default settings instead of an error.
                settings = string.IsNullOrEmpty(xml) ? new SiteSettings() : (Serializer.ConvertToObject(xml, typeof(SiteSettings)) as SiteSettings);
            }
            catch (InvalidOperationException exception)
            {
                // Only InvalidOperationException is wrapped here; other exceptions from the
                // conversion pass through unchanged.
                throw new HiException(ExceptionType.SiteSettingSerializationError, "The site settings XML cannot be read.", exception);
            }
            // The conversion can also give null or an object of another type, which the as cast
            // makes null. That case raises the same error, without an inner exception.
            if (settings == null)
            {
                throw new HiException(ExceptionType.SiteSettingSerializationError, "The site settings XML cannot be read.");
            }
            // The key columns are assigned after deserialisation, so they win over any values the
            // XML set for these properties. SettingsId must be non-null, because Convert.ToInt32
            // throws on DBNull.
            settings.SettingsId = Convert.ToInt32(reader["SettingsId"], System.Globalization.CultureInfo.InvariantCulture);
            // ToGuid accepts the key as a Guid, as bytes or as text, and turns NULL into
            // Guid.Empty.
            settings.PublicSiteKey = ToGuid(reader["SettingsKey"]);
            settings.ApplicationName = reader["ApplicationName"] as string;
            return settings;
        }

        /// <summary>
        /// An agent's site from a row of vw_Users_FullUser (hi_UserId, UserName, Agent_* columns).
        /// </summary>
        public static SubSiteSettings PopulateSubSiteSettingsFromDataReader(IDataReader reader)
        {
            SubSiteSettings settings = new SubSiteSettings();
            // hi_UserId must be non-null, since Convert.ToInt32 throws on DBNull. The Agent_*
            // columns below all tolerate NULL.
            settings.UserId = Convert.ToInt32(reader["hi_UserId"], System.Globalization.CultureInfo.InvariantCulture);
            settings.UserName = reader["UserName"] as string;
            // A NULL Agent_Expires leaves Expires at the value SubSiteSettings starts with.
            if (reader["Agent_Expires"] != DBNull.Value)
            {
                settings.Expires = Convert.ToDateTime(reader["Agent_Expires"], System.Globalization.CultureInfo.InvariantCulture);
            }
            // A NULL flag reads as false, so callers cannot tell NULL from 0.
            settings.IsUrlBindApproved = (reader["Agent_IsUrlBindApproved"] != DBNull.Value) && Convert.ToBoolean(reader["Agent_IsUrlBindApproved"], System.Globalization.CultureInfo.InvariantCulture);
            // Text columns go through as string, so DBNull becomes null, never an empty string.
            settings.SiteUrl = reader["Agent_SiteUrl"] as string;
            settings.LogoUrl = reader["Agent_LogoUrl"] as string;
            settings.Footer = reader["Agent_Footer"] as string;
            settings.SiteName = reader["Agent_SiteName"] as string;
            settings.SiteDescription = reader["Agent_SiteDescription"] as string;
            settings.Theme = reader["Agent_Theme"] as string;
            settings.IsShowTQServer = (reader["Agent_IsShowTQServer"] != DBNull.Value) && Convert.ToBoolean(reader["Agent_IsShowTQServer"], System.Globalization.CultureInfo.InvariantCulture);
            settings.TQServices = reader["Agent_TQServices"] as string;
            settings.OnlineService = reader["Agent_OnlineServices"] as string;
            return settings;
        }

        /// <summary>
        /// Maps RoleId, RoleName and Description. RoleId goes through ToGuid, so a NULL id becomes
        /// Guid.Empty.
        /// </summary>
        public static Role PopulateRoleFromIDataReader(IDataReader reader)
        {
            Role role = new Role();
            role.RoleID = ToGuid(reader["RoleId"]);
            role.Name = reader["RoleName"] as string;
            role.Description = reader["Description"] as string;
            return role;
        }

        /// <summary>
        /// Reads one rank row. RankId and NumberOfMemberRanks have no DBNull check and must be
        /// present. Point and PriceValue default to 0 and the flags to false, and CreatorUserId is
        /// left unset when NULL.
        /// </summary>
        public static UserRankInfo PopupUserRank(IDataReader reader)
        {
            UserRankInfo rank = new UserRankInfo();
            rank.RankId = Convert.ToInt32(reader["RankId"], System.Globalization.CultureInfo.InvariantCulture);
            rank.Name = reader["Name"] as string;
            rank.Description = reader["Description"] as string;
            rank.Point = (reader["Point"] == DBNull.Value) ? 0 : Convert.ToInt32(reader["Point"], System.Globalization.CultureInfo.InvariantCulture);
            rank.IsDefault = (reader["IsDefault"] != DBNull.Value) && Convert.ToBoolean(reader["IsDefault"], System.Globalization.CultureInfo.InvariantCulture);
            // PriceType stays null for NULL. Any other value, numeric included, becomes its
            // invariant text form.
            rank.PriceType = (reader["PriceType"] == DBNull.Value) ? null : Convert.ToString(reader["PriceType"], System.Globalization.CultureInfo.InvariantCulture);
            rank.PriceOperations = reader["PriceOperations"] as string;
            rank.PriceValue = (reader["PriceValue"] == DBNull.Value) ? 0m : Convert.ToDecimal(reader["PriceValue"], System.Globalization.CultureInfo.InvariantCulture);
            rank.IsAgentRank = (reader["IsAgentRank"] != DBNull.Value) && Convert.ToBoolean(reader["IsAgentRank"], System.Globalization.CultureInfo.InvariantCulture);
            rank.IsMemberCreated = (reader["IsMemberCreated"] != DBNull.Value) && Convert.ToBoolean(reader["IsMemberCreated"], System.Globalization.CultureInfo.InvariantCulture);
            rank.NumberOfMemberRanks = Convert.ToInt32(reader["NumberOfMemberRanks"], System.Globalization.CultureInfo.InvariantCulture);
            if (reader["CreatorUserId"] != DBNull.Value)
            {
                rank.CreatorUserId = Convert.ToInt32(reader["CreatorUserId"], System.Globalization.CultureInfo.InvariantCulture);
            }
            return rank;
        }

        /// <summary>
        /// A user from a row of vw_Users_FullUser: the membership account is read by name, the
        /// profile from the row.
        /// </summary>
        public static User hi_PopulateUserFromIDataReader(IDataReader reader)
        {
            // Same as the two-argument overload with isEditable set to false.
            return hi_PopulateUserFromIDataReader(reader, false);
        }

        /// <summary>
        /// Creates a new User and fills it through PopulateUser, so the result carries only what
        /// the row and the membership store supply.
        /// </summary>
        public static User hi_PopulateUserFromIDataReader(IDataReader reader, bool isEditable)
        {
            User user = new User();
            PopulateUser(user, reader);
            return user;
        }

        /// <summary>
        /// Fills the user from the columns of vw_Users_FullUser that the row has.
        /// </summary>
        public static void PopulateUser(User user, IDataReader reader)
        {
            // hi_UserId is required here: a DBNull throws, unlike the optional columns read
            // through TryGet below.
            user.UserId = Convert.ToInt32(reader["hi_UserId"], System.Globalization.CultureInfo.InvariantCulture);
            user.Username = reader["UserName"] as string;
            string username = user.Username;
            // The membership lookup is skipped for an empty name or when no membership provider is
            // configured. A name the store returns no user for leaves the user without membership
            // data.
            if (!string.IsNullOrEmpty(username) && System.Web.Security.Membership.Provider != null)
            {
                IMembershipUser member = MemberRoleProfileProvider.Instance().Members.GetUser(username);
                if (member != null)
                {
                    // Row columns are applied after this refresh, so any property both of them set
                    // ends with the row's value.
                    user.RefreshMembershipUser(member);
                }
            }
            // Column names are indexed once, case-insensitively, so each TryGet below is a
            // dictionary lookup. If two columns share a name, the later ordinal wins.
            Dictionary<string, int> columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                columns[reader.GetName(i)] = i;
            }
            object value;
            // TryGet skips a column the row lacks or holds as NULL and leaves the property at its
            // current value. So one method serves any query that returns a subset of these
            // columns.
            if (TryGet(reader, columns, "Email", out value)) user.Email = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            // The integer is cast to the enum without a range check, so a stored number outside
            // UserAccountStatus still loads.
            if (TryGet(reader, columns, "hi_UserAccountStatus", out value)) user.AccountStatus = (UserAccountStatus)Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "IsAnonymous", out value)) user.IsAnonymous = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "IsIgnored", out value)) user.IsIgnored = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "ForceLogin", out value)) user.ForceLogin = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "AppUserToken", out value)) user.AppUserToken = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "BirthDate", out value)) user.BirthDate = Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "Gender", out value)) user.Gender = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "EnableDisplayInMemberList", out value)) user.EnableDisplayInMemberList = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "EnablePrivateMessages", out value)) user.EnablePrivateMessages = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "EnableOnlineStatus", out value)) user.EnableOnlineStatus = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "EnableEmail", out value)) user.EnableEmail = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "EnableHtmlEmail", out value)) user.EnableHtmlEmail = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "EnableAvatar", out value)) user.EnableAvatar = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "IsAvatarApproved", out value)) user.IsAvatarApproved = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "EnableTradePassword", out value)) user.EnableTradePassword = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "TradePassword", out value)) user.TradePassword = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "TradePasswordSalt", out value)) user.TradePasswordSalt = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            // The stored number is cast to MembershipPasswordFormat, whose members 0, 1 and 2 are
            // Clear, Hashed and Encrypted.
            if (TryGet(reader, columns, "TradePasswordFormat", out value)) user.TradePasswordFormat = (System.Web.Security.MembershipPasswordFormat)Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "RealName", out value)) user.RealName = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "RegionId", out value)) user.RegionId = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "Address", out value)) user.Address = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "QQ", out value)) user.QQ = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "MSN", out value)) user.MSN = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "TelPhone", out value)) user.TelPhone = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "CellPhone", out value)) user.CellPhone = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "UserRank", out value)) user.UserRank = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "ParentUserId", out value)) user.ParentUserId = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "ReferralUserId", out value)) user.ReferralUserId = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "TempletId", out value)) user.TempletId = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "AgentRank", out value)) user.AgentRank = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "Balance", out value)) user.Balance = Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "Points", out value)) user.Points = Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "Expenditure", out value)) user.Expenditure = Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "CreateDate", out value)) user.DateCreated = Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "LastLoginDate", out value)) user.LastLogin = Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "LastActivityDate", out value)) user.LastActivity = Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture);
            // The IsAgentRank column sets IsAgent, which gates the sub-site read below.
            if (TryGet(reader, columns, "IsAgentRank", out value)) user.IsAgent = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "IsMember", out value)) user.IsMember = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "IsManager", out value)) user.IsManager = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            if (TryGet(reader, columns, "IsAdministrator", out value)) user.IsAdministrator = Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
            // Agent_SiteUrl is the only Agent_* column checked here.
            // PopulateSubSiteSettingsFromDataReader reads all the others by name without checking
            // them, so a row that has Agent_SiteUrl must also carry the rest.
            if (user.IsAgent && columns.ContainsKey("Agent_SiteUrl"))
            {
                user.Settings = PopulateSubSiteSettingsFromDataReader(reader);
            }
        }

        /// <summary>
        /// A Guid column read as a Guid, or from its text form.
        /// </summary>
        public static Guid ToGuid(object value)
        {
            // A Guid value is returned as it is, with no conversion.
            if (value is Guid)
            {
                return (Guid)value;
            }
            // null and DBNull both map to Guid.Empty, so a missing key cannot be told apart from
            // an all-empty one.
            if (value == null || value == DBNull.Value)
            {
                return Guid.Empty;
            }
            // A byte array must hold exactly 16 bytes, or the Guid constructor throws
            // ArgumentException.
            if (value is byte[])
            {
                return new Guid((byte[])value);
            }
            // Any other value is formatted as text and parsed. Text that is not a Guid throws
            // FormatException.
            return new Guid(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Looks up a column in the name index built by PopulateUser. It returns false, with a null
        /// value, when the column is absent or NULL, and the caller then leaves its property
        /// untouched.
        /// </summary>
        private static bool TryGet(IDataReader reader, Dictionary<string, int> columns, string name, out object value)
        {
            int ordinal;
            value = null;
            // Order matters: IsDBNull is called only after the lookup has found an ordinal that
            // exists.
            if (!columns.TryGetValue(name, out ordinal) || reader.IsDBNull(ordinal))
            {
                return false;
            }
            // GetValue returns the reader's native type, which each caller converts with the
            // invariant culture.
            value = reader.GetValue(ordinal);
            return true;
        }
        #endregion
    }
}
