/*
 * Horizontal radio list for MailPriority that uses the enum member names as item values, in the
 * order Normal, Low, High, with Normal preselected. The typed SelectedValue converts between those
 * names and the enum.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;

namespace Lanvoza.Backstage.Controls
{
	public class MailPriorityRadioButtonList : RadioButtonList
	{
        public MailPriorityRadioButtonList()
            : base()
		{
			this.Items.Clear();
			this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "MailPriority_Normal")), MailPriority.Normal.ToString()));
			this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "MailPriority_Low")), MailPriority.Low.ToString()));
			this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "MailPriority_High")), MailPriority.High.ToString()));

			this.RepeatDirection = RepeatDirection.Horizontal;
			// Index 0 is Normal, so a new list reads back as MailPriority.Normal.
			this.SelectedIndex = 0;
		}

		public MailPriority SelectedValue
		{
			// Parses the member name. With nothing selected the string is empty, and Enum.Parse
			// throws ArgumentException.
			get { return (MailPriority)Enum.Parse(typeof(MailPriority), base.SelectedValue); }
			// A value with no item gives index -1 and clears the selection.
			set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.ToString())); }
		}
	}
}
