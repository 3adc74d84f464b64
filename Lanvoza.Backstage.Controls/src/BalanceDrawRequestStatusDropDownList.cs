/*
 * Drop-down list of balance withdrawal request statuses built in the constructor. The list has an
 * optional blank item and three status items, with both text and value read from the Resources
 * file. SelectedValue parses the value into BalanceDrawRequestStatus.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    public class BalanceDrawRequestStatusDropDownList : DropDownList
    {
        private bool allowNull = true;
        private string nullToDisplay;

        public BalanceDrawRequestStatusDropDownList()
        {
            base.Items.Clear();
            // This runs in the constructor, after field initializers have set allowNull to true
            // while nullToDisplay is still null, so the blank first item is added here with no
            // text assigned.
            if (this.AllowNull)
            {
                base.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }
            // Each status item takes its value string from resources. The getter below parses
            // these strings as integers, so each one must be an integer that matches a
            // BalanceDrawRequestStatus number.
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text1"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_1")));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text2"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_2")));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text3"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_3")));
        }

        public BalanceDrawRequestStatus SelectedValue
        {
            get
            {
                // The blank item's empty value is reported as WaitAudit, so no separate "no
                // status" result is returned.
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return BalanceDrawRequestStatus.WaitAudit;
                }
                return (BalanceDrawRequestStatus)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                // A status whose number matches no item leaves nothing selected, because
                // IndexOf(null) gives -1.
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
            }
        }

        public bool AllowNull
        {
            get
            {
                return this.allowNull;
            }
            set
            {
                this.allowNull = value;
            }
        }

        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }
    }
}
