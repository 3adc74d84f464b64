<%@ Control Language="C#" %>
<div class="registerclew">
  <h1><asp:Label ID="lblWriteInfo" runat="server" /></h1>
  <p>欢迎您加入<asp:Label ID="lblUserName" runat="server" />！</p>
  <p><asp:Label ID="lblMessage" runat="server" /></p>
  <p><a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("login_form") %>">登录</a>
     <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().Home %>">返回首页</a></p>
</div>
