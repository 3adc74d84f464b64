// Stand-in for WSE 3's UsernameTokenManager (Microsoft.Web.Services3.Security.Tokens): authenticates a UsernameToken
// by comparing its password with the one AuthenticateToken gives for the user.
namespace Microsoft.Web.Services3.Security.Tokens
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;

    public class UsernameTokenManager
    {
        public UsernameTokenManager()
        {
        }

        /// <param name="nodes">the child nodes of the manager's entry in the configuration file</param>
        public UsernameTokenManager(XmlNodeList nodes)
        {
        }

        /// <summary>
        /// Returns the password the token must carry to be authentic, or null when the user is
        /// unknown. This base class knows no users.
        /// </summary>
        protected virtual string AuthenticateToken(UsernameToken token)
        {
            return null;
        }

        /// <summary>
        /// Throws SecurityTokenException unless the token's password equals the expected one.
        /// </summary>
        public void VerifyToken(UsernameToken token)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }
            string expected = this.AuthenticateToken(token);
            if (expected == null || token.Password == null || !FixedTimeEquals(expected, token.Password))
            {
                throw new SecurityTokenException("The security token could not be authenticated.");
            }
        }

        private static bool FixedTimeEquals(string left, string right)
        {
            byte[] a;
            byte[] b;
            using (SHA256 sha = SHA256.Create())
            {
                a = sha.ComputeHash(Encoding.UTF8.GetBytes(left));
                b = sha.ComputeHash(Encoding.UTF8.GetBytes(right));
            }
            int difference = 0;
            for (int i = 0; i < a.Length; i++)
            {
                difference |= a[i] ^ b[i];
            }
            return difference == 0;
        }
    }

    [Serializable]
    public class SecurityTokenException : Exception
    {
        public SecurityTokenException(string message)
            : base(message)
        {
        }

        protected SecurityTokenException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
