/*
 * Present kinds: All is 1, and Single follows as 2.
 */
namespace Lanvoza.Common
{
    using System;

    public enum PresentType
    {
        All = 1,
        Single
    }
}
