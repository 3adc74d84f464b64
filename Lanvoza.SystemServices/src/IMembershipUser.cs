/*
 * Presents one membership user through IMembershipUser so the core works against an interface
 * instead of ASP.NET's MembershipUser. MembershipUserWrapper forwards every property and call to
 * the MembershipUser it was built over. It adds only two adjustments: a password reset is retried
 * until the new password holds no comma, and a password read picks the no-answer overload when no
 * answer is given. Setting a property changes only the wrapped object, so MembersProvider.Update
 * must then pass Membership to the provider for the change to be stored.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Web.Security;

    /// <summary>
    /// The membership (aspnet_Users / aspnet_Membership) side of a user.
    /// </summary>
    public interface IMembershipUser
    {
        object ProviderUserKey { get; }

        string Username { get; }

        string Email { get; set; }

        string PasswordQuestion { get; }

        bool IsApproved { get; set; }

        bool IsLockedOut { get; }

        DateTime CreateDate { get; }

        DateTime LastLoginDate { get; set; }

        DateTime LastActivityDate { get; set; }

        string Comment { get; set; }

        /// <summary>
        /// The wrapped ASP.NET object itself; MembersProvider.Update passes it to
        /// Membership.UpdateUser.
        /// </summary>
        MembershipUser Membership { get; }

        bool ChangePassword(string oldPassword, string newPassword);

        bool ChangePasswordQuestionAndAnswer(string password, string newQuestion, string newAnswer);

        string ResetPassword(string answer);

        string GetPassword(string answer);
    }

    /// <summary>
    /// An IMembershipUser over the ASP.NET MembershipUser the configured membership provider returns.
    /// </summary>
    public class MembershipUserWrapper : IMembershipUser
    {
        /// <summary>
        /// Assigned only in the constructor; every member of the wrapper reads or writes through
        /// it, so a null here makes each of them throw.
        /// </summary>
        private MembershipUser member;

        public MembershipUserWrapper(MembershipUser member)
        {
            this.member = member;
        }

        public object ProviderUserKey
        {
            get { return this.member.ProviderUserKey; }
        }

        public string Username
        {
            get { return this.member.UserName; }
        }

        public string Email
        {
            get { return this.member.Email; }
            set { this.member.Email = value; }
        }

        public string PasswordQuestion
        {
            get { return this.member.PasswordQuestion; }
        }

        public bool IsApproved
        {
            get { return this.member.IsApproved; }
            set { this.member.IsApproved = value; }
        }

        public bool IsLockedOut
        {
            get { return this.member.IsLockedOut; }
        }

        public DateTime CreateDate
        {
            get { return this.member.CreationDate; }
        }

        public DateTime LastLoginDate
        {
            get { return this.member.LastLoginDate; }
            set { this.member.LastLoginDate = value; }
        }

        public DateTime LastActivityDate
        {
            get { return this.member.LastActivityDate; }
            set { this.member.LastActivityDate = value; }
        }

        public string Comment
        {
            get { return this.member.Comment; }
            set { this.member.Comment = value; }
        }

        public MembershipUser Membership
        {
            get { return this.member; }
        }

        public bool ChangePassword(string oldPassword, string newPassword)
        {
            return this.member.ChangePassword(oldPassword, newPassword);
        }

        public bool ChangePasswordQuestionAndAnswer(string password, string newQuestion, string newAnswer)
        {
            return this.member.ChangePasswordQuestionAndAnswer(password, newQuestion, newAnswer);
        }

        public string ResetPassword(string answer)
        {
            // Mono's provider encodes the answer even when it asks for none (requiresQuestionAndAnswer="false"),
            // so no answer goes as an empty one; it refuses an old password with a comma, which the passwords
            // it makes may hold, so such a one is made again.
            string password;
            do
            {
                password = this.member.ResetPassword(answer ?? string.Empty);
            }
            while (password.IndexOf(',') >= 0);
            return password;
        }

        public string GetPassword(string answer)
        {
            // A null or empty answer selects the parameterless GetPassword, for providers that do
            // not require the answer; any other text is passed through as the answer.
            return string.IsNullOrEmpty(answer) ? this.member.GetPassword() : this.member.GetPassword(answer);
        }
    }
}
