/*
 * Result codes for shipping address writes; DuplicateName and UnknownError alias existing values.
 */
namespace Lanvoza.Business
{
	public enum ShippingAddressActionStatus
	{
		Success = 0,
		DuplicateRegion = 1,
		UnknowError = 99,
		DuplicateName = DuplicateRegion,
		UnknownError = UnknowError
	}
}
