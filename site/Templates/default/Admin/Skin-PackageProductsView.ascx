<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<p>
  <Lanvoza:ProductCategoriesDropDownList ID="dropPackageCategories" runat="server" />
  <Lanvoza:ProductDropDownList ID="dropPackageProducts" runat="server" />
  <asp:Button ID="btnPackageAdd" runat="server" Text="加入捆绑" CausesValidation="false" />
</p>
<asp:GridView ID="grdPackageProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="还没有捆绑商品">
  <Columns>
    <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
    <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
  </Columns>
</asp:GridView>
