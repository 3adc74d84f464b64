/*
 * Authenticates web-service username tokens against the site's user store. Only an administrator
 * account is checked: its token password is decrypted with the site's assistant key and IV, and
 * the result is handed to the user validator.
 */
namespace Lanvoza.Web.Site
{
    using Lanvoza.SystemServices;
    using Microsoft.Web.Services3.Security.Tokens;
    using System.Web;
    using System.Xml;

    public class HiUsernameTokenManager : UsernameTokenManager
    {
        public HiUsernameTokenManager()
        {
        }

        public HiUsernameTokenManager(XmlNodeList nodes) : base(nodes)
        {
        }

        /// <summary>
        /// The token password is treated as ciphertext. On success the method returns that same
        /// value. On every other outcome it returns a hash of it instead, which covers an unknown
        /// user, a non-administrator, a failed validation or any exception.
        /// </summary>
        protected override string AuthenticateToken(UsernameToken token)
        {
            Lanvoza.SystemServices.LoginUserStatus none;
            try
            {
                User user = Users.GetUser(0, ((Microsoft.Web.Services3.Security.Tokens.SecurityToken)token).Identity.Name, false);

                if ((user != null) && user.IsAdministrator)
                {
                    HiContext context = HiContext.Current;
                    using (HiCryptographer cryptographer = new HiCryptographer(true, false, context.SiteSettings.AssistantKey, context.SiteSettings.AssistantIv))
                    {
                        // The decrypted value is placed on the loaded user object so that
                        // ValidUser checks it.
                        user.Password = cryptographer.Decrypt(token.Password);
                    }
                    none = Users.ValidUser(user);
                }
                else
                {
                    none = Lanvoza.SystemServices.LoginUserStatus.None;
                }

            }
            catch
            {
                none = Lanvoza.SystemServices.LoginUserStatus.None;
            }
            if (none == Lanvoza.SystemServices.LoginUserStatus.Success)
            {
                return token.Password;
            }
            return HiCryptographer.CreateHash(token.Password);
        }
    }
}
