/*
 * Wraps one User and creates, updates or deletes it through the membership and profile provider,
 * recording the outcome in Status. Create runs its steps in a fixed order: it rejects an existing
 * username, creates the membership user, then creates and attaches the profile.
 */
namespace Lanvoza.CoreService.Data
{
    using System;

    using Lanvoza.SystemServices;

    public class UserProviderManager
    {
        private User _currentUser;
        private CreateUserStatus _status;

        public UserProviderManager(User user)
        {
            this._currentUser = user;
        }

        public User CurrentUser
        {
            get { return this._currentUser; }
        }

        public CreateUserStatus Status
        {
            get { return this._status; }
        }

        public void Create()
        {
            // Throws CreateUserException with DuplicateUsername before anything is created.
            this.ValidateNewUserExists();

            IMembershipUser membershipUser = this.CreateMembershipUser();
            CurrentUser.RefreshMembershipUser(membershipUser);

            // The profile is created only after the membership user exists and is keyed by the
            // same username; Create leaves Status unchanged.
            IProfileBase profileBase = MemberRoleProfileProvider.Instance().Profiles.Create(CurrentUser.Username, true);
            CurrentUser.RefreshUserProfile(new Profile(profileBase));
        }

        public void Update()
        {
            try
            {
                MemberRoleProfileProvider.Instance().Members.Update(this.CurrentUser.Member);
            }
            catch (Exception ex)
            {
                // Only a "memberrole" source carrying this exact message becomes a DuplicateEmail
                // error; any other failure is rethrown unchanged.
                if (ex.Source.CompareTo("memberrole") == 0)
                {
                    if (ex.Message.CompareTo("the password-answer supplied is invalid.") == 0)
                    {
                        throw new CreateUserException(CreateUserStatus.DuplicateEmail, "Duplicate Email Address", ex);
                    }
                }

                throw;
            }

            // Status changes only when the update succeeds.
            _status = CreateUserStatus.Updated;
        }

        public void Delete()
        {
            MemberRoleProfileProvider.Instance().Members.Delete(this.CurrentUser.Username);

            this._status = CreateUserStatus.Deleted;
        }

        protected virtual void ValidateNewUserExists()
        {
            if (MemberRoleProfileProvider.Instance().Members.GetUser(this.CurrentUser.Username) != null)
            {
                throw new CreateUserException(CreateUserStatus.DuplicateUsername);
            }
        }

        protected virtual IMembershipUser CreateMembershipUser()
        {
            string userName = this.CurrentUser.Username;
            string password = this.CurrentUser.Password;
            string email = this.CurrentUser.Email;
            string passwordQuestion = this.CurrentUser.PasswordQuestion;
            string passwordAnswer = this.CurrentUser.PasswordAnswer;

            return MemberRoleProfileProvider.Instance().Members.Create(
                userName,
                password,
                email,
                passwordQuestion,
                passwordAnswer);
        }
    }
}
