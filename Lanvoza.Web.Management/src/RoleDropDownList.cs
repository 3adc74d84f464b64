/*
 * Lists the roles in a drop-down with their RoleID as value, hiding the Everyone, RegisteredUsers
 * and Manager roles and showing the system administrator role only when SystemAdmin is true; the
 * selection is read back as a Guid.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;



namespace Lanvoza.Web.Management
{
    public class RoleDropDownList : DropDownList
    {
        private bool systemAdmin = false;
        public bool SystemAdmin
        {
            get { return systemAdmin; }
            set { systemAdmin = value; }
        }

        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }
        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }
        private bool allowNull = true;
        private string nullToDisplay = "";

        /// <summary>
        /// Rebuilds the items on each call; the optional first item has an empty value, which the
        /// SelectedValue getter turns into Guid.Empty.
        /// </summary>
        public override void DataBind()
        {
            this.Items.Clear();
            ArrayList roleList = new ArrayList();
            roleList = Lanvoza.SystemServices.Roles.GetRoles();
            if (this.AllowNull)
            {
                base.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }
            foreach (Role role in roleList)
            {
                if (!this.IsDefaultRole(role.Name))
                {
                    // Role names are compared ignoring case with the invariant culture, here and
                    // in IsDefaultRole; the administrator role shows a localized label instead of
                    // its stored name.
                    if (string.Compare(role.Name, Lanvoza.SystemServices.Roles.SystemAdministrator, true, CultureInfo.InvariantCulture) == 0)
                    {
                        if (this.SystemAdmin)
                            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ManagerSearch", "IDS_RoleDropDownList_SystemAdmin"), role.RoleID.ToString()));
                    }
                    else
                    {
                        base.Items.Add(new ListItem(role.Name, role.RoleID.ToString()));
                    }
                }
            }
        }

        private bool IsDefaultRole(string roleName)
        {
            return (string.Compare(roleName, Lanvoza.SystemServices.Roles.Everyone, true, CultureInfo.InvariantCulture) == 0) ||
                (string.Compare(roleName, Lanvoza.SystemServices.Roles.RegisteredUsers, true, CultureInfo.InvariantCulture) == 0) ||
                (string.Compare(roleName, Lanvoza.SystemServices.Roles.Manager, true, CultureInfo.InvariantCulture) == 0);
        }

        public Guid SelectedValue
        {
            get
            {
                Guid selectGuid = Guid.Empty;
                // Only a 36-character value is parsed, the length of a Guid in its hyphenated
                // form; the empty item or no selection yields Guid.Empty.
                if (base.SelectedValue.Length == 36)
                    selectGuid = new Guid(base.SelectedValue);

                return selectGuid;
            }
            // A Guid with no matching item makes FindByValue return null, so IndexOf gives -1 and
            // the selection is cleared.
            set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.ToString())); }
        }
    }
}
