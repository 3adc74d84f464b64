/*
 * Affiche operation results: Success is zero and UnknowError is 99.
 */
namespace Lanvoza.Common
{
    public enum AfficheActionStatus
    {
        Success = 0,
        UnknowError = 99,
    }

}
