// Stand-in for Enterprise Library Validation's ValidationResults and ValidationResult
// (Microsoft.Practices.EnterpriseLibrary.Validation).
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    using System.Collections;
    using System.Collections.Generic;

    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> results = new List<ValidationResult>();

        public bool IsValid
        {
            get { return this.results.Count == 0; }
        }

        public int Count
        {
            get { return this.results.Count; }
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
    /// Unlike the library's ValidationResult, this one holds no Validator and no nested results,
    /// and its constructor takes no validator argument.
    /// </summary>
    public class ValidationResult
    {
        private readonly string message;
        private readonly object target;
        private readonly string key;
        private readonly string tag;

        public ValidationResult(string message, object target, string key, string tag)
        {
            this.message = message;
            this.target = target;
            this.key = key;
            this.tag = tag;
        }

        public string Message
        {
            get { return this.message; }
        }

        /// <summary>
        /// The name of the property that failed.
        /// </summary>
        public string Key
        {
            get { return this.key; }
        }

        public object Target
        {
            get { return this.target; }
        }

        public string Tag
        {
            get { return this.tag; }
        }
    }

    public enum CompositionType
    {
        And,
        Or
    }
}
