/*
 * A horizontal radio button list of the three mail priorities, with localized labels and the enum
 * names as item values, whose selection is exposed as a MailPriority instead of a string.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using System.Net.Mail;

namespace Lanvoza.Web.Management
{
    public class MailPriorityRadioButtonList : RadioButtonList
    {
        public MailPriorityRadioButtonList()
        {
            Items.Clear();
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "MailPriority_Normal"), MailPriority.Normal.ToString()));
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "MailPriority_Low"), MailPriority.Low.ToString()));
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "MailPriority_High"), MailPriority.High.ToString()));
            RepeatDirection = RepeatDirection.Horizontal;
            // Normal is added first, so index 0 makes Normal the default choice.
            SelectedIndex = 0;
        }


        public new MailPriority SelectedValue
        {
            get
            {
                // The selected value, e.g. "High", is parsed back to MailPriority.High; with no
                // selection the base value is empty and Enum.Parse throws.
                return (MailPriority)Enum.Parse(typeof(MailPriority), base.SelectedValue);
            }
            set
            {
                // For a name not in the list, FindByValue returns null, IndexOf then yields -1 and
                // the selection is cleared.
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.ToString()));
            }
        }
    }
    
}
