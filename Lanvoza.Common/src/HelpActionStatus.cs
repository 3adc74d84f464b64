/*
 * Help operation results: Success is zero and UnknowError is 99.
 */
namespace Lanvoza.Common
{
    public enum HelpActionStatus
    {
        Success = 0,

        UnknowError = 99,
    }
}
