namespace Lanvoza.Web.Validator
{
    using System.Web.UI;

    /// <summary>
    /// One rule of a ValidateTarget, checked on the value of the target's control.
    /// </summary>
    public abstract class ClientValidator
    {
        /// <summary>
        /// Shown when the rule fails.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// True when the value keeps the rule; an empty value is left to the target's Nullable.
        /// </summary>
        public abstract bool IsValid(string value);
    }
}
