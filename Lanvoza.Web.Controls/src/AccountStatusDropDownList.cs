namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The account states a user can be in; with AllowNull a first "全部" item stands for any state (All).
    /// </summary>
    public class AccountStatusDropDownList : DropDownList
    {
        private bool allowNull = true;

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

        public override void DataBind()
        {
            this.Items.Clear();
            if (this.AllowNull)
            {
                this.Items.Add(new ListItem("全部", ((int) UserAccountStatus.All).ToString(CultureInfo.InvariantCulture)));
            }
            this.Items.Add(new ListItem("待审核", ((int) UserAccountStatus.WaitForReview).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem("正常", ((int) UserAccountStatus.Normal).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem("已禁用", ((int) UserAccountStatus.Banned).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem("审核未通过", ((int) UserAccountStatus.Disapproved).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The chosen state; the "全部" item (and no choice) is UserAccountStatus.All, which queries
        /// take as "any state". Setting a state that is not listed selects nothing.
        /// </summary>
        public new UserAccountStatus SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return (UserAccountStatus) value;
                }
                return UserAccountStatus.All;
            }
            set
            {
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
