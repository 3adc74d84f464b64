namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of the back-office users filtered by name and role.
    /// </summary>
    [Serializable]
    public class ManagerQuery : UserListQuery
    {
        private Guid roleId;

        public Guid RoleId
        {
            get { return this.roleId; }
            set { this.roleId = value; }
        }
    }
}
