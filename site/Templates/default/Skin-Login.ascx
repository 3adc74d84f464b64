<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="login">
  <h1>会员登录</h1>
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>用户名：<Lanvoza:Common_Login_UserName runat="server" /></p>
  <p>密　码：<Lanvoza:Common_Login_Password runat="server" /></p>
  <p>验证码：<Lanvoza:Common_Login_Validate runat="server" /> <img src="<%= ResolveUrl("~/VerifyCodeImage.aspx") %>" alt="验证码" /></p>
  <p><Lanvoza:Common_Login_Button runat="server" /></p>
  <p>还不是会员？<a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("register") %>">免费注册</a></p>
</div>
