/*
 * The party acting on an order: Boss is 1 and Customer is 2.
 */
namespace Lanvoza.Common
{
    public enum OrderActionActor
    {
        Boss = 1,
        Customer = 2
    }
}
