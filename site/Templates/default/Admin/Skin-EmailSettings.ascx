<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="emailsettings">
  <h2>邮件设置</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>SMTP 服务器：<asp:TextBox ID="txtSmtpServer" runat="server" /></p>
  <p>SMTP 端口：<asp:TextBox ID="txtSmtpPortNumber" runat="server" /></p>
  <p>使用 SSL：<UI:YesNoRadioButtonList ID="ynrblSmtpEnableSsl" runat="server" /></p>
  <p>SMTP 用户名：<asp:TextBox ID="txtSmtpServerUserName" runat="server" /></p>
  <p>SMTP 密码：<asp:TextBox ID="txtSmtpServerPassword" runat="server" TextMode="Password" /></p>
  <p>确认密码：<asp:TextBox ID="txtSmtpServerPassword2" runat="server" TextMode="Password" /></p>
  <p>管理员邮箱：<asp:TextBox ID="txtAdminEmailAddress" runat="server" /></p>
  <p>每次发送数量：<asp:TextBox ID="txtEmailThrottle" runat="server" /></p>
  <p><asp:Button ID="btnChangeEmailSettings" runat="server" Text="保存" /> <asp:Button ID="btnTestEmailSettings" runat="server" Text="发送测试邮件" /></p>
</div>
