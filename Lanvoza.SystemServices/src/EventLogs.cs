namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;
    using System.Web;

    /// <summary>
    /// The operation log of the back office (Lanvoza_Logs): who did what, where and when.
    /// </summary>
    public static class EventLogs
    {
        /// <summary>
        /// Writes an entry for the current user and request, under the privilege the action needed.
        /// </summary>
        public static void WriteOperationLog(Privilege privilege, string description)
        {
            OperationLogEntry entry = CreateEntry(description);
            entry.Privilege = privilege;
            CoreDataProvider.Instance().WriteOperationLogEntry(entry);
        }

        /// <summary>
        /// The log call of the older parts: the entry is filed under the resource and operation of
        /// the calling method's PrivilegeCheck attribute (none when it has no such attribute).
        /// </summary>
        public static void WriteOperationLog(string description)
        {
            OperationLogEntry entry = CreateEntry(description);
            PrivilegeCheckAttribute attribute = Roles.FindCallerPrivilege();
            int resourceId = (attribute == null) ? 0 : attribute.ResourceId;
            int operationId = (attribute == null) ? 0 : attribute.OperationId;
            if (attribute != null)
            {
                entry.Privilege = attribute.Privilege;
            }
            CoreServiceDataProvider.Instance().WriteOperationLogEntry(resourceId, operationId, entry);
        }

        /// <summary>
        /// The entries of the system event log.
        /// </summary>
        public static IList<EventLogEntry> GetEventLogEntries()
        {
            return CoreServiceDataProvider.Instance().GetEventLogEntries();
        }

        public static DbQueryResult GetLogs(OperationLogQuery query)
        {
            return CoreDataProvider.Instance().GetLogs(query);
        }

        public static int DeleteLogs(IList<long> logIdList)
        {
            return CoreDataProvider.Instance().DeleteLogs(logIdList);
        }

        public static bool DeleteLog(long logId)
        {
            return CoreDataProvider.Instance().DeleteLog(logId);
        }

        public static void DeleteAllLog()
        {
            CoreDataProvider.Instance().DeleteAllLog();
        }

        /// <summary>
        /// The names of the users the log holds entries of.
        /// </summary>
        public static IList<string> GetOperationUseNames()
        {
            return CoreDataProvider.Instance().GetOperationUserNames();
        }

        /// <summary>
        /// An entry with the time, the current user's name, the page and the client address.
        /// </summary>
        internal static OperationLogEntry CreateEntry(string description)
        {
            OperationLogEntry entry = new OperationLogEntry();
            entry.AddedTime = DateTime.Now;
            entry.Description = description;
            entry.UserName = HiContext.Current.User.Username;
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                entry.PageUrl = context.Request.RawUrl;
                entry.IpAddress = context.Request.UserHostAddress;
            }
            return entry;
        }
    }
}
