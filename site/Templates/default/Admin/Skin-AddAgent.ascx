<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<div class="addagent">
  <h2>添加代理商</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:AddUserControl ID="userControl" runat="server">
    <SkinTemplate>
      <p>用户名：<asp:TextBox ID="txtUserName" runat="server" /></p>
      <p>登录密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
      <p>确认密码：<asp:TextBox ID="txtPasswordagain" runat="server" TextMode="Password" /></p>
      <p>电子邮件：<asp:TextBox ID="txtEmail" runat="server" /></p>
    </SkinTemplate>
  </Lanvoza:AddUserControl>
  <p>代理商等级：<Lanvoza:AgentialRankDropDownList ID="dropAgent" runat="server" AllowNull="false" /></p>
  <p>到期时间：<Lanvoza:WebCalendar ID="calendrExpires" runat="server" /></p>
  <p><asp:Button ID="btnCreate" runat="server" Text="添加" /></p>
</div>
