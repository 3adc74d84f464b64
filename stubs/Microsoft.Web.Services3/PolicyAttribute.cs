// Stand-in for WSE 3's PolicyAttribute (Microsoft.Web.Services3.PolicyAttribute): names the security policy a web
// service class requires. PolicySoapExtension enforces it: a request must carry a WS-Security UsernameToken that the
// configured UsernameTokenManager authenticates.
namespace Microsoft.Web.Services3
{
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class PolicyAttribute : Attribute
    {
        private readonly string policyName;

        public PolicyAttribute(string policyName)
        {
            if (string.IsNullOrEmpty(policyName))
            {
                throw new ArgumentException("The policy name is empty.", "policyName");
            }
            this.policyName = policyName;
        }

        public string PolicyName
        {
            get { return this.policyName; }
        }
    }
}
