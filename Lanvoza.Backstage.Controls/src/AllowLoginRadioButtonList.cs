namespace Lanvoza.Backstage.Controls
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Login permission choice. The values "True" and "False" are what bool.Parse accepts.
    /// </summary>
    public class AllowLoginRadioButtonList : RadioButtonList
    {
        public AllowLoginRadioButtonList()
        {
            base.Items.Clear();
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("RegistrationSettings", "IDS_lblAllowLogin_Yes"), "True"));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("RegistrationSettings", "IDS_lblAllowLogin_No"), "False"));
            base.RepeatDirection = RepeatDirection.Horizontal;
        }

        public bool SelectedValue
        {
            get
            {
                // A RadioButtonList has no default choice. Until one is made or set, SelectedValue
                // is empty and bool.Parse throws.
                return bool.Parse(base.SelectedValue);
            }
            set
            {
                base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value ? "True" : "False"));
            }
        }
    }
}
