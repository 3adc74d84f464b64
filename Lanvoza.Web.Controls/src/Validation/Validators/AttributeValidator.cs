namespace Lanvoza.Components.Validation.Validators
{
    /// <summary>
    /// Validates with the validator attributes T carries for the given rule sets (Enterprise
    /// Library Validation does the checking, through Validation.Validate).
    /// </summary>
    public class AttributeValidator<T> : Validator<T>
    {
        private readonly string[] rulesets;

        public AttributeValidator(string[] rulesets)
        {
            this.rulesets = rulesets ?? new string[0];
        }

        public override ValidationResults Validate(T target)
        {
            return Validation.Validate<T>(target, this.rulesets);
        }
    }
}
