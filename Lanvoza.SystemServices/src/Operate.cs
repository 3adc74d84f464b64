/*
 * Operation kinds valued 100 to 103; hex 0x65–0x67 are 101–103.
 */
namespace Lanvoza.SystemServices
{
    using System.Runtime.CompilerServices;

    public enum Operate
    {
        LookOver = 100,
        Add = 0x65,
        Update = 0x66,
        Delete = 0x67
    }
}
