// Stand-in for Enterprise Library Cryptography's KeyManager (Microsoft.Practices.EnterpriseLibrary.Security.Cryptography):
// reads and writes DPAPI-protected key files and archives a key under a password (PBKDF2, AES, HMAC-SHA256).
namespace Microsoft.Practices.EnterpriseLibrary.Security.Cryptography
{
    using System;
    using System.IO;
    using System.Security.Cryptography;

    /// <summary>
    /// Unlike the library's KeyManager, this stub has no overload that reads a key file by path;
    /// only the Stream-based Read is given.
    /// </summary>
    public static class KeyManager
    {
        private const int KeyFileVersion = 1;
        private const int ArchiveVersion = 1;
        private const int SaltLength = 16;
        private const int Iterations = 10000;
        private const int MacLength = 32;

        /// <summary>
        /// Writes a key file: a version number, then the DPAPI-protected key.
        /// </summary>
        public static void Write(Stream outputStream, byte[] encryptedKey, DataProtectionScope dpapiProtectionScope)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }
            if (encryptedKey == null)
            {
                throw new ArgumentNullException("encryptedKey");
            }
            BinaryWriter writer = new BinaryWriter(outputStream);
            writer.Write(KeyFileVersion);
            writer.Write(encryptedKey.Length);
            writer.Write(encryptedKey);
            writer.Flush();
        }

        /// <summary>
        /// Reads a key file written by Write; the key opens only under the scope it was protected with.
        /// </summary>
        public static ProtectedKey Read(Stream inputStream, DataProtectionScope dpapiProtectionScope)
        {
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }
            BinaryReader reader = new BinaryReader(inputStream);
            if (reader.ReadInt32() != KeyFileVersion)
            {
                throw new CryptographicException("The key file has an unknown format.");
            }
            byte[] encryptedKey = ReadBlock(reader);
            return ProtectedKey.CreateFromEncryptedKey(encryptedKey, dpapiProtectionScope);
        }

        /// <summary>
        /// Writes the plain key encrypted under the password, so it can be restored on another
        /// machine or account.
        /// </summary>
        public static void ArchiveKey(Stream outputStream, ProtectedKey keyToArchive, string passphrase)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }
            if (keyToArchive == null)
            {
                throw new ArgumentNullException("keyToArchive");
            }
            if (string.IsNullOrEmpty(passphrase))
            {
                throw new ArgumentException("The passphrase is empty.", "passphrase");
            }
            byte[] plainKey = keyToArchive.DecryptedKey;
            try
            {
                byte[] salt = new byte[SaltLength];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(salt);
                }
                byte[] encryptionKey;
                byte[] macKey;
                DeriveKeys(passphrase, salt, out encryptionKey, out macKey);
                byte[] iv;
                byte[] cipherText;
                using (Aes aes = Aes.Create())
                {
                    aes.Key = encryptionKey;
                    aes.GenerateIV();
                    iv = aes.IV;
                    using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    {
                        cipherText = encryptor.TransformFinalBlock(plainKey, 0, plainKey.Length);
                    }
                }
                byte[] mac = ComputeMac(macKey, salt, iv, cipherText);

                BinaryWriter writer = new BinaryWriter(outputStream);
                writer.Write(ArchiveVersion);
                WriteBlock(writer, salt);
                WriteBlock(writer, iv);
                WriteBlock(writer, cipherText);
                WriteBlock(writer, mac);
                writer.Flush();
            }
            finally
            {
                Array.Clear(plainKey, 0, plainKey.Length);
            }
        }

        /// <summary>
        /// Reads an archive written by ArchiveKey and protects the key with DPAPI under the given
        /// scope. A wrong password or a changed archive throws CryptographicException.
        /// </summary>
        public static ProtectedKey RestoreKey(Stream inputStream, string passphrase, DataProtectionScope protectionScope)
        {
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }
            if (string.IsNullOrEmpty(passphrase))
            {
                throw new ArgumentException("The passphrase is empty.", "passphrase");
            }
            BinaryReader reader = new BinaryReader(inputStream);
            if (reader.ReadInt32() != ArchiveVersion)
            {
                throw new CryptographicException("The key archive has an unknown format.");
            }
            byte[] salt = ReadBlock(reader);
            byte[] iv = ReadBlock(reader);
            byte[] cipherText = ReadBlock(reader);
            byte[] mac = ReadBlock(reader);

            byte[] encryptionKey;
            byte[] macKey;
            DeriveKeys(passphrase, salt, out encryptionKey, out macKey);
            if (!FixedTimeEquals(mac, ComputeMac(macKey, salt, iv, cipherText)))
            {
                throw new CryptographicException("The password is wrong or the key archive is damaged.");
            }
            byte[] plainKey;
            using (Aes aes = Aes.Create())
            {
                aes.Key = encryptionKey;
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    plainKey = decryptor.TransformFinalBlock(cipherText, 0, cipherText.Length);
                }
            }
            try
            {
                return ProtectedKey.CreateFromPlaintextKey(plainKey, protectionScope);
            }
            finally
            {
                Array.Clear(plainKey, 0, plainKey.Length);
            }
        }

        private static void DeriveKeys(string passphrase, byte[] salt, out byte[] encryptionKey, out byte[] macKey)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(passphrase, salt, Iterations))
            {
                encryptionKey = derive.GetBytes(32);
                macKey = derive.GetBytes(MacLength);
            }
        }

        private static byte[] ComputeMac(byte[] macKey, byte[] salt, byte[] iv, byte[] cipherText)
        {
            using (HMACSHA256 hmac = new HMACSHA256(macKey))
            {
                hmac.TransformBlock(salt, 0, salt.Length, null, 0);
                hmac.TransformBlock(iv, 0, iv.Length, null, 0);
                hmac.TransformFinalBlock(cipherText, 0, cipherText.Length);
                return hmac.Hash;
            }
        }

        private static bool FixedTimeEquals(byte[] left, byte[] right)
        {
            if (left.Length != right.Length)
            {
                return false;
            }
            int difference = 0;
            for (int i = 0; i < left.Length; i++)
            {
                difference |= left[i] ^ right[i];
            }
            return difference == 0;
        }

        private static void WriteBlock(BinaryWriter writer, byte[] block)
        {
            writer.Write(block.Length);
            writer.Write(block);
        }

        private static byte[] ReadBlock(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            if (length < 0 || length > 1024 * 1024)
            {
                throw new CryptographicException("The key data is damaged.");
            }
            byte[] block = reader.ReadBytes(length);
            if (block.Length != length)
            {
                throw new CryptographicException("The key data is cut short.");
            }
            return block;
        }
    }
}
