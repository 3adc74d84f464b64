/*
 * Payment mode results. PaymentQuantityLimit equals OutofNumber (2), and OtherError and
 * UnknownError both equal UnknowError (0x63, that is 99).
 */
namespace Lanvoza.Common
{
    public enum PaymentModeActionStatus
    {
        Success = 0x0,
        DuplicateName = 0x1,
        OutofNumber = 0x2,
        /// <summary>
        /// 支付方式数量已达上限（同 OutofNumber）
        /// </summary>
        PaymentQuantityLimit = OutofNumber,
        UnknowError = 0x63,
        OtherError = UnknowError,
        UnknownError = UnknowError
    }
}
