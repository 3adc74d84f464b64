// Stand-in for Enterprise Library Validation's attribute base classes (Microsoft.Practices.EnterpriseLibrary.Validation.Validators):
// rule set, message template (text or resource) and tag shared by every validation attribute.
namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Web;

    public abstract class BaseValidationAttribute : Attribute
    {
        private string ruleset = string.Empty;

        public string Ruleset
        {
            get { return this.ruleset; }
            set { this.ruleset = value ?? string.Empty; }
        }

        public string MessageTemplate { get; set; }

        public string MessageTemplateResourceName { get; set; }

        public Type MessageTemplateResourceType { get; set; }

        public string Tag { get; set; }

        internal bool HasMessageTemplate
        {
            get { return !string.IsNullOrEmpty(this.MessageTemplate) || !string.IsNullOrEmpty(this.MessageTemplateResourceName); }
        }

        /// <summary>
        /// Fills the template with {0} the value, {1} the key (property name), {2} the tag and from
        /// {3} on the attribute's own arguments (bounds, pattern).
        /// </summary>
        internal string FormatMessage(string defaultTemplate, object value, string key)
        {
            string template = this.GetMessageTemplate() ?? defaultTemplate ?? string.Empty;
            object[] own = this.GetMessageArguments();
            object[] arguments = new object[3 + own.Length];
            arguments[0] = value;
            arguments[1] = key;
            arguments[2] = this.Tag;
            own.CopyTo(arguments, 3);
            try
            {
                return string.Format(CultureInfo.CurrentCulture, template, arguments);
            }
            catch (FormatException)
            {
                return template;
            }
        }

        internal virtual object[] GetMessageArguments()
        {
            return new object[0];
        }

        private string GetMessageTemplate()
        {
            if (!string.IsNullOrEmpty(this.MessageTemplate))
            {
                return this.MessageTemplate;
            }
            if (string.IsNullOrEmpty(this.MessageTemplateResourceName))
            {
                return null;
            }
            if (this.MessageTemplateResourceType == null)
            {
                return this.MessageTemplateResourceName;
            }
            return LoadResourceString(this.MessageTemplateResourceType, this.MessageTemplateResourceName) ?? this.MessageTemplateResourceName;
        }

        /// <summary>
        /// A strongly typed resource class gives the string as a static property of that name or
        /// through its static ResourceManager; otherwise the resources named after the type (in its
        /// assembly, then the site's global resources) are asked.
        /// </summary>
        private static string LoadResourceString(Type resourceType, string name)
        {
            const BindingFlags StaticMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            PropertyInfo named = resourceType.GetProperty(name, StaticMember);
            if (named != null && named.PropertyType == typeof(string) && named.GetIndexParameters().Length == 0)
            {
                return (string)named.GetValue(null, null);
            }
            PropertyInfo managerProperty = resourceType.GetProperty("ResourceManager", StaticMember);
            ResourceManager manager = managerProperty == null ? null : managerProperty.GetValue(null, null) as ResourceManager;
            string text = null;
            try
            {
                if (manager == null)
                {
                    manager = new ResourceManager(resourceType.FullName, resourceType.Assembly);
                }
                text = manager.GetString(name, CultureInfo.CurrentUICulture);
            }
            catch (MissingManifestResourceException)
            {
            }
            if (text == null && HttpContext.Current != null)
            {
                try
                {
                    text = HttpContext.GetGlobalResourceObject(resourceType.Name, name) as string;
                }
                catch (MissingManifestResourceException)
                {
                }
            }
            return text;
        }
    }

    /// <summary>
    /// An attribute that checks one value.
    /// </summary>
    public abstract class ValidatorAttribute : BaseValidationAttribute
    {
        /// <param name="defaultMessageTemplate">the template used when the attribute names none</param>
        internal abstract bool IsValid(object value, out string defaultMessageTemplate);
    }

    /// <summary>
    /// A null value of the property is valid; its other values go through the property's validators.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class IgnoreNullsAttribute : BaseValidationAttribute
    {
    }

    /// <summary>
    /// Joins the property's validators: And passes when all pass, Or when any passes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class ValidatorCompositionAttribute : BaseValidationAttribute
    {
        private readonly CompositionType compositionType;

        public ValidatorCompositionAttribute(CompositionType compositionType)
        {
            this.compositionType = compositionType;
        }

        public CompositionType CompositionType
        {
            get { return this.compositionType; }
        }
    }
}
