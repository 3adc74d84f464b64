<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="setindexhtml">
  <h2>首页静态化</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:Button ID="btnOpenIndexHtml" runat="server" Text="生成静态首页" /> <asp:Button ID="btnUpdateIndexHtml" runat="server" Text="更新静态首页" /> <asp:Button ID="btnCloseIndexHtml" runat="server" Text="关闭静态首页" /></p>
</div>
