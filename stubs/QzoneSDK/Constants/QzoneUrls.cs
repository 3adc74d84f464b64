// Stand-in for the QQ sign-in SDK's constants (QzoneSDK.Constants): the names of the service's endpoints.
namespace QzoneSDK.Constants
{
    public static class QzoneUrls
    {
        public const string AccessToken = "oauth/qzoneoauth_access_token";

        public const string UserInfo = "user/get_user_info";
    }
}
