namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// The ASP.NET profile values of a user.
    /// </summary>
    [Serializable]
    public class Profile
    {
        private DateTime? birthDate;
        private double timezone = 8;
        private string language = "zh-CN";

        public DateTime? BirthDate
        {
            get { return this.birthDate; }
            set { this.birthDate = value; }
        }

        public double Timezone
        {
            get { return this.timezone; }
            set { this.timezone = value; }
        }

        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }
    }
}
