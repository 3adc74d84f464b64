/*
 * A drop-down of request statuses: an optional blank entry followed by three entries whose texts
 * and values come from the Resources global resources. The constructor adds the blank entry first,
 * and AllowNull and NullToDisplay later add, remove or relabel it. SelectedValue maps the chosen
 * value to a BalanceDrawRequestStatus.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Common;
using System.Web;
using System.Globalization;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_RequestMoneySelect : DropDownList
    {
        public const string TagID = "drop_Common_Advance_RequestMoneySelect";
        bool allowNull = true;
        string nullToDisplay;
        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        public bool AllowNull
        {
            get { return allowNull; }
            set
            {
                // Only a change of state acts: true to false removes the blank-valued item, and
                // false to true inserts a new one at index 0 labelled with NullToDisplay.
                if (allowNull && !value) Items.Remove(Items.FindByValue(string.Empty));
                else if (!allowNull && value) Items.Insert(0, new ListItem(nullToDisplay, string.Empty));
                allowNull = value;
            }
        }
        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set
            {
                nullToDisplay = value;
                // Property values from markup arrive after the constructor added the blank item
                // with a null label, so this gives it its text.
                ListItem blank = allowNull ? Items.FindByValue(string.Empty) : null;
                if (blank != null) blank.Text = value;
            }
        }
        public Common_Advance_RequestMoneySelect()
        {
            base.ID = TagID;
            Items.Clear();

            if (AllowNull) this.Items.Add(new ListItem(NullToDisplay, string.Empty));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text1"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_1")));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text2"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_2")));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text3"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_3")));

        }
        #region Override Member

        public BalanceDrawRequestStatus SelectedValue
        {
            get
            {
                // A blank selection maps to All; otherwise the value is parsed as an invariant
                // integer, so "2" yields (BalanceDrawRequestStatus)2.
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return BalanceDrawRequestStatus.All;
                }
                else
                {
                    return (BalanceDrawRequestStatus)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
                }
            }
            set
            {
                // With no matching item IndexOf returns -1 and the selection is cleared.
                SelectedIndex = Items.IndexOf(Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
            }
        }
        #endregion
    }
}
