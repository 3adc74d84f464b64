<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="adminlogin">
  <h1>管理员登录</h1>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>管理员名称：<asp:TextBox ID="txtAdminName" runat="server" /></p>
  <p>管理员密码：<asp:TextBox ID="txtAdminPassWord" runat="server" TextMode="Password" /></p>
  <p>验证码：<asp:TextBox ID="txtCode" runat="server" /> <img src="<%= ResolveUrl("~/VerifyCodeImage.aspx") %>" alt="验证码" /></p>
  <p><asp:Button ID="btnAdminLogin" runat="server" Text="登录" /></p>
</div>
