namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The account states a user can be in; with AllowNull a first "全部" item selects null.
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
                this.Items.Add(new ListItem("全部", string.Empty));
            }
            this.Items.Add(new ListItem("待审核", ((int) UserAccountStatus.WaitForReview).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem("正常", ((int) UserAccountStatus.Normal).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem("已禁用", ((int) UserAccountStatus.Banned).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem("审核未通过", ((int) UserAccountStatus.Disapproved).ToString(CultureInfo.InvariantCulture)));
        }

        public new UserAccountStatus? SelectedValue
        {
            get
            {
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                return (UserAccountStatus) int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                this.SelectedIndex = -1;
                string text = value.HasValue ? ((int) value.Value).ToString(CultureInfo.InvariantCulture) : string.Empty;
                ListItem item = this.Items.FindByValue(text);
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
