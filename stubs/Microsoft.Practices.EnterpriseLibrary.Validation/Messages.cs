// Default messages of the Enterprise Library Validation stand-in (Microsoft.Practices.EnterpriseLibrary.Validation),
// used where an attribute names no message template.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    internal static class Messages
    {
        internal const string TargetNull = "要验证的对象为空。";
        internal const string OrSeparator = " 或 ";
        internal const string NotNull = "{1} 不能为空。";
        internal const string StringLengthRange = "{1} 的长度必须在 {3} 到 {4} 个字符之间。";
        internal const string StringLengthUpper = "{1} 的长度不能超过 {4} 个字符。";
        internal const string Range = "{1} 的值必须在 {3} 到 {4} 之间。";
        internal const string Regex = "{1} 的格式不正确。";
    }
}
