namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// The right a back-office page (or action) requires: a Privilege, or in the older back office a
    /// Resource with the ResourceOperation done on it (View when none is given). The admin page
    /// bases read it and turn away users who lack it (see User.HasPrivilege).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class PrivilegeCheckAttribute : Attribute
    {
        private Privilege privilege;
        private Resource resource;
        private ResourceOperation operation;

        public PrivilegeCheckAttribute(Privilege privilege)
        {
            this.privilege = privilege;
        }

        public PrivilegeCheckAttribute(Resource resource)
            : this(resource, ResourceOperation.View)
        {
        }

        /// <summary>
        /// The privilege that guards the object's pages; an object with none named here is refused
        /// (the attribute cannot be made, so the page does not open).
        /// </summary>
        public PrivilegeCheckAttribute(ResourceObject resourceObject)
        {
            switch (resourceObject)
            {
                case ResourceObject.Coupon:
                    this.privilege = Privilege.Coupons;
                    break;
                case ResourceObject.OnlineService:
                    this.privilege = Privilege.OnlineService;
                    break;
                case ResourceObject.Order:
                    this.privilege = Privilege.Orders;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("resourceObject");
            }
        }

        public PrivilegeCheckAttribute(Resource resource, ResourceOperation operation)
        {
            this.resource = resource;
            this.operation = operation;
        }

        public Privilege Privilege
        {
            get { return this.privilege; }
        }

        public Resource Resource
        {
            get { return this.resource; }
        }

        public ResourceOperation Operation
        {
            get { return this.operation; }
        }

        public int ResourceId
        {
            get { return (int)this.resource; }
        }

        public int OperationId
        {
            get { return (int)this.operation; }
        }
    }

    /// <summary>
    /// Marks a back-office page only members of SystemAdministrator may open.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class AdministerCheckAttribute : Attribute
    {
        private bool administratorOnly;

        public AdministerCheckAttribute()
            : this(true)
        {
        }

        public AdministerCheckAttribute(bool administratorOnly)
        {
            this.administratorOnly = administratorOnly;
        }

        public bool AdministratorOnly
        {
            get { return this.administratorOnly; }
        }
    }
}
