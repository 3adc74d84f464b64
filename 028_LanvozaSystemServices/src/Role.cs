namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A role of the ASP.NET role provider (aspnet_Roles); privileges are granted to roles.
    /// </summary>
    [Serializable]
    public class Role
    {
        private Guid roleID;
        private string name;
        private string description;

        public Guid RoleID
        {
            get { return this.roleID; }
            set { this.roleID = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
    }
}
