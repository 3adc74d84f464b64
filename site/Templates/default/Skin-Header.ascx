<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<div class="header">
  <Tags:Common_Logo runat="server" />
<% if (Lanvoza.SystemServices.HiContext.Current.User.IsMember || Lanvoza.SystemServices.HiContext.Current.User.IsAgent) { %>
  您好，<%= Lanvoza.SystemServices.HiContext.Current.User.Username %>，欢迎光临！<Tags:Common_Link_MyAccount runat="server" />
  <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().Logout %>">退出</a>
<% } else { %>
  您好，欢迎光临！<a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("login_form") %>">请登录</a>
  <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("register") %>">免费注册</a>
<% } %>
  <p>
    <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().Home %>">首页</a>
    <Lanvoza:Common_Link_GroupPurchase runat="server" />
    <Lanvoza:Common_Link_PanicBuying runat="server" />
    <Lanvoza:Common_Link_PackageSales runat="server" />
    <Lanvoza:Common_Link_Brand runat="server" />
    <Tags:Common_Link_ArticleCenter runat="server" Text="文章" />
    <Lanvoza:Common_Link_HelpCenter runat="server" />
    <a href="<%= Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart") %>">购物车</a>
    <Lanvoza:Common_Link_OrderQuery runat="server" />
  </p>
  <Lanvoza:Common_Search runat="server" />
  <Tags:HotKeywords runat="server" MaxNum="8" />
</div>
