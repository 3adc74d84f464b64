<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="completetask">
  <h2><asp:Label ID="lblMessage" runat="server" /> <asp:Label ID="lblProductName" runat="server" /></h2>
  <p>
    <asp:HyperLink ID="lnlGotoAddProduct" runat="server" Text="继续发布同类商品" />
    <asp:HyperLink ID="lnkGotoPublish" runat="server" Text="发布其他商品" />
    <asp:HyperLink ID="lnkAddImage" runat="server" Text="添加商品图片" />
    <asp:HyperLink ID="lnkProductOnSales" runat="server" Text="出售中的商品" />
    <asp:HyperLink ID="lnkProductInStock" runat="server" Text="仓库中的商品" />
  </p>
</div>
