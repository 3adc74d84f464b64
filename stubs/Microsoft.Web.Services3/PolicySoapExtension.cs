// Stand-in for the part of WSE 3 that enforces a PolicyAttribute on an ASP.NET web service (Microsoft.Web.Services3).
// Registered in web.config under system.web/webServices/soapExtensionTypes, it checks each request to a service class
// marked [Policy]: the WS-Security header must hold a UsernameToken with a PasswordText password that the configured
// UsernameTokenManager accepts; otherwise the request is answered with a SOAP fault.
namespace Microsoft.Web.Services3
{
    using System;
    using System.IO;
    using System.Web.Services.Protocols;
    using System.Xml;
    using Microsoft.Web.Services3.Configuration;
    using Microsoft.Web.Services3.Security.Tokens;

    public class PolicySoapExtension : SoapExtension
    {
        private const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string PasswordTextType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";

        private PolicyAttribute policy;
        private Stream wireStream;
        private Stream workStream;

        public override object GetInitializer(Type serviceType)
        {
            return Attribute.GetCustomAttribute(serviceType, typeof(PolicyAttribute), true);
        }

        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return null;
        }

        public override void Initialize(object initializer)
        {
            this.policy = initializer as PolicyAttribute;
        }

        public override Stream ChainStream(Stream stream)
        {
            this.wireStream = stream;
            this.workStream = new MemoryStream();
            return this.workStream;
        }

        public override void ProcessMessage(SoapMessage message)
        {
            switch (message.Stage)
            {
                case SoapMessageStage.BeforeDeserialize:
                    Copy(this.wireStream, this.workStream);
                    this.workStream.Position = 0;
                    // Here only the presence of [Policy] counts and the policy it names is never
                    // looked at, whereas WSE 3 applies the assertions of that named policy from
                    // its policy file.
                    if (this.policy != null && message is SoapServerMessage)
                    {
                        UsernameToken token = ReadUsernameToken(this.workStream);
                        this.workStream.Position = 0;
                        try
                        {
                            WebServicesConfiguration.UsernameTokenManager.VerifyToken(token);
                        }
                        catch (SecurityTokenException ex)
                        {
                            throw Fault(ex.Message);
                        }
                    }
                    break;
                case SoapMessageStage.AfterDeserialize:
                    // The Security header is handled here, so the service need not understand it.
                    foreach (SoapHeader header in message.Headers)
                    {
                        SoapUnknownHeader unknown = header as SoapUnknownHeader;
                        if (unknown != null && unknown.Element != null && unknown.Element.LocalName == "Security" && unknown.Element.NamespaceURI == WsseNamespace)
                        {
                            unknown.DidUnderstand = true;
                        }
                    }
                    break;
                case SoapMessageStage.AfterSerialize:
                    Copy(this.workStream, this.wireStream);
                    break;
            }
        }

        private static void Copy(Stream from, Stream to)
        {
            if (from.CanSeek)
            {
                from.Position = 0;
            }
            from.CopyTo(to);
            to.Flush();
        }

        private static UsernameToken ReadUsernameToken(Stream envelope)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.Load(envelope);
            }
            catch (XmlException)
            {
                throw Fault("The request is not well-formed XML.");
            }
            XmlNamespaceManager names = new XmlNamespaceManager(document.NameTable);
            names.AddNamespace("wsse", WsseNamespace);
            XmlElement token = document.SelectSingleNode("/*[local-name()='Envelope']/*[local-name()='Header']/wsse:Security/wsse:UsernameToken", names) as XmlElement;
            if (token == null)
            {
                throw Fault("The request carries no UsernameToken in its Security header.");
            }
            XmlElement username = token.SelectSingleNode("wsse:Username", names) as XmlElement;
            XmlElement password = token.SelectSingleNode("wsse:Password", names) as XmlElement;
            if (username == null || string.IsNullOrEmpty(username.InnerText) || password == null)
            {
                throw Fault("The UsernameToken has no user name or no password.");
            }
            string passwordType = password.GetAttribute("Type");
            // WSE 3 also accepts a hashed PasswordDigest password in a UsernameToken; this stub
            // turns down every password type but PasswordText.
            if (!string.IsNullOrEmpty(passwordType) && passwordType != PasswordTextType)
            {
                throw Fault("Only a PasswordText password is accepted.");
            }
            return new UsernameToken(username.InnerText, password.InnerText);
        }

        private static SoapException Fault(string message)
        {
            return new SoapException(message, new XmlQualifiedName("FailedAuthentication", WsseNamespace));
        }
    }
}
