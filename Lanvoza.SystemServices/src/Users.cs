namespace Lanvoza.SystemServices
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using System.Web.Security;

    /// <summary>
    /// Reads, creates, updates and signs in users. A user read in a request is kept for the rest
    /// of that request.
    /// </summary>
    public static class Users
    {
        private const string AnonymousCacheKey = "Users-AnonymousUser";
        private const string RequestKeyPrefix = "Users-User-";

        /// <summary>
        /// The user the request is signed in as, or the anonymous user.
        /// </summary>
        public static User GetUser()
        {
            HttpContext context = HttpContext.Current;
            if (context != null && context.User != null && context.User.Identity.IsAuthenticated)
            {
                User user = GetUser(0, context.User.Identity.Name, true, true);
                if (user != null)
                {
                    return user;
                }
            }
            return GetAnonymousUser();
        }

        public static User GetUser(int userId)
        {
            return GetUser(userId, null, false, false);
        }

        public static User GetUser(int userId, bool isEditable)
        {
            return GetUser(userId, null, isEditable, false);
        }

        /// <summary>
        /// The older parts' call with a nullable id; no id, no user (null).
        /// </summary>
        public static User GetUser(int? userId, bool isEditable)
        {
            return userId.HasValue ? GetUser(userId.Value, null, isEditable, false) : null;
        }

        public static User GetUser(int userId, string username, bool isEditable)
        {
            return GetUser(userId, username, isEditable, false);
        }

        /// <summary>
        /// The user by id or, when a name is given, by name; null when there is none.
        /// An editable user is read afresh, not taken from what the request already read.
        /// </summary>
        public static User GetUser(int userId, string username, bool isEditable, bool isOnline)
        {
            string key = RequestKeyPrefix + (string.IsNullOrEmpty(username) ? ("id:" + userId.ToString(System.Globalization.CultureInfo.InvariantCulture)) : ("name:" + username.ToLowerInvariant()));
            HttpContext context = HttpContext.Current;
            if (!isEditable && context != null)
            {
                User cached = context.Items[key] as User;
                if (cached != null)
                {
                    return cached;
                }
            }
            User user = CoreDataProvider.Instance().GetUser(userId, username, isOnline, isEditable, string.Empty);
            if (user != null)
            {
                SetRoleFlags(user);
                user = AsRoleUser(user, isEditable);
                if (context != null)
                {
                    context.Items[key] = user;
                }
            }
            return user;
        }

        public static User GetUserWithWriteableProfile(int userId, string username)
        {
            return GetUser(userId, username, true, false);
        }

        public static User FindUserByUsername(string username)
        {
            return GetUser(0, username, false, false);
        }

        /// <summary>
        /// The user standing for visitors who are not signed in.
        /// </summary>
        public static User GetAnonymousUser()
        {
            User user = HiCache.Get(AnonymousCacheKey) as User;
            if (user == null)
            {
                user = CoreDataProvider.Instance().GetAnonymousUser();
                if (user == null)
                {
                    user = new User();
                    user.Username = "Anonymous";
                }
                user.IsAnonymous = true;
                HiCache.Insert(AnonymousCacheKey, user, 1800);
            }
            return user;
        }

        /// <summary>
        /// Creates the membership account and the profile of the user, in the role Registered Users
        /// (as the installer puts the administrator; the staff list counts on it). A name the site refuses
        /// ("anonymous" or one of DisallowedNames) gives DisallowedUsername unless
        /// ignoreDisallowNames; other failures throw CreateUserException. An agent is made as
        /// CreateUserAgent makes one, its rank given as UserRank.
        /// </summary>
        public static CreateUserStatus Create(User user, bool sendEmail, bool ignoreDisallowNames)
        {
            if (user == null || string.IsNullOrEmpty(user.Username))
            {
                return CreateUserStatus.InvalidUserName;
            }
            UserAgent agent = user as UserAgent;
            if (agent != null)
            {
                agent.AgentRank = agent.AgentRank ?? agent.UserRank;
                return CreateUserAgent(agent, sendEmail, ignoreDisallowNames);
            }
            if (!ignoreDisallowNames && DisallowedNames.IsDisallowed(user.Username))
            {
                return CreateUserStatus.DisallowedUsername;
            }
            CreateUserStatus status;
            CoreDataProvider.Instance().CreateUpdateDeleteUser(user, DataProviderAction.Create, out status);
            if (status == CreateUserStatus.Created)
            {
                Roles.AddUserToRole(user.Username, Roles.RegisteredUsers);
                SetRoleFlags(user);
            }
            return status;
        }

        /// <summary>
        /// Saves the account and profile of the user; true when saved.
        /// </summary>
        public static bool UpdateUser(User user)
        {
            if (user == null)
            {
                return false;
            }
            CreateUserStatus status;
            CoreDataProvider.Instance().CreateUpdateDeleteUser(user, DataProviderAction.Update, out status);
            ForgetUser(user);
            return status == CreateUserStatus.Updated;
        }

        /// <summary>
        /// Deletes the user; 0 when deleted, -1 otherwise.
        /// </summary>
        public static int DeleteUser(int userId)
        {
            User user = GetUser(userId, true);
            int result = CoreDataProvider.Instance().DeleteUser(userId);
            if (result == 0 && user != null)
            {
                ForgetUser(user);
                if (Membership.Provider != null && Membership.GetUser(user.Username, false) != null)
                {
                    Membership.DeleteUser(user.Username, true);
                }
            }
            return result;
        }

        /// <summary>
        /// True when another user than userId already has this email address.
        /// </summary>
        public static bool EmailExitis(int userId, string emailAddress)
        {
            return CoreDataProvider.Instance().EmailExitis(userId, emailAddress);
        }

        /// <summary>
        /// Checks the name and the clear password in user.Password, and that the account may sign in.
        /// </summary>
        public static LoginUserStatus ValidUser(User user)
        {
            if (user == null || user.IsAnonymous || string.IsNullOrEmpty(user.Username))
            {
                return LoginUserStatus.InvalidCredentials;
            }
            // The callers pass only the name and password typed in: the account's state is the stored user's.
            User stored = GetUser(0, user.Username, true, false);
            if (stored == null)
            {
                return LoginUserStatus.InvalidCredentials;
            }
            if (stored.AccountStatus == UserAccountStatus.Banned)
            {
                return LoginUserStatus.AccountBanned;
            }
            if (stored.AccountStatus == UserAccountStatus.Disapproved)
            {
                return LoginUserStatus.AccountDisapproved;
            }
            if (stored.AccountStatus == UserAccountStatus.WaitForReview)
            {
                return LoginUserStatus.AccountPending;
            }
            if (stored.Member != null && stored.Member.IsLockedOut)
            {
                return LoginUserStatus.AccountBanned;
            }
            if (!Membership.ValidateUser(user.Username, user.Password ?? string.Empty))
            {
                return LoginUserStatus.InvalidCredentials;
            }
            // Signed in from here on: the callers read the user's roles and cookie through HiContext.Current.User.
            if (HiContext.Current != null)
            {
                HiContext.Current.User = stored;
            }
            return LoginUserStatus.Success;
        }

        /// <summary>
        /// True when user.TradePassword (as typed) is the user's stored trade password.
        /// </summary>
        public static bool ValidTradePassword(User user)
        {
            if (user == null || string.IsNullOrEmpty(user.TradePassword))
            {
                return false;
            }
            return ValidTradePassword(user, user.TradePassword);
        }

        public static bool ValidTradePassword(User user, string password)
        {
            if (user == null || password == null)
            {
                return false;
            }
            return CoreDataProvider.Instance().ValidUserTradePassword(user.Username, Encrypt(user.TradePasswordFormat, password, user.TradePasswordSalt));
        }

        /// <summary>
        /// Stores a new trade password, hashed with a new salt.
        /// </summary>
        public static bool ChangeTradePassword(User user, string newPassword)
        {
            if (user == null || string.IsNullOrEmpty(newPassword))
            {
                return false;
            }
            string salt = CreateSalt();
            string encoded = Encrypt(MembershipPasswordFormat.Hashed, newPassword, salt);
            bool changed = CoreDataProvider.Instance().ChangeTradePassword(user.Username, encoded, (int)MembershipPasswordFormat.Hashed, salt);
            if (changed)
            {
                user.TradePassword = encoded;
                user.TradePasswordSalt = salt;
                user.TradePasswordFormat = MembershipPasswordFormat.Hashed;
                ForgetUser(user);
            }
            return changed;
        }

        /// <summary>
        /// 16 random bytes as Base64.
        /// </summary>
        public static string CreateSalt()
        {
            byte[] data = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(data);
            }
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// The password as stored: Clear as it is, Hashed as Base64 SHA1 of the salt bytes followed
        /// by the password (UTF-16), Encrypted with the site key.
        /// </summary>
        public static string Encrypt(MembershipPasswordFormat format, string password, string salt)
        {
            if (password == null)
            {
                return null;
            }
            switch (format)
            {
                case MembershipPasswordFormat.Clear:
                    return password;
                case MembershipPasswordFormat.Encrypted:
                    return Cryptographer.EncryptSymmetric(password);
                default:
                    byte[] saltBytes = string.IsNullOrEmpty(salt) ? new byte[0] : Convert.FromBase64String(salt);
                    byte[] passwordBytes = Encoding.Unicode.GetBytes(password);
                    byte[] all = new byte[saltBytes.Length + passwordBytes.Length];
                    Buffer.BlockCopy(saltBytes, 0, all, 0, saltBytes.Length);
                    Buffer.BlockCopy(passwordBytes, 0, all, saltBytes.Length, passwordBytes.Length);
                    using (SHA1 sha = SHA1.Create())
                    {
                        return Convert.ToBase64String(sha.ComputeHash(all));
                    }
            }
        }

        public static DbQueryResult GetUsers(UserQuery query)
        {
            return CoreDataProvider.Instance().GetUsers(query);
        }

        public static DbQueryResult GetManagers(ManagerQuery query)
        {
            return CoreDataProvider.Instance().GetManagers(query);
        }

        public static DbQueryResult GetUserInRolesManagers(ManagerQuery query)
        {
            return CoreDataProvider.Instance().GetUserInRolesManagers(query);
        }

        /// <summary>
        /// The member (with its Lanvoza_Members row), or null.
        /// </summary>
        public static UserMember GetUserMember(int userId, bool isEditable)
        {
            UserMember member = CoreServiceDataProvider.Instance().GetUserMember(userId, null, false, isEditable, string.Empty);
            if (member != null)
            {
                SetRoleFlags(member);
                member.IsMember = true;
            }
            return member;
        }

        public static UserAgent GetUserAgent(int userId)
        {
            return GetUserAgent(userId, false);
        }

        /// <summary>
        /// The agent (with its Lanvoza_Agents row), or null.
        /// </summary>
        public static UserAgent GetUserAgent(int userId, bool isEditable)
        {
            UserAgent agent = CoreServiceDataProvider.Instance().GetUserAgent(userId, null, false, isEditable, string.Empty);
            if (agent != null)
            {
                SetRoleFlags(agent);
                agent.IsAgent = true;
            }
            return agent;
        }

        public static UserAgent GetUserAgentWithWriteableProfile(int userId, string username)
        {
            UserAgent agent = CoreServiceDataProvider.Instance().GetUserAgent(userId, username, false, true, string.Empty);
            if (agent != null)
            {
                SetRoleFlags(agent);
                agent.IsAgent = true;
            }
            return agent;
        }

        /// <summary>
        /// Creates the member's account, profile and Lanvoza_Members row (rank, agent, referrer).
        /// </summary>
        public static CreateUserStatus CreateUserMember(UserMember member, bool sendEmail, bool ignoreDisallowNames)
        {
            if (member == null || string.IsNullOrEmpty(member.Username))
            {
                return CreateUserStatus.InvalidUserName;
            }
            if (!ignoreDisallowNames && DisallowedNames.IsDisallowed(member.Username))
            {
                return CreateUserStatus.DisallowedUsername;
            }
            CreateUserStatus status;
            CoreServiceDataProvider.Instance().CreateUserMember(member, out status);
            if (status == CreateUserStatus.Created && Roles.RoleExists(Roles.Member))
            {
                Roles.AddUserToRole(member.Username, Roles.Member);
            }
            return status;
        }

        /// <summary>
        /// Creates the agent's account, profile and Lanvoza_Agents row (rank and own site).
        /// </summary>
        public static CreateUserStatus CreateUserAgent(UserAgent agent, bool sendEmail, bool ignoreDisallowNames)
        {
            if (agent == null || string.IsNullOrEmpty(agent.Username))
            {
                return CreateUserStatus.InvalidUserName;
            }
            if (!ignoreDisallowNames && DisallowedNames.IsDisallowed(agent.Username))
            {
                return CreateUserStatus.DisallowedUsername;
            }
            CreateUserStatus status;
            CoreServiceDataProvider.Instance().CreateUserAgent(agent, out status);
            if (status == CreateUserStatus.Created && Roles.RoleExists(Roles.Agent))
            {
                Roles.AddUserToRole(agent.Username, Roles.Agent);
            }
            return status;
        }

        /// <summary>
        /// Saves the agent's account, profile and own site; true when saved.
        /// </summary>
        public static bool UpdateUserAgent(UserAgent agent)
        {
            if (agent == null)
            {
                return false;
            }
            CreateUserStatus status = CoreServiceDataProvider.Instance().UpdateUserAgent(agent);
            ForgetUser(agent);
            return status == CreateUserStatus.Updated;
        }

        public static RecordSet<int, UserMember> GetMembers(MemberQuery query)
        {
            return CoreServiceDataProvider.Instance().GetMembers(query);
        }

        public static RecordSet<int, UserAgent> GetAgents(AgentQuery query)
        {
            return CoreServiceDataProvider.Instance().GetAgents(query);
        }

        /// <summary>
        /// Sets IsAdministrator, IsManager, IsAgent and IsMember from the user's roles: a registered
        /// user in none of the roles SystemAdministrator, Manager and Agent is a member.
        /// </summary>
        /// <summary>
        /// The older parts cast the user they read to UserAgent or UserMember, so an agent or a
        /// member is read with its Lanvoza_Agents or Lanvoza_Members row when the older core
        /// provider is configured; a user with no such row stays as read.
        /// </summary>
        private static User AsRoleUser(User user, bool isEditable)
        {
            if (user is UserAgent || user is UserMember || !(user.IsAgent || user.IsMember)
                || Lanvoza.SystemServices.Configuration.HiConfiguration.GetConfig().Providers[CoreServiceDataProvider.CoreServiceDataProviderName] == null)
            {
                return user;
            }
            User roleUser;
            if (user.IsAgent)
            {
                roleUser = CoreServiceDataProvider.Instance().GetUserAgent(user.UserId, null, false, isEditable, string.Empty);
            }
            else
            {
                roleUser = CoreServiceDataProvider.Instance().GetUserMember(user.UserId, null, false, isEditable, string.Empty);
            }
            if (roleUser == null)
            {
                return user;
            }
            roleUser.IsAdministrator = user.IsAdministrator;
            roleUser.IsManager = user.IsManager;
            roleUser.IsAgent = user.IsAgent;
            roleUser.IsMember = user.IsMember;
            return roleUser;
        }

        private static void SetRoleFlags(User user)
        {
            if (user.IsAnonymous || string.IsNullOrEmpty(user.Username) || !System.Web.Security.Roles.Enabled)
            {
                return;
            }
            string[] roles = System.Web.Security.Roles.GetRolesForUser(user.Username);
            bool administrator = Array.Exists(roles, r => string.Equals(r, Roles.SystemAdministrator, StringComparison.OrdinalIgnoreCase));
            bool manager = administrator || Array.Exists(roles, r => string.Equals(r, Roles.Manager, StringComparison.OrdinalIgnoreCase));
            bool agent = Array.Exists(roles, r => string.Equals(r, Roles.Agent, StringComparison.OrdinalIgnoreCase));
            bool member = Array.Exists(roles, r => string.Equals(r, Roles.Member, StringComparison.OrdinalIgnoreCase));
            user.IsAdministrator = user.IsAdministrator || administrator;
            user.IsManager = user.IsManager || manager;
            user.IsAgent = user.IsAgent || agent;
            user.IsMember = user.IsMember || member || !(user.IsManager || user.IsAgent);
        }

        private static void ForgetUser(User user)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return;
            }
            context.Items.Remove(RequestKeyPrefix + "id:" + user.UserId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(user.Username))
            {
                context.Items.Remove(RequestKeyPrefix + "name:" + user.Username.ToLowerInvariant());
            }
        }
    }
}
