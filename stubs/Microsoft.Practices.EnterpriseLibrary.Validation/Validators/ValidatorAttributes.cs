// Stand-in for Enterprise Library Validation's validator attributes (Microsoft.Practices.EnterpriseLibrary.Validation.Validators):
// NotNullValidator, StringLengthValidator, RangeValidator, RegexValidator.
namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    public enum RangeBoundaryType
    {
        Ignore,
        Inclusive,
        Exclusive
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public sealed class NotNullValidatorAttribute : ValidatorAttribute
    {
        internal override bool IsValid(object value, out string defaultMessageTemplate)
        {
            defaultMessageTemplate = Messages.NotNull;
            return value != null;
        }
    }

    /// <summary>
    /// The string's length must lie within the bounds (both inclusive). With only an upper bound
    /// the length may be anything from 0 to that bound. A null string fails.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public sealed class StringLengthValidatorAttribute : ValidatorAttribute
    {
        private readonly int lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly int upperBound;

        public StringLengthValidatorAttribute(int upperBound)
            : this(0, RangeBoundaryType.Ignore, upperBound)
        {
        }

        public StringLengthValidatorAttribute(int lowerBound, int upperBound)
            : this(lowerBound, RangeBoundaryType.Inclusive, upperBound)
        {
        }

        /// <summary>
        /// Here the upper bound is always inclusive and no boundary types can be passed in, unlike
        /// the library's StringLengthValidatorAttribute, which has a public constructor taking a
        /// RangeBoundaryType for each bound.
        /// </summary>
        private StringLengthValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
        }

        internal override bool IsValid(object value, out string defaultMessageTemplate)
        {
            defaultMessageTemplate = this.lowerBoundType == RangeBoundaryType.Ignore ? Messages.StringLengthUpper : Messages.StringLengthRange;
            string text = value as string;
            if (text == null)
            {
                return false;
            }
            return (this.lowerBoundType == RangeBoundaryType.Ignore || text.Length >= this.lowerBound) && text.Length <= this.upperBound;
        }

        internal override object[] GetMessageArguments()
        {
            return new object[] { this.lowerBound, this.upperBound };
        }
    }

    /// <summary>
    /// The value must lie between the bounds, each inclusive, exclusive or ignored as given. A null
    /// value or one that cannot be compared with the bounds fails.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public sealed class RangeValidatorAttribute : ValidatorAttribute
    {
        private readonly IComparable lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly IComparable upperBound;
        private readonly RangeBoundaryType upperBoundType;

        /// <summary>
        /// This stub takes only int bounds, unlike the library's RangeValidatorAttribute, which
        /// also has constructors for double, DateTime and string bounds.
        /// </summary>
        public RangeValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
        }

        internal override bool IsValid(object value, out string defaultMessageTemplate)
        {
            defaultMessageTemplate = Messages.Range;
            IComparable comparable = value as IComparable;
            if (comparable == null)
            {
                return false;
            }
            try
            {
                return InBound(comparable, this.lowerBound, this.lowerBoundType, 1) && InBound(comparable, this.upperBound, this.upperBoundType, -1);
            }
            catch (Exception ex)
            {
                if (ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is ArgumentException)
                {
                    return false;
                }
                throw;
            }
        }

        /// <param name="side">1 for a lower bound (value must be above it), -1 for an upper bound</param>
        private static bool InBound(IComparable value, IComparable bound, RangeBoundaryType boundType, int side)
        {
            if (boundType == RangeBoundaryType.Ignore)
            {
                return true;
            }
            object converted = Convert.ChangeType(bound, value.GetType(), CultureInfo.InvariantCulture);
            int comparison = value.CompareTo(converted) * side;
            return boundType == RangeBoundaryType.Inclusive ? comparison >= 0 : comparison > 0;
        }

        internal override object[] GetMessageArguments()
        {
            return new object[] { this.lowerBound, this.upperBound };
        }
    }

    /// <summary>
    /// The string must contain a match of the pattern. A null string fails.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public sealed class RegexValidatorAttribute : ValidatorAttribute
    {
        private readonly string pattern;

        public RegexValidatorAttribute(string pattern)
        {
            this.pattern = pattern;
        }

        internal override bool IsValid(object value, out string defaultMessageTemplate)
        {
            defaultMessageTemplate = Messages.Regex;
            string text = value as string;
            return text != null && Regex.IsMatch(text, this.pattern);
        }

        internal override object[] GetMessageArguments()
        {
            return new object[] { this.pattern };
        }
    }
}
