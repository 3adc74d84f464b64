/*
 * Wraps one User and runs create, update and delete for it against the membership store reached
 * through MemberRoleProfileProvider.Instance().Members, recording the outcome in Status. Create
 * first checks that the username is free, then creates the record and hands it back to the User;
 * failures surface as CreateUserException.
 */
namespace Lanvoza.SystemServices.Data
{
    using System;

    public class UserProviderManager
    {
        private User _currentUser;
        private CreateUserStatus _status;

        public UserProviderManager(User user)
        {
            this._currentUser = user;
        }

        public void Create()
        {
            // Throws DuplicateUsername before any record is created.
            this.ValidateNewUserExists();
            IMembershipUser user = this.CreateMembershipUser();
            this.CurrentUser.RefreshMembershipUser(user);
        }

        public void Delete()
        {
            MemberRoleProfileProvider.Instance().Members.Delete(this.CurrentUser.Username);
            // Status changes only after the delete call returns without throwing.
            this._status = CreateUserStatus.DeleteSuccess;
        }

        /// <summary>
        /// Subclasses may override this; the User's credential and recovery fields are passed on
        /// unchanged.
        /// </summary>
        protected virtual IMembershipUser CreateMembershipUser()
        {
            string username = this.CurrentUser.Username;
            string password = this.CurrentUser.Password;
            string email = this.CurrentUser.Email;
            string passwordQuestion = this.CurrentUser.PasswordQuestion;
            string passwordAnswer = this.CurrentUser.PasswordAnswer;
            return MemberRoleProfileProvider.Instance().Members.Create(username, password, email, passwordQuestion, passwordAnswer);
        }

        public void Update()
        {
            try
            {
                MemberRoleProfileProvider.Instance().Members.Update(this.CurrentUser.Member);
            }
            catch (Exception exception)
            {
                // An error whose Source and Message match these strings exactly, case included,
                // becomes DuplicateEmail with the original as the inner exception; any other error
                // is rethrown with its stack intact.
                if ((exception.Source.CompareTo("memberrole") == 0) && (exception.Message.CompareTo("the password-answer supplied is invalid.") == 0))
                {
                    throw new CreateUserException(CreateUserStatus.DuplicateEmail, "Duplicate Email Address", exception);
                }
                throw;
            }
            // Reached only when the update did not throw.
            this._status = CreateUserStatus.ProfileUpdated;
        }

        protected virtual void ValidateNewUserExists()
        {
            if (MemberRoleProfileProvider.Instance().Members.GetUser(this.CurrentUser.Username) != null)
            {
                throw new CreateUserException(CreateUserStatus.DuplicateUsername);
            }
        }

        public User CurrentUser
        {
            get
            {
                return this._currentUser;
            }
        }

        /// <summary>
        /// Holds the enum's default value until Delete or Update succeeds; Create never sets it.
        /// </summary>
        public CreateUserStatus Status
        {
            get
            {
                return this._status;
            }
        }
    }
}
