/*
 * Offers seven trade types, with both texts and values taken from the Resources global resource
 * file, optionally behind an empty placeholder. The choice is exposed as a TradeTypes. The getter
 * turns an empty value into TradeTypes.None and parses any other value as an integer, so those
 * resource values must be integer text.
 */
using System.Globalization;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    public class TradeTypeDropDownList:DropDownList
    {
        private bool allowNull = true;


        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }
        /// <summary>
        /// These are plain fields, not ViewState, so the control itself carries neither AllowNull
        /// nor NullToDisplay across postbacks.
        /// </summary>
        private string nullToDisplay;

        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }



        public TradeTypeDropDownList()
        {
            this.Items.Clear();
            // This runs in the constructor, before any property can be set. AllowNull is still its
            // initial true, and the placeholder is added while NullToDisplay is still null.
            // Changing either property afterwards does not touch the items.
            if (AllowNull)
            {
                this.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text1"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_1")));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text2"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_2")));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text3"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_3")));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text4"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_4")));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text5"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_5")));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text6"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_6")));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text7"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_7")));

        }

        public TradeTypes SelectedValue
        {
            get
            {

                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    // Covers the placeholder and the untouched state, because a DropDownList with
                    // nothing chosen reports its first item, which is the placeholder.
                    return TradeTypes.None;
                }

                return (TradeTypes)(int.Parse(base.SelectedValue, CultureInfo.InvariantCulture));

            }
            set
            {
                // A match needs the resource value to be exactly the invariant integer text, for
                // example "3" but not "03". Any other value clears the selection, which reads back
                // as TradeTypes.None.
                base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));

            }
        }
    }
}
