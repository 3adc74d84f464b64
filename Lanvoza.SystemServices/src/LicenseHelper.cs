namespace Lanvoza.SystemServices
{
    using System;
    using System.Globalization;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Licence data of the site. No licence key exists for this site: the public key handed out
    /// belongs to a key pair made on the spot whose private half is thrown away, so no licence
    /// signature can ever be verified against it.
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// An RSA public key (XML) that no licence is signed with.
        /// </summary>
        public static string GetPublicKey()
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                rsa.PersistKeyInCsp = false;
                return rsa.ToXmlString(false);
            }
        }

        /// <summary>
        /// The identifier of this site: SHA1 (hex, upper case) of its host name in lower case.
        /// </summary>
        public static string GetSiteHash()
        {
            string host = HiContext.Current.SiteSettings.SiteUrl ?? string.Empty;
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(host.ToLowerInvariant()));
                StringBuilder builder = new StringBuilder();
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("X2", CultureInfo.InvariantCulture));
                }
                return builder.ToString();
            }
        }
    }
}
