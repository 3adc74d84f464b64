/*
 * Keeps a user's profile values in two places: a local field per property and, when an
 * IProfileBase is given, the ASP.NET profile behind it. Getters ask the profile first and fall
 * back to the field; setters write the field and then the profile. ProfileBaseWrapper adapts
 * System.Web.Profile.ProfileBase to IProfileBase and filters out property names the profile does
 * not define, so such values live only in the local fields. Save persists only through the
 * profile.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The profile values of a user: read from and written to the ASP.NET profile (IProfileBase)
    /// when the user has one, else kept here.
    /// </summary>
    [Serializable]
    public class Profile
    {
        /// <summary>
        /// NonSerialized, so a serialized Profile does not carry the live profile object; after
        /// deserialization this is null and every getter returns its local field.
        /// </summary>
        [NonSerialized]
        private IProfileBase profileBase;
        private DateTime? birthDate;
        private double timezone = 8;
        private int gender;
        private string dateFormat = "yyyy-MM-dd";
        private int fontSize;
        private string publicEmail;
        private string language = "zh-CN";

        /// <summary>
        /// Without an IProfileBase, all properties read and write only the local fields and Save
        /// does nothing.
        /// </summary>
        public Profile()
        {
        }

        public Profile(IProfileBase profileBase)
        {
            this.profileBase = profileBase;
        }

        public DateTime? BirthDate
        {
            // A null from the profile means "no value" to Get, so a stored null birth date falls
            // back to the local field instead of being returned.
            get { return (DateTime?)this.Get("BirthDate", this.birthDate); }
            set { this.birthDate = value; this.Set("BirthDate", value); }
        }

        public double Timezone
        {
            // Converted with the invariant culture because the profile may hand back another type
            // than double; a string "8.5", for example, becomes 8.5 whatever the current culture
            // is.
            get { return Convert.ToDouble(this.Get("Timezone", this.timezone), CultureInfo.InvariantCulture); }
            set { this.timezone = value; this.Set("Timezone", value); }
        }

        public int Gender
        {
            get { return Convert.ToInt32(this.Get("Gender", this.gender), CultureInfo.InvariantCulture); }
            set { this.gender = value; this.Set("Gender", value); }
        }

        public string DateFormat
        {
            get { return (string)this.Get("DateFormat", this.dateFormat); }
            set { this.dateFormat = value; this.Set("DateFormat", value); }
        }

        public int FontSize
        {
            get { return Convert.ToInt32(this.Get("FontSize", this.fontSize), CultureInfo.InvariantCulture); }
            set { this.fontSize = value; this.Set("FontSize", value); }
        }

        public string PublicEmail
        {
            get { return (string)this.Get("PublicEmail", this.publicEmail); }
            set { this.publicEmail = value; this.Set("PublicEmail", value); }
        }

        public string Language
        {
            get { return (string)this.Get("Language", this.language); }
            set { this.language = value; this.Set("Language", value); }
        }

        /// <summary>
        /// Saves the values into the ASP.NET profile, when the user has one.
        /// </summary>
        public void Save()
        {
            if (this.profileBase != null)
            {
                this.profileBase.Save();
            }
        }

        /// <summary>
        /// Returns the profile's value when it is non-null, else the local one; a missing profile
        /// and an undefined property (which ProfileBaseWrapper reports as null) both lead to the
        /// fallback.
        /// </summary>
        private object Get(string name, object local)
        {
            if (this.profileBase != null)
            {
                object value = this.profileBase.GetPropertyValue(name);
                if (value != null)
                {
                    return value;
                }
            }
            return local;
        }

        private void Set(string name, object value)
        {
            if (this.profileBase != null)
            {
                this.profileBase.SetPropertyValue(name, value);
            }
        }
    }

    /// <summary>
    /// The ASP.NET profile of one user.
    /// </summary>
    public interface IProfileBase
    {
        string UserName { get; }

        object GetPropertyValue(string propertyName);

        void SetPropertyValue(string propertyName, object propertyValue);

        void Save();
    }

    /// <summary>
    /// An IProfileBase over System.Web.Profile.ProfileBase; a property the profile does not
    /// define reads as null and is not written.
    /// </summary>
    public class ProfileBaseWrapper : IProfileBase
    {
        private System.Web.Profile.ProfileBase profile;

        public ProfileBaseWrapper(System.Web.Profile.ProfileBase profile)
        {
            this.profile = profile;
        }

        public string UserName
        {
            get { return this.profile.UserName; }
        }

        public object GetPropertyValue(string propertyName)
        {
            // ProfileBase.Properties is the static set of properties defined for the profile, and
            // its indexer yields null for an unknown name, so an undefined property returns null
            // without reaching GetPropertyValue.
            if (System.Web.Profile.ProfileBase.Properties[propertyName] == null)
            {
                return null;
            }
            return this.profile.GetPropertyValue(propertyName);
        }

        public void SetPropertyValue(string propertyName, object propertyValue)
        {
            if (System.Web.Profile.ProfileBase.Properties[propertyName] != null)
            {
                this.profile.SetPropertyValue(propertyName, propertyValue);
            }
        }

        public void Save()
        {
            this.profile.Save();
        }
    }
}
