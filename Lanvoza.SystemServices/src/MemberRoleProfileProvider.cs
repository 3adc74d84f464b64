/*
 * Gives the core one entry point to the ASP.NET membership, role and profile systems configured in
 * web.config. MemberRoleProfileProvider is a process-wide singleton holding one MembersProvider
 * and one ProfilesProvider. Its Membership and Roles properties return whatever default providers
 * the static ASP.NET classes expose at the time. MembersProvider wraps provider users in
 * MembershipUserWrapper and maps provider create statuses to the core's CreateUserStatus, either
 * directly in Create or later from a caught exception.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Web.Security;

    /// <summary>
    /// The configured ASP.NET membership and role providers (web.config system.web/membership and
    /// roleManager) as the core uses them.
    /// </summary>
    public class MemberRoleProfileProvider
    {
        private static readonly MemberRoleProfileProvider instance = new MemberRoleProfileProvider();
        private readonly MembersProvider members = new MembersProvider();
        private readonly ProfilesProvider profiles = new ProfilesProvider();

        private MemberRoleProfileProvider()
        {
        }

        public static MemberRoleProfileProvider Instance()
        {
            return instance;
        }

        public MembersProvider Members
        {
            get { return this.members; }
        }

        public ProfilesProvider Profiles
        {
            get { return this.profiles; }
        }

        public MembershipProvider Membership
        {
            get { return System.Web.Security.Membership.Provider; }
        }

        public RoleProvider Roles
        {
            get { return System.Web.Security.Roles.Provider; }
        }
    }

    /// <summary>
    /// Creates, reads, updates and deletes membership users.
    /// </summary>
    public class MembersProvider
    {
        /// <summary>
        /// Creates an approved membership user; a failure throws CreateUserException with the reason.
        /// </summary>
        public IMembershipUser Create(string username, string password, string email, string passwordQuestion, string passwordAnswer)
        {
            MembershipCreateStatus status;
            // isApproved is passed as true, so the new account can sign in at once; the outcome
            // comes back in status, which is checked next.
            MembershipUser user = System.Web.Security.Membership.CreateUser(username, password, email, passwordQuestion, passwordAnswer, true, out status);
            if (status != MembershipCreateStatus.Success)
            {
                // Every failed status becomes a CreateUserException carrying the mapped reason,
                // which GetCreateUserStatus can read back.
                throw new CreateUserException(ToCreateUserStatus(status));
            }
            return new MembershipUserWrapper(user);
        }

        public void Update(IMembershipUser user)
        {
            // A null user, or one not backed by a MembershipUser, is ignored without error.
            if (user != null && user.Membership != null)
            {
                System.Web.Security.Membership.UpdateUser(user.Membership);
            }
        }

        public bool Delete(string username)
        {
            // deleteAllRelatedData is true, so the provider also removes the user's related
            // ASP.NET data such as roles and profile.
            return System.Web.Security.Membership.DeleteUser(username, true);
        }

        /// <summary>
        /// The membership user by name, or null.
        /// </summary>
        public IMembershipUser GetUser(string username)
        {
            // Null or empty names return null without asking the provider.
            if (string.IsNullOrEmpty(username))
            {
                return null;
            }
            // userIsOnline is false, so reading a user does not update its last-activity time.
            MembershipUser user = System.Web.Security.Membership.GetUser(username, false);
            return user == null ? null : new MembershipUserWrapper(user);
        }

        public bool ValidateUser(string username, string password)
        {
            return System.Web.Security.Membership.ValidateUser(username, password);
        }

        /// <summary>
        /// A random password of the length, with at least the number of non-alphanumeric characters.
        /// </summary>
        public string GeneratePassword(int length, int numberOfNonAlphanumericCharacters)
        {
            // ASP.NET throws ArgumentException when length is outside 1 to 128 or the
            // non-alphanumeric count is negative or greater than length.
            return System.Web.Security.Membership.GeneratePassword(length, numberOfNonAlphanumericCharacters);
        }

        /// <summary>
        /// The reason a user could not be created, read from the exception (or the one it wraps).
        /// </summary>
        public CreateUserStatus GetCreateUserStatus(Exception exception)
        {
            // Walks the exception and then each inner exception in turn; the first
            // CreateUserException or MembershipCreateUserException found decides. For example, a
            // wrapper whose inner exception is a MembershipCreateUserException with DuplicateEmail
            // yields DuplicateEmail; a chain with neither yields UnknownFailure.
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                if (e is CreateUserException)
                {
                    return ((CreateUserException)e).CreateUserStatus;
                }
                if (e is MembershipCreateUserException)
                {
                    return ToCreateUserStatus(((MembershipCreateUserException)e).StatusCode);
                }
            }
            return CreateUserStatus.UnknownFailure;
        }

        public static CreateUserStatus ToCreateUserStatus(MembershipCreateStatus status)
        {
            switch (status)
            {
                case MembershipCreateStatus.Success:
                    return CreateUserStatus.Created;
                case MembershipCreateStatus.InvalidUserName:
                    return CreateUserStatus.InvalidUserName;
                case MembershipCreateStatus.InvalidPassword:
                    return CreateUserStatus.InvalidPassword;
                case MembershipCreateStatus.InvalidQuestion:
                // Question and answer failures share one core status.
                case MembershipCreateStatus.InvalidAnswer:
                    return CreateUserStatus.InvalidQuestionAnswer;
                case MembershipCreateStatus.InvalidEmail:
                    return CreateUserStatus.InvalidEmail;
                case MembershipCreateStatus.DuplicateUserName:
                    return CreateUserStatus.DuplicateUsername;
                case MembershipCreateStatus.DuplicateEmail:
                    return CreateUserStatus.DuplicateEmail;
                case MembershipCreateStatus.UserRejected:
                    // A provider rejecting the user is reported as a disallowed username.
                    return CreateUserStatus.DisallowedUsername;
                case MembershipCreateStatus.ProviderError:
                    return CreateUserStatus.ProviderError;
                // Any other status, such as the provider-user-key ones, ends up as UnknownFailure.
                default:
                    return CreateUserStatus.UnknownFailure;
            }
        }
    }

    /// <summary>
    /// Makes the ASP.NET profile of a user (web.config system.web/profile).
    /// </summary>
    public class ProfilesProvider
    {
        public IProfileBase Create(string username, bool isAuthenticated)
        {
            // Builds a new profile object for the name on each call; isAuthenticated tells ASP.NET
            // whether it belongs to a signed-in user or an anonymous one.
            return new ProfileBaseWrapper(System.Web.Profile.ProfileBase.Create(username, isAuthenticated));
        }
    }
}
