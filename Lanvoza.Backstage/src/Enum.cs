/*
 * Lists result codes for backstage actions; in each status enum Success is 0, so an unset value
 * reads as success, specific causes count up from 1, and the catch-all error is fixed at 99.
 */
namespace Lanvoza.Backstage
{
    public enum ImageTypeActionStatus
    {
        Success,
        UnknowError = 99,
    }

    public  enum RelatedTypeActionStatus
    {
        Success,
        UnknowError = 99,
    }

    public enum CategoryActionStatus
    {
        Success,
        DuplicateName,
        DeleteForbid,
        DeleteForbidProducts,
        UpdateParentError,
        UnknowError = 99,
        /// <summary>
        /// These aliases add no new values: HaveChild and TopCategoryHasChildCategories both equal
        /// DeleteForbid (2), so callers cannot tell them apart, and a switch may use only one name
        /// per value.
        /// </summary>
        HaveChild = DeleteForbid,
        TopCategoryHasChildCategories = DeleteForbid,
        /// <summary>
        /// HaveProducts and AssociatedProducts both equal DeleteForbidProducts, which is 3.
        /// </summary>
        HaveProducts = DeleteForbidProducts,
        AssociatedProducts = DeleteForbidProducts,
        CannotUpdateParent = UpdateParentError
    }
    public enum ProductListActionStatus
    {
        Success,
        DuplicateListName,
        UnknowError = 99,
        DuplicateName = DuplicateListName
    }
    public enum ProductTempletActionStatus
    {
        Success,
        ProductTempletsInUse,
        UnknowError = 99,
    }
    public enum CustomerLookupListActionStatus
    {
        Success,
        ProductOptionsListInUse,
        UnknowError = 99,
        CustomerLookupListInUse = ProductOptionsListInUse
    }
    public enum CustomerLookupItemActionStatus
    {
        Success,
        ProductOptionsItemInUse,
        UnknowError = 99,
        IsInUse = ProductOptionsItemInUse
    }
    public enum ExtendAttributeActionStatus
    {
        Success,
        DuplicateLookupListName,
        DuplicateListItemDisplayName,
        DuplicateAttributeDisplayName,
        UnknowError = 99,
        DisplayNameDuplicate = DuplicateAttributeDisplayName
    }
    public enum GiftActionStatus
    {
        Success,
        DuplicateName,
        DuplicateSKU,
        UnknowError = 99,
        DuplicateSku = DuplicateSKU,
        /// <summary>
        /// UnknownError takes the value 99 of UnknowError, so either spelling compares equal.
        /// </summary>
        UnknownError = UnknowError
    }
    public enum ShippingModesActionStatus
    {
        Success,
        DuplicateName,
        UnknowError = 99,
        UnknownError = UnknowError
    }
    public enum SortAction
    {
        /// <summary>
        /// Desc is 0, so an unset SortAction means descending order.
        /// </summary>
        Desc,
        ASC,
    }

    public enum PromoteSalesGiftActionStatus
    {
        Success,
        DuplicateGift,
        UnknowError = 99,
    }

    public enum PromoteSalesProductActionStatus
    {
        Success,
        DuplicateProduct,
        UnknowError = 99,
    }

    public enum PromoteActionStatus
    {
        Success,
        DuplicateName,
        UnknowError = 99,
        ExcitePromoteName = DuplicateName
    }
}
