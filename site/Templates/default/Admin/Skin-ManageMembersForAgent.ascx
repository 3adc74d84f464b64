<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="managemembersforagent">
  <h2>代理商的会员</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>
    代理商名：<asp:TextBox ID="txtAgentName" runat="server" />
    会员名：<asp:TextBox ID="txtUserName" runat="server" />
    账号状态：<Lanvoza:AccountStatusDropDownList ID="dropUserStateList" runat="server" />
    每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdMemberList" runat="server" AutoGenerateColumns="false" DataKeyNames="hi_UserId" EmptyDataText="没有找到符合条件的会员">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="会员名" DataField="UserName" />
      <asp:BoundField HeaderText="真实姓名" DataField="RealName" />
      <asp:BoundField HeaderText="电子邮件" DataField="Email" />
      <asp:BoundField HeaderText="注册时间" DataField="CreateDate" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundField HeaderText="最后登录" DataField="LastLoginDate" DataFormatString="{0:yyyy-MM-dd}" />
      <Lanvoza:DropdownColumn HeaderText="会员等级" DataField="UserRank" />
      <asp:HyperLinkField HeaderText="操作" Text="账户" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/AccountSummarys.aspx?userId={0}" />
      <asp:HyperLinkField Text="加款" DataNavigateUrlFields="hi_UserId" DataNavigateUrlFormatString="/admin/member/ReCharge.aspx?userId={0}" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
