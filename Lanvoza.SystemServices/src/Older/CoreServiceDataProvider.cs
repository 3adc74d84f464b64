/*
 * Defines the abstract data access contract for the older core features, plus the shared
 * row-mapping helpers its implementations use. Instance lazily creates one provider per process:
 * it reads the provider entry named by CoreServiceDataProviderName from HiConfiguration, hands it
 * to DataProviders.Invoke and caches the result. The Populate methods turn the current row of an
 * IDataReader into entity objects. User, role and base-user mapping is delegated to
 * CoreDataProvider; the others read columns through HasValue and GetString, so absent or NULL
 * columns leave the entity's defaults in place.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Web.Security;
    using Lanvoza.CoreService;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// The core data provider of the older parts (users, agents and members, roles and resource
    /// rights, logs, exceptions, images, currencies). The configuration entry
    /// "CoreServiceDataProvider" names the class that implements it; Instance() returns the one
    /// instance. The static Populate methods map rows of the core tables and views.
    /// </summary>
    public abstract class CoreServiceDataProvider
    {
        /// <summary>
        /// The key looked up in the configured Providers collection.
        /// </summary>
        public const string CoreServiceDataProviderName = "CoreServiceDataProvider";

        /// <summary>
        /// Set once by Instance; read outside the lock on the fast path.
        /// </summary>
        private static CoreServiceDataProvider defaultInstance;
        /// <summary>
        /// Private lock object used only while creating the instance.
        /// </summary>
        private static readonly object instanceLock = new object();

        public static CoreServiceDataProvider Instance()
        {
            // Double-checked lock: the unlocked test keeps later calls cheap, and the second test
            // under the lock stops two first callers from both building a provider.
            if (defaultInstance == null)
            {
                lock (instanceLock)
                {
                    if (defaultInstance == null)
                    {
                        Provider provider = (Provider)HiConfiguration.GetConfig().Providers[CoreServiceDataProviderName];
                        // The as cast gives null when the created object is not a
                        // CoreServiceDataProvider; defaultInstance then stays null and the next
                        // call tries again.
                        defaultInstance = DataProviders.Invoke(provider) as CoreServiceDataProvider;
                    }
                }
            }
            return defaultInstance;
        }

        public abstract void CalculateSiteStatistics(int updateWindow);
        public abstract SiteStatistics LoadSiteStatistics();
        public abstract CreateSiteStatus CreateSite(string siteUrl, string applicationName, string adminEmail, string adminUsername, string adminPassword, MembershipPasswordFormat passwordFormat, bool createSamples);
        public abstract bool DeleteSite(int siteId);
        public abstract DataTable GetSites();
        public abstract User GetAnonymousUser();
        public abstract Avatar GetUserAvatar(int userId);
        /// <summary>
        /// Operations named CreateUpdateDelete take a DataProviderAction that chooses which of the
        /// three is done, as IPBanningData does with Create and Delete.
        /// </summary>
        public abstract void CreateUpdateDeleteAvatar(int userID, Avatar avatar, DataProviderAction action);
        public abstract User GetUser(int userId, string username, bool isOnline, bool isEditable, string lastAction);
        /// <summary>
        /// Operations that can fail for a reason return it through the out CreateUserStatus, the
        /// same enum MembersProvider maps ASP.NET statuses into.
        /// </summary>
        public abstract User CreateUpdateDeleteUser(User user, DataProviderAction action, out CreateUserStatus status);
        public abstract User CreateUserAgent(UserAgent userAgent, out CreateUserStatus status);
        public abstract User CreateUserMember(UserMember userMember, out CreateUserStatus status);
        public abstract CreateUserStatus UpdateUserAgent(UserAgent userAgent);
        public abstract CreateUserStatus UpdateUserMember(UserMember userMember);
        public abstract RecordSet<int, UserAgent> GetAgents(AgentQuery query);
        public abstract RecordSet<int, UserMember> GetMembers(MemberQuery query);
        public abstract UserAgent GetUserAgent(int userId, string username, bool isOnline, bool isEditable, string lastAction);
        public abstract UserAgent GetUserAgent(string url, int quantity);
        public abstract UserMember GetUserMember(int userId, string username, bool isOnline, bool isEditable, string lastAction);
        public abstract int GetUserIDByEmail(string emailAddress);
        public abstract int GetUserIDByAppUserToken(string appUserToken);
        public abstract void UserChangePasswordAnswer(int userId, string newQuestion, string newAnswer);
        public abstract RecordSet<int, User> GetUsers(UserQuery query);
        public abstract int UserCount(UserQuery query);
        public abstract void ToggleUserForceLogin(User user);
        public abstract bool ValidateUserPasswordAnswer(object userId, string answer);
        public abstract bool ValidUserTradePassword(string username, string password);
        public abstract bool ChangeTradePassword(string username, string newPassword, int passwordFormat, string salt);
        public abstract bool EmailExitis(int userId, string emailAddress);
        public abstract Hashtable GetRoles(int userId);
        public abstract string[] GetPrivilegesForUser(string userName);
        public abstract int DeleteUser(int userId);
        public abstract RecordSet<int, User> UsersInRole(Pagination page, Guid roleId, UserAccountStatus accountStatus);
        public abstract Role GetRole(Guid roleId, string roleName);
        public abstract Guid CreateUpdateDeleteRole(Role role, string applicationName, DataProviderAction action);
        public abstract EventLogEntry GetEventLogEntry(int entryId);
        public abstract IList<EventLogEntry> GetEventLogEntries();
        public abstract void WriteEventLogEntry(EventLogEntry entry);
        public abstract void ClearEventLog(DateTime date);
        public abstract void WriteOperationLogEntry(int resourceId, int operationId, OperationLogEntry entry);
        public abstract int DeleteLogs(IList<long> logIdList);
        public abstract bool DeleteLog(long logId);
        public abstract RecordSet<long, OperationLogEntry> GetLogs(OperationLogQuery query);
        public abstract IList<string> GetOperationUserNames();
        public abstract void LogException(HiException exception);
        public abstract RecordSet<int, HiException> GetExceptions(Pagination pagin);
        public abstract void DeleteExceptions(IList<int> deleteList);
        public abstract IList<string> GetDisallowedNames();
        public abstract void CreateUpdateDeleteDisallowedName(string name, string replacement, DataProviderAction action);
        public abstract int CreateUpdateDeleteImage(ImageData image, DataProviderAction action);
        public abstract ImageData GetImage(int imageId);
        public abstract void SaveVisitorsList(Hashtable visitors);
        public abstract CurrencyActionStatus CreateUpdateDeleteCurrency(CurrencyInfo currency, DataProviderAction action);
        public abstract int DeleteCurrency(IList<string> code);
        public abstract CurrencyInfo GetCurrency(string code);
        public abstract IList<CurrencyInfo> GetCurrencys();
        public abstract IList<ResourceGroupInfo> GetMainResourceGroup();
        public abstract IList<ResourceGroupInfo> GetChildResourceGroup(int parentId);
        public abstract IList<ResourceBroseInfo> GetResourceDetail(int groupId);
        public abstract IList<ResourceBroseInfo> GetOperationDetail(int resourceId);
        public abstract void AddDeletePrivilegeInRoles(Guid roleId, int resourceId, int operationId, DataProviderAction action);
        public abstract bool PrivilegeInRoles(Guid roleId, int resourceId, int operationId);

        #region Populate
        /// <summary>
        /// Shortest overload: isEditable defaults to false, and the mapping itself is
        /// CoreDataProvider's.
        /// </summary>
        public static User hi_PopulateUserFromIDataReader(IDataReader reader)
        {
            return CoreDataProvider.hi_PopulateUserFromIDataReader(reader, false);
        }

        public static User hi_PopulateUserFromIDataReader(IDataReader reader, bool isEditable)
        {
            return CoreDataProvider.hi_PopulateUserFromIDataReader(reader, isEditable);
        }

        public static UserMember hi_PopulateUserMemberFromIDataReader(IDataReader reader)
        {
            return hi_PopulateUserMemberFromIDataReader(reader, false);
        }

        /// <summary>
        /// A member from a row of vw_Users_FullUserMember.
        /// </summary>
        public static UserMember hi_PopulateUserMemberFromIDataReader(IDataReader reader, bool isEditable)
        {
            // The shared user columns are filled first by CoreDataProvider.PopulateUser; the
            // member fields are then added on the same object.
            UserMember member = new UserMember();
            CoreDataProvider.PopulateUser(member, reader);
            // Set whatever the row holds, marking the result as a member.
            member.IsMember = true;
            // OrderNumber stays at its default when the view has no such column or the value is
            // NULL.
            if (HasValue(reader, "OrderNumber")) member.OrderNumber = Convert.ToInt32(reader["OrderNumber"], CultureInfo.InvariantCulture);
            return member;
        }

        public static UserAgent hi_PopulateUserAgentFromIDataReader(IDataReader reader)
        {
            return hi_PopulateUserAgentFromIDataReader(reader, false);
        }

        /// <summary>
        /// An agent from a row of vw_Users_FullUserAgent (its own site in Expires, SiteUrl ... Theme).
        /// </summary>
        public static UserAgent hi_PopulateUserAgentFromIDataReader(IDataReader reader, bool isEditable)
        {
            // Same order as for members: base user columns first, then the agent's own site fields
            // from the same row.
            UserAgent agent = new UserAgent();
            CoreDataProvider.PopulateUser(agent, reader);
            // Always set for rows mapped here, whatever the row holds.
            agent.IsAgent = true;
            // Expires and IsUrlBindApproved are assigned only when present and non-NULL.
            if (HasValue(reader, "Expires")) agent.Expires = Convert.ToDateTime(reader["Expires"], CultureInfo.InvariantCulture);
            if (HasValue(reader, "IsUrlBindApproved")) agent.IsUrlBindApproved = Convert.ToBoolean(reader["IsUrlBindApproved"], CultureInfo.InvariantCulture);
            // GetString returns null, not an empty string, when SiteUrl or any of the other site
            // columns is absent or NULL.
            agent.SiteUrl = GetString(reader, "SiteUrl");
            agent.LogoUrl = GetString(reader, "LogoUrl");
            agent.Footer = GetString(reader, "Footer");
            agent.SiteName = GetString(reader, "SiteName");
            agent.SiteDescription = GetString(reader, "SiteDescription");
            agent.Theme = GetString(reader, "Theme");
            return agent;
        }

        public static Role PopulateRoleFromIDataReader(IDataReader reader)
        {
            return CoreDataProvider.PopulateRoleFromIDataReader(reader);
        }

        public static Avatar PopulateAvatarFromIReader(IDataReader reader)
        {
            Avatar avatar = new Avatar();
            // The as cast leaves Content null if the provider returns the column as anything other
            // than a byte array.
            if (HasValue(reader, "Content")) avatar.Content = reader["Content"] as byte[];
            avatar.ContentType = GetString(reader, "ContentType");
            // Length comes from the stored ContentSize column, not from the byte array, so the two
            // are independent values.
            if (HasValue(reader, "ContentSize")) avatar.Length = Convert.ToInt32(reader["ContentSize"], CultureInfo.InvariantCulture);
            if (HasValue(reader, "DateLastUpdated")) avatar.DateLastUpdated = Convert.ToDateTime(reader["DateLastUpdated"], CultureInfo.InvariantCulture);
            return avatar;
        }

        public static ImageData PopulateImageFromIReader(IDataReader reader)
        {
            // Mapped column by column like the avatar, with ImageId added.
            ImageData image = new ImageData();
            if (HasValue(reader, "ImageId")) image.ImageId = Convert.ToInt32(reader["ImageId"], CultureInfo.InvariantCulture);
            if (HasValue(reader, "Content")) image.Content = reader["Content"] as byte[];
            image.ContentType = GetString(reader, "ContentType");
            if (HasValue(reader, "ContentSize")) image.Length = Convert.ToInt32(reader["ContentSize"], CultureInfo.InvariantCulture);
            // The image's DateCreated is read from the DateLastUpdated column.
            if (HasValue(reader, "DateLastUpdated")) image.DateCreated = Convert.ToDateTime(reader["DateLastUpdated"], CultureInfo.InvariantCulture);
            return image;
        }

        public static CurrencyInfo PopulateCurrencyFromDataReader(IDataReader reader)
        {
            CurrencyInfo currency = new CurrencyInfo();
            currency.Code = GetString(reader, "Code");
            currency.Name = GetString(reader, "Name");
            currency.Symbol = GetString(reader, "Symbol");
            // Converted with the invariant culture, so a string value such as "6.8274" parses with
            // a dot as separator whatever the server culture.
            if (HasValue(reader, "ExchangeRate")) currency.ExchangeRate = Convert.ToDecimal(reader["ExchangeRate"], CultureInfo.InvariantCulture);
            return currency;
        }

        public static EventLogEntry PopulateEventLogEntryFromIDataReader(IDataReader reader)
        {
            EventLogEntry entry = new EventLogEntry();
            // Convert.ToInt32 accepts whatever numeric type the provider returns, such as a short
            // or decimal, so the column's exact SQL type does not matter as long as the value fits
            // Int32.
            if (HasValue(reader, "EntryId")) entry.EntryID = Convert.ToInt32(reader["EntryId"], CultureInfo.InvariantCulture);
            if (HasValue(reader, "EventId")) entry.EventID = Convert.ToInt32(reader["EventId"], CultureInfo.InvariantCulture);
            // The stored integer is cast straight to EventType; a number with no named member is
            // kept as that number.
            if (HasValue(reader, "EventType")) entry.EventType = (EventType)Convert.ToInt32(reader["EventType"], CultureInfo.InvariantCulture);
            entry.Message = GetString(reader, "Message");
            entry.Category = GetString(reader, "Category");
            entry.MachineName = GetString(reader, "MachineName");
            if (HasValue(reader, "EventDate")) entry.EventDate = Convert.ToDateTime(reader["EventDate"], CultureInfo.InvariantCulture);
            return entry;
        }

        public static OperationLogEntry PopulateOperationLogEntryFromIDataReader(IDataReader reader)
        {
            OperationLogEntry entry = new OperationLogEntry();
            // LogId is read as Int64, matching the long ids taken by DeleteLog and DeleteLogs.
            if (HasValue(reader, "LogId")) entry.LogId = Convert.ToInt64(reader["LogId"], CultureInfo.InvariantCulture);
            entry.PageUrl = GetString(reader, "PageUrl");
            if (HasValue(reader, "AddedTime")) entry.AddedTime = Convert.ToDateTime(reader["AddedTime"], CultureInfo.InvariantCulture);
            entry.UserName = GetString(reader, "UserName");
            entry.IpAddress = GetString(reader, "IPAddress");
            if (HasValue(reader, "Privilege")) entry.Privilege = (Privilege)Convert.ToInt32(reader["Privilege"], CultureInfo.InvariantCulture);
            entry.Description = GetString(reader, "Description");
            return entry;
        }

        /// <summary>
        /// A logged exception from a row of Lanvoza_Exceptions.
        /// </summary>
        public static HiException PopulateExceptionFromIDataReader(IDataReader reader)
        {
            // The type and message go to the constructor; a missing or NULL Category column gives
            // (ExceptionType)0.
            HiException exception = new HiException((ExceptionType)(HasValue(reader, "Category") ? Convert.ToInt32(reader["Category"], CultureInfo.InvariantCulture) : 0), GetString(reader, "ExceptionMessage"));
            if (HasValue(reader, "ExceptionID")) exception.ExceptionID = Convert.ToInt32(reader["ExceptionID"], CultureInfo.InvariantCulture);
            // LoggedException takes the Exception column's text, and HttpPathAndQuery below takes
            // PathAndQuery, so property and column names do not always match.
            exception.LoggedException = GetString(reader, "Exception");
            exception.UserAgent = GetString(reader, "UserAgent");
            exception.IPAddress = GetString(reader, "IPAddress");
            exception.HttpReferrer = GetString(reader, "HttpReferrer");
            exception.HttpVerb = GetString(reader, "HttpVerb");
            exception.HttpPathAndQuery = GetString(reader, "PathAndQuery");
            if (HasValue(reader, "DateCreated")) exception.DateCreated = Convert.ToDateTime(reader["DateCreated"], CultureInfo.InvariantCulture);
            if (HasValue(reader, "DateLastOccurred")) exception.DateLastOccurred = Convert.ToDateTime(reader["DateLastOccurred"], CultureInfo.InvariantCulture);
            if (HasValue(reader, "Frequency")) exception.Frequency = Convert.ToInt32(reader["Frequency"], CultureInfo.InvariantCulture);
            return exception;
        }

        public static ResourceGroupInfo PopulateResourceGroupFromDataReader(IDataReader reader)
        {
            ResourceGroupInfo group = new ResourceGroupInfo();
            // ParentId is set only when present, so a group whose ParentId is NULL keeps the
            // default value.
            if (HasValue(reader, "GroupId")) group.GroupId = Convert.ToInt32(reader["GroupId"], CultureInfo.InvariantCulture);
            if (HasValue(reader, "ParentId")) group.ParentId = Convert.ToInt32(reader["ParentId"], CultureInfo.InvariantCulture);
            group.GroupName = GetString(reader, "GroupName");
            if (HasValue(reader, "DisplaySequence")) group.DisplaySequence = Convert.ToInt32(reader["DisplaySequence"], CultureInfo.InvariantCulture);
            return group;
        }

        public static ResourceBroseInfo PopulateResourceBrowseFromDataReader(IDataReader reader)
        {
            ResourceBroseInfo info = new ResourceBroseInfo();
            if (HasValue(reader, "ResourceId")) info.ResourceId = Convert.ToInt32(reader["ResourceId"], CultureInfo.InvariantCulture);
            info.ResourceName = GetString(reader, "ResourceName");
            if (HasValue(reader, "GroupId")) info.GroupId = Convert.ToInt32(reader["GroupId"], CultureInfo.InvariantCulture);
            return info;
        }

        public static ResourceBroseInfo PopulateOperationFromDataReader(IDataReader reader)
        {
            // Starts from the resource fields (ResourceId, ResourceName, GroupId) and adds the
            // operation ones, so operation rows must carry both sets to be fully filled.
            ResourceBroseInfo info = PopulateResourceBrowseFromDataReader(reader);
            if (HasValue(reader, "OperationId")) info.OperationId = Convert.ToInt32(reader["OperationId"], CultureInfo.InvariantCulture);
            info.OperationName = GetString(reader, "OperationName");
            return info;
        }

        /// <summary>
        /// Linear, case-insensitive search of the result set's column names; it returns -1 when
        /// none matches, which is what lets the helpers tolerate views that lack a column. Each
        /// call rescans the columns, so a 20-column row costs up to 20 comparisons per field read.
        /// </summary>
        private static int Ordinal(IDataReader reader, string name)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        protected static bool HasValue(IDataReader reader, string name)
        {
            int ordinal = Ordinal(reader, name);
            // False both for a column the reader does not have and for a NULL in one it has;
            // callers then skip the assignment.
            return ordinal >= 0 && !reader.IsDBNull(ordinal);
        }

        /// <summary>
        /// Same lookup as HasValue, done once so the column is found and read in a single scan.
        /// </summary>
        protected static string GetString(IDataReader reader, string name)
        {
            int ordinal = Ordinal(reader, name);
            // Null for an absent or NULL column; any other value is converted with the invariant
            // culture, so an int 42 becomes "42" and a decimal 1.5 becomes "1.5".
            return (ordinal >= 0 && !reader.IsDBNull(ordinal)) ? Convert.ToString(reader.GetValue(ordinal), CultureInfo.InvariantCulture) : null;
        }
        #endregion
    }
}
