/*
 * Offers a fixed set of trade types in a drop-down whose texts and values both come from global
 * resource entries, and reads the selection back as a TradeTypes value, with the empty choice
 * meaning All.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Customers.Components;

namespace Lanvoza.Web.Management
{
    public class TradeTypeDropDownList : DropDownList
    {
        /// <summary>
        /// Both settings below are read only in the constructor, before markup or code can assign
        /// them.
        /// </summary>
        private bool allowNull = true;
        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }

        private string nullToDisplay;
        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }

        public TradeTypeDropDownList()
        {
            this.Items.Clear();
            // At construction AllowNull is still its default true and NullToDisplay is still null,
            // so the list begins with an item of null text and empty value.
            if (this.AllowNull)
            {
                base.Items.Add(new ListItem(NullToDisplay, string.Empty));
            }
            // Each value string comes from a resource entry, so it must hold the integer of a
            // TradeTypes member for the getter to parse it.
            base.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text1"), (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_1")));
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text2"), (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_2")));
            base.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text3"), (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_3")));
            base.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text4"), (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_4")));
            base.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text5"), (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_5")));
            base.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text6"), (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_6")));
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text7"), (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_7")));
        }

        public TradeTypes SelectedValue
        {
            get
            {
                // An empty value, from the leading item or from no selection, reads as
                // TradeTypes.All.
                if (string.IsNullOrEmpty(base.SelectedValue))
                    return TradeTypes.All;
                else
                    return (TradeTypes)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            // The enum is written as its invariant integer; with no matching item FindByValue
            // returns null, IndexOf returns -1 and the selection is cleared.
            set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
        }
    }
}
