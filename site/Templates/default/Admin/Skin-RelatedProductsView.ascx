<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<p>
  <Lanvoza:RelatedProductTypeDropDownList ID="dropRelatedTypes" runat="server" />
  <Lanvoza:ProductCategoriesDropDownList ID="dropCategoriesRelated" runat="server" />
  <Lanvoza:ProductDropDownList ID="dropProductsRelated" runat="server" />
  <asp:Button ID="btnRelated" runat="server" Text="加入相关商品" CausesValidation="false" />
</p>
<asp:Repeater ID="rptRelatedTypes" runat="server">
  <ItemTemplate>
    <h4><asp:Label ID="lblRelatedTypeId" runat="server" Text='<%# Eval("RelatedTypeId") %>' Visible="false" /><%# Eval("Name") %></h4>
    <asp:GridView ID="grdRelatedProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId">
      <Columns>
        <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
        <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
      </Columns>
    </asp:GridView>
  </ItemTemplate>
</asp:Repeater>
