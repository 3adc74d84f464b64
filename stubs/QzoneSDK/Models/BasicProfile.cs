// Stand-in for the QQ sign-in SDK's profile model (QzoneSDK.Models.BasicProfile): the account's basic profile as the
// service's JSON gives it.
namespace QzoneSDK.Models
{
    public class BasicProfile
    {
        public string Nickname { get; set; }
    }
}
