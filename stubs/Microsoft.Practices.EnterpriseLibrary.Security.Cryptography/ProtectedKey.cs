// Stand-in for Enterprise Library Cryptography's ProtectedKey (Microsoft.Practices.EnterpriseLibrary.Security.Cryptography):
// a symmetric key held encrypted by DPAPI (System.Security.Cryptography.ProtectedData).
namespace Microsoft.Practices.EnterpriseLibrary.Security.Cryptography
{
    using System;
    using System.Security.Cryptography;

    public class ProtectedKey
    {
        private readonly byte[] encryptedKey;
        private readonly DataProtectionScope protectionScope;

        private ProtectedKey(byte[] encryptedKey, DataProtectionScope protectionScope)
        {
            this.encryptedKey = encryptedKey;
            this.protectionScope = protectionScope;
        }

        internal static ProtectedKey CreateFromEncryptedKey(byte[] encryptedKey, DataProtectionScope dataProtectionScope)
        {
            if (encryptedKey == null)
            {
                throw new ArgumentNullException("encryptedKey");
            }
            return new ProtectedKey((byte[])encryptedKey.Clone(), dataProtectionScope);
        }

        public static ProtectedKey CreateFromPlaintextKey(byte[] plaintextKey, DataProtectionScope dataProtectionScope)
        {
            if (plaintextKey == null)
            {
                throw new ArgumentNullException("plaintextKey");
            }
            return new ProtectedKey(ProtectedData.Protect(plaintextKey, null, dataProtectionScope), dataProtectionScope);
        }

        /// <summary>
        /// The key as DPAPI protected it.
        /// </summary>
        public byte[] EncryptedKey
        {
            get { return (byte[])this.encryptedKey.Clone(); }
        }

        /// <summary>
        /// The plain key; only the account (CurrentUser) or machine (LocalMachine) that protected it
        /// can read it. DPAPI opens a key of either scope whichever is asked for; Mono's ProtectedData
        /// only the scope asked for, so the other is tried next.
        /// </summary>
        public byte[] DecryptedKey
        {
            get
            {
                try
                {
                    return ProtectedData.Unprotect(this.encryptedKey, null, this.protectionScope);
                }
                catch (CryptographicException)
                {
                    DataProtectionScope other = this.protectionScope == DataProtectionScope.CurrentUser ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser;
                    return ProtectedData.Unprotect(this.encryptedKey, null, other);
                }
            }
        }
    }
}
