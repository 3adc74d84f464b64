/*
 * Offers three radio choices for Gender, each item carrying the enum member's integer as its
 * value, and the typed SelectedValue converts between that string and Gender, so pages read and
 * write Gender rather than strings.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 保密 / 男 / 女, side by side; 保密 (NotSet) is chosen until another is.
    /// </summary>
    public class GenderRadioButtonList : RadioButtonList
    {
        public GenderRadioButtonList()
        {
            this.Items.Add(new ListItem("保密", ((int) Gender.NotSet).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem("男", ((int) Gender.Male).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem("女", ((int) Gender.Female).ToString(CultureInfo.InvariantCulture)));
            this.RepeatDirection = RepeatDirection.Horizontal;
            this.SelectedIndex = 0;
        }

        public new Gender SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return (Gender) value;
                }
                return Gender.NotSet;
            }
            set
            {
                // Clearing first means a Gender with no item leaves nothing selected, so the
                // getter then meets an empty base value and answers NotSet; the values are
                // formatted with the invariant culture, as they were when added, so FindByValue
                // matches them exactly.
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(((int) value).ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
