namespace Lanvoza.Components.Validation
{
    using Lanvoza.Components.Validation.Validators;

    /// <summary>
    /// Makes the validator of a type: it checks the validator attributes the type carries.
    /// </summary>
    public static class ValidationFactory
    {
        /// <summary>
        /// The validator of T for the default rule set (the attributes that name no rule set).
        /// </summary>
        public static Validator<T> CreateValidator<T>()
        {
            return new AttributeValidator<T>(new string[0]);
        }
    }

    /// <summary>
    /// Validates objects of type T; one validator may check any number of objects.
    /// </summary>
    public abstract class Validator<T>
    {
        public abstract ValidationResults Validate(T target);
    }
}
