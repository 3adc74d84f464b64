/*
 * Fills a drop-down list with the system's roles and exposes the chosen one as a Guid. DataBind
 * rebuilds the items from Roles.GetRoles. It can put an empty-valued placeholder first, leaves out
 * the Everyone, RegisteredUsers and Manager roles, and shows the system administrator role only
 * when SystemAdmin is true. The Guid SelectedValue reads and writes the selection by item value.
 * So set AllowNull, NullToDisplay and SystemAdmin before DataBind, and set SelectedValue after it.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    public class RoleDropDownList : DropDownList
    {
        /// <summary>
        /// These three settings are read only inside DataBind, so changing them after binding has
        /// no effect on the items until the next DataBind.
        /// </summary>
        private bool allowNull = true;
        private string nullToDisplay = "";
        private bool systemAdmin =false;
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

        public override void DataBind()
        {
            // Clearing first makes a repeated DataBind replace the list instead of appending a
            // second copy of every role.
            this.Items.Clear();
            ArrayList l = new ArrayList();
            l = Lanvoza.SystemServices.Roles.GetRoles(false);
            if (AllowNull)
            {
                this.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }

            foreach (Role role in l)
            {
                // Default roles are matched ignoring case under the invariant culture, so a name
                // that differs from Roles.Everyone only in letter case is dropped too.
                if (!IsDefaultRole(role.Name))
                {
                    //it is system administrator
                    if (string.Compare(role.Name, Lanvoza.SystemServices.Roles.SystemAdministrator, true, CultureInfo.InvariantCulture) == 0)
                    {
                        //if needs to show system administrator, add it to the list
                        if (this.SystemAdmin)
                        {
                            // The administrator entry takes its label from the ManagerSearch
                            // global resource instead of the role's own name, but keeps the role's
                            // ID as its value.
                            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ManagerSearch", "IDS_RoleDropDownList_SystemAdmin"), role.RoleID.ToString()));
                        }
                    }
                    //it is other roles, add it to the list
                    else
                    {
                        this.Items.Add(new ListItem(role.Name, role.RoleID.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// True when roleName equals Roles.Everyone, Roles.RegisteredUsers or Roles.Manager,
        /// ignoring case.
        /// </summary>
        private bool IsDefaultRole(string roleName)
        {
            return (string.Compare(roleName, Lanvoza.SystemServices.Roles.Everyone, true, CultureInfo.InvariantCulture) == 0 ||
                string.Compare(roleName, Lanvoza.SystemServices.Roles.RegisteredUsers, true, CultureInfo.InvariantCulture) == 0 ||
                string.Compare(roleName, Lanvoza.SystemServices.Roles.Manager, true, CultureInfo.InvariantCulture) == 0);
        }

        public Guid SelectedValue
        {
            get
            {
                Guid roleId = Guid.Empty;

                // Only a 36-character value, the length of a hyphenated Guid string, is parsed,
                // and the placeholder's empty value gives Guid.Empty. With AllowNull off and
                // nothing chosen, the list reports its first role as selected, so that role's ID
                // comes back.
                if (base.SelectedValue.Length == 36)
                {
                    roleId = new Guid(base.SelectedValue);
                }

                return roleId;
            }
            set
            {
                // A Guid with no matching item makes FindByValue return null and IndexOf return
                // -1, which clears the selection. A match needs RoleID.ToString to produce the
                // same text as Guid.ToString.
                base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.ToString()));
            }
        }

    }
}
