namespace Lanvoza.SystemServices
{
    using System;
    using System.Configuration;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Encrypts the secrets the site stores (payment keys, SMTP and FTP passwords, cards) with the
    /// AES (Rijndael, 128 bit) key and IV the installer writes as the app settings "Key" and "IV"
    /// (Base64), and makes keyed hashes with the same key.
    /// </summary>
    public static class Cryptographer
    {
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

        private static byte[] GetKey()
        {
            return ReadSetting("Key");
        }

        private static byte[] GetIV()
        {
            return ReadSetting("IV");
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
