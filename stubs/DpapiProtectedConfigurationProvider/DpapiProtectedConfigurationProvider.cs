// Stand-in for the .NET Framework's DPAPI protected-configuration provider (System.Configuration.
// DpapiProtectedConfigurationProvider, the "DataProtectionConfigurationProvider" of machine.config), which Mono
// declares but leaves unimplemented. It encrypts a configuration section the way DPAPI does, through
// System.Security.Cryptography.ProtectedData (Mono implements it with a key pair kept in the machine's or the user's
// key store): useMachineProtection="true" (the default) ties the text to this machine, false to the current user;
// keyEntropy is the optional entropy. site/web.config registers it under the name DataProtectionConfigurationProvider.
namespace DataProtectionConfiguration
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;

    public class DpapiProtectedConfigurationProvider : ProtectedConfigurationProvider
    {
        private bool useMachineProtection = true;
        private byte[] entropy;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            string machine = config == null ? null : config["useMachineProtection"];
            if (!string.IsNullOrEmpty(machine))
            {
                this.useMachineProtection = bool.Parse(machine);
            }
            string keyEntropy = config == null ? null : config["keyEntropy"];
            this.entropy = string.IsNullOrEmpty(keyEntropy) ? null : Encoding.Unicode.GetBytes(keyEntropy);
            // On Mono the save that writes a protected section would also drop what it did not change.
            UnchangedSectionsKeeper.Register();
        }

        /// <summary>
        /// The section's XML, encrypted: &lt;EncryptedData&gt;&lt;CipherData&gt;&lt;CipherValue&gt;base64&lt;/CipherValue&gt;...
        /// </summary>
        public override XmlNode Encrypt(XmlNode node)
        {
            byte[] clear = Encoding.UTF8.GetBytes(node.OuterXml);
            byte[] cipher = ProtectedData.Protect(clear, this.entropy, this.Scope);
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            document.LoadXml("<EncryptedData><CipherData><CipherValue>" + Convert.ToBase64String(cipher) + "</CipherValue></CipherData></EncryptedData>");
            return document.DocumentElement;
        }

        public override XmlNode Decrypt(XmlNode encryptedNode)
        {
            // .NET hands in the EncryptedData element, Mono the section element around it.
            XmlNode value = encryptedNode.SelectSingleNode("descendant-or-self::EncryptedData/CipherData/CipherValue");
            if (value == null)
            {
                throw new ConfigurationErrorsException("The section holds no EncryptedData/CipherData/CipherValue to decrypt.");
            }
            byte[] clear = ProtectedData.Unprotect(Convert.FromBase64String(value.InnerText.Trim()), this.entropy, this.Scope);
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            document.LoadXml(Encoding.UTF8.GetString(clear));
            return document.DocumentElement;
        }

        private DataProtectionScope Scope
        {
            get { return this.useMachineProtection ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser; }
        }
    }
}
