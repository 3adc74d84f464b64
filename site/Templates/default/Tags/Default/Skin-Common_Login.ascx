<%@ Control Language="C#" %>
<asp:Panel ID="pnlLogin" runat="server">
  您好，欢迎光临！<a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("login_form") %>">请登录</a>
  <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("register") %>">免费注册</a>
</asp:Panel>
<asp:Panel ID="pnlLogout" runat="server">
  您好，<%= Lanvoza.SystemServices.HiContext.Current.User.Username %>，欢迎光临！<a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().Logout %>">退出</a>
</asp:Panel>
