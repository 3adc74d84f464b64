<%@ Control Language="C#" %>
<div class="accessdenied">
  <h2>没有权限</h2>
  <p><asp:Literal ID="litMessage" runat="server" /></p>
</div>
