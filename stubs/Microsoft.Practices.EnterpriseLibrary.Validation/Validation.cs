// Stand-in for Enterprise Library Validation Application Block (Microsoft.Practices.EnterpriseLibrary.Validation):
// Validation.Validate<T> checks the public properties of T against the validator attributes placed on them.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    public static class Validation
    {
        /// <summary>
        /// Validates with the attributes of the default rule set (those that name no Ruleset).
        /// </summary>
        public static ValidationResults Validate<T>(T target)
        {
            return Validate<T>(target, new string[0]);
        }

        /// <summary>
        /// Validates with the attributes of each named rule set; with no name given, the default
        /// rule set is used.
        /// </summary>
        public static ValidationResults Validate<T>(T target, params string[] rulesets)
        {
            ValidationResults results = new ValidationResults();
            if (rulesets == null || rulesets.Length == 0)
            {
                rulesets = new string[] { string.Empty };
            }
            if (target == null)
            {
                results.AddResult(new ValidationResult(Messages.TargetNull, null, null, null));
                return results;
            }
            Type targetType = typeof(T);
            foreach (string ruleset in rulesets)
            {
                // Only public readable properties are checked here, although the attributes also
                // allow fields; the library's Validation also applies validator attributes on
                // public fields and on parameterless methods, and runs [SelfValidation] methods.
                foreach (PropertyInfo property in targetType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    {
                        continue;
                    }
                    ValidateProperty(target, property, ruleset ?? string.Empty, results);
                }
            }
            return results;
        }

        private static void ValidateProperty(object target, PropertyInfo property, string ruleset, ValidationResults results)
        {
            List<ValidatorAttribute> validators = new List<ValidatorAttribute>();
            IgnoreNullsAttribute ignoreNulls = null;
            ValidatorCompositionAttribute composition = null;
            foreach (BaseValidationAttribute attribute in Attribute.GetCustomAttributes(property, typeof(BaseValidationAttribute), true))
            {
                if (!string.Equals(attribute.Ruleset ?? string.Empty, ruleset, StringComparison.Ordinal))
                {
                    continue;
                }
                if (attribute is IgnoreNullsAttribute)
                {
                    ignoreNulls = (IgnoreNullsAttribute)attribute;
                }
                else if (attribute is ValidatorCompositionAttribute)
                {
                    composition = (ValidatorCompositionAttribute)attribute;
                }
                else if (attribute is ValidatorAttribute)
                {
                    validators.Add((ValidatorAttribute)attribute);
                }
            }
            if (validators.Count == 0)
            {
                return;
            }

            object value = property.GetValue(target, null);
            string key = property.Name;
            if (value == null && ignoreNulls != null)
            {
                return;
            }

            // Each failing validator gives its own message unless the property's composition or
            // IgnoreNulls attribute carries one message for the whole property.
            List<ValidationResult> failures = new List<ValidationResult>();
            foreach (ValidatorAttribute validator in validators)
            {
                string message;
                if (!validator.IsValid(value, out message))
                {
                    failures.Add(new ValidationResult(validator.FormatMessage(message, value, key), target, key, validator.Tag));
                }
            }
            bool valid = (composition != null && composition.CompositionType == CompositionType.Or)
                ? failures.Count < validators.Count
                : failures.Count == 0;
            if (valid)
            {
                return;
            }

            BaseValidationAttribute messageOwner = null;
            if (composition != null && composition.HasMessageTemplate)
            {
                messageOwner = composition;
            }
            else if (ignoreNulls != null && ignoreNulls.HasMessageTemplate)
            {
                messageOwner = ignoreNulls;
            }
            if (messageOwner != null)
            {
                results.AddResult(new ValidationResult(messageOwner.FormatMessage(null, value, key), target, key, messageOwner.Tag));
            }
            else if (composition != null && composition.CompositionType == CompositionType.Or && failures.Count > 1)
            {
                List<string> messages = new List<string>();
                foreach (ValidationResult failure in failures)
                {
                    messages.Add(failure.Message);
                }
                results.AddResult(new ValidationResult(string.Join(Messages.OrSeparator, messages.ToArray()), target, key, null));
            }
            else
            {
                foreach (ValidationResult failure in failures)
                {
                    results.AddResult(failure);
                }
            }
        }
    }
}
