// Stand-in for the QQ sign-in SDK's request tools (QzoneSDK.Tools): the QQ sign-in service cannot be reached from
// here, so every request to it fails; nothing is answered in its place.
namespace QzoneSDK.Tools
{
    using System.Collections.Generic;
    using System.Net;

    public static class QzoneConnector
    {
        /// <summary>
        /// Would send the parameters to the endpoint and return the reply's body.
        /// </summary>
        public static string Request(string endpoint, IDictionary<string, string> parameters)
        {
            throw new WebException("QQ 登录服务（" + endpoint + "）在此无法访问。", WebExceptionStatus.ConnectFailure);
        }
    }
}
