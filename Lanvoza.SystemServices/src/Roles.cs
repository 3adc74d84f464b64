namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.Security;

    /// <summary>
    /// Roles of the ASP.NET role provider and the privileges granted to them.
    /// </summary>
    public static class Roles
    {
        public const string Everyone = "Everyone";
        public const string RegisteredUsers = "Registered Users";
        public const string SystemAdministrator = "SystemAdministrator";
        public const string Manager = "Manager";
        public const string Member = "Member";
        public const string Agent = "Agent";

        private const string PrivilegesKeyPrefix = "Roles-Privileges-";

        /// <summary>
        /// True when the current user holds the privilege: a member of SystemAdministrator holds
        /// all, anybody else those granted to one of the user's roles.
        /// </summary>
        public static bool CheckPrivilege(Privilege privilege)
        {
            return HasPrivilege(HiContext.Current.User, privilege);
        }

        /// <summary>
        /// The check of the older parts: the calling method's PrivilegeCheck attribute names the
        /// right it needs (a Privilege, or a Resource and ResourceOperation); a current user who
        /// lacks it gets AccessDeniedException. A caller without the attribute needs no right.
        /// </summary>
        public static void CheckPrivilege()
        {
            PrivilegeCheckAttribute attribute = FindCallerPrivilege();
            if (attribute == null)
            {
                return;
            }
            User user = HiContext.Current.User;
            bool allowed = attribute.Resource != 0 ? user.HasPrivilege(attribute.ResourceId, attribute.OperationId) : user.HasPrivilege(attribute.Privilege);
            if (!allowed)
            {
                throw new AccessDeniedException();
            }
        }

        /// <summary>
        /// The PrivilegeCheck attribute of the nearest calling method that has one, or null.
        /// </summary>
        internal static PrivilegeCheckAttribute FindCallerPrivilege()
        {
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(1, false);
            for (int i = 0; i < trace.FrameCount; i++)
            {
                System.Reflection.MethodBase method = trace.GetFrame(i).GetMethod();
                if (method == null || method.DeclaringType == typeof(Roles) || method.DeclaringType == typeof(EventLogs))
                {
                    continue;
                }
                PrivilegeCheckAttribute attribute = Attribute.GetCustomAttribute(method, typeof(PrivilegeCheckAttribute)) as PrivilegeCheckAttribute;
                if (attribute != null)
                {
                    return attribute;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the user holds the right on the resource in the older back office: a member of
        /// SystemAdministrator holds all, anybody else the "resource:operation" pairs granted to the
        /// user's roles.
        /// </summary>
        public static bool HasPrivilege(User user, int resourceId, int operationId)
        {
            if (user == null || user.IsAnonymous)
            {
                return false;
            }
            if (user.IsAdministrator)
            {
                return true;
            }
            HttpContext context = HttpContext.Current;
            string key = PrivilegesKeyPrefix + "Resource-" + user.Username;
            string[] privileges = (context == null) ? null : (context.Items[key] as string[]);
            if (privileges == null)
            {
                privileges = CoreServiceDataProvider.Instance().GetPrivilegesForUser(user.Username);
                if (context != null)
                {
                    context.Items[key] = privileges;
                }
            }
            string wanted = resourceId.ToString(CultureInfo.InvariantCulture) + ":" + operationId.ToString(CultureInfo.InvariantCulture);
            return Array.IndexOf(privileges, wanted) >= 0;
        }

        public static bool HasPrivilege(User user, Privilege privilege)
        {
            if (user == null || user.IsAnonymous)
            {
                return false;
            }
            if (user.IsAdministrator)
            {
                return true;
            }
            return Array.IndexOf(GetPrivilegesForUser(user.Username), ((int)privilege).ToString(CultureInfo.InvariantCulture)) >= 0;
        }

        /// <summary>
        /// The privilege numbers (as text) granted to the roles of the user; kept for the request.
        /// </summary>
        public static string[] GetPrivilegesForUser(string username)
        {
            HttpContext context = HttpContext.Current;
            string key = PrivilegesKeyPrefix + username;
            string[] privileges = (context == null) ? null : (context.Items[key] as string[]);
            if (privileges == null)
            {
                privileges = CoreDataProvider.Instance().GetPrivilegesForUser(username);
                if (context != null)
                {
                    context.Items[key] = privileges;
                }
            }
            return privileges;
        }

        /// <summary>
        /// True for the roles the site itself needs, which may not be deleted or renamed.
        /// </summary>
        public static bool IsBuiltInRole(string roleName)
        {
            return string.Equals(roleName, Everyone, StringComparison.OrdinalIgnoreCase)
                || string.Equals(roleName, RegisteredUsers, StringComparison.OrdinalIgnoreCase)
                || string.Equals(roleName, SystemAdministrator, StringComparison.OrdinalIgnoreCase)
                || string.Equals(roleName, Manager, StringComparison.OrdinalIgnoreCase)
                || string.Equals(roleName, Member, StringComparison.OrdinalIgnoreCase)
                || string.Equals(roleName, Agent, StringComparison.OrdinalIgnoreCase);
        }

        public static Role GetRole(Guid roleId)
        {
            return CoreDataProvider.Instance().GetRole(roleId, null);
        }

        public static Role GetRole(string roleName)
        {
            return CoreDataProvider.Instance().GetRole(Guid.Empty, roleName);
        }

        /// <summary>
        /// The older parts' call; its flags (every caller passes true, true) change nothing here.
        /// </summary>
        public static Role GetRole(string roleName, bool cacheable, bool ignorePermissions)
        {
            return GetRole(roleName);
        }

        /// <summary>
        /// All roles of the site, the built-in ones too (the callers leave out what they don't list);
        /// the older parts' overloads, whose flags change nothing here.
        /// </summary>
        public static System.Collections.ArrayList GetRoles(bool cacheable)
        {
            return GetRoles();
        }

        public static System.Collections.ArrayList GetRoles(int siteId, bool cacheable, bool ignorePermissions)
        {
            return GetRoles();
        }

        /// <summary>
        /// The roles of the user (by user name).
        /// </summary>
        public static System.Collections.ArrayList GetUserRoles(string username)
        {
            System.Collections.ArrayList roles = new System.Collections.ArrayList();
            foreach (string name in System.Web.Security.Roles.GetRolesForUser(username))
            {
                Role role = GetRole(name);
                if (role != null)
                {
                    roles.Add(role);
                }
            }
            return roles;
        }

        /// <summary>
        /// All roles of the site.
        /// </summary>
        public static System.Collections.ArrayList GetRoles()
        {
            System.Collections.ArrayList roles = new System.Collections.ArrayList();
            foreach (string name in System.Web.Security.Roles.GetAllRoles())
            {
                Role role = GetRole(name);
                if (role != null)
                {
                    roles.Add(role);
                }
            }
            return roles;
        }

        /// <summary>
        /// The roles of the user (by profile id).
        /// </summary>
        public static System.Collections.ArrayList GetUserRoles(int userId)
        {
            return CoreDataProvider.Instance().GetRoles(userId);
        }

        /// <summary>
        /// The names of the roles the user is not in.
        /// </summary>
        public static System.Collections.ArrayList GetRolesWithOutUser(string username)
        {
            System.Collections.ArrayList roles = new System.Collections.ArrayList();
            foreach (string role in System.Web.Security.Roles.GetAllRoles())
            {
                if (!System.Web.Security.Roles.IsUserInRole(username, role))
                {
                    roles.Add(role);
                }
            }
            return roles;
        }

        public static string[] GetUserRoleNames(string username)
        {
            return System.Web.Security.Roles.GetRolesForUser(username);
        }

        public static bool RoleExists(string roleName)
        {
            return System.Web.Security.Roles.RoleExists(roleName);
        }

        public static void AddRole(string roleName)
        {
            System.Web.Security.Roles.CreateRole(roleName);
        }

        /// <summary>
        /// Creates the role with its description; returns its id.
        /// </summary>
        public static Guid AddRole(Role role)
        {
            return CoreDataProvider.Instance().CreateUpdateDeleteRole(role, HiContext.Current.SiteSettings.ApplicationName, DataProviderAction.Create);
        }

        public static void UpdateRole(Role role)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteRole(role, HiContext.Current.SiteSettings.ApplicationName, DataProviderAction.Update);
        }

        /// <summary>
        /// Deletes the role; a built-in role is kept.
        /// </summary>
        public static void DeleteRole(Role role)
        {
            if (role == null || IsBuiltInRole(role.Name))
            {
                return;
            }
            CoreDataProvider.Instance().CreateUpdateDeleteRole(role, HiContext.Current.SiteSettings.ApplicationName, DataProviderAction.Delete);
        }

        public static void AddUserToRole(string username, string roleName)
        {
            if (!System.Web.Security.Roles.IsUserInRole(username, roleName))
            {
                System.Web.Security.Roles.AddUserToRole(username, roleName);
            }
        }

        /// <summary>
        /// The older parts' call (every caller passes true); as AddUserToRole(username, roleName).
        /// </summary>
        public static void AddUserToRole(string username, string roleName, bool ignorePermissions)
        {
            AddUserToRole(username, roleName);
        }

        public static void RemoveUserFromRole(string username, string roleName)
        {
            if (System.Web.Security.Roles.IsUserInRole(username, roleName))
            {
                System.Web.Security.Roles.RemoveUserFromRole(username, roleName);
            }
        }

        public static DbQueryResult UsersInRole(Pagination page, Guid roleId, UserAccountStatus accountStatus)
        {
            return CoreDataProvider.Instance().UsersInRole(page, roleId, accountStatus);
        }

        /// <summary>
        /// The users of the role, for the older back office (its flag, false at every caller, changes nothing here).
        /// </summary>
        public static RecordSet<int, User> UsersInRole(Pagination page, Guid roleId, bool cacheable, UserAccountStatus accountStatus)
        {
            return CoreServiceDataProvider.Instance().UsersInRole(page, roleId, accountStatus);
        }

        /// <summary>
        /// The older back office's rights: resource groups, their resources, the operations of a
        /// resource, and the resource:operation pairs granted to a role (what User.HasPrivilege(resourceId,
        /// operationId) checks).
        /// </summary>
        public static IList<ResourceGroupInfo> GetMainResourceGroup()
        {
            return CoreServiceDataProvider.Instance().GetMainResourceGroup();
        }

        public static IList<ResourceBroseInfo> GetResourceDetail(int groupId)
        {
            return CoreServiceDataProvider.Instance().GetResourceDetail(groupId);
        }

        public static IList<ResourceBroseInfo> GetOperationDetail(int resourceId)
        {
            return CoreServiceDataProvider.Instance().GetOperationDetail(resourceId);
        }

        public static bool PrivilegeInRoles(Guid roleId, int resourceId, int operationId)
        {
            return CoreServiceDataProvider.Instance().PrivilegeInRoles(roleId, resourceId, operationId);
        }

        public static void AddPrivilegeInRoles(Guid roleId, int resourceId, int operationId)
        {
            CoreServiceDataProvider.Instance().AddDeletePrivilegeInRoles(roleId, resourceId, operationId, DataProviderAction.Create);
        }

        public static void DeletePrivilegeInRoles(Guid roleId, int resourceId, int operationId)
        {
            CoreServiceDataProvider.Instance().AddDeletePrivilegeInRoles(roleId, resourceId, operationId, DataProviderAction.Delete);
        }

        /// <summary>
        /// Replaces the privileges of the role by those in the comma separated list of numbers.
        /// </summary>
        public static void AddPrivilegeInRoles(Guid roleId, string privileges)
        {
            CoreDataProvider.Instance().AddDeletePrivilegeInRoles(roleId, privileges);
        }

        public static IList<int> GetPrivilegeByRoles(Guid roleId)
        {
            return CoreDataProvider.Instance().GetPrivilegeByRoles(roleId);
        }

        public static bool PrivilegeInRoles(Guid roleId, Privilege privilege)
        {
            return CoreDataProvider.Instance().PrivilegeInRoles(roleId, (int)privilege);
        }

        /// <summary>
        /// Forgets the roles cached for the signed-out user.
        /// </summary>
        public static void SignOut()
        {
            if (System.Web.Security.Roles.Enabled && System.Web.Security.Roles.CacheRolesInCookie)
            {
                System.Web.Security.Roles.DeleteCookie();
            }
        }
    }
}
