namespace Lanvoza.SystemServices
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    /// <summary>
    /// A role of the ASP.NET role provider (aspnet_Roles); privileges are granted to roles. The admin's
    /// role page validates an edited role with the rule set "Refer", by the lengths its add form allows.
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

        [StringLengthValidator(100, Ruleset = "Refer", MessageTemplateResourceType = typeof(GlobalResources.Roles), MessageTemplateResourceName = "IDS_ErrorMessage_RoleName")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [StringLengthValidator(1000, Ruleset = "Refer", MessageTemplateResourceType = typeof(GlobalResources.Roles), MessageTemplateResourceName = "IDS_ErrorMessage_RoleDesc")]
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
    }
}
