/*
 * Region operation results; OtherError and UnDelete reuse the values of UnknowError and
 * DeleteForbid.
 */
namespace Lanvoza.Common
{
    public enum RegionsActionStatus
    {
        Success,
        DuplicateRegionName,
        DeleteForbid,
        UnknowError = 99,
        OtherError = UnknowError,
        UnDelete = DeleteForbid
    }
}
