// Stand-in for the QQ sign-in SDK's Qzone client (QzoneSDK.Qzone). The QQ sign-in service cannot be reached from
// here: every call that would go to it fails through QzoneSDK.Tools.QzoneConnector, so nobody is ever signed in.
namespace QzoneSDK
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Web;
    using QzoneSDK.Constants;
    using QzoneSDK.Tools;

    public class Qzone
    {
        private readonly string consumerKey;
        private string oauthTokenKey;
        private string oauthTokenSecret;
        private string openID;

        /// <summary>
        /// With isAccessToken false, the request token and the verification code QQ returned are
        /// exchanged for an access token and the account's OpenID. With isAccessToken true, the
        /// given token is already an access token of the account openId.
        /// </summary>
        public Qzone(string consumerKey, string consumerSecret, string oauthTokenKey, string oauthTokenSecret, string verifier, bool isAccessToken, string openId)
        {
            if (string.IsNullOrEmpty(consumerKey))
            {
                throw new ArgumentException("The application key is empty.", "consumerKey");
            }
            if (string.IsNullOrEmpty(consumerSecret))
            {
                throw new ArgumentException("The application secret is empty.", "consumerSecret");
            }
            if (string.IsNullOrEmpty(oauthTokenKey) || string.IsNullOrEmpty(oauthTokenSecret))
            {
                throw new ArgumentException("The OAuth token or its secret is empty.", "oauthTokenKey");
            }
            this.consumerKey = consumerKey;
            if (isAccessToken)
            {
                if (string.IsNullOrEmpty(openId))
                {
                    throw new ArgumentException("The OpenID of the access token is empty.", "openId");
                }
                this.oauthTokenKey = oauthTokenKey;
                this.oauthTokenSecret = oauthTokenSecret;
                this.openID = openId;
                return;
            }
            if (string.IsNullOrEmpty(verifier))
            {
                throw new ArgumentException("The verification code is empty.", "verifier");
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("oauth_consumer_key", this.consumerKey);
            parameters.Add("oauth_token", oauthTokenKey);
            parameters.Add("oauth_vericode", verifier);
            NameValueCollection reply = HttpUtility.ParseQueryString(QzoneConnector.Request(QzoneUrls.AccessToken, parameters));
            this.oauthTokenKey = reply["oauth_token"];
            this.oauthTokenSecret = reply["oauth_token_secret"];
            this.openID = reply["openid"];
        }

        public string OAuthTokenKey
        {
            get { return this.oauthTokenKey; }
        }

        public string OAuthTokenSecret
        {
            get { return this.oauthTokenSecret; }
        }

        public string OpenID
        {
            get { return this.openID; }
        }

        /// <summary>
        /// The signed-in account's basic profile as JSON.
        /// </summary>
        public string GetCurrentUser()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("oauth_consumer_key", this.consumerKey);
            parameters.Add("oauth_token", this.oauthTokenKey);
            parameters.Add("openid", this.openID);
            parameters.Add("format", "json");
            return QzoneConnector.Request(QzoneUrls.UserInfo, parameters);
        }
    }
}
