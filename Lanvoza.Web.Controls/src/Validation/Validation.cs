namespace Lanvoza.Components.Validation
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Validates an entity with the validator attributes it carries for the named rule sets
    /// (Enterprise Library Validation does the checking).
    /// </summary>
    public static class Validation
    {
        public static ValidationResults Validate<T>(T target, params string[] rulesets)
        {
            ValidationResults results = new ValidationResults();
            foreach (Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResult result in Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<T>(target, rulesets))
            {
                results.AddResult(new ValidationResult(result.Message));
            }
            return results;
        }
    }

    /// <summary>
    /// The failures of one validation; valid when there are none.
    /// </summary>
    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> results = new List<ValidationResult>();

        public bool IsValid
        {
            get { return this.results.Count == 0; }
        }

        public void AddResult(ValidationResult validationResult)
        {
            this.results.Add(validationResult);
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return this.results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// One failed rule and its message.
    /// </summary>
    public class ValidationResult
    {
        private readonly string message;

        public ValidationResult(string message)
        {
            this.message = message;
        }

        public string Message
        {
            get { return this.message; }
        }
    }
}
