namespace Lanvoza.Web.Validator
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// The value's length lies between LowerBound and UpperBound (0 means no bound) and, when
    /// Regex is set, the whole value matches it.
    /// </summary>
    public class InputStringClientValidator : ClientValidator
    {
        public int LowerBound { get; set; }

        public int UpperBound { get; set; }

        public string Regex { get; set; }

        public override bool IsValid(string value)
        {
            string text = value ?? string.Empty;
            if ((this.LowerBound > 0) && (text.Length < this.LowerBound))
            {
                return false;
            }
            if ((this.UpperBound > 0) && (text.Length > this.UpperBound))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Regex) && !System.Text.RegularExpressions.Regex.IsMatch(text, "^(?:" + this.Regex + ")$"))
            {
                return false;
            }
            return true;
        }
    }
}
