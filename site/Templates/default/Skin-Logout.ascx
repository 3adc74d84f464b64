<%@ Control Language="C#" %>
<div class="logout">
  <p><asp:Label ID="LogoutText" runat="server" /></p>
  <p><asp:HyperLink ID="LoginReturnLink" runat="server" Text="重新登录" /></p>
</div>
