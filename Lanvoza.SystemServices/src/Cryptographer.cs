namespace Lanvoza.SystemServices
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web.Hosting;
    using Microsoft.Practices.EnterpriseLibrary.Security.Cryptography;

    /// <summary>
    /// Encrypts the secrets the site stores (payment keys, SMTP and FTP passwords, cards) with the
    /// AES (Rijndael, 128 bit) key and IV the installer writes as the app settings "Key" and "IV"
    /// (Base64), and makes keyed hashes with the same key. In the site the key and IV are kept in the
    /// key file ~/lanvoza.key (KeyManager's form, the key followed by the IV), which the admin's key
    /// backup and restore pages read and write; it is written from the app settings while missing.
    /// </summary>
    public static class Cryptographer
    {
        internal const string KeyFile = "~/lanvoza.key";
        private static readonly object keyLock = new object();
        private static byte[] siteKey;
        private static DateTime siteKeyTime;

        /// <summary>
        /// The Base64 cipher text of the UTF-8 text; null or empty stays as it is.
        /// </summary>
        public static string EncryptSymmetric(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return plainText;
            }
            using (RijndaelManaged rijndael = CreateRijndael())
            using (ICryptoTransform encryptor = rijndael.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// The text EncryptSymmetric encrypted; null or empty stays as it is.
        /// </summary>
        public static string DecryptSymmetric(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return cipherText;
            }
            using (RijndaelManaged rijndael = CreateRijndael())
            using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// A keyed hash (HMAC-SHA256 with the site key, Base64) of the text, used to detect that a
        /// stored value (a balance, ...) was changed outside the site.
        /// </summary>
        public static string CreateHash(string plainText)
        {
            using (HMACSHA256 hmac = new HMACSHA256(GetKey()))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(plainText ?? string.Empty)));
            }
        }

        /// <summary>
        /// True when the hash is CreateHash of the text.
        /// </summary>
        public static bool CompareHash(string plainText, string hashedText)
        {
            if (hashedText == null)
            {
                return false;
            }
            return string.Equals(CreateHash(plainText), hashedText, StringComparison.Ordinal);
        }

        private static RijndaelManaged CreateRijndael()
        {
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Key = GetKey();
            rijndael.IV = GetIV();
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            return rijndael;
        }

        internal static byte[] GetKey()
        {
            byte[] key = GetSiteKey();
            byte[] result = new byte[key.Length - 16];
            Array.Copy(key, result, result.Length);
            return result;
        }

        internal static byte[] GetIV()
        {
            byte[] key = GetSiteKey();
            byte[] result = new byte[16];
            Array.Copy(key, key.Length - 16, result, 0, 16);
            return result;
        }

        /// <summary>
        /// The key followed by the IV: the key file's, read again when it changes (a restored key);
        /// outside a site the app settings'.
        /// </summary>
        internal static byte[] GetSiteKey()
        {
            string path = HostingEnvironment.MapPath(KeyFile);
            if (path == null)
            {
                return Concat(ReadSetting("Key"), ReadSetting("IV"));
            }
            lock (keyLock)
            {
                if (!File.Exists(path))
                {
                    ProtectedKey key = ProtectedKey.CreateFromPlaintextKey(Concat(ReadSetting("Key"), ReadSetting("IV")), DataProtectionScope.CurrentUser);
                    using (FileStream file = File.Create(path))
                    {
                        KeyManager.Write(file, key.EncryptedKey, DataProtectionScope.CurrentUser);
                    }
                }
                DateTime time = File.GetLastWriteTimeUtc(path);
                if (siteKey == null || time != siteKeyTime)
                {
                    using (FileStream file = File.OpenRead(path))
                    {
                        siteKey = KeyManager.Read(file, DataProtectionScope.CurrentUser).DecryptedKey;
                    }
                    siteKeyTime = time;
                }
                return siteKey;
            }
        }

        private static byte[] Concat(byte[] key, byte[] iv)
        {
            byte[] result = new byte[key.Length + iv.Length];
            key.CopyTo(result, 0);
            iv.CopyTo(result, key.Length);
            return result;
        }

        private static byte[] ReadSetting(string name)
        {
            string value = ConfigurationManager.AppSettings[name];
            if (string.IsNullOrEmpty(value))
            {
                throw new HiException(ExceptionType.UnknownError, "The app setting " + name + " is missing; run the installer.");
            }
            return Convert.FromBase64String(value);
        }
    }
}
