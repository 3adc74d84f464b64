namespace Lanvoza.Web.Controls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// The member (or agent) fields an export can hold: Text is the column heading written to the
    /// file, Value the column of MemberManager.GetMembersNoPage the values come from. The money
    /// columns are Expenditure and Balance.
    /// </summary>
    public class ExportFieldsCheckBoxList : CheckBoxList
    {
        public ExportFieldsCheckBoxList()
        {
            this.RepeatDirection = RepeatDirection.Horizontal;
            this.RepeatColumns = 6;
            this.Items.Add(new ListItem("用户名", "UserName"));
            this.Items.Add(new ListItem("真实姓名", "RealName"));
            this.Items.Add(new ListItem("电子邮件", "Email"));
            this.Items.Add(new ListItem("QQ", "QQ"));
            this.Items.Add(new ListItem("MSN", "MSN"));
            this.Items.Add(new ListItem("电话", "TelPhone"));
            this.Items.Add(new ListItem("手机", "CellPhone"));
            this.Items.Add(new ListItem("详细地址", "Address"));
            this.Items.Add(new ListItem("注册时间", "CreateDate"));
            this.Items.Add(new ListItem("积分", "Points"));
            this.Items.Add(new ListItem("消费金额", "Expenditure"));
            this.Items.Add(new ListItem("预付款余额", "Balance"));
        }
    }
}
