/*
 * Data types an attribute can hold, numbered zero through four.
 */
namespace Lanvoza.Common
{
    using System;

    public enum AttributeDataTypes
    {
        Integer,
        LookupItem,
        String,
        Boolean,
        Memo
    }
}
