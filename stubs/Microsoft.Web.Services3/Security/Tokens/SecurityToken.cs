// Stand-in for WSE 3's security tokens (Microsoft.Web.Services3.Security.Tokens): SecurityToken and the WS-Security
// UsernameToken a client sends in the Security header.
namespace Microsoft.Web.Services3.Security.Tokens
{
    using System;
    using System.Security.Principal;

    public abstract class SecurityToken
    {
        /// <summary>
        /// Who the token claims to be.
        /// </summary>
        public abstract IIdentity Identity { get; }
    }

    public class UsernameToken : SecurityToken
    {
        private readonly string username;
        private readonly string password;
        private readonly IIdentity identity;

        public UsernameToken(string username, string password)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentException("The user name is empty.", "username");
            }
            this.username = username;
            this.password = password;
            this.identity = new GenericIdentity(username, "UsernameToken");
        }

        public string Username
        {
            get { return this.username; }
        }

        /// <summary>
        /// The password as the client sent it (PasswordText).
        /// </summary>
        public string Password
        {
            get { return this.password; }
        }

        public override IIdentity Identity
        {
            get { return this.identity; }
        }
    }
}
