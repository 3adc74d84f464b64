/*
 * Holds one RijndaelManaged instance with a key and IV decoded from Base64, and creates only the
 * encryptor and/or decryptor the caller asked for. Encrypt and Decrypt convert between UTF-8 text
 * and Base64 cipher text. Text encrypted by one instance decrypts with any other instance made
 * from the same key and IV. Dispose releases both transforms and clears the algorithm's key.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// An AES (Rijndael) encryptor and/or decryptor over the site key (Cryptographer's)
    /// or over a given Base64 key and IV (the assistant key of the site settings). Made for the
    /// directions asked for; disposing it releases the key.
    /// </summary>
    public sealed class HiCryptographer : IDisposable
    {
        private RijndaelManaged rijndael;
        private ICryptoTransform decryptor;
        private ICryptoTransform encryptor;

        /// <summary>
        /// This form encodes Cryptographer's key and IV to Base64 only to have the other
        /// constructor decode them again.
        /// </summary>
        public HiCryptographer(bool decrypt, bool encrypt)
            : this(decrypt, encrypt, Convert.ToBase64String(Cryptographer.GetKey()), Convert.ToBase64String(Cryptographer.GetIV()))
        {
        }

        public HiCryptographer(bool decrypt, bool encrypt, string key, string iv)
        {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(iv))
            {
                throw new HiException(ExceptionType.UnknownError, "The encryption key or IV is missing; run the installer.");
            }
            this.rijndael = new RijndaelManaged();
            // Convert.FromBase64String throws FormatException on text that is not Base64. The Key
            // setter rejects lengths that are not an AES key size (16, 24 or 32 bytes).
            this.rijndael.Key = Convert.FromBase64String(key);
            this.rijndael.IV = Convert.FromBase64String(iv);
            if (decrypt)
            {
                this.decryptor = this.rijndael.CreateDecryptor();
            }
            if (encrypt)
            {
                this.encryptor = this.rijndael.CreateEncryptor();
            }
        }

        /// <summary>
        /// The Base64 cipher text of the UTF-8 text.
        /// </summary>
        public string Encrypt(string plainText)
        {
            // The direction check comes before the empty check, so even an empty string throws on
            // an instance made without encryption.
            if (this.encryptor == null)
            {
                throw new InvalidOperationException("This HiCryptographer was not made to encrypt.");
            }
            if (string.IsNullOrEmpty(plainText))
            {
                // Null and empty come back unchanged, and Decrypt does the same, so both
                // round-trip.
                return plainText;
            }
            byte[] data = Encoding.UTF8.GetBytes(plainText);
            // RijndaelManaged pads to whole 16-byte blocks by default. For example, 5 UTF-8 bytes
            // become 16 cipher bytes, which is 24 Base64 characters.
            return Convert.ToBase64String(this.encryptor.TransformFinalBlock(data, 0, data.Length));
        }

        public string Decrypt(string cipherText)
        {
            if (this.decryptor == null)
            {
                throw new InvalidOperationException("This HiCryptographer was not made to decrypt.");
            }
            if (string.IsNullOrEmpty(cipherText))
            {
                return cipherText;
            }
            byte[] data = Convert.FromBase64String(cipherText);
            return Encoding.UTF8.GetString(this.decryptor.TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>
        /// The keyed hash of the text, as Cryptographer.CreateHash.
        /// </summary>
        public static string CreateHash(string plainText)
        {
            return Cryptographer.CreateHash(plainText);
        }

        public void Dispose()
        {
            // Each field is nulled after release, so a second Dispose does nothing. Encrypt or
            // Decrypt called afterwards throws InvalidOperationException.
            if (this.encryptor != null)
            {
                this.encryptor.Dispose();
                this.encryptor = null;
            }
            if (this.decryptor != null)
            {
                this.decryptor.Dispose();
                this.decryptor = null;
            }
            if (this.rijndael != null)
            {
                this.rijndael.Clear();
                this.rijndael = null;
            }
        }
    }
}
