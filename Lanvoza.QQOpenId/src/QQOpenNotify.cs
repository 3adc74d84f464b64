/*
 * Finishes a Qzone OAuth callback and reports the outcome to the base notifier. The constructor
 * copies the request parameters into a sorted dictionary. Verify reads the verifier from that
 * dictionary, the request token from cookies and the partner credentials from the configuration
 * XML. It swaps these for an access token and fetches the profile to set a nickname cookie, then
 * calls OnAuthenticated with the open id or OnFailed.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Web;
using QzoneSDK;
using QzoneSDK.Constants;
using QzoneSDK.Models;
using QzoneSDK.Tools;
using System.Xml;
using System.Xml.XPath;

namespace Lanvoza.QQOpenId
{
    public class QQOpenNotify : API.OpenIdNotify
    {
        /// <summary>
        /// Names of the cookies read for the request token and secret and written for the nickname.
        /// </summary>
        private readonly string NickName = "NickName";
        private readonly string ReqKey = "TokenKey";
        private readonly string ReqSecret = "TokenSecret";
        private NameValueCollection paramets;
        private readonly SortedDictionary<string, string> parameters;
        public QQOpenNotify(NameValueCollection _parameters)
        {
            this.paramets = _parameters;
            this.parameters = new SortedDictionary<string, string>();
            string[] allKeys = _parameters.AllKeys;
            for (int i = 0; i < allKeys.Length; i++)
            {
                this.parameters.Add(allKeys[i], _parameters[allKeys[i]]);
            }
            // Remove does nothing when a key is absent, so requests without these two keys are
            // handled the same way.
            this.parameters.Remove("HIGW");
            this.parameters.Remove("HITO");
        }
        public override void Verify(int timeout, string configXml)
        {
            bool verified = false;
            string msg = "验证失败";
            XmlDocument xmldoc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities named in
            // the configuration.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(configXml);
            string openID = string.Empty;
            // A callback that carries no oauth_vericode at all is reported through OnFailed.
            if (parameters.ContainsKey("oauth_vericode") && parameters["oauth_vericode"] != null)
            {
                HttpCookie cookie = HttpContext.Current.Request.Cookies[ReqKey];
                // A missing cookie is replaced by an empty one, so the token value passed on is
                // null instead of causing an exception.
                if (cookie == null) cookie = new HttpCookie(ReqKey);
                string reqKey = cookie.Value;
                HttpCookie cookieSecret = HttpContext.Current.Request.Cookies[ReqSecret];
                if (cookieSecret == null) cookieSecret = new HttpCookie(ReqSecret);
                string reqSecret = cookieSecret.Value;
                string verifier = parameters["oauth_vericode"];
                string partner = xmldoc.FirstChild.SelectSingleNode("Partner").InnerText;
                string key = xmldoc.FirstChild.SelectSingleNode("Key").InnerText;
                try
                {
                    // The first Qzone object trades the request token and verifier for an access
                    // token. The second uses that token and its open id to make the authorized
                    // profile call.
                    Qzone accessToken = new Qzone(partner, key, reqKey, reqSecret, verifier, false, "");
                    Qzone qzone = new Qzone(partner, key, accessToken.OAuthTokenKey, accessToken.OAuthTokenSecret, string.Empty, true, accessToken.OpenID);
                    string profileJson = qzone.GetCurrentUser();
                    // The profile JSON is mapped onto BasicProfile. A null result only skips the
                    // nickname cookie and does not fail verification.
                    var basicProfile = (BasicProfile)Jayrock.Json.Conversion.JsonConvert.Import(typeof(BasicProfile), profileJson);
                    if (null != basicProfile)
                    {
                        string nickName = basicProfile.Nickname;
                        HttpCookie cookieNickName = HttpContext.Current.Request.Cookies[NickName];
                        if (cookieNickName == null) cookieNickName = new HttpCookie(NickName);
                        cookieNickName.Value = nickName;
                        // The nickname cookie lasts one hour, measured from the server's local
                        // time.
                        cookieNickName.Expires = DateTime.Now.AddHours(1);
                        HttpContext.Current.Response.Cookies.Add(cookieNickName);
                    }
                    openID = qzone.OpenID;
                    verified = true;
                }
                catch
                {
                    // Any exception from the token exchange, the profile request or the JSON
                    // import ends here and is reported through OnFailed.
                    verified = false;
                }
            }
            if (verified)
            {
                this.OnAuthenticated(openID);
            }
            else
            {
                this.OnFailed(msg);
            }
        }
    }
}
